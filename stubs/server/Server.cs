// Stand-in for the servers the program calls by name: the update server, the timetable server and the
// cell-location service. It listens on 127.0.0.1 only and answers as the HTTP proxy that http_proxy names,
// from the small files beside it; what it does not know gets an empty answer or a 404.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class Server
{
	private static string dir = AppDomain.CurrentDomain.BaseDirectory;

	public static void Main(string[] args)
	{
		Console.WriteLine("listening on 127.0.0.1:" + Start(args.Length > 0 ? int.Parse(args[0]) : 8080));
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>
	/// Serves on a background thread; port 0 takes a free one. Returns the port.
	/// </summary>
	public static int Start(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Thread thread = new Thread(delegate()
		{
			while (true)
				using (TcpClient client = listener.AcceptTcpClient())
					try
					{
						Answer(client.GetStream());
					}
					catch (Exception)
					{
					}
		});
		thread.IsBackground = true;
		thread.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	// A proxied request names the whole address: "GET http://host/path?query HTTP/1.1".
	private static void Answer(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream);
		string[] request = reader.ReadLine().Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}

		Uri uri = new Uri(request[1]);
		Dictionary<string, string> query = new Dictionary<string, string>();
		foreach (string pair in uri.Query.TrimStart('?').Split('&'))
		{
			int equals = pair.IndexOf('=');
			if (equals > 0)
				query[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
		}

		string body = Route(uri.Host + uri.AbsolutePath, query);
		byte[] content = Encoding.UTF8.GetBytes(body ?? "");
		byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.0 404 Not Found" : "HTTP/1.0 200 OK")
			+ "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(content, 0, content.Length);
	}

	private static string Route(string address, Dictionary<string, string> query)
	{
		switch (address)
		{
			case "updates.example/m/version_debug.php":
				return File.ReadAllText(Path.Combine(dir, "version.txt")).Trim();
			case "fahrplan.example/bin/query":
				return Connections(Get(query, "S"), Get(query, "Z"), Minutes(Get(query, "time")), Get(query, "timesel") == "arrive", Get(query, "P") == "8");
			case "fahrplan.example/bin/stations":
				return Stations(Get(query, "lat"), Get(query, "lng"));
			case "cells.example/cell":
				string cell = string.Join(",", Get(query, "mcc"), Get(query, "mnc"), Get(query, "lac"), Get(query, "cellid")) + "|";
				foreach (string line in File.ReadAllLines(Path.Combine(dir, "cells.txt")))
					if (line.StartsWith(cell))
						return line.Substring(cell.Length).Replace('|', ' ');
				return null;
			default:
				return null;
		}
	}

	private static string Get(Dictionary<string, string> query, string key)
	{
		string value;
		return query.TryGetValue(key, out value) ? value : "";
	}

	private static int Minutes(string time)
	{
		string[] parts = time.Split(':');
		int hours, minutes;
		return parts.Length == 2 && int.TryParse(parts[0], out hours) && int.TryParse(parts[1], out minutes) ? hours * 60 + minutes : -1;
	}

	/// <summary>
	/// Trains that stop at origin and later at destination, each line "departure|arrival|train": leaving
	/// at or after the time, earliest first, or with arrive arriving at or before it, the latest ones.
	/// Local only keeps RB, RE and S trains. At most three.
	/// </summary>
	private static string Connections(string origin, string destination, int time, bool arrive, bool localOnly)
	{
		List<string[]> found = new List<string[]>();
		foreach (string line in File.ReadAllLines(Path.Combine(dir, "trains.txt")))
		{
			string[] stops = line.Split('|');
			if (localOnly && !Regex.IsMatch(stops[0], "^(RB|RE|S) "))
				continue;

			int from = Array.FindIndex(stops, 1, stop => stop.StartsWith(origin + "@"));
			int to = from < 0 ? -1 : Array.FindIndex(stops, from + 1, stop => stop.StartsWith(destination + "@"));
			if (to < 0)
				continue;

			string departure = stops[from].Substring(origin.Length + 1);
			string arrival = stops[to].Substring(destination.Length + 1);
			if (arrive ? Minutes(arrival) <= time : Minutes(departure) >= time)
				found.Add(new string[] { departure, arrival, stops[0] });
		}

		found.Sort((a, b) => arrive ? Minutes(b[1]) - Minutes(a[1]) : Minutes(a[0]) - Minutes(b[0]));
		if (found.Count > 3)
			found.RemoveRange(3, found.Count - 3);
		if (arrive)
			found.Reverse();

		StringBuilder answer = new StringBuilder();
		foreach (string[] connection in found)
			answer.Append(string.Join("|", connection)).Append('\n');
		return answer.ToString();
	}

	/// <summary>
	/// The stations within 5 km of the point, nearest first, each line "name|distance".
	/// </summary>
	private static string Stations(string latitude, string longitude)
	{
		double lat, lng;
		if (!double.TryParse(latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
			|| !double.TryParse(longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
			return "";

		SortedList<double, string> near = new SortedList<double, string>();
		foreach (string line in File.ReadAllLines(Path.Combine(dir, "stations.txt")))
		{
			string[] station = line.Split('|');
			double distance = Distance(lat, lng, double.Parse(station[1], CultureInfo.InvariantCulture), double.Parse(station[2], CultureInfo.InvariantCulture));
			if (distance <= 5000)
				near[distance] = station[0];
		}

		StringBuilder answer = new StringBuilder();
		foreach (KeyValuePair<double, string> station in near)
			answer.Append(station.Value).Append('|').Append(Math.Round(station.Key)).Append(" m\n");
		return answer.ToString();
	}

	// Metres between two points on the earth (haversine).
	private static double Distance(double lat1, double lng1, double lat2, double lng2)
	{
		double dLat = (lat2 - lat1) * Math.PI / 180, dLng = (lng2 - lng1) * Math.PI / 180;
		double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) * Math.Pow(Math.Sin(dLng / 2), 2);
		return 6371000 * 2 * Math.Asin(Math.Sqrt(a));
	}
}
