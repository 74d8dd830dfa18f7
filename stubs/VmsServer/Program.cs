// Stand-in for the VMS web server that 016 ViAlarmSender posts its enhanced alarms to.
// It listens on http://127.0.0.1:<port>/, answers a request without an Authorization header with a
// 401 Basic challenge and any other with 200, and records each request (method, path,
// Authorization header, body) as a numbered file NNN.txt in the records folder.
// Usage: mono VmsServer.exe <port> <records folder>
using System;
using System.IO;
using System.Net;
using System.Text;

namespace VmsServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string records = Directory.CreateDirectory(args[1]).FullName;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("VMS stand-in listening on port " + args[0]);
            for (int n = 1; ; n++)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string authorization = request.Headers["Authorization"];
                string record = Path.Combine(records, n.ToString("D3") + ".txt");
                File.WriteAllText(record + ".part", request.HttpMethod + " " + request.Url.AbsolutePath + "\n"
                    + "Authorization: " + authorization + "\n\n" + body);
                File.Move(record + ".part", record);

                if (authorization == null)
                {
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"VMS\"");
                }
                context.Response.Close();
            }
        }
    }
}
