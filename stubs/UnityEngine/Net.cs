// Stand-in for the Unity engine: WWW and WWWForm over real HTTP (System.Net.Http), file:// reads,
// AssetBundles as zip files whose entries are named assets, and the download cache.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.All });
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		bool done;
		byte[] result = new byte[0];
		string err;
		AssetBundle bundle;
		readonly Action<byte[]> onLoaded;
		public readonly string url;
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null, null) { }

		internal WWW(string url, byte[] postData, Dictionary<string, string> headers, Func<byte[]> local, Action<byte[]> onLoaded)
		{
			this.url = url;
			this.onLoaded = onLoaded;
			if (local == null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				local = () => File.ReadAllBytes(new Uri(url).LocalPath);
			if (local != null)
			{
				try { Finish(local(), null); } catch (Exception e) { Finish(new byte[0], e.Message); }
				return;
			}
			HttpRequestMessage req;
			try { req = Request(url, postData, headers); }
			catch (Exception e) { Finish(new byte[0], e.Message); return; }
			task = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage res = await client.SendAsync(req, cancel.Token))
					{
						foreach (KeyValuePair<string, IEnumerable<string>> h in System.Linq.Enumerable.Concat(res.Headers, res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						byte[] b = await res.Content.ReadAsByteArrayAsync();
						Store(b, res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase);
					}
				}
				catch (Exception e) { Store(new byte[0], e is OperationCanceledException ? "aborted" : e.Message); }
			});
			Engine.Inflight.Add(this);
		}

		static HttpRequestMessage Request(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				req.Content = new ByteArrayContent(postData);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (req.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						req.Content.Headers.Remove("Content-Type");
						req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					else if (!h.Key.Equals("Accept-Encoding", StringComparison.OrdinalIgnoreCase)) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			return req;
		}

		void Finish(byte[] b, string error) { Store(b, error); done = true; }
		void Store(byte[] b, string error)
		{
			result = b;
			err = error;
			if (error == null && onLoaded != null) onLoaded(b);
		}
		// A request that has finished is shown as done from the start of the next frame on, so runs repeat.
		internal Task task;
		internal void Publish() { done = true; }

		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps straight from 0 to 1 on completion, unlike Unity, which reports fractions
		/// while a download runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { if (bundle == null && done && err == null) bundle = AssetBundle.FromBytes(result, url); return bundle; } }
		public override bool keepWaiting { get { return !done; } }
		public void Dispose() { if (!done) cancel.Cancel(); }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string file = Path.Combine(Caching.Folder, Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(url))) + "." + version);
			if (File.Exists(file)) return new WWW(url, null, null, () => File.ReadAllBytes(file), null);
			return new WWW(url, null, null, null, b => { Directory.CreateDirectory(Caching.Folder); File.WriteAllBytes(file, b); });
		}
	}

	public static class Caching
	{
		public static bool compressionEnabled = true;
		public static bool ready { get { return true; } }
		internal static string Folder { get { return Engine.Dir("cache/bundles"); } }
		public static bool CleanCache() { try { Directory.Delete(Folder, true); return true; } catch (IOException) { return false; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle bundle;
		public AssetBundle assetBundle { get { return bundle; } }
	}

	// A bundle is a zip file whose entries are the named assets; an entry is found by its path or its
	// file name without extension, ignoring case.
	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			try
			{
				AssetBundle b = new AssetBundle { objName = name };
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						MemoryStream m = new MemoryStream();
						using (Stream s = e.Open()) s.CopyTo(m);
						b.entries[e.FullName] = m.ToArray();
						b.entries[Path.GetFileNameWithoutExtension(e.FullName)] = m.ToArray();
					}
				return b;
			}
			catch (InvalidDataException) { return null; }
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			return new AssetBundleCreateRequest { bundle = File.Exists(path) ? FromBytes(File.ReadAllBytes(path), path) : null };
		}

		public Object LoadAsset(string name, Type type)
		{
			byte[] data;
			bool has = entries.TryGetValue(name, out data);
			if (type == typeof(TextAsset)) return has ? new TextAsset { objName = name, data = data } : null;
			return has ? Engine.LoadAsset(name, type, data, this) : null;
		}
		/// <summary>
		/// The asset is loaded synchronously inside this call, so the request already holds its
		/// result when returned, unlike Unity, which loads over later frames.
		/// </summary>
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { loaded = LoadAsset(name, type) }; }
		/// <summary>
		/// The argument is ignored and loaded assets stay alive, whereas Unity destroys every
		/// object loaded from the bundle when it is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}
}
