/*
 * Parses a channel name and a text from the command line. It builds the notice service from
 * appsettings.json through AddJalranoNotice, fills the model that fits the channel, sends it and
 * prints the outcome. It returns 2 on too few arguments, 1 with the exception's message when
 * building, parsing or sending throws, and 0 once Send returns.
 */
using System;
using System.Net.Mail;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Jalrano.Notice.Example
{
    /// <summary>
    /// Sends one notice as a host does, with the settings of appsettings.json.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The channel and the text are both required; the third argument, a recipient, is used
            // only by the Mail branch.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: <DingDing|Mail|WorkWeChat|SMS> <text> [recipient]");
                return 2;
            }

            try
            {
                // appsettings.json is looked up beside the executable, not in the working
                // directory, and AddJsonFile without the optional flag makes Build throw when it
                // is missing, which the catch turns into exit code 1.
                var configuration = new ConfigurationBuilder()
                    .SetBasePath(AppContext.BaseDirectory)
                    .AddJsonFile("appsettings.json")
                    .Build();
                var service = new ServiceCollection()
                    .AddJalranoNotice(configuration)
                    .BuildServiceProvider()
                    .GetRequiredService<INoticeService>();

                Models.BaseInfoModel model;
                switch (args[0])
                {
                    case "DingDing":
                        model = new Models.DingDingInfoModel();
                        break;
                    case "Mail":
                        var mail = new Models.MailInfoModel { Subject = "Jalrano.Notice example" };
                        // Without a third argument no recipient is added here.
                        if (args.Length > 2)
                        {
                            mail.To.Add(new MailAddress(args[2]));
                        }
                        model = mail;
                        break;
                    case "WorkWeChat":
                        model = new Models.WechatCorpModel();
                        break;
                    default:
                        // Any other name, SMS among them, goes through Enum.Parse, which is
                        // case-sensitive here and throws for a name NoticType lacks, ending with
                        // exit code 1.
                        model = new Models.BaseInfoModel { Type = Enum.Parse<Models.NoticType>(args[0]) };
                        break;
                }
                model.Content = args[1];

                service.Send(model);
                Console.WriteLine("sent");
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
