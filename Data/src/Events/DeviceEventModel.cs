/*
 * Holds one device event: a numeric id, a time, a LoggerEventType code, description text and an
 * untyped value. Each is stored and returned by a plain property without checks.
 */
using System;

namespace Data.Events
{
    public class DeviceEventModel
    {
        private int _id;
        private DateTime _date;
        private LoggerEventType _code;
        private string _description;
        /// <summary>
        /// Typed as object, so readers must cast it and check for null.
        /// </summary>
        private object _value;

        #region Public properties

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public LoggerEventType Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #endregion

    }
}
