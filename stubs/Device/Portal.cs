// Stand-in for the times portal (http://times-portal.example/): reached as the device proxy on 127.0.0.1, it answers with a page holding the location form and sets the location cookie.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

public static class Portal
{
    public const string Url = "http://times-portal.example/";
    public static readonly int Port = Start();

    static int Start()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    Answer(client.GetStream());
                }
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Answer(NetworkStream stream)
    {
        var reader = new StreamReader(stream);
        var target = reader.ReadLine().Split(' ')[1];
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        var portal = target.StartsWith(Url);
        var location = Regex.Match(target, @"[?&]location=(\d+)");
        var body = portal ? "<html><body><form><input name=\"location\"><input type=\"submit\"></form></body></html>" : "";
        var cookie = portal && location.Success ? "Set-Cookie: location=" + location.Groups[1].Value + "\r\n" : "";
        var status = portal ? "200 OK" : "404 Not Found";
        stream.Write(Encoding.UTF8.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: text/html\r\nContent-Length: {body.Length}\r\nConnection: close\r\n{cookie}\r\n{body}"));
    }
}
