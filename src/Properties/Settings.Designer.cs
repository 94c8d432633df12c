namespace Talrilia.Projects.NorreTor.Properties
{
    /// <summary>
    /// The program's settings, as Settings.settings describes them; App.config holds their values.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The post migration script file. Empty means scripts.txt in the working directory.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ScriptsFilePath
        {
            get
            {
                return ((string)(this["ScriptsFilePath"]));
            }
        }
    }
}
