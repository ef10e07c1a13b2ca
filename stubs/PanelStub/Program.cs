// Stand-in for the chamber's touch-panel controller: the TCP server NetworkCommunication logs in
// to. Usage: mono PanelStub.exe PORT (0 picks a free port). It listens on 127.0.0.1 only, prints
// "listening on 127.0.0.1:PORT" and serves each connection on its own thread, one request at a
// time, from the state held in Panel; a reply over 1 KiB goes out in two pieces.
namespace PanelStub
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            var panel = new Panel();
            while (true)
            {
                var session = new Session(panel, listener.AcceptTcpClient());
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One connection: who is logged in on it and the download (recorder or events) in progress.
    /// </summary>
    public sealed class Session
    {
        private readonly Panel panel;
        private readonly TcpClient client;

        public Session(Panel panel, TcpClient client)
        {
            this.panel = panel;
            this.client = client;
            this.client.NoDelay = true;
        }

        public Panel.User User { get; set; }

        public Queue<string> Download { get; set; }

        public void Run()
        {
            var buffer = new byte[8192];
            var pending = new List<byte>();
            try
            {
                NetworkStream stream = this.client.GetStream();
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.AddRange(new ArraySegment<byte>(buffer, 0, count));
                    byte[] reply;
                    int used;
                    while (pending.Count > 0 && (used = this.panel.Handle(this, pending.ToArray(), out reply)) > 0)
                    {
                        pending.RemoveRange(0, used);
                        if (reply != null)
                        {
                            // A reply over 1 KiB goes out in two pieces 100 ms apart, as a long
                            // frame may cross the network.
                            int first = reply.Length > 1024 ? 1024 : reply.Length;
                            stream.Write(reply, 0, first);
                            if (first < reply.Length)
                            {
                                Thread.Sleep(100);
                                stream.Write(reply, first, reply.Length - first);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.panel.End(this);
                this.client.Close();
            }
        }
    }
}
