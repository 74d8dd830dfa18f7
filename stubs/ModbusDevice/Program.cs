// Stand-in for the Modbus TCP I/O unit (a relay output module) that 003 ASF950IOManager drives.
// Usage: mono ModbusDevice.exe <port> (on 127.0.0.1)
// Answers Write Single Coil (function 05) by echoing the request, keeps each coil's state and
// prints one line per write, e.g. "coil 0x0012 ON tid=0". Any other function gets exception 01.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

static class Program
{
    static readonly Dictionary<int, bool> Coils = new Dictionary<int, bool>();

    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("listening " + listener.LocalEndpoint);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            // MBAP header: transaction id (2), protocol id (2), length (2), unit id (1).
            var head = new byte[7];
            while (ReadFull(stream, head))
            {
                var pdu = new byte[Math.Max(((head[4] << 8) | head[5]) - 1, 0)];
                if (!ReadFull(stream, pdu)) return;
                byte[] reply;
                if (pdu.Length == 5 && pdu[0] == 0x05)
                {
                    int coil = (pdu[1] << 8) | pdu[2];
                    bool on = pdu[3] == 0xFF;
                    lock (Coils)
                    {
                        Coils[coil] = on;
                        Console.WriteLine("coil 0x{0:X4} {1} tid={2}", coil, on ? "ON" : "OFF", (head[0] << 8) | head[1]);
                    }
                    reply = new byte[head.Length + pdu.Length];
                    head.CopyTo(reply, 0);
                    pdu.CopyTo(reply, head.Length);
                }
                else
                {
                    reply = new byte[] { head[0], head[1], 0, 0, 0, 3, head[6], (byte)((pdu.Length > 0 ? pdu[0] : 0) | 0x80), 0x01 };
                }
                stream.Write(reply, 0, reply.Length);
            }
        }
    }

    static bool ReadFull(Stream stream, byte[] buf)
    {
        for (int n = 0, r; n < buf.Length; n += r)
            if ((r = stream.Read(buf, n, buf.Length - n)) == 0) return false;
        return true;
    }
}
