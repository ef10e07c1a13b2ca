/*
 * Holds one program's settings and a segment array whose length is managed by the Segments setter,
 * and defines Segment, the per-segment bag of values that array holds. Segments rebuilds the
 * array, keeps existing entries up to the smaller of the old and new counts, and records the old
 * count in SegmentsBeforeEdit. The indexer reads and writes the array directly, so Segments must
 * be set to a positive count before any index is used; until then the array is null. Save and
 * Update only set their out flag to false.
 */
using Data.Enums;
using Data.View;
using TranslateManager;

namespace Data.Program
{
    public class Program : IProgram
    {
        private object _id;
        private int _userId;
        private string _userName;
        private string _programName;
        private ProgramType _programType;
        private short _segments;
        private byte _interval;
        private byte _cycle;
        private string _startDelay;
        private SettingsLib.SecurityClass _protectionClass;
        private short _protectionUnderTemp;
        private short _protectionOverTemp;
        /// <summary>
        /// Backing array for the indexer; it is null until Segments is first set, and after each
        /// set its length equals _segments.
        /// </summary>
        private ISegment[] _segment;
        /// <summary>
        /// Starts as seven null entries; the SevenDayWorkTime setter can replace it with an array
        /// of any length, or with null.
        /// </summary>
        private string[] _sevenDaysWorkTime = new string[7];
        /// <summary>
        /// Holds the count that was in effect just before the latest Segments set; it stays 0 until
        /// the first set.
        /// </summary>
        private short _segments_before_edit;
        private StartProgramType _startProgramType;
        private System.DateTime? _startDate;
        #region -- IProgram Members --

        /// <summary>
        /// Get or set program identifier
        /// </summary>
        public object Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Get or set user identifier
        /// </summary>
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Get or set user name (email)
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string ProgramName
        {
            get { return _programName; }
            set { _programName = value; }
        }

        public ProgramType ProgramType
        {
            get { return _programType; }
            set { _programType = value; }
        }

        public short Segments
        {
            get { return _segments; }
            // Builds a new array at the new length instead of resizing in place. Example: with 5
            // segments, setting 3 keeps entries 0 to 2, drops 3 and 4, and SegmentsBeforeEdit
            // becomes 5. Setting 6 after that keeps entries 0 to 2 and leaves 3 to 5 null. On the
            // first set the old count is 0, so nothing is read from the null array.
            set
            {
                short copyCount;
                // The copy count is the smaller of the old and new counts, so the loop never reads
                // past the end of either array.
                if (_segments > value)
                    copyCount = value;
                else
                    copyCount = _segments;
                // Captured before _segments changes, so it keeps the previous count; setting the
                // same count twice leaves both values equal.
                _segments_before_edit = _segments;
                _segments = value;
                // A negative value makes this allocation throw.
                ISegment[] newSegments = new ISegment[_segments];
                for (var i = 0; i < copyCount; i++)
                {
                    if (_segment[i] != null)
                        newSegments[i] = _segment[i];
                }
                _segment = newSegments;
            }
        }

/// <summary>
/// Gets the count of program segments before edit
/// </summary>
        public short SegmentsBeforeEdit
        {
            get { return _segments_before_edit; }
        }

        public byte Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public byte Cycle
        {
            get { return _cycle; }
            set
            {
               
                _cycle = value;
            }
        }

        public string StartDelay
        {
            get { return _startDelay; }
            set { _startDelay = value; }
        }

        public SettingsLib.SecurityClass ProtectionClass
        {
            get { return _protectionClass; }
            set { _protectionClass = value; }
        }

        public short ProtectionUnderTemp
        {
            get { return _protectionUnderTemp; }
            set { _protectionUnderTemp = value; }
        }

        public short ProtectionOverTemp
        {
            get { return _protectionOverTemp; }
            set { _protectionOverTemp = value; }
        }

        /// <summary>
        /// Indexes straight into the segment array, so it throws if Segments has not been set yet
        /// or if the index is outside 0 to Segments minus 1.
        /// </summary>
        public ISegment this[int index]
        {
            get { return _segment[index]; }
            set { _segment[index] = value; }
        }

        /// <summary>
        /// Get or set working time in seven days
        /// </summary>
        public string[] SevenDayWorkTime
        {
            get { return _sevenDaysWorkTime; }
            set { _sevenDaysWorkTime = value; }
        }

        public StartProgramType StartProgramType
        {
            get { return _startProgramType; }
            set { _startProgramType = value; }
        }
        public System.DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        #endregion

        /// <summary>
        /// Only sets IsSaved to false; no other state is touched.
        /// </summary>
        public void Save(out bool IsSaved)
        {
            IsSaved = false;
        }

        public void Update(out bool IsUpdated)
        {
            IsUpdated = false;
        }
    }
	
    /// <summary>
    /// Plain bag of one segment's values. The two time strings start empty rather than null. The
    /// edge fan and airflap are nullable, so an unset value stays distinct from 0. SegmentLight2
    /// and SegmentLight3 start at 255, while SegmentLight1 starts at 0.
    /// </summary>
    public class Segment:ISegment
    {
        private int _id;
        private short _number;
        private string _edgeTime = "";
        private byte? _edgeFan;
        private byte? _edgeAirflap;
        private double _segmentTemperature;
        private string _segmentTime = "";
        private byte _segmentFan;
        private byte _segmentAirflap;
        private byte _segmentHumidity;
        private byte _segmentLight1;
        private byte _segmentLight2 = 255;
        private byte _segmentLight3 = 255;
        private OtherOutputs _segmentOutputs;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public short Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string EdgeTime
        {
            get { return _edgeTime; }
            set { _edgeTime = value; }
        }

        public byte? EdgeFan
        {
            get { return _edgeFan; }
            set { _edgeFan = value; }
        }

        public byte? EdgeAirflap
        {
            get { return _edgeAirflap; }
            set { _edgeAirflap = value; }
        }

        public double SegmentTemperature
        {
            get { return _segmentTemperature; }
            set { _segmentTemperature = value; }
        }

        public string SegmentTime
        {
            get { return _segmentTime; }
            set { _segmentTime = value; }
        }

        public byte SegmentFan
        {
            get { return _segmentFan; }
            set { _segmentFan = value; }
        }

        public byte SegmentAirflap
        {
            get { return _segmentAirflap; }
            set { _segmentAirflap = value; }
        }

        public byte SegmentHumidity
        {
            get { return _segmentHumidity; }
            set { _segmentHumidity = value; }
        }

        public byte SegmentLight1
        {
            get { return _segmentLight1; }
            set { _segmentLight1 = value; }
        }

        public byte SegmentLight2
        {
            get { return _segmentLight2; }
            set { _segmentLight2 = value; }
        }

        public byte SegmentLight3
        {
            get { return _segmentLight3; }
            set { _segmentLight3 = value; }
        }

        public OtherOutputs SegmentOutputs
        {
            get { return _segmentOutputs; }
            set { _segmentOutputs = value; }
        }
    }
}
