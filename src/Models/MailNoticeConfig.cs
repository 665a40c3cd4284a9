/*
 * Server settings: Address and Name form the sender, Host and Port the SMTP endpoint, and Account
 * and Password the credentials.
 */
namespace Jalrano.Notice.Models
{
    public class MailNoticeConfig
    {
        public string Address { get; set; }

        public string Name { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }
    }
}
