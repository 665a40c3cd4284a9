/*
 * Channel selector read by NoticeService.Send; SMS has no handler and throws there.
 */
namespace Jalrano.Notice.Models
{
    public enum NoticType
    {
        DingDing,
        SMS,
        Mail,
        WorkWeChat,
    }
}
