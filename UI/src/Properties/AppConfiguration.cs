namespace UI.Properties
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    internal sealed class AppConfiguration : global::System.Configuration.ApplicationSettingsBase
    {
        private static AppConfiguration defaultInstance = ((AppConfiguration)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppConfiguration())));

        public static AppConfiguration Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The interface language: Polish, English or Czech.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Polish")]
        public string Language
        {
            get { return ((string)(this["Language"])); }
            set { this["Language"] = value; }
        }
    }
}
