/*
 * Holds summary figures for one segment: the minimum, maximum and average of temperature and
 * humidity, plus a recorder count. The values are only stored here, never computed.
 */
using Data.Enums;

namespace Data
{
    public class TopSegmentStatistic
    {
        /// <summary>
        /// A byte, so segment ids above 255 cannot be represented.
        /// </summary>
        private byte segmentId;
        /// <summary>
        /// All six statistics are nullable, so a missing figure reads null rather than 0; for
        /// example, a segment with no humidity data can leave all three humidity values null.
        /// </summary>
        private float? temperatureMinimum;
        private float? temperatureMaximum;
        private float? temperatureAvarage;
        private float? humidityMinimum;
        private float? humidityMaximum;
        private float? humidityAvarage;
        /// <summary>
        /// Stored independently of the statistics; nothing checks that a count of 0 comes with null
        /// figures.
        /// </summary>
        private int recorderCount;

        public TopSegmentStatistic()
        {
        }

        public byte SegmentId
        {
            get
            {
                return this.segmentId;
            }
            set
            {
                this.segmentId = value;
            }
        }

        public float? TemperatureMinimum
        {
            get
            {
                return this.temperatureMinimum;
            }
            set
            {
                this.temperatureMinimum = value;
            }
        }

        public float? TemperatureMaximum
        {
            get { return this.temperatureMaximum; }
            set { this.temperatureMaximum = value; }
        }

        public float? TemperatureAvarage
        {
            get { return this.temperatureAvarage; }
            set { this.temperatureAvarage = value; }
        }

        public float? HumidityMinimum
        {
            get { return this.humidityMinimum; }
            set { this.humidityMinimum = value; }
        }

        public float? HumidityMaximum
        {
            get { return this.humidityMaximum; }
            set { this.humidityMaximum = value; }
        }

        public float? HumidityAvarage
        {
            get { return this.humidityAvarage; }
            set { this.humidityAvarage = value; }
        }

        public int RecorderCount
        {
            get { return this.recorderCount; }
            set { this.recorderCount = value; }
        }
    }
}
