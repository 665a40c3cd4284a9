using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace NoticeStubs
{
    /// <summary>
    /// What a webhook stand-in received: the decoded query, which checks matched, and text.content.
    /// </summary>
    public record WebhookRequest(NameValueCollection Query, Dictionary<string, bool> Matched, string Content);

    /// <summary>
    /// Stand-in base for the two webhook servers: listens on 127.0.0.1 at the path of the configured
    /// address and answers each POST with the errcode of the first check that fails, or 0.
    /// </summary>
    public abstract class WebhookStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string channel;
        private readonly Func<NameValueCollection, (string Name, bool Matched, int Errcode)[]> check;

        /// <summary>
        /// Every request, in the order it arrived.
        /// </summary>
        public ConcurrentQueue<WebhookRequest> Received { get; } = new ConcurrentQueue<WebhookRequest>();

        protected WebhookStub(string channel, string url, Func<NameValueCollection, (string Name, bool Matched, int Errcode)[]> check)
        {
            this.channel = channel;
            this.check = check;
            var uri = new Uri(url);
            listener.Prefixes.Add("http://127.0.0.1:" + uri.Port + uri.AbsolutePath.TrimEnd('/') + "/");
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 405;
                context.Response.Close();
                return;
            }

            var query = context.Request.QueryString;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // Only text messages are read here, and a body without text.content throws. The
            // DingTalk and WeCom send APIs also accept other msgtypes such as markdown.
            string content = JsonDocument.Parse(body).RootElement.GetProperty("text").GetProperty("content").GetString();
            var checks = check(query);
            Received.Enqueue(new WebhookRequest(query, checks.ToDictionary(c => c.Name, c => c.Matched), content));
            Console.WriteLine(channel + ": " + string.Join(", ", checks.Select(c => c.Name + (c.Matched ? " matched" : " did not match"))) + "; text: " + content);

            var failed = checks.FirstOrDefault(c => !c.Matched);
            var answer = failed.Name == null
                ? new { errcode = 0, errmsg = "ok" }
                : new { errcode = failed.Errcode, errmsg = failed.Name + " does not match" };
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(answer));
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
