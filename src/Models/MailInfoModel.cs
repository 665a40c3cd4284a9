/*
 * Mail message options. Nullable flags left null keep the SmtpClient defaults, and an empty Body
 * gives way to Content.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;

namespace Jalrano.Notice.Models
{
    public class MailInfoModel : BaseInfoModel
    {
        public override NoticType Type => NoticType.Mail;

        public MailNoticeConfig Config { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool IsBodyHtml { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public bool? EnableSsl { get; set; }
        public int? Timeout { get; set; }
        public bool? UseDefaultCredentials { get; set; }
        public List<MailAddress> To { get; set; } = new List<MailAddress>();
        public List<MailAddress> CC { get; set; } = new List<MailAddress>();
        public List<MailAddress> Bcc { get; set; } = new List<MailAddress>();
        /// <summary>
        /// Unlike the recipient lists, this starts as null, and the handle skips it then.
        /// </summary>
        public List<Attachment> Attachments { get; set; }
    }
}
