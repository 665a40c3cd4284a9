using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using MimeKit;
using netDumbster.smtp;

namespace NoticeStubs
{
    /// <summary>
    /// Stand-in for an SMTP server: the netDumbster fake server on 127.0.0.1, printing each mail.
    /// </summary>
    public class SmtpStub : IDisposable
    {
        private readonly SimpleSmtpServer server;

        /// <summary>
        /// Every mail, parsed, in the order it arrived.
        /// </summary>
        public ConcurrentQueue<MimeMessage> Received { get; } = new ConcurrentQueue<MimeMessage>();

        public SmtpStub(int port)
        {
            server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(port).Build();
            server.MessageReceived += (sender, args) =>
            {
                var mail = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(args.Message.Data)));
                Received.Enqueue(mail);
                Console.WriteLine("Mail: from " + mail.From + ", to " + mail.To + ", cc " + mail.Cc + ", subject " + mail.Subject + "; body: " + mail.TextBody);
            };
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }
}
