using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// HomeInnerScreenManager.Awake keys every command by its ID (a duplicate ID throws there and
	// leaves the rest out); HomeCommandNN has ID NN-1, whether it names a literal or an enum value.
	[Fact]
	public void EveryHomeCommandIsFoundByItsId()
	{
		HomeInnerScreenManager manager = new GameObject("HomeInnerScreenManager").AddComponent<HomeInnerScreenManager>();
		var dict = (Dictionary<int, HomeCommandBase>)typeof(HomeInnerScreenManager)
			.GetField("HomeCommandDict", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);

		Type[] commands = typeof(HomeCommandBase).Assembly.GetTypes()
			.Where(t => t.IsSubclassOf(typeof(HomeCommandBase))).ToArray();
		Assert.Equal(124, commands.Length);
		Assert.Equal(commands.Length, dict.Count);
		foreach (Type t in commands)
		{
			int id = int.Parse(t.Name.Substring("HomeCommand".Length)) - 1;
			Assert.True(dict.ContainsKey(id), t.Name + " has no ID " + id);
			Assert.IsType(t, dict[id]);
		}
	}
}
