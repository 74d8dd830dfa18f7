// Stand-in for the camera side (the face-recognition engine's alarm sender) that 003
// ASF950IOManager listens to.
// Usage: mono AlarmSender.exe <host> <port> <guid> [category in hex, default FD] [message id, default 1]
// Sends one binary alarm frame (big-endian): the 20-byte basic part with the extended flag set,
// then one extended block [id 1][size][category][message id][2 reserved][text], whose Shift-JIS
// text is "FaceMatching GUID=<guid>".
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

public static class AlarmSender
{
    public static byte[] Frame(string guid, int category, int messageId)
    {
        var now = DateTime.Now;
        var ms = new MemoryStream();
        ms.Write(new byte[] { 127, 0, 0, 1, 0, 1 }, 0, 6);                // sender IP, log number
        foreach (int v in new[] { now.Year % 100, now.Month, now.Day, now.Hour, now.Minute, now.Second })
            ms.WriteByte((byte)((v / 10 << 4) | (v % 10)));               // BCD date and time
        ms.Write(new byte[] { 0, 1, 0, 0x80, 0, 0, 0, 0 }, 0, 8);          // kind/terminal, camera, reserved, extended flag, picture fields
        var text = Encoding.GetEncoding("Shift-JIS").GetBytes("FaceMatching GUID=" + guid);
        int size = 4 + 4 + text.Length;
        ms.Write(new byte[] { 0, 1, (byte)(size >> 8), (byte)size, (byte)category, (byte)messageId, 0, 0 }, 0, 8);
        ms.Write(text, 0, text.Length);
        return ms.ToArray();
    }

    static void Main(string[] args)
    {
        int category = args.Length > 3 ? Convert.ToInt32(args[3], 16) : 0xFD;
        int messageId = args.Length > 4 ? int.Parse(args[4]) : 1;
        var frame = Frame(args[2], category, messageId);
        using (var client = new TcpClient(args[0], int.Parse(args[1])))
        {
            client.GetStream().Write(frame, 0, frame.Length);
        }
        Console.WriteLine("sent " + frame.Length + " bytes");
    }
}
