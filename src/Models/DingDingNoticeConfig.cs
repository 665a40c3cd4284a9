namespace Jalrano.Notice.Models
{
    /// <summary>
    /// Both values are required for the signed robot URL.
    /// </summary>
    public class DingDingNoticeConfig
    {
        public string Secret { get; set; }
        public string AccessToken { get; set; }
    }
}
