// Stand-in for the game server: a plain loopback TCP endpoint that speaks the client's line protocol
// ("TypeName {json}" a line). It plays no game: it prints each message a client sends, and sends a client what the
// host gives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        private readonly TcpListener m_listener;

        private readonly List<StreamWriter> m_clients = new List<StreamWriter>();

        private readonly TextWriter m_log;

        private readonly List<string> m_received = new List<string>();

        public Server(int port, TextWriter log)
        {
            m_log = log;
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        /// <summary>The lines clients have sent so far.</summary>
        public string[] Received
        {
            get { lock (m_received) { return m_received.ToArray(); } }
        }

        public int ClientCount
        {
            get { lock (m_clients) { return m_clients.Count; } }
        }

        /// <summary>Sends one message line to every connected client.</summary>
        public void Send(string line)
        {
            lock (m_clients)
            {
                foreach (StreamWriter client in m_clients)
                {
                    try
                    {
                        client.WriteLine(line);
                        client.Flush();
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                        // The client is gone; its reader removes it.
                    }
                }
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    StreamReader streamReader;
                    StreamWriter writer;
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        streamReader = new StreamReader(stream, Encoding.UTF8);
                        writer = new StreamWriter(stream, new UTF8Encoding(false));
                    }
                    catch (Exception e) when (e is InvalidOperationException || e is ArgumentException)
                    {
                        // The client left at once.
                        continue;
                    }
                    lock (m_clients)
                    {
                        m_clients.Add(writer);
                    }
                    Thread reader = new Thread(() => ReadLoop(streamReader, writer));
                    reader.IsBackground = true;
                    reader.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        private void ReadLoop(StreamReader reader, StreamWriter writer)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (m_received)
                    {
                        m_received.Add(line);
                    }
                    if (m_log != null)
                    {
                        lock (m_log)
                        {
                            m_log.WriteLine("server< " + line);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            lock (m_clients)
            {
                m_clients.Remove(writer);
            }
        }

        public void Dispose()
        {
            m_listener.Stop();
            lock (m_clients)
            {
                foreach (StreamWriter client in m_clients)
                {
                    client.Dispose();
                }
                m_clients.Clear();
            }
        }
    }
}
