// A stand-in for the leaderboard web service that Leaderboard talks to: an HTTP server on 127.0.0.1
// that keeps the scores in memory. It takes requests in the form an HTTP proxy gets them (the whole
// URL on the request line), so the game reaches it through the http_proxy setting, its URLs as they
// are. It answers add/<name>/<score>, xml/<start>/<count>[/...] and xml-get/<name>/<count>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

public class LeaderboardServer : IDisposable
{
	readonly TcpListener listener;
	readonly Dictionary<string, int> scores = new Dictionary<string, int>();

	/// <summary>
	/// Listens on 127.0.0.1 at the port given (0: any free one).
	/// </summary>
	public LeaderboardServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(Accept);
	}

	public int Port { get; private set; }

	public static void Main(string[] args)
	{
		using (LeaderboardServer server = new LeaderboardServer(args.Length > 0 ? int.Parse(args[0]) : 0))
		{
			Console.Error.WriteLine("leaderboard stand-in on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	public void Dispose()
	{
		listener.Stop();
	}

	async Task Accept()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			int length = 0;
			string header;
			while (!string.IsNullOrEmpty(header = reader.ReadLine()))
			{
				if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
				{
					length = int.Parse(header.Substring(15).Trim());
				}
			}
			// A posted form is read and left alone: the path alone says what is asked.
			reader.ReadBlock(new char[length], 0, length);
			string target = request.Length > 1 ? request[1] : "/";
			string path = target.StartsWith("/") ? target : new Uri(target).AbsolutePath;
			string body = Answer(path);
			byte[] content = Encoding.UTF8.GetBytes(body ?? "Not found");
			string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: text/xml; charset=utf-8\r\n"
				+ "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(content, 0, content.Length);
		}
	}

	/// <summary>
	/// The reply to a path /lb/code/command/...; null for a path it does not know.
	/// </summary>
	string Answer(string path)
	{
		string[] parts = path.Split('/').Skip(3).Select(Uri.UnescapeDataString).ToArray();
		int first, second;
		lock (scores)
		{
			if (parts.Length >= 3 && parts[0] == "add" && int.TryParse(parts[2], out second))
			{
				// One entry a name, with its best score.
				scores[parts[1]] = Math.Max(second, scores.TryGetValue(parts[1], out first) ? first : int.MinValue);
				return "OK";
			}
			IEnumerable<KeyValuePair<string, int>> best = scores.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal);
			if (parts.Length >= 3 && parts[0] == "xml" && int.TryParse(parts[1], out first) && int.TryParse(parts[2], out second))
			{
				return Board(best.Skip(first).Take(second));
			}
			if (parts.Length >= 2 && parts[0] == "xml-get")
			{
				return Board(best.Where(p => p.Key == parts[1]));
			}
		}
		return null;
	}

	static string Board(IEnumerable<KeyValuePair<string, int>> entries)
	{
		XElement board = new XElement("leaderboard", entries.Select(p => new XElement("entry", new XElement("name", p.Key), new XElement("score", p.Value))));
		return new XElement("dreamlo", board).ToString(SaveOptions.DisableFormatting);
	}
}
