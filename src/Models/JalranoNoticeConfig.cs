namespace Jalrano.Notice.Models
{
    /// <summary>
    /// Bound from the "JalranoNotice" section; any channel may be absent and then must be set on
    /// each message.
    /// </summary>
    public class JalranoNoticeConfig
    {
        public DingDingNoticeConfig DingDing { get; set; }
        public MailNoticeConfig Mail { get; set; }
        public WXWorkNoticeConfig WorkWeChat { get; set; }
    }
}
