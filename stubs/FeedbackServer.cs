// Stand-in for the feedback web service behind "http://www.website.example/Api/feedback": a small
// HTTP server on 127.0.0.1 that prints each request's method, URL and urlencoded form fields and
// answers 200. Absolute-form request lines (as sent through an http_proxy) are accepted.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class FeedbackServer
{
    public static void Run(int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Feedback server listening on 127.0.0.1:" + port);
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                try
                {
                    Handle(client.GetStream());
                }
                catch (Exception e)
                {
                    Console.WriteLine("Bad request: " + e.Message);
                }
            }
        }
    }

    private static void Handle(NetworkStream stream)
    {
        string requestLine = ReadLine(stream);
        if (string.IsNullOrEmpty(requestLine))
        {
            return;
        }
        int length = 0;
        string header;
        while (!string.IsNullOrEmpty(header = ReadLine(stream)))
        {
            int colon = header.IndexOf(':');
            if (colon > 0 && header.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
            {
                // Only Content-Length sizes the body. A body sent without that header, for example
                // a chunked one, is read as empty. Each connection handles one request and is
                // answered with Connection: close.
                length = int.Parse(header.Substring(colon + 1).Trim());
            }
        }
        byte[] body = new byte[length];
        int read = 0;
        while (read < length)
        {
            int n = stream.Read(body, read, length - read);
            if (n <= 0)
            {
                break;
            }
            read += n;
        }

        string[] parts = requestLine.Split(' ');
        Console.WriteLine(parts[0] + " " + (parts.Length > 1 ? parts[1] : ""));
        foreach (string pair in Encoding.UTF8.GetString(body, 0, read).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string name = eq < 0 ? pair : pair.Substring(0, eq);
            string value = eq < 0 ? "" : pair.Substring(eq + 1);
            Console.WriteLine(WebUtility.UrlDecode(name) + " = " + WebUtility.UrlDecode(value));
        }
        Console.Out.Flush();

        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
    }

    // One header line in ASCII, without its CR LF.
    private static string ReadLine(Stream stream)
    {
        StringBuilder line = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
        {
            if (b != '\r')
            {
                line.Append((char)b);
            }
        }
        return line.ToString();
    }
}
