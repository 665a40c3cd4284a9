/*
 * Builds the service from empty settings and checks that Send refuses what it cannot send: an SMS
 * notice or an undefined NoticType throws Exception, and each channel model with no settings
 * throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.Notice.Tests
{
    public class NoticeServiceTests
    {
        /// <summary>
        /// Joins the library as a host does: an in-memory configuration and AddJalranoNotice.
        /// </summary>
        internal static INoticeService NewService(Dictionary<string, string> settings)
        {
            // An in-memory configuration stands where a host's would, so tests choose every
            // setting key.
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
            return new ServiceCollection()
                .AddJalranoNotice(configuration)
                .BuildServiceProvider()
                .GetRequiredService<INoticeService>();
        }

        public static TheoryData<Models.BaseInfoModel, Type> Unsendable => new TheoryData<Models.BaseInfoModel, Type>
        {
            { new Models.BaseInfoModel { Type = Models.NoticType.SMS }, typeof(Exception) },
            { new Models.BaseInfoModel { Type = (Models.NoticType)99 }, typeof(Exception) },
            { new Models.DingDingInfoModel { Content = "x" }, typeof(ArgumentNullException) },
            { new Models.MailInfoModel { Content = "x" }, typeof(ArgumentNullException) },
            { new Models.WechatCorpModel { Content = "x" }, typeof(ArgumentNullException) },
        };

        [Theory]
        [MemberData(nameof(Unsendable))]
        public void Send_UnsupportedTypeOrNoSettings_Throws(Models.BaseInfoModel model, Type expected)
        {
            var service = NewService(new Dictionary<string, string>());

            // Assert.IsType demands the exact type, so the Exception rows pass only for a plain
            // System.Exception, not a subclass, and Record.Exception gives null when nothing is
            // thrown, which fails too.
            Assert.IsType(expected, Record.Exception(() => service.Send(model)));
        }
    }
}
