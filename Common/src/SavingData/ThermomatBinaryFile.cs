/*
 * Stores recordings of a thermomat device with up to 16 sensor slots in a binary file and reads
 * them back. A file starts with a header: application version, device name, address, device type
 * byte, description, and one enabled flag per sensor. Point records follow, each holding a
 * DateTime in ToBinary form and then, for each of the 16 slots in order, a presence flag plus a
 * value the reader takes as a double when the flag is set. SaveAs writes a whole file,
 * ContinuousSaving appends one point and rewrites the header when the sensor selection is marked
 * dirty, and LoadThermomatData reads either back, so the write and read helpers must change
 * together.
 */
namespace Common.SavingData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using FileData = Common.FileData;
    using Data.View;
    using Data.Enums;

    public class ThermomatBinaryFile
    {
        /// <summary>
        /// The field order here is the file format. ReadDeviceInfoHeader reads the same fields in
        /// the same order with matching types, so an added field must go into both at the same
        /// position.
        /// </summary>
        private static void AddDeviceInfoHeader(IThermomatDevice device, BinaryWriter writer)
        {
            var binaryfile = new Common.FileData.BinaryFile();
            // The version goes first, through the shared BinaryFile helper, and
            // GetApplicationVersion consumes it again on load.
            binaryfile.SetApplicationVersion(writer);
            writer.Write(device.DeviceName);
            // The reader takes the address back with ReadInt32, so it has to stay a 4-byte integer
            // on disk.
            writer.Write(device.Address);
            // The device type is narrowed to one byte, so only values from 0 to 255 survive the
            // round trip.
            writer.Write((byte)device.DeviceType);
            writer.Write(device.DeviceDescription);
            // Writes one flag per sensor. The reader loops over the SensorsCount of a fresh
            // ThermomatSettings, so that count has to equal this device's count for the point
            // records to line up.
            for (int n = 0; n < device.ThermomatSettings.SensorsCount(); ++n)
            {
                writer.Write(device.ThermomatSettings.GetSensor(n));
            }
        }

        /// <summary>
        /// Rebuilds a ThermomatDevice from the header. The length-prefixed strings that
        /// BinaryReader.ReadString expects are the ones BinaryWriter.Write(string) produces.
        /// </summary>
        private static IThermomatDevice ReadDeviceInfoHeader(BinaryReader reader)
        {
            var binaryfile = new Common.FileData.BinaryFile();
            binaryfile.GetApplicationVersion(reader);

            IThermomatDevice device = new Data.ThermomatDevice();
            device.DeviceName = reader.ReadString();
            device.Address = reader.ReadInt32();
            device.DeviceType = (DeviceType)reader.ReadByte();
            device.DeviceDescription = reader.ReadString();
            // A fresh settings object supplies the sensor count used for the flag loop, then
            // receives each enabled flag through SetSensor.
            device.ThermomatSettings = new Data.ThermomatSettings();
            for(int i = 0; i< device.ThermomatSettings.SensorsCount(); ++i)
            {
                device.ThermomatSettings.SetSensor(i, reader.ReadBoolean());
            }
            return device;
        }

        /// <summary>
        /// Writes one record: the date as the 64-bit ToBinary value, which keeps the DateTimeKind,
        /// then 16 slots in sensor order. Each slot is a boolean and, only when the reading exists
        /// and that sensor is enabled, the value. For example, enabled readings on sensors 1, 2 and
        /// 5 give 8 + 16 + 3 × 8 = 48 bytes when the reader takes each value as an 8-byte double.
        /// </summary>
        private static void AddPoint(IThermomatDevice device, Data.ThermomatRecorderPointValue pointValue, BinaryWriter writer)
        {
            writer.Write(pointValue.Date.ToBinary());
            // An enabled sensor with no reading and a disabled sensor with a reading are both
            // written as a single false byte.
            if (pointValue.Sensor1Value.HasValue && device.ThermomatSettings.GetSensor(0))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor1Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor2Value.HasValue && device.ThermomatSettings.GetSensor(1))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor2Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor3Value.HasValue && device.ThermomatSettings.GetSensor(2))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor3Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor4Value.HasValue && device.ThermomatSettings.GetSensor(3))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor4Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor5Value.HasValue && device.ThermomatSettings.GetSensor(4))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor5Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor6Value.HasValue && device.ThermomatSettings.GetSensor(5))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor6Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor7Value.HasValue && device.ThermomatSettings.GetSensor(6))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor7Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor8Value.HasValue && device.ThermomatSettings.GetSensor(7))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor8Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor9Value.HasValue && device.ThermomatSettings.GetSensor(8))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor9Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor10Value.HasValue && device.ThermomatSettings.GetSensor(9))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor10Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor11Value.HasValue && device.ThermomatSettings.GetSensor(10))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor11Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor12Value.HasValue && device.ThermomatSettings.GetSensor(11))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor12Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor13Value.HasValue && device.ThermomatSettings.GetSensor(12))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor13Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor14Value.HasValue && device.ThermomatSettings.GetSensor(13))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor14Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor15Value.HasValue && device.ThermomatSettings.GetSensor(14))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor15Value.Value);
            }
            else
            {
                writer.Write(false);
            }
            if (pointValue.Sensor16Value.HasValue && device.ThermomatSettings.GetSensor(15))
            {
                writer.Write(true);
                writer.Write(pointValue.Sensor16Value.Value);
            }
            else
            {
                writer.Write(false);
            }
        }

        /// <summary>
        /// Writes the device information header.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public static void AddDeviceInfoHeader(IThermomatDevice device, FileStream stream)
        {
            // Writes only the header. Disposing the writer closes the caller's stream, so nothing
            // more can be written to that stream afterwards.
            BinaryWriter writer = new BinaryWriter(stream);
            using (writer)
            {
                AddDeviceInfoHeader(device, writer);
            }
        }

        /// <summary>
        /// Reads the header, then reads records until the byte count taken from the stream length
        /// runs out. The list is created before any reading, so a file with only a header yields an
        /// empty list.
        /// </summary>
        public static void LoadThermomatData(out IThermomatDevice device, out IList<Data.ThermomatRecorderPointValue> recorder, FileStream stream)
        {
            // The length is taken once up front. Each read then subtracts what it consumed: 8
            // bytes for the date, 1 per flag and 8 per value.
            long len = stream.Length;
            recorder = new List<Data.ThermomatRecorderPointValue>();
            BinaryReader reader = new BinaryReader(stream);
            using (reader)
            {
                device = ReadDeviceInfoHeader(reader);
                // Subtracts the header bytes. Their size varies with the string lengths, so it is
                // measured as the stream position after the header was read.
                len -= reader.BaseStream.Position;
                // A file that ends inside a record makes the BinaryReader throw
                // EndOfStreamException, and no list is returned.
                while (len > 0)
                {
                    Data.ThermomatRecorderPointValue pointValue = new Data.ThermomatRecorderPointValue();
                    pointValue.Date = DateTime.FromBinary(reader.ReadInt64());
                    len -= sizeof(long);
                    bool isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    // A value is read only when its flag is true and the sensor is enabled in the
                    // header, mirroring AddPoint. The enabled flags in the header therefore have
                    // to be the ones in force when the points were written, or value bytes would
                    // be read as the next flag.
                    if (isSensorValue && device.ThermomatSettings.GetSensor(0))
                    {
                        pointValue.Sensor1Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(1))
                    {
                        pointValue.Sensor2Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(2))
                    {
                        pointValue.Sensor3Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(3))
                    {
                        pointValue.Sensor4Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(4))
                    {
                        pointValue.Sensor5Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(5))
                    {
                        pointValue.Sensor6Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(6))
                    {
                        pointValue.Sensor7Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(7))
                    {
                        pointValue.Sensor8Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(8))
                    {
                        pointValue.Sensor9Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(9))
                    {
                        pointValue.Sensor10Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(10))
                    {
                        pointValue.Sensor11Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(11))
                    {
                        pointValue.Sensor12Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(12))
                    {
                        pointValue.Sensor13Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(13))
                    {
                        pointValue.Sensor14Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(14))
                    {
                        pointValue.Sensor15Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    isSensorValue = reader.ReadBoolean();
                    len -= sizeof(bool);
                    if (isSensorValue && device.ThermomatSettings.GetSensor(15))
                    {
                        pointValue.Sensor16Value = reader.ReadDouble();
                        len -= sizeof(double);
                    }
                    // A record is added even when none of its sensors had a value; only its date
                    // is then set.
                    recorder.Add(pointValue);
                }
            }
        }

        /// <summary>
        /// Appends one point to a file on disk, opening the file and closing it again on every
        /// call.
        /// </summary>
        public static void ContinuousSaving(string filename, Data.View.IThermomatDevice device, Data.ThermomatRecorderPointValue point)
        {
            // OpenOrCreate leaves the position at zero, so a header written next goes to the start
            // of the file, over any bytes already there.
            FileStream fileStream = System.IO.File.Open(filename, FileMode.OpenOrCreate);
            BinaryWriter writer = new BinaryWriter(fileStream);
            using (writer)
            {
                // The header is written only when the sensor selection is marked dirty. The flag
                // is cleared afterwards so later calls append points alone, and with settings that
                // are not dirty a new file gets no header.
                if(device.ThermomatSettings != null && device.ThermomatSettings.IsSensorsDirty)
                {
                    AddDeviceInfoHeader(device, writer);
                    device.ThermomatSettings.IsSensorsDirty = false;
                }
                
                // Moving to the end turns the point into an append, whether or not a header was
                // just written.
                writer.BaseStream.Position = writer.BaseStream.Length;
                AddPoint(device, point, writer);
            }
        }
        /// <summary>
        /// Saves the specified recorder.
        /// </summary>
        public static void SaveAs(IThermomatDevice device, IList<Data.ThermomatRecorderPointValue> recorder, FileStream stream)
        {
            // Writes the header once and then every point in list order. Disposing the writer
            // closes the caller's stream.
            BinaryWriter writer = new BinaryWriter(stream);
            using (writer)
            {
                AddDeviceInfoHeader(device, writer);
                foreach (var pointValue in recorder)
                {
                    AddPoint(device, pointValue, writer);
                }
            }
        }
    }
}
