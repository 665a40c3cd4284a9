/*
 * Common message data: Type selects the channel in NoticeService.Send, and Content holds the text
 * to send.
 */
using System;

namespace Jalrano.Notice.Models
{
    public class BaseInfoModel
    {
        public virtual NoticType Type { get; set; }
        public string Content { get; set; }
    }
}
