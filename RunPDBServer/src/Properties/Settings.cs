// The settings of RunPDBServer (App.config, applicationSettings/RunPDBServer.Properties.Settings).
namespace RunPDBServer.Properties
{
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance, so Default can be read from several threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped, so the setting is read-only at run time. True applies when
        /// App.config gives no value.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool BackupLogfilesAndDatabase
        {
            get { return (bool)this["BackupLogfilesAndDatabase"]; }
        }
    }
}
