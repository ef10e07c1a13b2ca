/*
 * Builds the option lists the program offers for selection: program types, measuring intervals,
 * languages, user roles, start types, protection classes, UART protocols, baud rates, and
 * compensation modes and speeds. Each method creates a new list on every call, so a caller may
 * change what it gets without affecting later calls. Most lists translate their display text
 * through ResourceTranslateManager. They use ConfigurationSettings.CurrentCulture at call time, so
 * a list built before a culture change keeps the old text until it is fetched again. Several lists
 * also read ConfigurationSettings.Company and return fewer entries for GALTEREN, so positions in
 * those lists differ between companies.
 */
using System.Collections.Generic;
using CalviRo.Data.Dictionary;
using SettingsLib;
using SettingsLib.Enum;
using TranslateManager;


namespace Data.Dictionary
{
    /// <summary>
    /// All members are static, and none keeps a cached list between calls.
    /// </summary>
    public static class Dictionaries
    {
        /// <summary>
        /// Lists program types in a fixed order: electrical program, district heating program,
        /// electrical project, district heating project. For GALTEREN only the two electrical
        /// entries are returned.
        /// </summary>
        public static IList<CalviRo.Data.Dictionary.Dictionary> GetProgramType()
        {
            IList<CalviRo.Data.Dictionary.Dictionary> result = new List<CalviRo.Data.Dictionary.Dictionary>();
            // The label is the translated program word, a space, and the translated electrical
            // word. That last part is lowered by ToLower without arguments, which uses the
            // thread's current culture rather than ConfigurationSettings.CurrentCulture. The third
            // argument is string.Empty for every entry in this list.
            string s = ResourceTranslateManager.Instance.GetString("dictionaryProgram", ConfigurationSettings.CurrentCulture) + " " + ResourceTranslateManager.Instance.GetString("dictionaryByElectrical", ConfigurationSettings.CurrentCulture).ToLower();
            result.Add(new CalviRo.Data.Dictionary.Dictionary(ProgramType.ElectricalEquipment, s, string.Empty));

            // The district heating entries are left out for GALTEREN, so an index into this list
            // gives a different program type depending on the company.
            if (ConfigurationSettings.Company != SettingsLib.Enum.Company.GALTEREN)
            {
                s = ResourceTranslateManager.Instance.GetString("dictionaryProgram", ConfigurationSettings.CurrentCulture) + " " + ResourceTranslateManager.Instance.GetString("dictionaryByDistrict", ConfigurationSettings.CurrentCulture).ToLower();
                result.Add(new CalviRo.Data.Dictionary.Dictionary(ProgramType.DistrictHeatingMeter, s, string.Empty));
            }

            // This entry is added after the district heating program entry. For other companies it
            // sits at index 2, and for GALTEREN it moves to index 1.
            s = ResourceTranslateManager.Instance.GetString("dictionaryProject", ConfigurationSettings.CurrentCulture) + " " + ResourceTranslateManager.Instance.GetString("dictionaryByElectrical", ConfigurationSettings.CurrentCulture).ToLower();
            result.Add(new CalviRo.Data.Dictionary.Dictionary(ProgramType.ElectricalEquipmentInProject, s, string.Empty));

            if (ConfigurationSettings.Company != SettingsLib.Enum.Company.GALTEREN)
            {

                s = ResourceTranslateManager.Instance.GetString("dictionaryProject", ConfigurationSettings.CurrentCulture) + " " + ResourceTranslateManager.Instance.GetString("dictionaryByDistrict", ConfigurationSettings.CurrentCulture).ToLower();
                result.Add(new CalviRo.Data.Dictionary.Dictionary(ProgramType.DistrictHeatingMeterInProject, s, string.Empty));
            }
            return result;
        }

        /// <summary>
        /// Returns the eight ProgramInterval values in order of increasing length, from Minutes3 to
        /// Daily. Nothing is translated here: both strings of each entry are passed exactly as
        /// written.
        /// </summary>
        public static IList<CalviRo.Data.Dictionary.Dictionary> GetIntervalValues()
        {
            IList<CalviRo.Data.Dictionary.Dictionary> result = new List<CalviRo.Data.Dictionary.Dictionary>();

            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Minutes3, "dictionaryIntervalk1", "periodi3min"));
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Minutes15, "dictionaryIntervalk2", "periodi15min"));
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Minutes30, "dictionaryIntervalk3", "periodi30min"));
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Minutes45, "dictionaryIntervalk4", "periodi45min"));
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Hours1, "dictionaryIntervalk5", "periodi60min"));
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Hours2, "dictionaryIntervalk6", "periodi120min"));
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Hours4, "dictionaryIntervalk7", "periodi240min"));
            // Daily is the last entry, at index 7.
            result.Add(new CalviRo.Data.Dictionary.Dictionary(SettingsLib.Enum.ProgramInterval.Daily, "dictionaryIntervalk8", "periodiPoDanima"));

            return result;
        }

        /// <summary>
        /// Each entry passes the translated language name first and the key it was looked up by
        /// second. Other companies get nine entries, and GALTEREN gets two.
        /// </summary>
        public static IList<CalviRo.Data.Dictionary.Dictionary> GetLanguages()
        {
            IList<CalviRo.Data.Dictionary.Dictionary> result = new List<CalviRo.Data.Dictionary.Dictionary>();

            string s = ResourceTranslateManager.Instance.GetString("mainLanguageSR", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageSR"));

            s = ResourceTranslateManager.Instance.GetString("mainLanguageSRLatin", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageSRLatin"));

            // GALTEREN gets only the two Serbian variants, and every other company also gets the
            // other listed languages.
            if (ConfigurationSettings.Company != SettingsLib.Enum.Company.GALTEREN)
            {

                s = ResourceTranslateManager.Instance.GetString("mainLanguageDE", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageDE"));

                s = ResourceTranslateManager.Instance.GetString("mainLanguageDK", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageDK"));

                s = ResourceTranslateManager.Instance.GetString("mainLanguageHR", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageHR"));

                s = ResourceTranslateManager.Instance.GetString("mainLanguagePL", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguagePL"));

                s = ResourceTranslateManager.Instance.GetString("mainLanguageRO", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageRO"));

                s = ResourceTranslateManager.Instance.GetString("mainLanguageSE", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageSE"));

                s = ResourceTranslateManager.Instance.GetString("mainLanguageSI", ConfigurationSettings.CurrentCulture);
                result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "mainLanguageSI"));
            }
            return result;
        }

        /// <summary>
        /// Two roles, administrator first, each with its translated text and its key. Unlike
        /// several other lists, this one does not depend on the company.
        /// </summary>
        public static IList<CalviRo.Data.Dictionary.Dictionary> GetUserRoles()
        {
            IList<CalviRo.Data.Dictionary.Dictionary> result = new List<CalviRo.Data.Dictionary.Dictionary>();

            string s = ResourceTranslateManager.Instance.GetString("userManagementRoleAdministrator", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "userManagementRoleAdministrator"));

            s = ResourceTranslateManager.Instance.GetString("userManagementRoleUser", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "userManagementRoleUser"));

            return result;
        }

        /// <summary>
        /// Three start types in a fixed order: real clock, date, then moment press. Each entry
        /// pairs translated text with its key, as in the language list.
        /// </summary>
        public static IList<CalviRo.Data.Dictionary.Dictionary> GetProgramStartType()
        {
            IList<CalviRo.Data.Dictionary.Dictionary> result = new List<CalviRo.Data.Dictionary.Dictionary>();
            string s = ResourceTranslateManager.Instance.GetString("groupBoxProgramStartTypeClockReal", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "groupBoxProgramStartTypeClockReal"));

            s = ResourceTranslateManager.Instance.GetString("groupBoxProgramStartTypeDate", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "groupBoxProgramStartTypeDate"));

            s = ResourceTranslateManager.Instance.GetString("groupBoxProgramStartTypeMomentPress", ConfigurationSettings.CurrentCulture);
            result.Add(new CalviRo.Data.Dictionary.Dictionary(s, "groupBoxProgramStartTypeMomentPress"));

            return result;
        }

        public static IList<CalviRo.Data.Dictionary.Dictionary> GetProtectionClass()
        {
            // Only the group word is translated. Each name is that word with a letter appended
            // directly, with no space, so a translated word W gives WA, WB, WC, WD and WF. The
            // second strings are fixed codes passed as they stand.
            string group = ResourceTranslateManager.Instance.GetString("dictionaryProtectionClassGrupa", ConfigurationSettings.CurrentCulture);
            return new List<CalviRo.Data.Dictionary.Dictionary>()
            {
                new CalviRo.Data.Dictionary.Dictionary(group+"A", "IP20"),
                new CalviRo.Data.Dictionary.Dictionary(group+"B", "AciPK44C"),
                new CalviRo.Data.Dictionary.Dictionary(group+"C", "IPAciPK54"),
                new CalviRo.Data.Dictionary.Dictionary(group+"D", "IPAci65"),
                new CalviRo.Data.Dictionary.Dictionary(group+"F", "Ip655f")
            };
        }

        public static IList<CalviRo.Data.Dictionary.Dictionary> GetUartProtocol()
        {

            // For most protocols the two strings are identical. SAMADEVA_SW, MODBUS and TEST carry
            // a differently written second string, so code matching on one string must not assume
            // it equals the other. GALTEREN gets six entries, and other companies get nine.
            var result = new List<CalviRo.Data.Dictionary.Dictionary>()
            {
                new CalviRo.Data.Dictionary.Dictionary("DLMS","DLMS"),
                new CalviRo.Data.Dictionary.Dictionary("IIC","IIC"),
                new CalviRo.Data.Dictionary.Dictionary("SAMADEVA_TEST","SAMADEVA_TEST"),
                new CalviRo.Data.Dictionary.Dictionary("SAMADEVA_SW","SAMADEVASW"),
                new CalviRo.Data.Dictionary.Dictionary("MODBUS","Modbus"),
                new CalviRo.Data.Dictionary.Dictionary("TEST","Test")
            };
            // The three extra protocols are added at the end of the list and only when the company
            // is not GALTEREN.
            if (ConfigurationSettings.Company != SettingsLib.Enum.Company.GALTEREN)
            {
                // These are appended after TEST, so for other companies AC41 sits at index 6.
                result.Add(new CalviRo.Data.Dictionary.Dictionary("AC41","AC41"));
                result.Add(new CalviRo.Data.Dictionary.Dictionary("AC44","AC44"));
                result.Add(new CalviRo.Data.Dictionary.Dictionary("HASDLMS","HASDLMS"));
            }
            return result;
        }

        public static IList<CalviRo.Data.Dictionary.Dictionary> GetUartBaudrate()
        {
            // Baud rates are given as text in both strings, so callers must parse them to get
            // numbers. The order is not numeric: index 0 is 9600, index 1 is 19200 and index 2 is
            // 1800, so choosing by position does not follow the rate.
            return new List<CalviRo.Data.Dictionary.Dictionary>()
            {
                new CalviRo.Data.Dictionary.Dictionary("9600","9600"),
                new CalviRo.Data.Dictionary.Dictionary("19200", "19200"),
                new CalviRo.Data.Dictionary.Dictionary("1800","1800"),
                new CalviRo.Data.Dictionary.Dictionary("2400","2400"),
                new CalviRo.Data.Dictionary.Dictionary("4800","4800"),
                new CalviRo.Data.Dictionary.Dictionary("38400","38400"),
                new CalviRo.Data.Dictionary.Dictionary("57600","57600"),
                new CalviRo.Data.Dictionary.Dictionary("74880","74880"),
                new CalviRo.Data.Dictionary.Dictionary("115200","115200")
            };
        }

        /// <summary>
        /// Each entry carries an integer as its first argument and null as its fourth. The integers
        /// do not follow list order: position 0 holds 2, position 1 holds 0 and position 2 holds 1.
        /// A caller must therefore map by the integer, not by the index.
        /// </summary>
        public static IList<CalviRo.Data.Dictionary.Dictionary> GetCompensationMode()
        {
            var result = new List<CalviRo.Data.Dictionary.Dictionary>();

            // Each text is translated and then lowered with the thread's current culture. The
            // third argument is not always the key the text was looked up by: this first text
            // comes from electricalCompensationConstant but carries COMPENSATION_MODE_OFF.
            string s = ResourceTranslateManager.Instance.GetString("electricalCompensationConstant", ConfigurationSettings.CurrentCulture).ToLower();
            result.Add(new CalviRo.Data.Dictionary.Dictionary(2, s, "COMPENSATION_MODE_OFF", null));

            s = ResourceTranslateManager.Instance.GetString("COMPENSATION_MODE_ON", ConfigurationSettings.CurrentCulture).ToLower();
            result.Add(new CalviRo.Data.Dictionary.Dictionary(0, s, "COMPENSATION_MODE_ON", null));

            s = ResourceTranslateManager.Instance.GetString("electricalCompensationAutomatic", ConfigurationSettings.CurrentCulture).ToLower();
            result.Add(new CalviRo.Data.Dictionary.Dictionary(1, s, "electricalCompensationAutomatic", null));

            return result;
        }

        public static IList<CalviRo.Data.Dictionary.Dictionary> GetCompensationSpeed()
        {
            // Here the integers 0 to 4 match the list index, and the list order is medium,
            // minimum, maximum, fast, slow. Nothing is translated: both strings of each entry are
            // the same key, passed as it stands.
            return new List<CalviRo.Data.Dictionary.Dictionary>()
            {
                new CalviRo.Data.Dictionary.Dictionary(0,"dictionaryMedium","dictionaryMedium", null),
                new CalviRo.Data.Dictionary.Dictionary(1,"dictionaryMinimum","dictionaryMinimum", null),
                new CalviRo.Data.Dictionary.Dictionary(2,"dictionaryMaximum","dictionaryMaximum", null),
                new CalviRo.Data.Dictionary.Dictionary(3,"dictionaryFast","dictionaryFast", null),
                new CalviRo.Data.Dictionary.Dictionary(4,"dictionarySlow", "dictionarySlow", null)
            };
        }


    }
}
