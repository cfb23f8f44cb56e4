// Stand-in for the game's date server: answers any HTTP GET with a date as "yyyy-MM-dd HH:mm:ss".
// Usage: DateServer [port (default 8099)] [date (default: the current local time)]
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 8099;
DateTime? fixedDate = args.Length > 1 ? DateTime.Parse(args[1], CultureInfo.InvariantCulture) : null;

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("DateServer listening on 127.0.0.1:" + port);

while (true)
{
	using TcpClient client = listener.AcceptTcpClient();
	try
	{
		NetworkStream stream = client.GetStream();
		var reader = new StreamReader(stream, Encoding.ASCII);
		// The request line may name a path or a whole URI (as a proxy gets it); either way the date is sent.
		string line = reader.ReadLine();
		while (!string.IsNullOrEmpty(reader.ReadLine())) {}
		bool isGet = line != null && line.StartsWith("GET ");
		string body = isGet ? (fixedDate ?? DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : "";
		string status = isGet ? "200 OK" : "405 Method Not Allowed";
		byte[] bytes = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: "
			+ body.Length + "\r\nConnection: close\r\n\r\n" + body);
		stream.Write(bytes, 0, bytes.Length);
	}
	catch (IOException) {}
}
