// Stand-in of the house ad's server: a small HTTP server on 127.0.0.1 that the ad's host reaches
// through the proxy setting, so nothing leaves the machine. It answers the ad request with the
// banner's click and image urls, the image with a blank placeholder, and a click with its landing
// url, each built from the banner id (s=).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public static class HouseAdServer
{
	static TcpListener listener;

	// Starts the server unless it runs and points the proxy setting at it.
	public static void Start()
	{
		if (listener != null) return;
		var server = listener = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		new Thread(() => Serve(server)) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		listener.Stop();
		listener = null;
	}

	static void Serve(TcpListener server)
	{
		while (true)
		{
			TcpClient client;
			try { client = server.AcceptTcpClient(); }
			catch (SocketException) { return; }
			try { using (client) Answer(client.GetStream()); }
			catch (Exception) { }
		}
	}

	static void Answer(Stream stream)
	{
		var reader = new StreamReader(stream);
		var uri = new Uri(reader.ReadLine().Split(' ')[1]);
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string id = HttpUtility.ParseQueryString(uri.Query)["s"], site = "http://" + uri.Authority;
		byte[] body = null;
		if (uri.AbsolutePath == "/md.request.php")
			body = Encoding.UTF8.GetBytes("ok-vg-" + site + "/click?s=" + id + "-vg-" + site + "/banner.png?s=" + id);
		else if (uri.AbsolutePath == "/banner.png")
			body = Image();
		else if (uri.AbsolutePath == "/click")
			body = Encoding.UTF8.GetBytes(site + "/landing?s=" + id);
		string head = body == null ? "404 Not Found" : "200 OK";
		body = body ?? new byte[0];
		stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
		stream.Write(body);
	}

	// The blank placeholder that stands for every banner's art.
	public static byte[] Image()
	{
		var memory = new MemoryStream();
		typeof(HouseAdServer).Assembly.GetManifestResourceStream("banner.png").CopyTo(memory);
		return memory.ToArray();
	}
}
