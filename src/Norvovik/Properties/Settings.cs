using System;
using System.Configuration;

namespace Norvovik.Properties
{
    // This class allows you to handle specific events on the settings class:
    //  The SettingsSaving event is raised before the setting values are saved.
    internal sealed partial class Settings
    {
        public Settings()
        {
            SettingsSaving += SettingsSavingEventHandler;
        }

        /// <summary>
        /// Under Mono the user.config writer stores every setting that was never assigned as an
        /// empty value, so the next start would read blanks instead of the defaults (FormOpcije
        /// saves all settings at once); each value is assigned to itself first, so the value in
        /// force is written.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            foreach (SettingsPropertyValue vrijednost in PropertyValues)
            {
                if (vrijednost.PropertyValue != null)
                    vrijednost.PropertyValue = vrijednost.PropertyValue;
            }
        }
    }
}
