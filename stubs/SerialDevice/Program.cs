// Stand-in for a chamber's controller with its data logger: the device on the far end of the
// serial line. It reads its state (description, serial number, range, sensors, readings, events)
// from the text file named on its command line, then answers the frames of the protocol described
// at the top of Communication.Serial.SerialCommunication on its standard input and output, which
// socat joins to a pseudo-terminal. It ends when its input closes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Data.Enums;
using Data.Events;
using SettingsLib;

namespace SerialDevice
{
    internal static class Program
    {
        private static readonly Encoding Text = Encoding.GetEncoding("ISO-8859-2");
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        private static byte address = 1;
        private static DeviceType type;
        private static DeviceSensor sensors;
        private static short temperatureMin, temperatureMax;
        private static HumiditySensor humiditySensor;
        private static string description = "", serialNumber = "";
        private static readonly List<string[]> readings = new List<string[]>();
        private static readonly List<string[]> events = new List<string[]>();

        private static void Main(string[] args)
        {
            foreach (string line in File.ReadAllLines(args[0], Encoding.UTF8))
            {
                int equals = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || equals < 0)
                {
                    continue;
                }
                string key = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                string[] words = value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (key)
                {
                    case "address": address = byte.Parse(value); break;
                    case "type": type = (DeviceType)Enum.Parse(typeof(DeviceType), value); break;
                    case "description": description = value; break;
                    case "serial": serialNumber = value; break;
                    case "range": temperatureMin = short.Parse(words[0]); temperatureMax = short.Parse(words[1]); break;
                    case "scale":
                        if ((TemperatureScale)Enum.Parse(typeof(TemperatureScale), value) == TemperatureScale.Fahrenheit)
                        {
                            sensors |= DeviceSensor.TemperatureScale;
                        }
                        break;
                    case "sensors":
                        foreach (string word in words)
                        {
                            sensors |= (DeviceSensor)Enum.Parse(typeof(DeviceSensor), word);
                        }
                        break;
                    case "humidity": humiditySensor = (HumiditySensor)Enum.Parse(typeof(HumiditySensor), value); break;
                    case "reading": readings.Add(words); break;
                    case "event": events.Add(words); break;
                    default: throw new InvalidDataException("Unknown key: " + key);
                }
            }

            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            byte[] head = new byte[3];
            while (ReadAll(input, head, 3))
            {
                byte[] frame = new byte[head[2] + 5];
                head.CopyTo(frame, 0);
                if (!ReadAll(input, frame, frame.Length, 3))
                {
                    break;
                }
                byte[] answer = null;
                if (Crc(frame, frame.Length) == 0 && (frame[0] == 0 || frame[0] == address))
                {
                    answer = Answer(frame[1], new BinaryReader(new MemoryStream(frame, 3, frame[2])));
                }
                if (answer != null)
                {
                    byte[] reply = new byte[answer.Length + 5];
                    reply[0] = address;
                    reply[1] = frame[1];
                    reply[2] = (byte)answer.Length;
                    answer.CopyTo(reply, 3);
                    ushort crc = Crc(reply, reply.Length - 2);
                    reply[reply.Length - 2] = (byte)crc;
                    reply[reply.Length - 1] = (byte)(crc >> 8);
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
            }
        }

        /// <summary>
        /// The payload of the answer to a request, or null for a request the device does not
        /// answer (unknown command, no such record).
        /// </summary>
        private static byte[] Answer(byte command, BinaryReader request)
        {
            MemoryStream payload = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(payload);
            switch (command)
            {
                case 0x01:
                    writer.Write((byte)type);
                    writer.Write((short)sensors);
                    writer.Write(temperatureMin);
                    writer.Write(temperatureMax);
                    writer.Write((short)humiditySensor);
                    WriteText(writer, description);
                    WriteText(writer, serialNumber);
                    break;
                case 0x02:
                    byte dataSet = request.ReadByte();
                    if (dataSet > 1)
                    {
                        return null;
                    }
                    writer.Write(dataSet == 0 ? readings.Count : events.Count);
                    break;
                case 0x03:
                    int index = request.ReadInt32();
                    if (index < 0 || index >= readings.Count)
                    {
                        return null;
                    }
                    string[] reading = readings[index];
                    WriteDate(writer, reading[0], reading[1]);
                    writer.Write(byte.Parse(reading[2]));
                    writer.Write((byte)(ProfilePhase)Enum.Parse(typeof(ProfilePhase), reading[3]));
                    int field = 4;
                    foreach (DeviceSensor sensor in new[] { DeviceSensor.TemperatureSensor, DeviceSensor.HumiditySensor, DeviceSensor.AdditionalSensor, DeviceSensor.AmbientTemperatureSensor, DeviceSensor.OpenDoorSensor })
                    {
                        if ((sensors & sensor) == 0)
                        {
                            continue;
                        }
                        string value = reading[field++];
                        writer.Write(value != "-");
                        if (value != "-" && sensor == DeviceSensor.OpenDoorSensor)
                        {
                            writer.Write(value == "open");
                        }
                        else if (value != "-")
                        {
                            writer.Write(float.Parse(value, Invariant));
                        }
                    }
                    break;
                case 0x04:
                    index = request.ReadInt32();
                    if (index < 0 || index >= events.Count)
                    {
                        return null;
                    }
                    string[] deviceEvent = events[index];
                    WriteDate(writer, deviceEvent[0], deviceEvent[1]);
                    writer.Write((byte)(LoggerEventType)Enum.Parse(typeof(LoggerEventType), deviceEvent[2]));
                    writer.Write(deviceEvent.Length > 3 ? float.Parse(deviceEvent[3], Invariant) : 0f);
                    break;
                default:
                    return null;
            }
            return payload.ToArray();
        }

        private static void WriteText(BinaryWriter writer, string text)
        {
            byte[] bytes = Text.GetBytes(text);
            writer.Write((byte)bytes.Length);
            writer.Write(bytes);
        }

        private static void WriteDate(BinaryWriter writer, string date, string time)
        {
            DateTime value = DateTime.ParseExact(date + " " + time, "yyyy-MM-dd HH:mm:ss", Invariant);
            writer.Write(new[] { (byte)value.Second, (byte)value.Minute, (byte)value.Hour, (byte)value.Day, (byte)value.Month, (byte)(value.Year - 2000) });
        }

        private static bool ReadAll(Stream input, byte[] buffer, int count, int offset = 0)
        {
            while (offset < count)
            {
                int read = input.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }

        /// <summary>
        /// CRC-16/MODBUS: reflected polynomial 0xA001, initial value 0xFFFF.
        /// </summary>
        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
