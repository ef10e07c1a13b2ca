/*
 * Declares one program segment, split into an edge part and a segment part, and declares a
 * bit-flag enum of alarm kinds in Data.Alarms.Enums. Times are strings, the temperature is a
 * double, and the other levels are bytes of 0..255.
 */
using Data.Enums;

namespace Data
{
    public interface ISegment
    {
        int Id { get; set; }

        short Number 
        {
            get;
            set;
        }

        string EdgeTime
        {
            get;
            set;
        }

        /// <summary>
        /// The edge fan and air flap are nullable, unlike SegmentFan and SegmentAirflap, so an
        /// implementation can report no value for them.
        /// </summary>
        byte? EdgeFan
        {
            get;
            set;
        }

        byte? EdgeAirflap
        {
            get;
            set;
        }

        double SegmentTemperature
        {
            get;
            set;
        }

        string SegmentTime
        {
            get;
            set;
        }

        byte SegmentFan
        {
            get;
            set;
        }

        byte SegmentAirflap
        { 
            get;
            set;
        }

        byte SegmentHumidity
        {
            get;
            set;
        }

        byte SegmentLight1 
        {
            get;
            set;
        }

        byte SegmentLight2 
        {
            get;
            set;
        }

        byte SegmentLight3
        {
            get;
            set;
        }

        /// <summary>
        /// dodatowe wyjścia
        /// </summary>
        OtherOutputs SegmentOutputs
        {
            get;
            set;
        }
    }

    namespace Alarms
    {
        namespace Enums
        {
            /// <summary>
            /// Each alarm takes its own bit, so alarms combine with OR; for example, Temperature |
            /// OpenDoor gives 1 + 8 = 9, and None (0) means no bit is set.
            /// </summary>
            public enum Alarms
            {
                None = 0,

                Temperature = (1 << 0),

                Humidity = (1 << 1),

                Additional = (1 << 2),

                OpenDoor = (1 << 3)
            }
        }
    }
}
