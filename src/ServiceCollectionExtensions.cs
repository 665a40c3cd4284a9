using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
namespace Jalrano.Notice
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Binds the "JalranoNotice" configuration section and registers the service as a
        /// singleton.
        /// </summary>
        public static IServiceCollection AddJalranoNotice(
            this IServiceCollection services,
            IConfiguration Configuration)
        {
            services.Configure<Models.JalranoNoticeConfig>(Configuration.GetSection("JalranoNotice"));
            services.AddSingleton<INoticeService, NoticeService>();
            return services;
        }
    }
}
