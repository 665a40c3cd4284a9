/*
 * Contract for sending one message, whose Type value chooses the channel.
 */
namespace Jalrano.Notice
{
    public interface INoticeService
    {
        void Send(Models.BaseInfoModel baseInfoModel);
    }
}
