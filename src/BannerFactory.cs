/*
 * Fetches banner graphics through CacheLoadManager and puts the matching sprite on tk2d sprites,
 * keeping each sprite hidden until its graphic is set. Loaded graphics are cached by name in
 * BannerDict. While a name's first download runs, later requests queue their sprites in StackDict
 * and are filled when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BannerFactory : AbstractManager<BannerFactory>
{
	public enum BannerType
	{
		Home,
		Information,
		Button,
		Event
	}

	public Shader Tk2dBlendVertexColor;

	private Dictionary<string, BannerGraphic> BannerDict;

	private Dictionary<string, List<tk2dBaseSprite>> StackDict;

	private readonly string[] BannerNameSuffixes = new string[4]
	{
		"_h",
		"_i",
		"_b",
		"_e"
	};

	private void Awake()
	{
		BannerDict = new Dictionary<string, BannerGraphic>();
		StackDict = new Dictionary<string, List<tk2dBaseSprite>>();
	}

	public Coroutine CreateBanner(BannerType type, string name, tk2dBaseSprite sprite, Handler Finish)
	{
		string name2 = CreateBannerName(type, name);
		return StartCoroutine(DownloadBannerCoroutine(name2, sprite, Finish));
	}

	public Coroutine CreateBanner(MonoBehaviour coroutineObj, BannerType type, string name, tk2dBaseSprite sprite, Handler Finish)
	{
		string name2 = CreateBannerName(type, name);
		return coroutineObj.StartCoroutine(DownloadBannerCoroutine(name2, sprite, Finish));
	}

	private IEnumerator DownloadBannerCoroutine(string name, tk2dBaseSprite sprite, Handler Finish)
	{
		bool wait = true;
		BannerGraphic grap = null;
		sprite.GetComponent<MeshRenderer>().enabled = false;
		if (name != string.Empty)
		{
			if (!BannerDict.ContainsKey(name))
			{
				bool success = false;
				wait = true;
				// Only the first request for a name downloads; its own sprite heads the queue.
				if (!StackDict.ContainsKey(name))
				{
					StackDict.Add(name, new List<tk2dBaseSprite>());
					StackDict[name].Add(sprite);
					AbstractManager<CacheLoadManager>.GetInstance().DirectCacheDownload(AbstractManager<DirectoryManager>.GetInstance().BannerBaseDirectoryPath, name, 7, delegate(GameObject go)
					{
						if (go != null)
						{
							grap = go.GetComponent<BannerGraphic>();
							if (grap != null)
							{
								if (!BannerDict.ContainsKey(name))
								{
									BannerDict.Add(name, grap);
								}
								grap.Collection.materials[0].shader = Tk2dBlendVertexColor;
								success = true;
							}
						}
						wait = false;
					});
					while (wait)
					{
						yield return 0;
					}
					// On success all queued sprites get the banner and the queue is emptied. On
					// failure the key stays, so later requests for that name only queue until
					// Clear.
					if (success)
					{
						grap = BannerDict[name];
						if (StackDict.ContainsKey(name))
						{
							for (int i = 0; i < StackDict[name].Count; i++)
							{
								tk2dBaseSprite sprite2 = StackDict[name][i];
								SetSprite(sprite2, grap, name);
							}
							StackDict[name].Clear();
						}
					}
				}
				else if (StackDict.ContainsKey(name))
				{
					StackDict[name].Add(sprite);
				}
			}
			else
			{
				grap = BannerDict[name];
				SetSprite(sprite, grap, name);
			}
		}
		Finish();
	}

	public override void Clear()
	{
		StopAllCoroutines();
		BannerDict.Clear();
		StackDict.Clear();
	}

	private string CreateBannerName(BannerType type, string name)
	{
		string result = string.Empty;
		if (name != string.Empty)
		{
			// The last two characters are swapped for the type's suffix, so "abc_h" as Information
			// becomes "abc_i". A name lacking the suffix needs at least two characters. An empty
			// name stays empty and is skipped by the download.
			if (name.EndsWith(BannerNameSuffixes[(int)type]))
			{
				result = name;
			}
			else
			{
				result = name.Substring(0, name.Length - 2);
				result += BannerNameSuffixes[(int)type];
			}
		}
		return result;
	}

	private bool SetSprite(tk2dBaseSprite sprite, BannerGraphic grap, string bannerName)
	{
		if (sprite != null && grap != null)
		{
			// The sprite is looked up by the banner name itself, so the collection must contain a
			// sprite with that exact name.
			sprite.SetSprite(grap.Collection, grap.Collection.GetSpriteIdByName(bannerName));
			MeshRenderer component = sprite.GetComponent<MeshRenderer>();
			if (component != null)
			{
				component.enabled = true;
			}
			return true;
		}
		return false;
	}
}
