namespace Communication.Network
{
    /// <summary>
    /// The touch panel's command and reply words. Commands that take an argument end in the
    /// delimiter; DISABLED_* hold one empty field for each field of the block they replace.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Separates fields in every text frame. SetSettings also ends each block with it, so an
        /// empty field is just two delimiters in a row.
        /// </summary>
        public const string DATA_DELIMITER = ";";
        /// <summary>
        /// Fixed culture for parsing device decimals, so "21.5" reads the same whatever the local
        /// regional settings are.
        /// </summary>
        public const string CULTURE_INFO = "en-US";
        /// <summary>
        /// Uses a 24-hour clock. It is used both for a delayed program start and for setting the
        /// device clock.
        /// </summary>
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        public const string ERROR_TIMEOUT = "ERROR_TIMEOUT";
        /// <summary>
        /// Sent in place of an absent alarm value. Also received as the whole body of an empty
        /// last-event reply or statistic entry.
        /// </summary>
        public const string NO_DATA = "NO_DATA";

        /// <summary>
        /// Commands that end in the delimiter take their argument appended directly, e.g. "LOG_IN;"
        /// + "admin;pwd".
        /// </summary>
        public const string LOG_IN = "LOG_IN;";
        public const string LOG_OUT = "LOG_OUT";
        public const string LOG_IN_RESPONSE_SUCCESS = "LOG_IN_SUCCESS";
        public const string LOG_IN_RESPONSE_ERROR_INCORRECT_DETAILS = "LOG_IN_ERROR_INCORRECT_DETAILS";
        public const string LOG_IN_RESPONSE_ERROR_LIMIT = "LOG_IN_ERROR_LIMIT";
        public const string LOG_IN_RESPONSE_ERROR_USER_LOGGED = "LOG_IN_ERROR_USER_LOGGED";

        public const string STATE = "STATE";
        public const string SOFTWARE_VERSION_GET = "SOFTWARE_VERSION_GET";
        public const string TOUCH_SCREEN_CALIBRATION = "TOUCH_SCREEN_CALIBRATION";
        public const string TOUCH_SCREEN_CALIBRATION_RESPONSE_SUCCESS = "TOUCH_SCREEN_CALIBRATION_SUCCESS";
        public const string BACKLIGHT_SET = "BACKLIGHT_SET;";
        public const string BACKLIGHT_SET_RESPONSE_SUCCESS = "BACKLIGHT_SET_SUCCESS";
        public const string APPLICATION_CLOSE = "APPLICATION_CLOSE";

        public const string RECORDER_DATA = "RECORDER_DATA";
        public const string RECORDER_GET_COUNT = "RECORDER_GET_COUNT";
        /// <summary>
        /// Also used to step through event downloads, not only recorder downloads.
        /// </summary>
        public const string RECORDER_NEXT = "RECORDER_NEXT";
        public const string RECORDER_NO_MORE_DATA = "RECORDER_NO_MORE_DATA";
        public const string RECORDER_CLEAR = "RECORDER_CLEAR";
        public const string RECORDER_CLEAR_RESPONSE_SUCCESS = "RECORDER_CLEAR_SUCCESS";
        public const string ABORT_DATA_DOWNLOADING = "ABORT_DATA_DOWNLOADING";

        public const string LAST_EVENT = "LAST_EVENT";
        public const string DATA_LAST_EVENT = "DATA_LAST_EVENT";
        public const string CLEAR_LAST_EVENT = "CLEAR_LAST_EVENT";
        public const string CLEAR_LAST_EVENT_RESPONSE_SUCCESS = "CLEAR_LAST_EVENT_SUCCESS";
        public const string EVENTS_GET_COUNT = "EVENTS_GET_COUNT";
        public const string EVENTS_CLEAR = "EVENTS_CLEAR";
        public const string EVENTS_CLEAR_RESPONSE_SUCCESS = "EVENTS_CLEAR_SUCCESS";

        public const string PROGRAM_LIST = "PROGRAM_LIST";
        public const string GET_PROGRAM = "GET_PROGRAM;";
        public const string INSERT_PROGRAM = "INSERT_PROGRAM;";
        public const string UPDATE_PROGRAM = "UPDATE_PROGRAM;";
        public const string DELETE_PROGRAM = "DELETE_PROGRAM;";
        public const string START = "START;";
        public const string STOP = "STOP";
        public const string PROGRAM_USER_COUNT = "PROGRAM_USER_COUNT";

        public const string GET_STATISTICS = "GET_STATISTICS";
        public const string GET_STATISTIC_FROM_PROGRAM = "GET_STATISTIC_FROM_PROGRAM";
        public const string GET_STATISTIC_FROM_PROGRAM_ERROR_NO_DATA = "GET_STATISTIC_FROM_PROGRAM_ERROR_NO_DATA";

        public const string USERS_LIST = "USERS_LIST";
        public const string USERS_COUNT = "USERS_COUNT";
        public const string GET_USER = "GET_USER;";
        public const string INSERT_USER = "INSERT_USER;";
        public const string UPDATE_USER = "UPDATE_USER;";
        public const string DELETE_USER = "DELETE_USER;";

        public const string GET_ALL_SETTINGS = "GET_ALL_SETTINGS";
        public const string GET_ALL_SETTINGS_ERROR = "GET_ALL_SETTINGS_ERROR";
        public const string SET_ALL_SETTINGS = "SET_ALL_SETTINGS;";
        public const string SET_ALL_SETTINGS_RESPONSE_SUCCESS = "SET_ALL_SETTINGS_SUCCESS";

        /// <summary>
        /// Device-side language words. GetCompatibleLanguageName maps the native display names onto
        /// these.
        /// </summary>
        public const string LANGUAGE_NEDERLANDS = "NEDERLANDS";
        public const string LANGUAGE_RUSSIAN = "RUSSIAN";
        public const string LANGUAGE_POLISH = "POLISH";
        public const string LANGUAGE_GERMAN = "GERMAN";
        public const string LANGUAGE_FRENCH = "FRENCH";
        public const string LANGUAGE_ITALIAN = "ITALIAN";
        public const string LANGUAGE_SPANISH = "SPANISH";

        /// <summary>
        /// Stands in for the five UART fields: protocol, baud index, baud rate, interval and Modbus
        /// address.
        /// </summary>
        public const string DISABLED_UART = ";;;;;";
        /// <summary>
        /// Stands in for the two protection temperature fields.
        /// </summary>
        public const string DISABLED_SECURITY = ";;";
        /// <summary>
        /// Stands in for five temperature corrections and three humidity points.
        /// </summary>
        public const string DISABLED_COMPENSATION = ";;;;;;;;";
        /// <summary>
        /// Four empty fields. SetSettings sends this for the defrosting block and also for the SMS
        /// block, which has four fields too.
        /// </summary>
        public const string DISABLED_TEST = ";;;;";
        /// <summary>
        /// Stands in for the three compensation fields.
        /// </summary>
        public const string DISABLED_COMPENSATION_COMPOSITION = ";;;";
        /// <summary>
        /// Stands in for the nine e-mail fields, including the alarming flag.
        /// </summary>
        public const string DISABLED_EMAIL_COMPOSITION = ";;;;;;;;;";
    }
}
