// Stand-in for the network time server that WTime asks (its timeURL): a tiny HTTP server on 127.0.0.1 that
// answers every GET with this machine's time as Beijing time (UTC+8) in the text WTime.SplitTime reads:
// t0=<unix ms>;nyear=…;nmonth=…;nday=…;nwday=…;nhrs=…;nmin=…;nsec=…;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityHost
{
    public static class TimeServer
    {
        static TcpListener listener;
        static string url;

        // Starts the server on a free port (once) and returns its URL.
        public static string Start()
        {
            if (url != null) return url;
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/time.asp";
            TcpListener l = listener;
            new Thread(() => Serve(l)) { IsBackground = true, Name = "TimeServer" }.Start();
            return url;
        }

        public static void Stop()
        {
            if (listener != null) listener.Stop();
            listener = null;
            url = null;
        }

        static string Text(DateTimeOffset now)
        {
            DateTimeOffset bj = now.ToOffset(TimeSpan.FromHours(8));
            return "t0=" + now.ToUnixTimeMilliseconds() + ";nyear=" + bj.Year + ";nmonth=" + bj.Month + ";nday=" + bj.Day +
                ";nwday=" + (int)bj.DayOfWeek + ";nhrs=" + bj.Hour + ";nmin=" + bj.Minute + ";nsec=" + bj.Second + ";";
        }

        static void Serve(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; } // stopped
                ThreadPool.QueueUserWorkItem(_ => Answer(client));
            }
        }

        static void Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream s = client.GetStream();
                    // Read the request up to the blank line that ends its head.
                    StringBuilder head = new StringBuilder();
                    byte[] buf = new byte[1024];
                    while (!head.ToString().Contains("\r\n\r\n"))
                    {
                        int n = s.Read(buf, 0, buf.Length);
                        if (n <= 0) return;
                        head.Append(Encoding.ASCII.GetString(buf, 0, n));
                    }
                    byte[] body = Encoding.ASCII.GetBytes(Text(DateTimeOffset.UtcNow));
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " +
                        body.Length + "\r\nConnection: close\r\n\r\n");
                    s.Write(reply, 0, reply.Length);
                    s.Write(body, 0, body.Length);
                }
                catch (Exception) { }
            }
        }
    }
}
