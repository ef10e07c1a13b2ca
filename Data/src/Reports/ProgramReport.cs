/*
 * Groups the data for a program report: the device's process details, the program that ran, and an
 * array of per-segment statistics. TopDeviceProcessInfo is declared beside ProgramReport rather
 * than inside it. It carries the device serial number together with the program's start and end
 * times.
 */
using Data.Program;

namespace Data.Reports
{
    public class ProgramReport
    {
        #region properties
        private TopDeviceProcessInfo _topDeviceProcessInfo;
        public TopDeviceProcessInfo TopDeviceProcessInfo
        {
            get { return _topDeviceProcessInfo; }
            set { _topDeviceProcessInfo = value; }
        }
        private IProgram _program;
        public IProgram Program
        {
            get { return _program; }
            set { _program = value; }
        }

        private TopSegmentStatistic[] _segmentStatistic;
        public TopSegmentStatistic[] SegmentStatistic
        {
            get { return _segmentStatistic; }
            set { _segmentStatistic = value; }
        }
        #endregion
    }
        public class TopDeviceProcessInfo
        {
            private string _serialNumber;
            public string SerialNumber
            {
                get { return _serialNumber; }
                set { _serialNumber = value; }
            }

            /// <summary>
            /// Non-nullable times default to DateTime.MinValue, so an unset start or end time
            /// cannot be detected by checking for null.
            /// </summary>
            private System.DateTime _programStartTime;
            public System.DateTime ProgramStartTime
            {
                get { return _programStartTime; }
                set { _programStartTime = value; }
            }

            private System.DateTime _programEndTime;
            public System.DateTime ProgramEndTime
            {
                get { return _programEndTime; }
                set { _programEndTime = value; }
            }
        }
}
