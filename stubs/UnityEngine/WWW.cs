// Stand-in for UnityEngine (Unity engine): WWW, an HTTP GET run in the background with HttpClient. A coroutine
// that yields it waits until it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly Task request;

		public WWW(string url)
		{
			this.url = url;
			request = Task.Run(async () =>
			{
				try
				{
					using HttpResponseMessage response = await client.GetAsync(url);
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}

		public string url { get; }

		public bool isDone => request.IsCompleted;

		public string text { get; private set; } = "";

		// Null when the request succeeded.
		public string error { get; private set; }

		public override bool keepWaiting => !isDone;

		// The request holds nothing to release here.
		public void Dispose() { }
	}
}
