// Stand-in for the GameCenter version server: answers checkVersion over local HTTP. Not its code.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameCenter
{
	public class VersionServer : IDisposable
	{
		TcpListener listener;
		string version, downloadUrl;
		public int Port;

		public static VersionServer Start(string version, string downloadUrl)
		{
			VersionServer s = new VersionServer { version = version, downloadUrl = downloadUrl, listener = new TcpListener(IPAddress.Loopback, 0) };
			s.listener.Start();
			s.Port = ((IPEndPoint)s.listener.LocalEndpoint).Port;
			new Thread(s.Loop) { IsBackground = true }.Start();
			return s;
		}

		public string CheckVersionUrl(string gameId, string channelName)
		{
			return "http://127.0.0.1:" + Port + "/GameCenter/checkVersion?gameId=" + Uri.EscapeDataString(gameId) + "&channelName=" + Uri.EscapeDataString(channelName);
		}

		public void Dispose() { listener.Stop(); }

		void Loop()
		{
			while (true)
			{
				TcpClient c;
				try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
				try { Serve(c.GetStream()); } catch (IOException) { } finally { c.Close(); }
			}
		}

		void Serve(NetworkStream s)
		{
			s.ReadTimeout = 5000;
			StreamReader r = new StreamReader(s, Encoding.ASCII);
			string[] req = (r.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(r.ReadLine())) { }
			string status = "404 Not Found", type = "text/plain", body = "Not Found";
			string[] url = req.Length > 1 ? req[1].Split('?', 2) : new string[] { "" };
			if (req[0] == "GET" && url[0] == "/GameCenter/checkVersion")
			{
				string gameId = "", channel = "";
				foreach (string kv in url.Length > 1 ? url[1].Split('&') : new string[0])
				{
					string[] p = kv.Split('=', 2);
					string v = p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "";
					if (p[0] == "gameId") gameId = v;
					else if (p[0] == "channelName") channel = v;
				}
				status = "200 OK";
				type = "application/json";
				// Split on '"' gives version at index 11 and downloadUrl at 19 (see src/httptest.cs).
				body = "{\"gameId\":\"" + gameId + "\",\"channelName\":\"" + channel + "\",\"version\":\"" + version + "\",\"updateType\":\"0\",\"downloadUrl\":\"" + downloadUrl + "\"}";
			}
			byte[] b = Encoding.UTF8.GetBytes(body);
			s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "; charset=utf-8\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n"));
			s.Write(b);
		}
	}
}
