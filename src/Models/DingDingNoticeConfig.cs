namespace Jalrano.Notice.Models
{
    /// <summary>
    /// Both values are required for the signed robot URL.
    /// </summary>
    public class DingDingNoticeConfig
    {
        public string Secret { get; set; }
        public string AccessToken { get; set; }
        /// <summary>
        /// The robot's send address; the query string is added by the handle.
        /// </summary>
        public string Url { get; set; } = "https://oapi.dingtalk.com/robot/send";
    }
}
