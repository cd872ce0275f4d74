// Stand-in for the game's server, which can't be had: an HTTP server on 127.0.0.1 that takes the game's requests
// (POST <url>?message_type=N with the form body data=<URL-escaped json>, or encoded=1&data=<URL-escaped base64 of gzip json>) and
// answers {"message_type": N, "message_data": {...}}, gzip-compressed when the request's common part asks for "gz"; a
// GET of /assets/<name> answers the file of that name in the server's asset folder (dataFolder/assets). SegTar's events
// server answers in the same form at /segtar (dataFolder/segtar).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public sealed class LocalGameServer : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly GameMessages m_Messages;
		readonly SegTarMessages m_SegTar;
		readonly string m_Assets;

		// Serves at http://127.0.0.1:<port>/game (port 0: a free port); saved games are kept in dataFolder, the configs
		// it hands out are the gzip files in configFolder.
		public LocalGameServer(int port, string dataFolder, string configFolder)
		{
			if (port == 0) port = FreePort();
			Url = "http://127.0.0.1:" + port + "/game";
			SegTarUrl = "http://127.0.0.1:" + port + "/segtar";
			m_SegTar = new SegTarMessages(Path.Combine(dataFolder, "segtar"));
			m_Assets = Path.Combine(dataFolder, "assets");
			m_Messages = new GameMessages(new PlayerStore(dataFolder), new ConfigStore(configFolder), m_Assets, "http://127.0.0.1:" + port + "/assets/");
			m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_Listener.Start();
			new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
		}

		public string Url { get; }

		public string SegTarUrl { get; }

		public void Dispose()
		{
			try { m_Listener.Close(); } catch (ObjectDisposedException) { }
		}

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		void Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = m_Listener.GetContext(); }
				catch (Exception) { return; }
				try { Answer(context); }
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
					context.Response.StatusCode = 500;
				}
				finally { context.Response.Close(); }
			}
		}

		void Answer(HttpListenerContext context)
		{
			if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.StartsWith("/assets/", StringComparison.Ordinal))
			{
				string file = Path.Combine(m_Assets, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
				if (!File.Exists(file)) { context.Response.StatusCode = 404; return; }
				byte[] content = File.ReadAllBytes(file);
				context.Response.ContentLength64 = content.Length;
				context.Response.OutputStream.Write(content, 0, content.Length);
				return;
			}
			int type = int.Parse(context.Request.QueryString["message_type"] ?? "0");
			string body;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			string json;
			if (body.StartsWith("encoded=1&data=", StringComparison.Ordinal))
				json = Gunzip(Convert.FromBase64String(Uri.UnescapeDataString(body.Substring(15).Replace('+', ' '))));
			else if (body.StartsWith("data=", StringComparison.Ordinal))
				json = Uri.UnescapeDataString(body.Substring(5).Replace('+', ' '));
			else
				json = "{}";
			var request = JsonNode.Parse(json) as JsonObject ?? new JsonObject();
			var common = request["common"] as JsonObject ?? new JsonObject();
			var data = request["message_data"] as JsonObject ?? new JsonObject();
			var reply = context.Request.Url.AbsolutePath == "/segtar"
				? new JsonObject { ["message_type"] = type + 100, ["message_data"] = m_SegTar.Answer(type, common, data) }
				: m_Messages.Reply(type, common, data);
			byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
			if ((string)common["compression"] == "gz") bytes = Gzip(bytes);
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		internal static byte[] Gzip(byte[] bytes)
		{
			using (var output = new MemoryStream())
			{
				using (var zip = new GZipStream(output, CompressionLevel.Optimal)) zip.Write(bytes, 0, bytes.Length);
				return output.ToArray();
			}
		}

		internal static string Gunzip(byte[] bytes)
		{
			using (var zip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
			using (var reader = new StreamReader(zip, Encoding.UTF8))
				return reader.ReadToEnd();
		}
	}
}
