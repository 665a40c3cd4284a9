using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace NoticeStubs
{
    /// <summary>
    /// Starts the stand-ins for the DingTalk robot, the WeCom webhook and an SMTP server on the
    /// addresses of a settings file's "JalranoNotice" section, and prints what each receives.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var section = JsonDocument.Parse(File.ReadAllText(args[0])).RootElement.GetProperty("JalranoNotice");
            string Get(string channel, string key) => section.GetProperty(channel).GetProperty(key).ToString();

            using (new DingTalkRobotStub(Get("DingDing", "Url"), Get("DingDing", "AccessToken"), Get("DingDing", "Secret")))
            using (new WeComWebhookStub(Get("WorkWeChat", "Url"), Get("WorkWeChat", "Key")))
            using (new SmtpStub(int.Parse(Get("Mail", "Port"))))
            {
                Console.WriteLine("Stand-ins listening; Ctrl+C stops them.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
