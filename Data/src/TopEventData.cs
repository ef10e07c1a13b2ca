/*
 * Records one logged event as plain properties: an id, a timestamp, text fields, and a
 * LoggerEventType code with an attached value of any type.
 */
using Data.Events;
using System;

namespace Data
{
    /// <summary>
    /// Marked serializable, so runtime serialization covers every instance field; whatever object
    /// is stored in Value must itself be serializable, or serializing the event fails.
    /// </summary>
    [Serializable]
    public class TopEventData
    {
        private int id;
        /// <summary>
        /// A non-nullable DateTime, so an event created without a date reads DateTime.MinValue.
        /// </summary>
        private DateTime date;
        private string eventName;
        private string description;
        private string source;
        /// <summary>
        /// Type and Category are free text kept alongside the typed Code; nothing here keeps them
        /// in step.
        /// </summary>
        private string type;
        private string category;

        public TopEventData()
        {

        }

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                id = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                date = value;
            }
        }

        public string EventName
        {
            get
            {
                return this.eventName;
            }
            set
            {
                eventName = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                description = value;
            }
        }

        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                source = value;
            }
        }

        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                type = value;
            }
        }

        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                category = value;
            }
        }

        public LoggerEventType Code { get; set; }
        /// <summary>
        /// Typed as object, so value types stored here are boxed, and callers must cast when
        /// reading.
        /// </summary>
        public object Value { get; set; }
    }
}
