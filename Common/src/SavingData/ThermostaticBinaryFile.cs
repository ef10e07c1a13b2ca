using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Windows.Forms;

using SettingsLib;

using Common;
using Data;
using Data.Enums;
using Data.View;
using Common.FileData;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Keyboard;
using DevComponents.DotNetBar.Layout;

namespace Common.SavingData
{
    /// <summary>
    /// Klasa odpowiada za zapis i odczyt danych pomiarowych jako strumień binarny
    /// </summary>
    public class ThermostaticBinaryFile
    {
        /// <summary>
        /// All members are static, so an instance is never needed to read or write a file.
        /// </summary>
        public ThermostaticBinaryFile()
        {
        }

        /// <summary>
        /// Zapis danych pomiarowych jako strumień binarny TLG
        /// </summary>
        /// <param name="device">żądane urządzenie</param>
        /// <param name="recorder">Recorder</param>
        /// <param name="stream">strumień binarny</param>
        public static void SaveAs(IDevice device, IList<RecorderPointValue> recorder, FileStream stream)
        {
            // Disposing the BinaryWriter also closes the caller's stream.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            try
            {
                // The header must come first because LoadData reads it first and uses its sensor
                // flags to decide which fields each record contains.
                WriteHead(device, binaryWriter);

                // zapis rekordów pomiarowych
                foreach (var recorderPointValue in recorder)
                {
                    // data (8 bajtów)
                    binaryWriter.Write(recorderPointValue.Date.ToBinary());

                    // Program Segment (1 bajt) 0 - jeśli jest to nie używane
                    binaryWriter.Write(recorderPointValue.ProgramSegment);

                    // Faza profilu ( 1 bajt)
                    binaryWriter.Write((Byte)recorderPointValue.ProfilePhase);

                    // The sensor blocks must follow the order temperature, humidity, additional
                    // temperature, door, which is the order LoadData reads them in. Every record
                    // writes a presence flag for each enabled sensor, followed by the value only
                    // when the flag is true.
                    if (device.IsTemperatureSensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        if (recorderPointValue.Temperature != null)
                        {
                            // SampleExists - wskazuje, że dane wejściowe są
                            binaryWriter.Write(true);

                            // zanotowania temperatury
                            binaryWriter.Write(recorderPointValue.Temperature.Value);
                        }
                        else
                        {
                            // brak wejścia w pamięci
                            binaryWriter.Write(false);
                        }
                    }

                    // The humidity channels are nested, so a second, third or fourth channel is
                    // written only when all lower channels are flagged as well. The reader mirrors
                    // this nesting exactly.
                    if (device.IsHumiditySensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        if (recorderPointValue.Humidity != null)
                        {
                            // SampleExists - wskazuje, że dane wejściowe są wilgotność 1
                            binaryWriter.Write(true);

                            // Humidity
                            binaryWriter.Write(recorderPointValue.Humidity.Value);
                        }
                        else
                        {
                            // brak wejścia w pamięci
                            binaryWriter.Write(false);
                        }

                        // jeżeli mamy więcej niż jeden wilgotności            
                        if (device.HumiditySensor.Has(HumiditySensor.TwoHumidity))
                        {
                            // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                            if (recorderPointValue.HumidityAdditional1 != null)
                            {
                                // SampleExists - wskazuje, że dane wejściowe są wilgotność 2
                                binaryWriter.Write(true);

                                // Humidity
                                binaryWriter.Write(recorderPointValue.HumidityAdditional1.Value);
                            }
                            else
                            {
                                // brak wejścia w pamięci
                                binaryWriter.Write(false);
                            }

                            // jeżeli mamy więcej niż dwa wilgotności            
                            if (device.HumiditySensor.Has(HumiditySensor.ThreeHumidity))
                            {
                                // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                                if (recorderPointValue.HumidityAdditional2 != null)
                                {
                                    // SampleExists - wskazuje, że dane wejściowe są wilgotność 3
                                    binaryWriter.Write(true);

                                    // Humidity
                                    binaryWriter.Write(recorderPointValue.HumidityAdditional2.Value);
                                }
                                else
                                {
                                    // brak wejścia w pamięci
                                    binaryWriter.Write(false);
                                }

                                // jeżeli mamy więcej niż trzy wilgotności            
                                if (device.HumiditySensor.Has(HumiditySensor.FourHumidity))
                                {
                                    // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                                    if (recorderPointValue.HumidityAdditional3 != null)
                                    {
                                        // SampleExists - wskazuje, że dane wejściowe są wilgotność 4
                                        binaryWriter.Write(true);

                                        // Humidity
                                        binaryWriter.Write(recorderPointValue.HumidityAdditional3.Value);
                                    }
                                    else
                                    {
                                        // brak wejścia w pamięci
                                        binaryWriter.Write(false);
                                    }
                                }
                            }
                        }
                    }

                    // This block is skipped when the header flag is false, and the reader then
                    // expects no byte for it.
                    if (device.IsAdditionalTemperatureSensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        if (recorderPointValue.Additional != null)
                        {
                            // SampleExists - wskazuje, że dane wejściowe są
                            binaryWriter.Write(true);

                            // dodatkowe zanotowania temperatury
                            binaryWriter.Write(recorderPointValue.Additional.Value);
                        }
                        else
                        {
                            // brak wejścia w pamięci
                            binaryWriter.Write(false);
                        }
                    }

                    // The door state is written as a presence flag followed by one boolean byte.
                    if (device.IsOpenDoorSensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        if (recorderPointValue.IsDoorOpen != null)
                        {
                            // SampleExists - wskazuje, że dane wejściowe są
                            binaryWriter.Write(true);

                            // stan otwarcia drzwi
                            binaryWriter.Write(recorderPointValue.IsDoorOpen.Value);
                        }
                        else
                        {
                            // brak wejścia w pamięci
                            binaryWriter.Write(false);
                        }
                    }
                }
            }
            finally
            {
                binaryWriter.Dispose();
            }
        }

        /// <summary>
        /// Ciągłe pobieranie danych pomiarowych urządzenia
        /// </summary>
        /// <param name="device">Instancja urządzenia</param>
        /// <param name="point">Punkt pomiaru</param>
        /// <param name="stream">Instancja strumienia binarnego</param>
        public static void ContinuousSaving(IDevice device, RecorderPointValue point, FileStream stream)
        {
            // The using block disposes the writer, which closes the stream, so each call appends
            // exactly one record and then gives up the stream. A new stream must be opened for the
            // next point.
            using (var binaryWriter = new BinaryWriter(stream))
            {
                // data (8 bajtów)
                binaryWriter.Write(point.Date.ToBinary());

                // Program Segment (1 bajt) 0 - jeśli jest to nie używane
                binaryWriter.Write(point.ProgramSegment);

                // Faza profilu ( 1 bajt)
                binaryWriter.Write((byte)(point.ProfilePhase));

                //czujniki Podłączony do odpowiedniej sondy
                if (device.IsTemperatureSensor)
                {
                    // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                    if (point.Temperature != null)
                    {
                        // SampleExists - wskazuje, że dane wejściowe są
                        binaryWriter.Write(true);

                        // zanotowania temperatury
                        binaryWriter.Write(point.Temperature.Value);
                    }
                    else
                    {
                        // brak wejścia w pamięci
                        binaryWriter.Write(false);
                    }
                }

                // The nesting and order here must stay identical to SaveAs and LoadData, or every
                // later record will be read out of alignment.
                if (device.IsHumiditySensor)
                {
                    // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                    if (point.Humidity != null)
                    {
                        // SampleExists - wskazuje, że dane wejściowe są wilgotność 1
                        binaryWriter.Write(true);

                        // Humidity
                        binaryWriter.Write(point.Humidity.Value);
                    }
                    else
                    {
                        // brak wejścia w pamięci
                        binaryWriter.Write(false);
                    }

                    // jeżeli mamy więcej niż jeden wilgotności            
                    if (device.HumiditySensor.Has(HumiditySensor.TwoHumidity))
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        if (point.HumidityAdditional1 != null)
                        {
                            // SampleExists - wskazuje, że dane wejściowe są wilgotność 2
                            binaryWriter.Write(true);

                            // Humidity
                            binaryWriter.Write(point.HumidityAdditional1.Value);
                        }
                        else
                        {
                            // brak wejścia w pamięci
                            binaryWriter.Write(false);
                        }

                        // jeżeli mamy więcej niż dwa wilgotności            
                        if (device.HumiditySensor.Has(HumiditySensor.ThreeHumidity))
                        {
                            // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                            if (point.HumidityAdditional2 != null)
                            {
                                // SampleExists - wskazuje, że dane wejściowe są wilgotność 3
                                binaryWriter.Write(true);

                                // Humidity
                                binaryWriter.Write(point.HumidityAdditional2.Value);
                            }
                            else
                            {
                                // brak wejścia w pamięci
                                binaryWriter.Write(false);
                            }

                            // jeżeli mamy więcej niż trzy wilgotności            
                            if (device.HumiditySensor.Has(HumiditySensor.FourHumidity))
                            {
                                // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                                if (point.HumidityAdditional3 != null)
                                {
                                    // SampleExists - wskazuje, że dane wejściowe są wilgotność 4
                                    binaryWriter.Write(true);

                                    // Humidity
                                    binaryWriter.Write(point.HumidityAdditional3.Value);
                                }
                                else
                                {
                                    // brak wejścia w pamięci
                                    binaryWriter.Write(false);
                                }
                            }
                        }
                    }
                }

                // The order of the additional temperature and door blocks must match the reader.
                if (device.IsAdditionalTemperatureSensor)
                {
                    // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                    if (point.Additional != null)
                    {
                        // SampleExists - wskazuje, że dane wejściowe są
                        binaryWriter.Write(true);

                        // dodatkowe zanotowania temperatury
                        binaryWriter.Write(point.Additional.Value);
                    }
                    else
                    {
                        // brak wejścia w pamięci
                        binaryWriter.Write(false);
                    }
                }

                // The door state takes two bytes when present and one byte when absent.
                if (device.IsOpenDoorSensor)
                {
                    // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                    if (point.IsDoorOpen != null)
                    {
                        // SampleExists - wskazuje, że dane wejściowe są
                        binaryWriter.Write(true);

                        // stan otwarcia drzwi
                        binaryWriter.Write(point.IsDoorOpen.Value);
                    }
                    else
                    {
                        // brak wejścia w pamięci
                        binaryWriter.Write(false);
                    }
                }
            }
        }

        /// <summary>
        /// Odczyt strumienia binarnego pliku TLG
        /// </summary>
        /// <param name="device">Odczytane urządzenie</param>
        /// <param name="recorder">Odczytane dane pomiarowe</param>
        /// <param name="stream">Strumień binarny</param>
        public static void LoadData(out IDevice device, out IList<RecorderPointValue> recorder, FileStream stream)
        {
            // The list is created before reading starts, so it is already assigned if the header
            // read throws.
            recorder = new List<RecorderPointValue>();

            // The reader is disposed in finally, which closes the caller's stream.
            BinaryReader binaryReader = new BinaryReader(stream);

            try
            {
                // przeczytanie nagłówka
                device = ReadHead(binaryReader);

                // Records are read until the end of the stream. A truncated last record makes a
                // ReadXxx call throw EndOfStreamException, and the records read so far are lost to
                // the caller because the out value is not returned.
                while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                {
                    var recorderPointValue = new RecorderPointValue();

                    // zmieniamy format w którym czyta 
                    if (!device.DeviceDescription.StartsWith("BLUETOOTH_SERIES:"))
                    {
                        // This device type stores the date as six bytes, one each for second,
                        // minute, hour, day, month and year offset from 2000, followed by two
                        // skipped bytes. A year byte of 24 gives 2024. An invalid month or day
                        // makes the DateTime constructor throw.
                        if (device.DeviceType == DeviceType.FreezersThermostaticLogger400DID)
                        {
                            // rok - miesiąc - dzień - godzina - minuta - sekunda
                            int second = binaryReader.ReadByte();
                            int minut = binaryReader.ReadByte();
                            int hour = binaryReader.ReadByte();
                            int day = binaryReader.ReadByte();
                            int month = binaryReader.ReadByte();
                            int year = binaryReader.ReadByte() + 2000;

                            recorderPointValue.Date = new DateTime(year, month, day, hour, minut, second);

                            // Skipping two bytes makes this date block eight bytes long, the same
                            // as the Int64 date.
                            binaryReader.BaseStream.Position = binaryReader.BaseStream.Position + 2;
                        }
                        else
                        {
                            // data (8 bajtów)
                            recorderPointValue.Date = DateTime.FromBinary(binaryReader.ReadInt64());
                        }

                        // Program Segment (1 bajt) 0 - jeśli jest to nie używane
                        recorderPointValue.ProgramSegment = binaryReader.ReadByte();

                        // Faza profilu ( 1 bajt)
                        recorderPointValue.ProfilePhase = (ProfilePhase)binaryReader.ReadByte();
                    }
                    else
                    {
                        // data (8 bajtów)
                        recorderPointValue.Date = DateTime.FromFileTime(binaryReader.ReadInt64());

                        // Program Segment (1 bajt) 0 - jeśli jest to nie używane
                        recorderPointValue.ProgramSegment = binaryReader.ReadByte();

                        // pomijamy stopień przebiegu 
                        binaryReader.ReadString();

                        // nazwa programu
                        recorderPointValue.ProgramName = binaryReader.ReadString();

                        // Faza profilu ( 1 bajt)
                        recorderPointValue.ProfilePhase = ProfilePhase.Freeze;
                    }

                    // odczyt bajtów
                    bool sampleExists = true;

                    // For the same device type, measured values are 4-byte floats, while other
                    // types store 8-byte doubles. Both are rounded to two decimals, so 21.456
                    // becomes 21.46.
                    if (device.IsTemperatureSensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        sampleExists = binaryReader.ReadBoolean();

                        // SampleExists - wskazuje, że dane wejściowe są
                        if (sampleExists)
                        {
                            // dane pomiarowe - Programowane segmentu lub profil fazy wejściowiejsza pamięci
                            // Temperatura zamrażania
                            recorderPointValue.Temperature = device.DeviceType != DeviceType.FreezersThermostaticLogger400DID
                                ? binaryReader.ReadDouble()
                                : binaryReader.ReadSingle();

                            // obcięcie do dwóch miejsc po przecinku
                            recorderPointValue.Temperature = Math.Round(recorderPointValue.Temperature.Value, 2);
                        }
                    }

                    // The humidity channels are read with the same nesting as the writer: channel
                    // N is read only if the device declares all channels up to N.
                    if (device.IsHumiditySensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        sampleExists = binaryReader.ReadBoolean();

                        // SampleExists - wskazuje, że dane wejściowe są
                        if (sampleExists)
                        {
                            // dane pomiarowe - wilgotność
                            recorderPointValue.Humidity = device.DeviceType != DeviceType.FreezersThermostaticLogger400DID
                                ? binaryReader.ReadDouble()
                                : binaryReader.ReadSingle();

                            // obcięcie do dwóch miejsc po przecinku
                            recorderPointValue.Humidity = Math.Round(recorderPointValue.Humidity.Value, 2);
                        }

                        // jeżeli mamy więcej niż jednen wilgotności            
                        if (device.HumiditySensor.Has(HumiditySensor.TwoHumidity))
                        {
                            // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                            sampleExists = binaryReader.ReadBoolean();

                            // SampleExists - wskazuje, że dane wejściowe są
                            if (sampleExists)
                            {
                                // dane pomiarowe - wilgotność 2
                                recorderPointValue.HumidityAdditional1 = device.DeviceType != DeviceType.FreezersThermostaticLogger400DID
                                    ? binaryReader.ReadDouble()
                                    : binaryReader.ReadSingle();

                                // obcięcie do dwóch miejsc po przecinku
                                recorderPointValue.HumidityAdditional1 = Math.Round(recorderPointValue.HumidityAdditional1.Value, 2);
                            }

                            // jeżeli mamy więcej niż dwa wilgotności            
                            if (device.HumiditySensor.Has(HumiditySensor.ThreeHumidity))
                            {
                                // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                                sampleExists = binaryReader.ReadBoolean();

                                // SampleExists - wskazuje, że dane wejściowe są
                                if (sampleExists)
                                {
                                    // dane pomiarowe - wilgotność 3
                                    recorderPointValue.HumidityAdditional2 = device.DeviceType != DeviceType.FreezersThermostaticLogger400DID
                                        ? binaryReader.ReadDouble()
                                        : binaryReader.ReadSingle();

                                    // obcięcie do dwóch miejsc po przecinku
                                    recorderPointValue.HumidityAdditional2 = Math.Round(recorderPointValue.HumidityAdditional2.Value, 2);
                                }

                                // jeżeli mamy więcej niż trzy wilgotności            
                                if (device.HumiditySensor.Has(HumiditySensor.FourHumidity))
                                {
                                    // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                                    sampleExists = binaryReader.ReadBoolean();

                                    // SampleExists - wskazuje, że dane wejściowe są
                                    if (sampleExists)
                                    {
                                        // dane pomiarowe - wilgotność 4
                                        recorderPointValue.HumidityAdditional3 = device.DeviceType != DeviceType.FreezersThermostaticLogger400DID
                                            ? binaryReader.ReadDouble()
                                            : binaryReader.ReadSingle();

                                        // obcięcie do dwóch miejsc po przecinku
                                        recorderPointValue.HumidityAdditional3 = Math.Round(recorderPointValue.HumidityAdditional3.Value, 2);
                                    }
                                }
                            }
                        }
                    }

                    // If a header flag is false, no bytes are read for that sensor and the value
                    // stays null.
                    if (device.IsAdditionalTemperatureSensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        sampleExists = binaryReader.ReadBoolean();

                        // SampleExists - wskazuje, że dane wejściowe są
                        if (sampleExists)
                        {
                            // dane pomiarowe - dodatkowa temperatura
                            recorderPointValue.Additional = device.DeviceType != DeviceType.FreezersThermostaticLogger400DID 
                                ? binaryReader.ReadDouble() 
                                : binaryReader.ReadSingle();

                            // obcięcie do dwóch miejsc po przecinku
                            recorderPointValue.Additional = Math.Round(recorderPointValue.Additional.Value, 2);
                        }
                    }

                    // A false presence flag leaves IsDoorOpen null rather than false.
                    if (device.IsOpenDoorSensor)
                    {
                        // SampleExists - wskazuje, że wprowadzanie pamięci istnieje
                        sampleExists = binaryReader.ReadBoolean();

                        // SampleExists - wskazuje, że dane wejściowe są
                        if (sampleExists)
                        {
                            // stan otwarcia drzwi
                            recorderPointValue.IsDoorOpen = binaryReader.ReadBoolean();
                        }
                    }

                    // Each record is added only after all of its fields have been read.
                    recorder.Add(recorderPointValue);
                }
            }
            finally
            {
                binaryReader.Dispose();
            }
        }

        /// <summary>
        /// Dodaj nagłówek urządzenia
        /// </summary>
        /// <param name="device">urządzenie, z którego pochodzą dane</param>
        /// <param name="stream">Strumień pliku</param>
        public static void AddDeviceInfoHeader(IDevice device, FileStream stream)
        {
            // The device header is written alone; disposing the writer closes the stream, so
            // records must be appended through a new stream.
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            try
            {
                WriteHead(device, binaryWriter);
            }
            finally
            {
                binaryWriter.Dispose();
            }
        }

        /// <summary>
        /// Zapis nagłówka TLG
        /// </summary>
        /// <param name="device">urządzenie, z którego pochodzą dane</param>
        /// <param name="binaryWriter">BinaryWriter</param>
        private static void WriteHead(IDevice device, BinaryWriter binaryWriter)
        {
            // The field order below is the file format. ReadHead reads the same fields in the same
            // order with matching sizes, for example Address as Int32 and TemperatureMin and
            // TemperatureMax as Int16.
            var binaryFile = new BinaryFile();

            // zapisywanie informacji o wersji aplikacji
            binaryFile.SetApplicationVersion(binaryWriter);

            // zapisywanie nazwy urządzenia
            binaryWriter.Write(device.DeviceName);

            // zapisz adres urządzenia
            binaryWriter.Write(device.Address);

            // zapisujemy typ urządzenia jako jeden bajt
            binaryWriter.Write((byte)device.DeviceType);

            // zapisywanie opis urządzenia
            binaryWriter.Write(device.DeviceDescription);

            // zapisywanie minimalna wartość temperatury
            binaryWriter.Write(device.TemperatureMin);

            // zapisywanie maksymalną wartość temperatury
            binaryWriter.Write(device.TemperatureMax);

            // zapisywanie czy podłączony jest sonda
            binaryWriter.Write(device.IsTemperatureSensor);

            // zapisywanie czy jest dostępna funkcja do analizy otwarcia drzwi
            binaryWriter.Write(device.IsOpenDoorSensor);

            // zapisywanie czy jest dostępny dodatkową funkcję do pobierania temperatur
            binaryWriter.Write(device.IsAdditionalTemperatureSensor);

            // zapisywanie czy podłączony jest czujnik wilgotności
            binaryWriter.Write(device.IsHumiditySensor);

            // zapisywanie skali temperatur
            binaryWriter.Write((byte)device.TemperatureScale);

            // zapisywanie rodzaj czujnika wilgotności
            binaryWriter.Write((byte)device.HumiditySensor);

            // zapisywanie numeru seryjnego
            binaryWriter.Write(device.SerialNumber);
        }

        /// <summary>
        /// Odczyt nagłówka pliku binarnego
        /// </summary>
        /// <param name="binaryReader">BinaryReader</param>
        /// <returns>informacje urządzenia</returns>
        private static IDevice ReadHead(BinaryReader binaryReader)
        {
            // GetApplicationVersion has to run first, since FileVersion decides whether the last
            // two fields exist.
            var binaryFile = new BinaryFile();

            // odczyt wersji aplikacji
            binaryFile.GetApplicationVersion(binaryReader);

            // The returned device is built only from the header; all other settings keep their
            // defaults.
            IDevice device = new Device();

            // odczyt nazwy urządzenia
            device.DeviceName = binaryReader.ReadString();

            // odczyt czytanie adresu urządzenia
            device.Address = binaryReader.ReadInt32();

            // odczyt typu urządzenia
            device.DeviceType = (DeviceType)binaryReader.ReadByte();

            // odczyt opisu urządzenia
            device.DeviceDescription = binaryReader.ReadString();

            // odczyt minimalnej wartości temperatury
            device.TemperatureMin = binaryReader.ReadInt16();

            // odczyt czytanie maksymalna wartość temperatury  
            device.TemperatureMax = binaryReader.ReadInt16();

            // odczytywanie czy podłączone są sondy
            device.IsTemperatureSensor = binaryReader.ReadBoolean();

            // odczytywanie czy dostępna jest funkcje do analizy otwarcia drzwi
            device.IsOpenDoorSensor = binaryReader.ReadBoolean();

            // odczytywanie czy dostępnej jest możliwość pobierania temperatur dodatkowych
            device.IsAdditionalTemperatureSensor = binaryReader.ReadBoolean();

            // odczytywanie czy podłączony jest czujnik wilgotności
            device.IsHumiditySensor = binaryReader.ReadBoolean();
            
            // odczytywanie skali temperatur
            device.TemperatureScale = (TemperatureScale)binaryReader.ReadByte();

            // odczytywanie czy odczytywanie rodzaj czujników wilgotności
            if (binaryFile.FileVersion != null && binaryFile.FileVersion >= new Version(1, 95))
            {
                // The humidity sensor type is only present from version 1.95 on.
                // Older files leave the default value, so no extra humidity channels are read.
                device.HumiditySensor = (HumiditySensor)binaryReader.ReadByte();
            }
            
            // odczytywanie numeru seryjnego
            if (binaryFile.FileVersion != null && binaryFile.FileVersion >= new Version(1, 96))
            {
                // The serial number is only present from version 1.96 on.
                device.SerialNumber = binaryReader.ReadString();
            }
            
            // The stream is left positioned at the first record.
            return device;
        }
    }
}
