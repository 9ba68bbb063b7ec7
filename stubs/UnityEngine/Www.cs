// Stand-in for the Unity engine: WWW over HttpClient, with a host map that points the code's hosts at this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// A GET (url only) or POST (with data) that runs in the background; yield it to wait for the answer.
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient _client = new HttpClient();

		/// Host settings: the code's host name (or host:port) to the host:port, or scheme://host:port, to use instead.
		public static Dictionary<string, string> HostMap { get; } = new Dictionary<string, string>();

		volatile bool _done;
		string _text;
		string _error;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Map(url));
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null)
						request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
					else
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			Task.Run(() => Send(request));
		}

		public string text { get { return _done ? _text : ""; } }
		public string error { get { return _done ? _error : null; } }
		public override bool keepWaiting { get { return !_done; } }

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await _client.SendAsync(request))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					_text = Encoding.UTF8.GetString(body);
					if (!response.IsSuccessStatusCode)
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				_text = "";
				_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			_done = true;
		}

		static string Map(string url)
		{
			Uri uri = new Uri(url);
			string to;
			if (!HostMap.TryGetValue(uri.Authority, out to) && !HostMap.TryGetValue(uri.Host, out to))
				return url;
			return (to.Contains("://") ? to : uri.Scheme + "://" + to) + uri.PathAndQuery;
		}
	}
}
