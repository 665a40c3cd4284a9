using System;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;

namespace NoticeStubs
{
    /// <summary>
    /// Stand-in for the DingTalk group-robot send API: checks access_token, and sign against the
    /// Base64 of HMAC-SHA256 over "timestamp\nsecret" keyed by the secret.
    /// </summary>
    public class DingTalkRobotStub : WebhookStub
    {
        public DingTalkRobotStub(string url, string accessToken, string secret)
            : base("DingDing", url, query => Check(query, accessToken, secret))
        {
        }

        private static (string, bool, int)[] Check(NameValueCollection query, string accessToken, string secret)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                string sign = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(query["timestamp"] + "\n" + secret)));
                return new[] { ("token", query["access_token"] == accessToken, 300001), ("sign", query["sign"] == sign, 310000) };
            }
        }
    }
}
