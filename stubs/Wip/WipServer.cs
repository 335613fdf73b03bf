// Stands in for the plant's WIP server, which cannot be had here: an HTTP listener on the base
// addresses it is given (WipUrl and WipUrl2 of the library's resources). Each POST to
// <base>/<interface> is recorded and answered {"resCode": ..., "resMsg": ...}, computed from the
// body: "00000" for a JSON object, an error code with the reason otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WipStandIn
{
    public sealed class WipServer : IDisposable
    {
        public sealed class Call
        {
            public string BaseUrl { get; set; }
            public string Interface { get; set; }
            public string Body { get; set; }
            public string Answer { get; set; }
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string[] baseUrls;
        private readonly List<Call> calls = new List<Call>();

        public WipServer(params string[] baseUrls)
        {
            this.baseUrls = baseUrls;
            foreach (string baseUrl in baseUrls) listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public List<Call> Calls
        {
            get { lock (calls) return calls.ToList(); }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            try
            {
                while (true) Answer(listener.GetContext());
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.GetLeftPart(UriPartial.Path);
            string baseUrl = baseUrls.Where(b => path.StartsWith(b + "/", StringComparison.OrdinalIgnoreCase)).OrderBy(b => b.Length).Last();
            var call = new Call { BaseUrl = baseUrl, Interface = path.Substring(baseUrl.Length + 1) };
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                call.Body = reader.ReadToEnd();
            }
            string code, reason;
            try
            {
                JToken body = JToken.Parse(call.Body);
                code = body is JObject ? "00000" : "10001";
                reason = body is JObject ? "成功" : "请求内容不是JSON对象：" + body.Type;
            }
            catch (JsonException ex)
            {
                code = "10002";
                reason = "请求内容不是JSON：" + ex.Message;
            }
            call.Answer = JsonConvert.SerializeObject(new { resCode = code, resMsg = reason });
            lock (calls) calls.Add(call);
            byte[] answer = Encoding.UTF8.GetBytes(call.Answer);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
