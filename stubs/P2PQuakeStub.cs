// Stand-in for the P2PQuake HTTP API (api.p2pquake.net), which this machine can't reach.
// Serves only GET /v2/history, the one call MainForm makes, from a JSON file of reports.
// Run: mono P2PQuakeStub.exe PORT FILE   (FILE: JSON array of reports, oldest first, read on every request)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace QuakeText.Stubs
{
    static class P2PQuakeStub
    {
        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
            listener.Start();
            Console.WriteLine($"P2PQuake stub on http://127.0.0.1:{args[0]}/ serving {args[1]}");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                HttpListenerResponse response = context.Response;
                if (request.HttpMethod != "GET" || request.Url.AbsolutePath != "/v2/history")
                {
                    response.StatusCode = 404;
                    response.Close();
                    continue;
                }

                string[] codes = request.QueryString.GetValues("codes") ?? new string[0];
                int limit;
                if (!int.TryParse(request.QueryString["limit"], out limit))
                {
                    limit = int.MaxValue;
                }

                JArray reports = JArray.Parse(File.ReadAllText(args[1]));
                var body = new JArray(reports.Reverse().Where(r => codes.Contains((string)r["code"])).Take(limit));

                byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
        }
    }
}
