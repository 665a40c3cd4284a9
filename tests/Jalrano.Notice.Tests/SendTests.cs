/*
 * Sends notices on each channel through the service that NoticeServiceTests.NewService builds, to
 * stub servers on free loopback ports. It then reads what each stub recorded to check token,
 * signature, key, recipients, subject and text. It also checks that a refused request or an
 * unreachable webhook makes Send throw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using NoticeStubs;
using Xunit;

namespace Jalrano.Notice.Tests
{
    /// <summary>
    /// One send a channel, through AddJalranoNotice, to the stand-ins on free loopback ports.
    /// </summary>
    public class SendTests
    {
        private static int FreePort()
        {
            // Port 0 makes the system pick an unused port; the listener is stopped at once so a
            // stub can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void DingDing_SignedTextArrives_MessageConfigWins_RefusalThrows()
        {
            // The same url configures both the robot and the service, so the robot listens on the
            // path the service posts to.
            string url = "http://127.0.0.1:" + FreePort() + "/robot/send";
            using var robot = new DingTalkRobotStub(url, "token", "secret");
            var service = NoticeServiceTests.NewService(new Dictionary<string, string>
            {
                ["JalranoNotice:DingDing:Url"] = url,
                ["JalranoNotice:DingDing:AccessToken"] = "token",
                ["JalranoNotice:DingDing:Secret"] = "secret",
            });

            // This send uses the configured token and secret; the robot checks sign as the Base64
            // HMAC-SHA256 of timestamp and secret, which received[0].Matched["sign"] asserts
            // below.
            service.Send(new Models.DingDingInfoModel { Content = "你好" });
            // The robot refuses the other token, and the send fails with its errcode.
            Assert.Contains("300001", Assert.Throws<System.Exception>(() => service.Send(new Models.DingDingInfoModel
            {
                Content = "own",
                Config = new Models.DingDingNoticeConfig { Url = url, AccessToken = "other", Secret = "secret" },
            })).Message);

            // The refused request is recorded too, since the stub enqueues before answering, so
            // both arrive in order; the second carries the model's own token "other", which shows
            // the model's Config is used over the configured one.
            var received = robot.Received.ToArray();
            Assert.Equal(2, received.Length);
            Assert.Equal("token", received[0].Query["access_token"]);
            Assert.True(received[0].Matched["sign"]);
            Assert.Equal("你好", received[0].Content);
            Assert.Equal("other", received[1].Query["access_token"]);
        }

        [Fact]
        public void Mail_RecipientsSubjectAndContentArrive()
        {
            // Only the sender address, host and port are set, pointing the service at the local
            // SMTP stub.
            int port = FreePort();
            using var smtp = new SmtpStub(port);
            var service = NoticeServiceTests.NewService(new Dictionary<string, string>
            {
                ["JalranoNotice:Mail:Address"] = "notice@example.com",
                ["JalranoNotice:Mail:Host"] = "127.0.0.1",
                ["JalranoNotice:Mail:Port"] = port.ToString(),
            });
            var mail = new Models.MailInfoModel { Subject = "通知", Content = "你好" };
            mail.To.Add(new MailAddress("a@example.com"));
            mail.To.Add(new MailAddress("b@example.com"));
            mail.CC.Add(new MailAddress("c@example.com"));

            service.Send(mail);

            // Assert.Single also proves exactly one mail arrived, and the To sequence must match
            // the order the recipients were added.
            var received = Assert.Single(smtp.Received);
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, received.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("c@example.com", Assert.Single(received.Cc.Mailboxes).Address);
            Assert.Equal("通知", received.Subject);
            // Trim drops line breaks the body may gain on its way through SMTP.
            Assert.Equal("你好", received.TextBody.Trim());
        }

        [Fact]
        public void WorkWeChat_TextArrivesWithKey_FailureThrows()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/cgi-bin/webhook/send";
            using var webhook = new WeComWebhookStub(url, "key");
            var service = NoticeServiceTests.NewService(new Dictionary<string, string>
            {
                ["JalranoNotice:WorkWeChat:Url"] = url,
                ["JalranoNotice:WorkWeChat:Key"] = "key",
            });

            // The configured key equals the webhook's, so this first send is accepted and
            // recorded.
            service.Send(new Models.WechatCorpModel { Content = "你好" });

            var received = Assert.Single(webhook.Received);
            Assert.True(received.Matched["key"]);
            Assert.Equal("你好", received.Content);

            // A refused key and an unreachable webhook both fail the send.
            var wrongKey = new Models.WXWorkNoticeConfig { Url = url, Key = "other" };
            // FreePort releases its port, so nothing listens here and the request cannot connect.
            var unreachable = new Models.WXWorkNoticeConfig { Url = "http://127.0.0.1:" + FreePort() + "/cgi-bin/webhook/send", Key = "key" };
            // 93000 is the errcode WeComWebhookStub answers with for a key mismatch, and Send must
            // carry it into the exception message.
            Assert.Contains("93000", Assert.Throws<System.Exception>(() => service.Send(new Models.WechatCorpModel { Content = "x", Config = wrongKey })).Message);
            // Assert.Throws wants exactly System.Exception, so a connection failure has to reach
            // the caller as a plain Exception, not a subclass.
            Assert.Throws<System.Exception>(() => service.Send(new Models.WechatCorpModel { Content = "x", Config = unreachable }));
        }
    }
}
