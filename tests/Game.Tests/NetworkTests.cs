/*
 * Runs two real requests from the game's client stack against an HttpListener on a free loopback
 * port and checks that each reply comes back as the typed received object. Serve runs on a
 * background thread and reports each request's path through a callback, which the test reads back
 * from `seen`. Serve re-checks the signature and the platform_type field before answering. It also
 * decrypts an encrypted body and encrypts the reply the same way.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class NetworkTests
{
	// One real request each through APIManager -> *API -> ConnectionClient -> WWWManager -> WWW to a loopback
	// listener: info/get_version (plain) and user/login (body and reply encrypted by NetworkEncryptor).
	[Fact]
	public void RequestsComeBackAsTypedReceived()
	{
		// Binding port 0 makes the OS pick a free port; the probe is stopped again so the
		// HttpListener can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string host = "http://127.0.0.1:" + port + "/";
		string seen = null;
		using (HttpListener listener = new HttpListener())
		{
			listener.Prefixes.Add(host);
			listener.Start();
			// A background thread does not keep the test process alive if the listener is never
			// stopped.
			Thread server = new Thread(() => Serve(listener, path => seen = path)) { IsBackground = true };
			server.Start();

			Engine.Reset();
			WWWManager.ServerHostURL = host;
			GameObject go = new GameObject("Managers");
			go.AddComponent<NewGameManager>().Version = "1.0.0";	// its Awake needs the whole title scene; only Version is read here
			go.AddComponent<TimeManager>();
			go.AddComponent<DialogMessageManager>();
			go.AddComponent<APIManager>();
			go.AddComponent<WWWManager>();
			// Errors are cleared here so the Assert.Empty below only counts errors raised by the
			// two requests.
			Engine.Errors.Clear();

			InfoGetVersionReceived version = null;
			int error = 0;
			APIManager.GetInstance().InfoGetVersion(r => version = r, e => error = e, new InfoGetVersionPost());
			// Either callback ends the wait; a nonzero error code fails the next assertion.
			Assert.True(Engine.RunUntil(() => version != null || error != 0, 600));
			Assert.Equal(0, error);
			Assert.Equal("info/get_version.php", seen);
			Assert.Equal("1.0.0", version.Version);
			Assert.Equal("http://127.0.0.1/store", version.Url);
			Assert.Equal(1, version.PrimaryFlag);

			UserLoginReceived login = null;
			UserLoginPost post = new UserLoginPost();
			post.SetNativeSessionId("session-1");
			APIManager.GetInstance().UserLogin(r => login = r, e => error = e, post);
			Assert.True(Engine.RunUntil(() => login != null || error != 0, 600));
			Assert.Equal(0, error);
			Assert.Equal("user/login.php encrypted", seen);
			Assert.Equal("Tester", login.Name);
			Assert.Equal(42, login.UserMaster.UserMasterId);
			Assert.Equal(3, login.TutorialStep);
			Assert.Empty(Engine.Errors);
			listener.Stop();
		}
		// ServerHostURL is static, so it is reset to keep later tests from reaching this closed
		// listener.
		WWWManager.ServerHostURL = null;
	}

	// The stand-in server side: checks the signature, decrypts the body when it is encrypted, answers
	// in the game's envelope, encrypted when the request was.
	static void Serve(HttpListener listener, Action<string> onPath)
	{
		// Microseconds from DateTime ticks (100 ns each); raised by one per request so each reply
		// carries a later server time.
		long micro = DateTime.UtcNow.Ticks / 10;
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			catch (ObjectDisposedException) { return; }
			MemoryStream ms = new MemoryStream();
			ctx.Request.InputStream.CopyTo(ms);
			byte[] body = ms.ToArray();
			// Returns whether the body was encrypted and leaves the plain bytes in body.
			bool encrypted = NetworkEncryptor.Decrypt(ref body);
			string signature = ctx.Request.Headers["SignatureKey"] ?? "";
			// The signature's text before the first colon is the time it was made with; the key is
			// rebuilt from the plain body and that time and must match exactly.
			string time = signature.Split(':')[0];
			NameValueCollection form = System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
			string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
			onPath(path + (encrypted ? " encrypted" : ""));
			micro++;
			string json;
			if (signature != NetworkEncryptor.CreateSignatureKey(body, time) || form["platform_type"] != "2")
			{
				json = "{\"res\":99,\"msg\":\"bad request\"}";
			}
			else
			{
				// E.g. micro = 1234567 gives server_time 1 and server_microtime "1.234567"; D6
				// keeps the leading zeros of the fraction.
				string envelope = "\"res\":0,\"server_time\":" + (micro / 1000000) + ",\"server_microtime\":\"" + (micro / 1000000) + "." + (micro % 1000000).ToString("D6") + "\",\"msg\":\"\"";
				// Any path other than info/get_version.php gets the login reply.
				json = path == "info/get_version.php"
					? "{" + envelope + ",\"version\":\"1.0.0\",\"url\":\"http://127.0.0.1/store\",\"message\":\"\",\"primary_flag\":1,\"for_review_flag\":0}"
					: "{" + envelope + ",\"user_master\":{\"id\":42,\"name\":\"Tester\",\"auth_key\":\"k\"},\"tutorial_step\":3}";
			}
			byte[] reply = Encoding.UTF8.GetBytes(json);
			if (encrypted)
			{
				NetworkEncryptor.Encrypt(ref reply);
			}
			ctx.Response.OutputStream.Write(reply, 0, reply.Length);
			ctx.Response.Close();
		}
	}
}
