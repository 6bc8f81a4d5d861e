// Stand-in for the game's server: the HTTP side of it. Listens on 127.0.0.1, takes the game's form
// POSTs to <group>/<verb>.php (bodies encrypted by the game's own NetworkEncryptor), answers one flat
// JSON object (res, server_time, server_microtime, msg + the endpoint's fields), and serves the master
// and daily JSON and the web pages (data/web) by plain GET. State lives in memory while it runs (see User.cs); endpoints are in
// Api*.cs; rows come from data/*.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	/// <summary>An answer with a non-zero res (the client shows msg).</summary>
	public class ApiError : Exception
	{
		public int Res;
		public ApiError(int res, string msg) : base(msg) { Res = res; }
	}

	/// <summary>One request: its form fields, the reply being built and the server's clock for it.</summary>
	public class Req
	{
		public Dictionary<string, string> Form = new Dictionary<string, string>();
		public D Reply;
		public DateTime Now;
		public string S(string k) { string v; return Form.TryGetValue(k, out v) ? v : string.Empty; }
		public int I(string k) { int v; return int.TryParse(S(k), out v) ? v : 0; }
		public List<int> Ints(string k)
		{
			List<int> r = new List<int>();
			foreach (string p in S(k).Split(new[] { ',', ' ', ':' }, StringSplitOptions.RemoveEmptyEntries)) { int v; if (int.TryParse(p, out v)) r.Add(v); }
			return r;
		}
	}

	public partial class GameServer
	{
		public const int DefaultPort = 8090;
		public const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		public const string MasterVersion = "2";
		public const string DailyVersion = "2";

		delegate void Api(Req q);

		readonly object gate = new object();
		readonly Dictionary<string, Api> apis = new Dictionary<string, Api>();
		readonly Random rng = new Random();
		HttpListener listener;
		Thread thread;
		long lastMicro;
		byte[] masterBytes, dailyBytes;
		readonly string assetDir, webDir;
		/// <summary>Tables of the master file, the daily file and the server-only file (data/).</summary>
		internal D Master, Daily, Data;

		/// <summary>Prints each request to stderr (env GAME_SERVER_LOG=1).</summary>
		public bool Log = Environment.GetEnvironmentVariable("GAME_SERVER_LOG") == "1";

		public int Port { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

		public GameServer(string dataDir = null)
		{
			if (dataDir == null)
			{
				dataDir = Path.Combine(AppContext.BaseDirectory, "data");
				if (!Directory.Exists(dataDir)) dataDir = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location) ?? ".", "data");
			}
			assetDir = Path.Combine(dataDir, "assets");
			webDir = Path.Combine(dataDir, "web");
			masterBytes = File.ReadAllBytes(Path.Combine(dataDir, "master.json"));
			dailyBytes = File.ReadAllBytes(Path.Combine(dataDir, "daily.json"));
			Master = (D)Parse(Encoding.UTF8.GetString(masterBytes));
			Daily = (D)Parse(Encoding.UTF8.GetString(dailyBytes));
			Data = (D)Parse(File.ReadAllText(Path.Combine(dataDir, "server.json")));
			RegisterUser();
			RegisterQuest();
			RegisterGacha();
			RegisterUnit();
			RegisterSocial();
			RegisterShop();
		}

		/// <summary>A free loopback port, for tests that start several servers.</summary>
		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p;
		}

		/// <summary>Starts serving on 127.0.0.1:port (0 picks a free port).</summary>
		public void Start(int port = DefaultPort)
		{
			Port = port == 0 ? FreePort() : port;
			LoadState();
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl);
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Stop();
			listener.Close();
			listener = null;
		}

		void Loop()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception) { break; }
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Register(string path, Api api) { apis[Key(path)] = api; }

		/// <summary>Route key: lower case, no ".php", no underscores ("Download/GetDataBase" = "download/get_data_base").</summary>
		static string Key(string path)
		{
			path = path.Trim('/').ToLowerInvariant();
			if (path.EndsWith(".php")) path = path.Substring(0, path.Length - 4);
			return path.Replace("_", string.Empty);
		}

		void Serve(HttpListenerContext ctx)
		{
			try
			{
				byte[] answer;
				string type = "application/json; charset=utf-8";
				lock (gate) { answer = Answer(ctx.Request, ref type); SaveState(); }
				if (answer == null) { ctx.Response.StatusCode = 404; answer = new byte[0]; }
				if (Log) Console.Error.WriteLine("game server: " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + ctx.Response.StatusCode + " " + answer.Length + " bytes");
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = answer.Length;
				ctx.Response.OutputStream.Write(answer, 0, answer.Length);
				ctx.Response.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("game server: " + e);
				try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
			}
		}

		byte[] Answer(HttpListenerRequest request, ref string type)
		{
			string path = request.Url.AbsolutePath.Trim('/');
			if (request.HttpMethod == "GET")
			{
				if (path == "download/master/master.json") return masterBytes;
				if (path == "download/master/daily.json") return dailyBytes;
				if (path == "bridge/web") { type = "text/plain; charset=utf-8"; return Encoding.UTF8.GetBytes(Web(request.QueryString)); }
				// The game's own pages (help, credit, rights, ...) are at port 8881 of its API host: "<API host>:8881/<page>".
				string[] page = path.Split('/');
				if (page.Length == 2 && page[0].EndsWith(":8881") && File.Exists(Path.Combine(webDir, page[1]))) { type = "text/html; charset=utf-8"; return File.ReadAllBytes(Path.Combine(webDir, page[1])); }
				if (path.StartsWith("download/assets/android/") && !path.Contains(".."))
				{
					// A bundle is a file under data/assets, or a folder there zipped on request.
					string file = Path.Combine(assetDir, path.Substring("download/assets/android/".Length));
					string dir = Path.ChangeExtension(file, null);
					type = "application/octet-stream";
					if (File.Exists(file)) return File.ReadAllBytes(file);
					if (Directory.Exists(dir))
						using (MemoryStream ms = new MemoryStream())
						{
							using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
								foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
									zip.CreateEntryFromFile(f, Path.GetRelativePath(dir, f).Replace('\\', '/'));
							return ms.ToArray();
						}
				}
				return null;
			}
			Api api;
			if (!apis.TryGetValue(Key(path), out api))
			{
				string[] parts = path.Split('/');
				if (parts.Length < 2 || !apis.TryGetValue(Key(parts[parts.Length - 2] + "/" + parts[parts.Length - 1]), out api)) return null;
			}
			byte[] body;
			using (MemoryStream ms = new MemoryStream()) { request.InputStream.CopyTo(ms); body = ms.ToArray(); }

			bool encrypted = false;
			int usrno;
			int.TryParse(request.Headers["USRNO"] ?? string.Empty, out usrno);
			if (!IsPlainText(body)) encrypted = TryDecrypt(ref body, usrno);

			Req q = new Req { Now = DateTime.Now };
			string text = Encoding.UTF8.GetString(body);
			if ((request.ContentType ?? string.Empty).Contains("json") || text.TrimStart().StartsWith("{"))
			{
				D obj = text.Trim().Length > 0 ? Parse(text) as D : null;
				if (obj != null) foreach (KeyValuePair<string, object> kv in obj) q.Form[kv.Key] = kv.Value == null ? string.Empty : Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				foreach (string pair in text.Split('&'))
				{
					if (pair.Length == 0) continue;
					int eq = pair.IndexOf('=');
					string k = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
					q.Form[k] = eq < 0 ? string.Empty : Unescape(pair.Substring(eq + 1));
				}
			}

			D reply = Envelope(0, string.Empty);
			q.Reply = reply;
			string sign = request.Headers["SignatureKey"];
			try
			{
				if (encrypted && !string.IsNullOrEmpty(sign) && sign.Contains(":"))
				{
					string time = sign.Substring(0, sign.LastIndexOf(':'));
					if (NetworkEncryptor.CreateSignatureKey(body, time) != sign) throw new ApiError(ResCodeDefine.KEY_NG, "signature mismatch");
				}
				Fail();
				api(q);
			}
			catch (ApiError e)
			{
				reply = Envelope(e.Res, e.Message);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("game server: " + path + ": " + e);
				reply = Envelope(ResCodeDefine.SERVER_ERR_GENERIC_UNEXPECTED, e.Message);
			}
			byte[] answer = Encoding.UTF8.GetBytes(ToJson(reply));
			if (encrypted)
			{
				NetworkEncryptor.Encrypt(ref answer);
				type = "application/octet-stream";
			}
			return answer;
		}

		static bool IsPlainText(byte[] b)
		{
			foreach (byte c in b) if (c < 0x09 || (c > 0x0d && c < 0x20) || c > 0x7e) return false;
			return true;
		}

		static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		/// <summary>
		/// Decrypts with the key the client used: the key in use now, else the user's shared key (after
		/// login), else the default key. The encryptor is left on the key that worked, so the reply
		/// goes back under the same key (in-process, that is the key the client already has).
		/// </summary>
		bool TryDecrypt(ref byte[] body, int usrno)
		{
			byte[] b = body;
			if (NetworkEncryptor.Decrypt(ref b)) { body = b; return true; }
			User u;
			if (users.TryGetValue(usrno, out u) && !string.IsNullOrEmpty(u.SharedKey))
			{
				b = body;
				NetworkEncryptor.SetSharedSecurityKey(u.SharedKey);
				if (NetworkEncryptor.Decrypt(ref b)) { body = b; return true; }
			}
			b = body;
			NetworkEncryptor.SetUseDefaultSecurityKey(true);
			if (NetworkEncryptor.Decrypt(ref b)) { body = b; return true; }
			return false;
		}

		D Envelope(int res, string msg)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
			if (now <= lastMicro) now = lastMicro + 1;
			lastMicro = now;
			return new D
			{
				{ "res", res },
				{ "server_time", now / 1000000 },
				{ "server_microtime", (now / 1000000) + "." + (now % 1000000).ToString("D6") },
				{ "msg", msg },
			};
		}

		// ---- JSON ----

		static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string ToJson(object o) { return JsonSerializer.Serialize(o, JsonOut); }

		/// <summary>JSON text to plain objects: D, L, long, double, string, null.</summary>
		public static object Parse(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				return Plain(doc.RootElement);
		}

		static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					D d = new D();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Plain(p.Value);
					return d;
				case JsonValueKind.Array:
					return e.EnumerateArray().Select(Plain).ToList();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return 1L;
				case JsonValueKind.False: return 0L;
				default: return null;
			}
		}

		/// <summary>Deep copy of a parsed value.</summary>
		public static object Clone(object o)
		{
			D d = o as D;
			if (d != null) return d.ToDictionary(kv => kv.Key, kv => Clone(kv.Value));
			L l = o as L;
			if (l != null) return l.Select(Clone).ToList();
			return o;
		}

		public static int I(D row, string key)
		{
			object v;
			if (row == null || !row.TryGetValue(key, out v) || v == null) return 0;
			if (v is string) { double s; return double.TryParse((string)v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s) ? (int)s : 0; }
			return Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double F(D row, string key)
		{
			object v;
			if (row == null || !row.TryGetValue(key, out v) || v == null) return 0;
			return Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string Str(D row, string key)
		{
			object v;
			return row != null && row.TryGetValue(key, out v) && v != null ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
		}

		/// <summary>Rows of a table in master, daily or server data (whichever has it).</summary>
		internal List<D> Rows(string table)
		{
			object v = null;
			if (!Master.TryGetValue(table, out v) && !Daily.TryGetValue(table, out v)) Data.TryGetValue(table, out v);
			L l = v as L;
			return l == null ? new List<D>() : l.OfType<D>().ToList();
		}

		internal D Row(string table, int id)
		{
			return Rows(table).FirstOrDefault(r => I(r, "id") == id);
		}

		internal static string Date(DateTime t) { return t.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture); }
	}
}
