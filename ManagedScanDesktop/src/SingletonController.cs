/*
 * Lets only one copy of the program run by treating a successful bind of a fixed loopback port as
 * the claim. IamFirst must come first. On success it stores the receiver and starts a thread that
 * accepts one connection at a time, reads lines until the sender closes, and passes them on. On
 * failure it keeps no listener, and Send delivers the arguments to the holder instead. Cleanup
 * ends the listening.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Keeps one instance of the program. The first instance listens on a loopback port; a later
    /// one finds the port taken and sends its arguments there instead, one per line.
    /// </summary>
    static class SingletonController
    {
        public delegate void ReceiveDelegate(string[] args);

        private const int Port = 47113;

        private static TcpListener listener;

        private static ReceiveDelegate receive;

        public static bool IamFirst(ReceiveDelegate receiver)
        {
            try
            {
                listener = new TcpListener(IPAddress.Loopback, Port);
                // This must be set before Start. Exclusive use stops a second process from binding
                // the same port, so its Start throws and IamFirst returns false.
                listener.ExclusiveAddressUse = true;
                listener.Start();
            }
            catch (SocketException)
            {
                listener = null;
                return false;
            }
            receive = receiver;
            Thread thread = new Thread(Listen);
            // A background thread does not keep the process alive once the foreground threads end.
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        private static void Listen()
        {
            while (listener != null)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        List<string> args = new List<string>();
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            args.Add(line);
                        }
                        // The receiver runs on this listener thread, not on the thread that called
                        // IamFirst.
                        receive(args.ToArray());
                    }
                }
                catch (Exception ex)
                {
                    // Cleanup sets listener to null before stopping it. The exception that Stop
                    // causes in AcceptTcpClient is then not logged, and the loop ends.
                    if (listener != null) Extensions.LogToFile("Exception caught:" + ex.Message);
                }
            }
        }

        public static void Send(string[] args)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, Port);
                using (StreamWriter writer = new StreamWriter(client.GetStream()))
                {
                    foreach (string arg in args)
                    {
                        writer.WriteLine(arg);
                    }
                }
            }
        }

        public static void Cleanup()
        {
            TcpListener stopping = listener;
            listener = null;
            if (stopping != null) stopping.Stop();
        }
    }
}
