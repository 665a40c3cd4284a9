using System;

namespace Jalrano.Notice.Models
{
    public class WechatCorpModel : BaseInfoModel
    {
        /// <summary>
        /// Fixed so the service routes this model to the WeCom handle.
        /// </summary>
        public override Models.NoticType Type => Models.NoticType.WorkWeChat;
        public WXWorkNoticeConfig Config { get; set; }
    }

    /// <summary>
    /// 企业微信
    /// </summary>
    public class WXWorkNoticeConfig
    {
        /// <summary>
        /// Webhook key placed directly in the request URL.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The webhook's send address; the handle adds the key.
        /// </summary>
        public string Url { get; set; } = "https://qyapi.weixin.qq.com/cgi-bin/webhook/send";

        public WXWorkNoticeConfig()
        {
        }
    }
}
