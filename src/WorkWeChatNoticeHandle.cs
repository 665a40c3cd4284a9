/*
 * Handle that always throws NotSupportedException; NoticeService routes WorkWeChat to
 * WechatCorpNoticeHandle instead.
 */
using System;

namespace Jalrano.Notice
{
    public class WorkWeChatNoticeHandle : NoticeHandleBase
    {
        public WorkWeChatNoticeHandle()
        {
        }

        public override void Handle()
        {
            throw new NotSupportedException();
        }
    }
}
