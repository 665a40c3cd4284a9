/*
 * Sends a text message to a DingTalk robot webhook. Handle takes the message's own config before
 * the bound one and signs a millisecond timestamp with the secret through SignKey. It then posts
 * the JSON body, with the token, timestamp and signature in the query string. A failed transport,
 * an HTTP error or a non-zero errcode raises an exception.
 */
using RestSharp;
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace Jalrano.Notice
{
    public class DingDingNoticeHandle : NoticeHandleBase
    {
        private readonly Models.DingDingInfoModel ddingmodel;
        private readonly Models.JalranoNoticeConfig noticeConfig;

        public DingDingNoticeHandle(Models.JalranoNoticeConfig noticeConfig, Models.DingDingInfoModel ddingmodel)
        {
            this.noticeConfig = noticeConfig;
            this.ddingmodel = ddingmodel;
        }

        /// <summary>
        /// Returns the message's config when set, else the bound section's, else null, which Handle
        /// turns into an exception.
        /// </summary>
        private Models.DingDingNoticeConfig GetConfig()
        {
            //优先使用发送是的用户设置

            if (ddingmodel.Config != null)
            {
                return ddingmodel.Config;
            }

            //使用认证配置文件 里面的东西 
            if (noticeConfig.DingDing != null)
            {
                return noticeConfig.DingDing;
            }

            return ddingmodel.Config;
        }

        public override void Handle()
        {
            var config = GetConfig();
            if (config == null)  throw new ArgumentNullException(" dingding config is  null");

            var content = new { msgtype = "text", text = new { content = ddingmodel.Content } };
            // Level 2 gives milliseconds since the Unix epoch. The same string goes into both the
            // signature and the query, so the two must match.
            string time = Utility.UnixTimeUtil.DtToUnix(System.DateTime.Now, 2);
            string sign = SignKey(config.Secret, time);
            var client = new RestClient(config.Url + "?access_token=" + config.AccessToken + "&timestamp=" + time + "&sign=" + sign);
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.AddParameter(
                "application/json",
                Utility.JsonExtend.ToJson(content),
                ParameterType.RequestBody);
            // Execute does not throw on a failed request; the outcome is judged below. The reply
            // is parsed only when IsSuccessful is true, and a reply with no errcode casts to null,
            // which counts as failure.
            IRestResponse response = client.Execute(request);
            // A transport error, an HTTP error or a non-zero errcode in the reply fails the send.
            if (!response.IsSuccessful || (int?)Utility.JsonExtend.ToJObject(response.Content)["errcode"] != 0)
            {
                throw new Exception(" dingding send failed: " + (response.ErrorMessage ?? response.Content));
            }
        }

        /// <summary>
        /// Computes HMAC-SHA256 keyed with the secret over the timestamp, a newline and the secret.
        /// The hash is then Base64-encoded and URL-encoded so its +, / and = characters survive in
        /// the query string.
        /// </summary>
        private static string SignKey(string secret, string timestamp)
        {
            string stringToSign = timestamp + "\n" + secret;
            var signature = string.Empty;
            using (HMACSHA256 algorithm = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                signature = System.Web.HttpUtility.UrlEncode(Convert.ToBase64String(algorithm.ComputeHash(Encoding.UTF8.GetBytes(stringToSign))), Encoding.UTF8);
            }
            return signature;
        }
    }
}
