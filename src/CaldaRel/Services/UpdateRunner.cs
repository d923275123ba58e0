/*
 * Starts an update service's version check off the UI thread. The service answers through its
 * events (Poruka, NewVersionAvailable): for the main program the form asks the user, for the
 * updater its NewVersionAvailable handler downloads and installs at once.
 */
using System.Threading.Tasks;

namespace CaldaRel.Services
{
    public static class UpdateRunner
    {
        public static void RunUpdateCheck(UpdateService updateService)
        {
            Task.Run(() => updateService.GetLatestVersionFromServer());
        }

        public static void RunUpdate(UpdateService updateService)
        {
            Task.Run(() => updateService.GetLatestVersionFromServer());
        }
    }
}
