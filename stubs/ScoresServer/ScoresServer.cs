// Stand-in for the game's scores server (www.scores.example in HSController): it listens on loopback
// and answers every GET with a text file's content (';'-separated, field 0 the ads status). WWW
// reaches it through the standard HTTP proxy setting pointed at it.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class ScoresServer
{
    /// <summary>ScoresServer PORT FILE: serves FILE on 127.0.0.1:PORT until ended.</summary>
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts serving on loopback (port 0: any free one) and returns the port.</summary>
    public static int Start(int port, string file)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        _ = Serve(listener, file);
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static async Task Serve(TcpListener listener, string file)
    {
        while (true)
        {
            using var client = await listener.AcceptTcpClientAsync();
            var stream = client.GetStream();
            var reader = new StreamReader(stream);
            while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
            var body = Encoding.UTF8.GetBytes(File.ReadAllText(file));
            var head = "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
            await stream.WriteAsync(body);
        }
    }
}
