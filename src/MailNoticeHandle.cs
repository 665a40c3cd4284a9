/*
 * Sends one e-mail through SMTP. Handle takes the message's own server config before the bound one
 * and builds a MailMessage from the model's recipients, subject, body, attachments and encoding.
 * It then applies only the client options the model sets and sends synchronously, disposing the
 * SmtpClient afterwards.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Jalrano.Notice
{
    public class MailNoticeHandle : NoticeHandleBase
    {
        private readonly Models.MailInfoModel mailmodel;
        private readonly Models.JalranoNoticeConfig noticeConfig;

        public MailNoticeHandle(Models.JalranoNoticeConfig noticeConfig, Models.MailInfoModel mailmodel)
        {
            this.noticeConfig = noticeConfig;
            this.mailmodel = mailmodel;
        }

        /// <summary>
        /// Returns the message's config when set, else the bound section's, else null.
        /// </summary>
        private Models.MailNoticeConfig GetConfig()
        {
            //优先使用发送是的用户设置
            if (mailmodel.Config != null)
            {
                return mailmodel.Config;
            }

            //使用认证配置文件 里面的东西 
            if (noticeConfig.Mail != null)
            {
                return noticeConfig.Mail;
            }

            return mailmodel.Config;
        }

        public override void Handle()
        {
            Models.MailNoticeConfig config = GetConfig();
            if (config == null) throw new ArgumentNullException(" Mail config is  null");

            MailMessage mailMessage = new MailMessage
            {
                From = new System.Net.Mail.MailAddress(config.Address, config.Name),
            };

            // The model starts To, CC and Bcc as empty lists, so an unset list adds no recipients.
            foreach (var item in mailmodel.To)
            {
                mailMessage.To.Add(item);
            }

            foreach (var item in mailmodel.CC)
            {
                mailMessage.CC.Add(item);
            }

            foreach (var item in mailmodel.Bcc)
            {
                mailMessage.Bcc.Add(item);
            }

            mailMessage.Subject = mailmodel.Subject;
            // Body wins when it has text; when Body is null or empty, the shared Content is sent
            // instead.
            if (!string.IsNullOrEmpty(mailmodel.Body))
            {
                mailMessage.Body = mailmodel.Body;
            }
            else
            {
                mailMessage.Body = mailmodel.Content;
            }

            // Attachments defaults to null in the model, hence the check here and not for the
            // recipient lists.
            if (mailmodel.Attachments != null)
            {
                foreach (var item in mailmodel.Attachments)
                {
                    mailMessage.Attachments.Add(item);
                }
            }
            mailMessage.IsBodyHtml = mailmodel.IsBodyHtml;

            // One encoding, UTF-8 unless the model sets another, covers both subject and body.
            mailMessage.SubjectEncoding = mailmodel.Encoding;
            mailMessage.BodyEncoding = mailmodel.Encoding;
            using (var client = new SmtpClient(config.Host, config.Port))
            {
                client.Credentials = new NetworkCredential(config.Account, config.Password);
                // Credentials are set first; turning on default credentials afterwards makes the
                // client use those instead of the account and password. False is not set, as on
                // some runtimes setting it clears the account and password.
                if (mailmodel.UseDefaultCredentials == true)
                {
                    client.UseDefaultCredentials = mailmodel.UseDefaultCredentials.Value;
                }

                // EnableSsl and Timeout are copied only when given, so an unset value keeps the
                // SmtpClient default, such as 100000 ms for Timeout.
                if (mailmodel.EnableSsl.HasValue)
                {
                    client.EnableSsl = mailmodel.EnableSsl.Value;
                }

                if (mailmodel.Timeout.HasValue)
                {
                    client.Timeout = mailmodel.Timeout.Value;
                }
                client.Send(mailMessage);
            }
        }
    }
}
