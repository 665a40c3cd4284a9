/*
 * Dispatches a message to a channel handle according to its Type. Each Send reads the current
 * bound options, builds a new handle from them and the message, and runs it synchronously, so
 * handles keep no state between sends. SMS and unlisted types throw.
 */
using System;
using System.Collections.Concurrent;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Jalrano.Notice
{
    public class NoticeService : INoticeService
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ConcurrentDictionary<string, INoticeService> _dict;
        public NoticeService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _dict = new ConcurrentDictionary<string, INoticeService>();
        }

        public void Send(Models.BaseInfoModel baseInfoModel)
        {
            // Resolved on every call; IOptions gives the value bound from the configuration
            // section.
            var config = _serviceProvider.GetService<IOptions<Models.JalranoNoticeConfig>>().Value;
            switch (baseInfoModel.Type)
            {
                case Models.NoticType.DingDing:
                    // DingDing uses as, while Mail and WorkWeChat use casts that throw
                    // InvalidCastException when Type names a channel that the object's class does
                    // not match.
                    var ddmodel = baseInfoModel as Models.DingDingInfoModel;
                    DingDingNoticeHandle dingDingNoticeHandle = new DingDingNoticeHandle(config, ddmodel);
                    dingDingNoticeHandle.Handle();
                    break;

                case Models.NoticType.SMS:
                    throw new Exception(" 暂不支持 ");

                case Models.NoticType.Mail:
                    var mailmodel = (Models.MailInfoModel)baseInfoModel;
                    MailNoticeHandle mailNoticeHandle = new MailNoticeHandle(config, mailmodel);
                    mailNoticeHandle.Handle();
                    break;

                // WorkWeChat is served by WechatCorpNoticeHandle, not by WorkWeChatNoticeHandle.
                case Models.NoticType.WorkWeChat:
                    var wechatmodel = (Models.WechatCorpModel)baseInfoModel;
                    WechatCorpNoticeHandle wechatCorpNoticeHandle = new WechatCorpNoticeHandle(config, wechatmodel);
                    wechatCorpNoticeHandle.Handle();
                    break;
                default:
                    throw new Exception(" 未知类型 ");
            }
        }
    }
}
