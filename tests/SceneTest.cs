// What each test starts from: an English Android phone online with no splash screen, empty
// PlayerPrefs, web requests sent to a closed port of this machine, no typed answers and the console
// captured. The scenes are the example's (Host), so the scripts run as the program joins them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
	readonly StringWriter console = new StringWriter();

	protected SceneTest() {
		Console.SetOut(console);
		Answer(string.Empty);
		PlayerPrefs.DeleteAll();
		Environment.SetEnvironmentVariable("WEB_REQUEST_ORIGIN", "http://127.0.0.1:1");
		Application.isShowingSplashScreen = false;
		Application.systemLanguage = SystemLanguage.English;
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		SystemInfo.deviceModel = "Pixel 7";
	}

	protected string Output { get { return console.ToString(); } }

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>The lines that the user types when an alert asks.</summary>
	protected static void Answer(string lines) { Console.SetIn(new StringReader(lines)); }
}

/// <summary>The config server on 127.0.0.1: serves each file by its name, else 404.</summary>
public sealed class ConfigServer : IDisposable {
	readonly HttpListener listener = new HttpListener();
	public readonly Dictionary<string, string> files = new Dictionary<string, string>();
	public readonly List<string> asked = new List<string>();

	public ConfigServer() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Environment.SetEnvironmentVariable("WEB_REQUEST_ORIGIN", "http://127.0.0.1:" + port);
		Task.Run(Serve);
	}

	void Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			string name = Path.GetFileName(context.Request.Url.AbsolutePath);
			lock (asked) asked.Add(name);
			if (files.TryGetValue(name, out string body)) context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
			else context.Response.StatusCode = 404;
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
