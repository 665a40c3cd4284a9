/*
 * DingTalk message whose Type is fixed to DingDing; a set Config takes priority over the bound
 * section.
 */
using System;

namespace Jalrano.Notice.Models
{
    public class DingDingInfoModel : BaseInfoModel
    {
        public override NoticType Type => NoticType.DingDing;

        public string Subject { get; set; }
        public DingDingNoticeConfig Config { get; set; }
    }
}
