/*
 * Holds the process-wide service provider that Program builds at start; forms and services resolve
 * their repositories and services from it with GetRequiredService / GetService.
 */
using System;

namespace Norvovik
{
    public static class Servisi
    {
        public static IServiceProvider ServiceProvider { get; set; }
    }
}
