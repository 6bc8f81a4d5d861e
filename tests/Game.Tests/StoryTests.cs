/*
 * Checks the scene script engine on its own: one test parses a two-scene script into event ids and
 * commands with their text and integer arguments, the other runs a scene whose text commands each
 * wait for their finish handler. Both first ready the AdvScriptManager singleton with no sound
 * playing.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoryTests
{
	/// <summary>
	/// Two scenes, 100 and 101; the // line yields no command, so scene 100 holds two, and
	/// &lt;br&gt; in the text becomes a newline.
	/// </summary>
	const string Script = "<scene>\n@EventNo=100\n// comment line\n2 1 0 はじめまして<br>よろしく -1\n14 701\n<scene>\n@EventNo=101\n3 0\n";

	// The scene's manager as StartAdventure leaves it: no sound playing (NowSoundId -1).
	static void NewAdvScriptManager()
	{
		AdvScriptManager m = AbstractManager<AdvScriptManager>.GetInstance() ?? new GameObject("AdvScriptManager").AddComponent<AdvScriptManager>();
		// SetSoundId is non-public, so it is reached by reflection.
		typeof(AdvScriptManager).GetMethod("SetSoundId", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { -1 });
	}

	[Fact]
	public void ScriptEngineReadsScenesAndCommandArgs()
	{
		NewAdvScriptManager();
		ADVScriptEngine engine = new ADVScriptEngine(new ScriptCommandEvents());
		engine.AnalizeSubroutine(Script);
		Assert.Equal(new[] { 100, 101 }, engine.GetEventIDs());

		var events = (Dictionary<int, ScriptSubroutine>)typeof(ADVScriptEngine)
			.GetField("EventDict", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
		List<ICommandBase> cmds = events[100].Commands;
		Assert.Equal(2, cmds.Count);

		ScriptCommandBase text = (ScriptCommandBase)cmds[0];
		Assert.Equal(2, text.ID);
		Assert.Equal("はじめまして\nよろしく", text.Args[0]);
		// The line's three numbers plus one more -1 make the four entries.
		Assert.Equal(new List<int> { 1, 0, -1, -1 }, text.IntegerArgs);

		ScriptCommandBase sound = (ScriptCommandBase)cmds[1];
		Assert.Equal(14, sound.ID);
		Assert.Equal(new List<int> { 701 }, sound.IntegerArgs);
	}

	[Fact]
	public void TextCommandWaitsForItsWindow()
	{
		NewAdvScriptManager();
		List<string> shown = new List<string>();
		Handler next = null;
		ScriptCommandEvents events = new ScriptCommandEvents();
		events.NomalScreenTextEvents = (pos, text, finish) => { shown.Add(text); next = finish; };
		ADVScriptEngine engine = new ADVScriptEngine(events);
		engine.AnalizeSubroutine("<scene>\n@EventNo=1\n2 1 0 一行目 -1\n2 1 0 二行目 -1\n");

		Assert.True(engine.ScriptEngineRunSubroutine(1));
		Assert.Equal(new[] { "一行目" }, shown);
		// Only calling the first line's finish handler starts the second; the engine keeps running
		// until the last one's handler is called.
		next();
		Assert.Equal(new[] { "一行目", "二行目" }, shown);
		Assert.True(engine.IsRunning);
		next();
		Assert.False(engine.IsRunning);
	}
}
