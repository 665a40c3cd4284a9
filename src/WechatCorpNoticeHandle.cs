/*
 * Posts a text message to a WeChat Work group-robot webhook. Handle takes the message's config
 * before the bound one and puts the key in the URL. It sends JSON shaped as msgtype plus
 * text.content. A failed request, an HTTP error or a non-zero errcode raises an exception.
 */
using Newtonsoft.Json;
using RestSharp;
using System;

namespace Jalrano.Notice
{
    public class WechatCorpNoticeHandle : NoticeHandleBase
    {
        private readonly Models.WechatCorpModel wechatCorp;
        private readonly Models.JalranoNoticeConfig noticeConfig;

        public WechatCorpNoticeHandle(Models.JalranoNoticeConfig noticeConfig, Models.WechatCorpModel wechatCorp)
        {
            this.noticeConfig = noticeConfig;
            this.wechatCorp = wechatCorp;
        }

        /// <summary>
        /// Returns the message's config first, then the bound section's, else null.
        /// </summary>
        private Models.WXWorkNoticeConfig GetConfig()
        {
            if (wechatCorp.Config != null)
            {
                return wechatCorp.Config;
            }

            //使用认证配置文件 里面的东西 
            if (noticeConfig.WorkWeChat != null)
            {
                return noticeConfig.WorkWeChat;
            }

            return null;
        }

        public override void Handle()
        {
            var content = new { msgtype = "text", text = new { content = wechatCorp.Content } };
            var config = GetConfig();
            if (config == null) throw new ArgumentNullException(" dingding config is  null");

            // The key is the only query parameter.
            var client = new RestClient(config.Url + "?key=" + config.Key);
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.AddParameter("application/json", JsonConvert.SerializeObject(content), ParameterType.RequestBody);
            // The reply is parsed only when IsSuccessful holds; a missing errcode casts to null
            // and counts as failure.
            IRestResponse response = client.Execute(request);
            // A transport error, an HTTP error or a non-zero errcode in the reply fails the send.
            if (!response.IsSuccessful || (int?)Utility.JsonExtend.ToJObject(response.Content)["errcode"] != 0)
            {
                throw new Exception(" wechat send failed: " + (response.ErrorMessage ?? response.Content));
            }
        }
    }
}
