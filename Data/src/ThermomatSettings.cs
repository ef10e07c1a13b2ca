/*
 * Holds display settings for sixteen detectors: an on/off flag and a fixed curve colour for each
 * index, plus first and last active detector numbers and a dirty flag. Sensor flags are read and
 * written by index, and nothing links them to the dirty flag or to the detector numbers.
 */
using Data.Events;
using SettingsLib;
using System;
using System.Drawing;
using System.Linq;

namespace Data
{
    public class ThermomatSettings
    {
        private bool isDirty = false;

        /// <summary>
        /// Fixed at 16 entries, so valid indexes are 0..15; every flag starts false.
        /// </summary>
        private bool[] sensors = new bool[16];
        private int firstActiveDetector;
        private int lastActiveDetector;

        /// <summary>
        /// Sixteen colours, one per sensor index, so index 0 draws red and index 15 draws yellow.
        /// </summary>
        private Color[] colors = new Color[] {
                                                        Color.Red,
                                                        Color.Blue,
                                                        Color.Lime,
                                                        Color.Gold,
                                                        Color.Purple,
                                                        Color.Black,
                                                        Color.Cyan,
                                                        Color.Magenta,
                                                        Color.Chocolate,
                                                        Color.Crimson,
                                                        Color.Fuchsia,
                                                        Color.Brown,
                                                        Color.Green,
                                                        Color.Orange,
                                                        Color.Pink,
                                                        Color.Yellow
                                                    };

        public ThermomatSettings()
        {

        }
        /// <summary>
        /// Reads the flag directly; an index outside 0..15 throws IndexOutOfRangeException.
        /// </summary>
        public bool GetSensor(int i)
        {
            return sensors[i];
        }

        /// <summary>
        /// SetSensor does not touch this flag, so callers must raise and clear it themselves.
        /// </summary>
        public bool IsSensorsDirty
        {
            get
            {
                return this.isDirty;
            }
            set
            {
                isDirty = value;
            }
        }

        /// <summary>
        /// Counts array slots, not enabled sensors, so it always returns 16.
        /// </summary>
        public int SensorsCount()
        {
            return sensors.Count();
        }

        public void SetSensor(int index, bool value)
        {
            sensors[index] = value;
        }

        /// <summary>
        /// Stored independently of the sensor flags; it is not recomputed when a flag changes.
        /// </summary>
        public int FirstActiveDetector
        {
            get
            {
                return this.firstActiveDetector;
            }
            set
            {
                firstActiveDetector = value;
            }
        }
        public int LastActiveDetector
        {
            get
            {
                return this.lastActiveDetector;
            }
            set
            {
                lastActiveDetector = value;
            }
        }

        /// <summary>
        /// A byte index above 15 throws IndexOutOfRangeException, because the array holds 16
        /// colours.
        /// </summary>
        public Color GetCurveColor(byte index)
        {
            return colors[index];
        }
    }
}
