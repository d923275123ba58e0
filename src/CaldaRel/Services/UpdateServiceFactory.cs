/*
 * One UpdateService for the main program (Instance) and one for the updater itself
 * (InstanceUpdater), each created on first use; the caller sets its configuration.
 */
namespace CaldaRel.Services
{
    public static class UpdateServiceFactory
    {
        private static UpdateService _instance;
        private static UpdateService _instanceUpdater;

        public static UpdateService Instance => _instance ??= new UpdateService();

        public static UpdateService InstanceUpdater => _instanceUpdater ??= new UpdateService();
    }
}
