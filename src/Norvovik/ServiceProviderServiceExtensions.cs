/*
 * GetRequiredService / GetService on Servisi.ServiceProvider for the program's own namespaces, so
 * their files resolve services without importing Microsoft.Extensions.DependencyInjection.
 */
using System;

namespace Norvovik
{
    public static class ServiceProviderServiceExtensions
    {
        public static T GetRequiredService<T>(this IServiceProvider provider)
        {
            return Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<T>(provider);
        }

        public static T GetService<T>(this IServiceProvider provider)
        {
            return Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetService<T>(provider);
        }
    }
}
