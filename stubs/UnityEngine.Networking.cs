// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): a real HTTP GET, made in Send.
// Setting: the environment variable WEB_REQUEST_ORIGIN (e.g. http://127.0.0.1:8000) sends every
// request to that origin with its own path, so that no run leaves this machine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking {
	public class DownloadHandler {
		public string text;
	}

	public class UnityWebRequest : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		public bool isError { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		/// <summary>A refused connection or a timeout gives isError and error; an HTTP status is no error.</summary>
		public AsyncOperation Send() {
			string origin = Environment.GetEnvironmentVariable("WEB_REQUEST_ORIGIN");
			Uri uri = string.IsNullOrEmpty(origin) ? new Uri(url) : new Uri(new Uri(origin), new Uri(url).PathAndQuery);
			try {
				using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, uri))) {
					responseCode = (long)response.StatusCode;
					downloadHandler.text = response.Content.ReadAsStringAsync().Result;
				}
			} catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) {
				isError = true;
				error = e.Message;
			}
			return new AsyncOperation();
		}

		public void Dispose() {}
	}
}
