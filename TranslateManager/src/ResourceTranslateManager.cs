/*
 * Keeps one lazily created object that looks up named strings in the resources tied to its own
 * type, using either the culture from ConfigurationSettings or a given one. Found text has its
 * "#NL" and "#TAB" markers turned into newline and tab; a missing or empty entry yields an empty
 * string.
 */
namespace TranslateManager {
    using System;
    using SettingsLib;

    using System.Text;

    using System.Resources;
    using System.Globalization;

    public sealed class ResourceTranslateManager {

        private static ResourceTranslateManager instance = null;
        private static object syncRoot = new Object();

        private ResourceManager resourceManager;

        public static ResourceTranslateManager Instance {
            get {
                // The lock makes concurrent first callers share one object.
                lock(syncRoot) {
                    if(instance == null) {
                        instance = new ResourceTranslateManager();
                    }
                }

                return instance;
            }
        }

        private ResourceTranslateManager() {
            // ResourceManager(Type) locates resources named after this type's full name in its
            // assembly.
            resourceManager = new ResourceManager(this.GetType());
        }

        public string GetString(string name) {
            string str = resourceManager.GetString(name, ConfigurationSettings.CurrentCulture);
            if(StringHelper.HasValue(str)) {
                // For example, "A#NLB#TABC" becomes "A", newline, "B", tab, "C".
                return str.Replace("#NL", "\n").Replace("#TAB", "\t");
            }
            return string.Empty;
        }

        public string GetString(string name, CultureInfo culture) {
            string str = resourceManager.GetString(name, culture);
            if(StringHelper.HasValue(str)) {
                return str.Replace("#NL", "\n").Replace("#TAB", "\t");
            }
            return string.Empty;
        }
    }
}
