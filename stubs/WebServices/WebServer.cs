// Stand-in for the web services the game calls (app version document, weekly challenge, robot names): a local HTTP server.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace WebServices
{
	/// <summary>
	/// Listens on 127.0.0.1 only. GET /appVersioning/... answers the version file and GET
	/// /api/v1/challenges/weekly the challenge file, each as it reads at the time; POST
	/// /api/v1/robots/ID/name with {"sphero":{"name":...}} keeps the name under ID, and GET there
	/// answers it. Anything else, or a name never posted, is 404.
	/// </summary>
	public class WebServer
	{
		public const string ChallengePath = "/api/v1/challenges/weekly";

		readonly Dictionary<string, string> _names = new Dictionary<string, string>();
		HttpListener _listener;
		string _versionFile;
		string _challengeFile;

		public void Start(int port, string versionFile, string challengeFile)
		{
			_versionFile = versionFile;
			_challengeFile = challengeFile;
			_listener = new HttpListener();
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			_listener.Start();
			Task.Run(Serve);
		}

		public void Stop()
		{
			_listener.Close();
		}

		async Task Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await _listener.GetContextAsync();
				}
				catch (System.Exception)
				{
					// Stopped.
					return;
				}
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string[] parts = path.Split('/');
			string body = null;
			if (path.StartsWith("/appVersioning/"))
			{
				body = File.ReadAllText(_versionFile);
			}
			else if (path == ChallengePath)
			{
				body = File.ReadAllText(_challengeFile);
			}
			else if (parts.Length == 6 && path.StartsWith("/api/v1/robots/") && parts[5] == "name")
			{
				lock (_names)
				{
					if (context.Request.HttpMethod == "POST")
					{
						using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						{
							_names[parts[4]] = (string)JObject.Parse(reader.ReadToEnd())["sphero"]["name"];
						}
					}
					_names.TryGetValue(parts[4], out body);
				}
			}
			context.Response.StatusCode = body == null ? 404 : 200;
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
