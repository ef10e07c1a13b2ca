/*
 * Talks to a networked device controller over one TCP connection. It sends UTF-8 text commands
 * built from Constants and decodes the replies, which are mostly semicolon-separated text, into
 * data objects. Login must run first: it connects, sends the credentials and fills the shared
 * TopHelp profile, whose sensor and control flags later decide which fields GetStatus, the
 * recorder readers and GetProgram parse. Nearly every other method writes one command to the
 * shared stream and reads one reply, so a reply is matched to its request only by order, and
 * several methods change the stream's read timeout around slow replies. Programs travel as a
 * binary frame with big-endian 16-bit fields and a CRC-16 checksum, while recorder and event
 * histories are pulled one item at a time with a next command and report progress through a
 * BackgroundWorker.
 */
namespace Communication.Network
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Common;
    using CrcLib;
    using Data;
    using Data.Enums;
    using Data.Program;
    using Data.Reports;
    using Data.Users;
    using Data.Users.Enums;
    using CalviRo.Data;
    using SettingsLib;
    using SettingsLib.Enum;

    #endregion

    /// <summary>
    /// Each instance holds at most one open connection at a time. Login replaces the client and
    /// stream, and every other request method reuses that stream, so they all share its ReadTimeout
    /// value, which several methods raise and later restore.
    /// </summary>
    public class NetworkCommunication
    {
        /// <summary>
        /// Device profile that Login fills from the login reply. GetStatus, GetRecorderData,
        /// GetRecorder and GetProgram check its sensor and control flags to decide which reply
        /// fields to parse or which bytes to read, so the same reply can decode differently for
        /// different profiles.
        /// </summary>
        private TopHelp top;
        /// <summary>
        /// Network stream of the current client. It stays null until Login connects, so most
        /// request methods called before a successful Login fail with a NullReferenceException.
        /// </summary>
        private Stream stream;
        /// <summary>
        /// Replaced by a fresh TcpClient on every Login; the instance created here is never
        /// connected by this class.
        /// </summary>
        private TcpClient client = new TcpClient();
        /// <summary>
        /// Shared UTF-8 encoding for every outgoing text command and every decoded reply. Most
        /// replies are decoded from the whole receive buffer and then stripped of trailing zero
        /// bytes, so the unused part of the buffer does not show up in the text.
        /// </summary>
        private UTF8Encoding utfEncoding = new UTF8Encoding();
        /// <summary>
        /// Gets Top as its DeviceConfiguration after each successful login, so its conversions
        /// follow the connected device's settings.
        /// </summary>
        private TemperatureConverter temperatureConverter = new TemperatureConverter();
        private IList<RecorderPointValue> recorder = new List<RecorderPointValue>();
        private IList<RecorderPointValue> downloadRecorder;
        private IList<TopEventData> eventsRecorder;

        public TopHelp Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        /// <summary>
        /// Returns the current client; Login replaces it, so a reference taken before a later Login
        /// still points to the old connection.
        /// </summary>
        public TcpClient Client
        {
            get { return this.client; }
        }

        public IList<RecorderPointValue> Recorder
        {
            get { return this.recorder; }
            set { this.recorder = value; }
        }

        public IList<RecorderPointValue> DownloadRecorder
        {
            get { return this.downloadRecorder; }
            set { this.downloadRecorder = value; }
        }

        public IList<TopEventData> EventsRecorder
        {
            get { return this.eventsRecorder; }
            set { this.eventsRecorder = value; }
        }

        public TemperatureConverter TemperatureConverter
        {
            get { return this.temperatureConverter; }
            set { this.temperatureConverter = value; }
        }

        /// <summary>
        /// Connects to the host and port of the given profile, sends LOG_IN with the login and
        /// password joined by DATA_DELIMITER, and parses the semicolon-separated reply into that
        /// profile. Any exception, from connecting, writing, reading or parsing a field, closes the
        /// client and returns ErrorConnectNetwork, so a malformed success reply is reported the
        /// same way as a network failure.
        /// </summary>
        public LoginResponse Login(TopHelp top, string login, string password)
        {
            // The reply is taken from a single Read of at most 300 bytes.
            byte[] dataRecord = new byte[300];

            // The profile is stored before connecting, so Top points at it even when the login
            // fails.
            this.top = top;
            LoginResponse response;
            try
            {
                this.client = new TcpClient();
                this.client.ReceiveTimeout = 15000;
                this.client.Connect(this.Top.Hostname, this.Top.Port);
                this.stream = this.client.GetStream();
                string frame = Constants.LOG_IN + login + Constants.DATA_DELIMITER + password;
                byte[] data = this.utfEncoding.GetBytes(frame);
                this.stream.Write(data, 0, data.Length);
                // Waits a fixed 5 seconds before reading so the device's reply can arrive; every
                // login therefore takes at least 5 s, even when the device rejects it at once. The
                // read that follows may wait up to 10 s.
                Thread.Sleep(5000);
                this.stream.ReadTimeout = 10000;
                this.stream.Read(dataRecord, 0, 300);
                // Trailing zero bytes from the unused part of the buffer are trimmed before the
                // reply is split on ';'.
                string str = this.utfEncoding.GetString(dataRecord).TrimEnd('\0');
                string[] dataArray = str.Split(';');

                // Field 0 is the status code. On success, fields 1 to 31 are required: a missing
                // one throws IndexOutOfRangeException and a malformed one throws FormatException,
                // and the outer catch turns both into ErrorConnectNetwork.
                if (dataArray[0] == Constants.LOG_IN_RESPONSE_SUCCESS)
                {
                    this.Top.Username = login;
                    this.Top.UserId = Convert.ToInt32(dataArray[1]);
                    this.Top.UserRole = (UserRole)Enum.Parse(typeof(UserRole), dataArray[2]);
                    this.Top.DeviceType = (DeviceType)Enum.Parse(typeof(DeviceType), dataArray[3]);
                    // The description depends on the configured Company setting: one company value
                    // gets a fixed text, and every other value gets field 3 followed by a tab
                    // character.
                    if (ConfigurationSettings.Company == Company.GALTEREN)
                    {
                        this.Top.DeviceDescription = "TOP6";
                    }
                    else
                    {
                        this.Top.DeviceDescription = dataArray[3] + "\t";
                    }

                    this.Top.TemperatureMin = Convert.ToInt16(dataArray[4]);
                    this.Top.TemperatureMax = Convert.ToInt16(dataArray[5]);
                    this.Top.IsOpenDoorSensor = Convert.ToBoolean(dataArray[6]);
                    this.Top.AdditionalSensor = (AdditionalSensor)Enum.Parse(typeof(AdditionalSensor), dataArray[7]);
                    // Derived, not received: any AdditionalSensor other than None marks an
                    // additional temperature sensor. GetRecorderData and GetRecorder check this
                    // flag before they read the additional value.
                    this.Top.IsAdditionalTemperatureSensor = this.Top.AdditionalSensor != AdditionalSensor.None;
                    this.Top.IsHumiditySensor = Convert.ToBoolean(dataArray[8]);
                    this.Top.IsSegmentAirFlapControl = Convert.ToBoolean(dataArray[9]);
                    this.Top.IsSegmentFanControl = Convert.ToBoolean(dataArray[10]);
                    this.Top.IsSegmentHumidityControl = Convert.ToBoolean(dataArray[11]);
                    this.Top.IsSegmentLightControl = Convert.ToBoolean(dataArray[12]);
                    this.Top.IsMobileAlarming = Convert.ToBoolean(dataArray[13]);
                    this.Top.TemperatureScale = (TemperatureScale)Enum.Parse(typeof(TemperatureScale), dataArray[14]);
                    this.Top.IsSegmentUVAControl = Convert.ToBoolean(dataArray[15]);
                    this.Top.IsSegmentUVBControl = Convert.ToBoolean(dataArray[16]);
                    this.Top.IsSegmentLightOnOffStep = Convert.ToBoolean(dataArray[17]);
                    this.Top.LightTemperatureMin = Convert.ToInt16(dataArray[18]);
                    this.Top.LightTemperatureMax = Convert.ToInt16(dataArray[19]);
                    this.Top.ProgramSegments = Convert.ToInt16(dataArray[20]);
                    this.Top.RunningProgram = dataArray[21];
                    this.Top.HumidityTemperatureMin = Convert.ToInt16(dataArray[22]);
                    this.Top.HumidityTemperatureMax = Convert.ToInt16(dataArray[23]);
                    this.Top.FanMinimumValue = Convert.ToByte(dataArray[24]);
                    this.Top.HumidityMin = Convert.ToInt16(dataArray[25]);
                    this.Top.HumidityMax = Convert.ToInt16(dataArray[26]);
                    this.Top.IsDaliProtocolEnabled = Convert.ToBoolean(dataArray[27]);
                    this.Top.DaliGroups = Convert.ToByte(dataArray[28]);
                    // The protection class is parsed case-insensitively, unlike the other enum
                    // fields in this reply.
                    this.Top.ProtectionClass = (SecurityClass)Enum.Parse(typeof(SecurityClass), dataArray[29], true);
                    this.Top.ProtectionTempMin = Convert.ToInt16(dataArray[30]);
                    this.Top.ProtectionTempMax = Convert.ToInt16(dataArray[31]);
                    // Fields 32 and 33 are optional, so shorter replies are accepted. Without
                    // field 32, a device that reports a humidity sensor in field 8 is given
                    // HumiditySensor.Internal; if field 8 is false, HumiditySensor keeps the value
                    // it had before. For example, a 32-field reply with field 8 equal to 'True'
                    // yields Internal.
                    if (dataArray.Length > 32)
                    {
                        this.Top.HumiditySensor = (HumiditySensor)Enum.Parse(typeof(HumiditySensor), dataArray[32]);
                    }
                    else if (this.Top.IsHumiditySensor)
                    {
                        this.Top.HumiditySensor = HumiditySensor.Internal;
                    }

                    // The serial number is set only when a 34th field is present; otherwise the
                    // profile keeps its earlier value.
                    if (dataArray.Length > 33)
                    {
                        this.Top.SerialNumber = dataArray[33];
                    }

                    // Hands the newly filled profile to the converter, so its conversions use this
                    // device's scale and ranges.
                    this.TemperatureConverter.DeviceConfiguration = this.Top;

                    // The role picks between the two success results: Admin gives
                    // AdministratorLogin, and every other role gives Success.
                    if (this.Top.UserRole == UserRole.Admin)
                    {
                        response = LoginResponse.AdministratorLogin;
                    }
                    else
                    {
                        response = LoginResponse.Success;
                    }
                }
                else
                {
                    // Rejection codes are checked in turn. The user-already-logged code and any
                    // unrecognised code both give UnknownResponse, and in every rejection case the
                    // connection stays open.
                    if (dataArray[0] == Constants.LOG_IN_RESPONSE_ERROR_INCORRECT_DETAILS)
                    {
                        response = LoginResponse.ErrorIncorrectDetails;
                    }
                    else
                    {
                        if (dataArray[0] == Constants.LOG_IN_RESPONSE_ERROR_LIMIT)
                        {
                            response = LoginResponse.ErrorLimit;
                        }
                        else
                        {
                            if (dataArray[0] == Constants.LOG_IN_RESPONSE_ERROR_USER_LOGGED)
                            {
                                response = LoginResponse.UnknownResponse;
                            }
                            else
                            {
                                response = LoginResponse.UnknownResponse;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Closes the connection that may be partly open; later requests on the old stream
                // will then fail.
                this.client?.Close();
                response = LoginResponse.ErrorConnectNetwork;
            }

            return response;
        }

        /// <summary>
        /// Sends LOG_OUT and expects a reply equal to the login success code. On that match it
        /// clears the user name and id in Top and closes the client. On any other reply it returns
        /// false and leaves the connection open. Exceptions are rethrown to the caller.
        /// </summary>
        public bool Logout()
        {
            bool ret;
            try
            {
                string frame = Constants.LOG_OUT;
                byte[] data = this.utfEncoding.GetBytes(frame);
                this.stream.Write(data, 0, data.Length);
                var dataRecord = new byte[150];
                this.stream.Read(dataRecord, 0, 150);
                string str = this.utfEncoding.GetString(dataRecord).TrimEnd('\0');
                // Once logged out, GetProgram can no longer be used, because it casts Top.UserId,
                // which is now null.
                if (str == Constants.LOG_IN_RESPONSE_SUCCESS)
                {
                    this.Top.Username = string.Empty;
                    this.Top.UserId = null;
                    this.client.Close();
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Requests STATE and maps the semicolon-separated reply into a StatusValue. Fields are
        /// parsed only when the reply has exactly 25 fields; any other count returns an empty
        /// StatusValue without an error.
        /// </summary>
        public StatusValue GetStatus()
        {
            var response = new byte[150];
            byte[] data = this.utfEncoding.GetBytes(Constants.STATE);

            try
            {
                this.stream.Write(data, 0, data.Length);
                this.stream.Read(response, 0, 150);

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                string[] dataArray = str.Split(';');

                StatusValue value = new StatusValue();
                if (dataArray.Length == 25)
                {
                    // An empty field 0 means no program is running. Program fields 0 to 10 are
                    // then skipped and RunningProgram stays unset, which also skips fields 15 to
                    // 17 further down.
                    if (dataArray[0] != string.Empty)
                    {
                        value.RunningProgram = dataArray[0];
                        value.User = dataArray[1];
                        value.ProgramType = (ProgramType)Convert.ToByte(dataArray[2]);
                        value.Control = Convert.ToByte(dataArray[3]);
                        value.ProfilePhase = (ProfilePhase)Convert.ToByte(dataArray[4]);
                        value.Segments = Convert.ToByte(dataArray[5]);
                        value.ActiveCycle = Convert.ToByte(dataArray[6]);
                        value.ActiveSegment = Convert.ToByte(dataArray[7]);
                        value.WorkTime = TimeSpan.Parse(dataArray[8]);
                        value.SetTemperature = Convert.ToDouble(dataArray[9], new CultureInfo(Constants.CULTURE_INFO));

                        if (dataArray[10] != string.Empty)
                        {
                            value.SetHumidity = Convert.ToByte(dataArray[10], new CultureInfo(Constants.CULTURE_INFO));
                        }
                    }

                    // The current temperature in field 11 is always parsed and must not be empty;
                    // the other readings in fields 12 to 14 are optional.
                    value.Temperature = Convert.ToDouble(dataArray[11], new CultureInfo(Constants.CULTURE_INFO));

                    if (dataArray[12] != string.Empty)
                    {
                        value.Humidity = Convert.ToDouble(dataArray[12], new CultureInfo(Constants.CULTURE_INFO));
                    }

                    if (dataArray[13] != string.Empty)
                    {
                        value.IsDoorOpen = Convert.ToBoolean(dataArray[13]);
                    }

                    if (dataArray[14] != string.Empty)
                    {
                        value.Additional = Convert.ToDouble(dataArray[14], new CultureInfo(Constants.CULTURE_INFO));
                    }

                    // The running program's segment count, cycle and start date are read only when
                    // field 0 named a program.
                    if (!string.IsNullOrEmpty(value.RunningProgram))
                    {
                        value.RunningProgramSegments = Convert.ToByte(dataArray[15]);
                        value.RunningProgramCycle = Convert.ToByte(dataArray[16]);
                        value.RunningProgramStartDate = dataArray[17];
                    }

                    // Fields 18 to 23 are humidity and temperature pairs from three extra sensors.
                    // They are read only when the profile's HumiditySensor flags include
                    // ThreeInternalSensors, and each empty field leaves its property unset.
                    if (this.Top.HumiditySensor.Has(HumiditySensor.ThreeInternalSensors))
                    {
                        if (dataArray[18] != string.Empty)
                        {
                            value.HumidityAdditional1 = Convert.ToDouble(dataArray[18], new CultureInfo(Constants.CULTURE_INFO));
                        }

                        if (dataArray[19] != string.Empty)
                        {
                            value.TemperatureAdditional1 = Convert.ToDouble(dataArray[19], new CultureInfo(Constants.CULTURE_INFO));
                        }

                        if (dataArray[20] != string.Empty)
                        {
                            value.HumidityAdditional2 = Convert.ToDouble(dataArray[20], new CultureInfo(Constants.CULTURE_INFO));
                        }

                        if (dataArray[21] != string.Empty)
                        {
                            value.TemperatureAdditional2 = Convert.ToDouble(dataArray[21], new CultureInfo(Constants.CULTURE_INFO));
                        }

                        if (dataArray[22] != string.Empty)
                        {
                            value.HumidityAdditional3 = Convert.ToDouble(dataArray[22], new CultureInfo(Constants.CULTURE_INFO));
                        }

                        if (dataArray[23] != string.Empty)
                        {
                            value.TemperatureAdditional3 = Convert.ToDouble(dataArray[23], new CultureInfo(Constants.CULTURE_INFO));
                        }
                    }
                }

                return value;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends CLEAR_LAST_EVENT and returns true only when the reply text equals the success
        /// constant exactly. I/O failures are rethrown.
        /// </summary>
        public bool ClearLastEventData()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.CLEAR_LAST_EVENT);
                this.stream.Write(data, 0, data.Length);
                var response = new byte[150];
                this.stream.Read(response, 0, 150);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                if (str == Constants.CLEAR_LAST_EVENT_RESPONSE_SUCCESS)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns null when the device does not answer, when the reply lacks the DATA_LAST_EVENT
        /// prefix, or when it reports NO_DATA. A failed write or read does not throw; it is only
        /// reported on the console. A malformed date in an accepted reply still throws.
        /// </summary>
        public TopEventData GetLastUserEventData()
        {
            try
            {
                TopEventData eventData = null;

                byte[] data = this.utfEncoding.GetBytes(Constants.LAST_EVENT);
                var response = new byte[150];
                int responseBytes = 0;

                try
                {
                    this.stream.Write(data, 0, data.Length);
                    if (this.stream.CanRead)
                    {
                        // Shortens the read timeout to 1 s for this poll and restores the previous
                        // value in finally, so a timeout here does not change the timeout of later
                        // reads.
                        int timeout = this.stream.ReadTimeout;
                        this.stream.ReadTimeout = 1000;
                        try
                        {
                            responseBytes = this.stream.Read(response, 0, 150);
                        }
                        finally
                        {
                            this.stream.ReadTimeout = timeout;
                        }
                    }
                }
                catch
                {
                    // Any write or read error, including the 1 s timeout, is caught after a
                    // console message and leaves responseBytes at zero, which leads to a null
                    // result.
                    Console.WriteLine("Brak odpowiedzi z serwera - timeout");
                }

                if (responseBytes > 0)
                {
                    string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                    // The reply has the shape prefix|fields and must contain exactly one '|', so a
                    // reply with a second '|', for example inside the description, is ignored. The
                    // fields are date;event name;source;type;description.
                    string[] dataArray = str.Split('|');

                    if (dataArray.Length == 2 && dataArray[0] == Constants.DATA_LAST_EVENT)
                    {
                        dataArray = dataArray[1].Split(';');

                        // if there is any data in last event
                        if (dataArray[0] != Constants.NO_DATA)
                        {
                            eventData = new TopEventData();
                            eventData.Date = Convert.ToDateTime(dataArray[0]);
                            eventData.EventName = dataArray[1];
                            eventData.Source = dataArray[2];
                            eventData.Type = dataArray[3];
                            eventData.Description = dataArray[4];
                        }
                    }
                }

                return eventData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests the current recorder point. After a 500 ms pause it reads up to 1024 bytes, and
        /// a failed read becomes a TimeoutException carrying ERROR_TIMEOUT. Fields are
        /// date;phase;segment;temperature;door;additional;humidity, followed by three more humidity
        /// values when the device has three internal humidity sensors. Returns null only when the
        /// stream reports that it cannot read.
        /// </summary>
        public RecorderPointValue GetRecorderData()
        {
            RecorderPointValue recorderItem = null;
            byte[] data = this.utfEncoding.GetBytes(Constants.RECORDER_DATA);
            var response = new byte[1024];

            try
            {
                this.stream.Write(data, 0, data.Length);

                if (this.stream.CanRead)
                {
                    Thread.Sleep(500);
                    try
                    {
                        this.stream.Read(response, 0, 1024);
                    }
                    catch (Exception)
                    {
                        throw new TimeoutException(Constants.ERROR_TIMEOUT);
                    }

                    string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                    string[] dataArray = str.Split(';');

                    recorderItem = new RecorderPointValue();
                    // DateTime.Parse uses the current culture, while the numeric fields below use
                    // the culture named by CULTURE_INFO.
                    recorderItem.Date = DateTime.Parse(dataArray[0]);
                    // The phase name is matched case-insensitively against ProfilePhase.
                    recorderItem.ProfilePhase = (ProfilePhase)Enum.Parse(typeof(ProfilePhase), dataArray[1], true);

                    if (dataArray[2] != string.Empty)
                    {
                        recorderItem.ProgramSegment = Convert.ToByte(dataArray[2]);
                    }

                    // Temperature in field 3 is required; an empty or malformed value throws and
                    // is rethrown.
                    recorderItem.Temperature = double.Parse(dataArray[3], new CultureInfo(Constants.CULTURE_INFO));

                    // Optional readings are set only when the profile reports the matching sensor
                    // and the field is not empty. Otherwise they are set to null explicitly, so
                    // callers can tell that the sensor is absent from a value of zero.
                    if (this.Top.IsOpenDoorSensor && dataArray[4] != string.Empty)
                    {
                        recorderItem.IsDoorOpen = Convert.ToBoolean(dataArray[4]);
                    }
                    else
                    {
                        recorderItem.IsDoorOpen = null;
                    }

                    if (this.Top.IsAdditionalTemperatureSensor && dataArray[5] != string.Empty)
                    {
                        recorderItem.Additional = Convert.ToDouble(dataArray[5], new CultureInfo(Constants.CULTURE_INFO));
                    }
                    else
                    {
                        recorderItem.Additional = null;
                    }

                    if (this.Top.IsHumiditySensor && dataArray[6] != string.Empty)
                    {
                        recorderItem.Humidity = Convert.ToDouble(dataArray[6], new CultureInfo(Constants.CULTURE_INFO));
                    }
                    else
                    {
                        recorderItem.Humidity = null;
                    }

                    // Extra humidity fields 7 to 9 are handled only with ThreeInternalSensors.
                    // Without that flag, the three properties keep their defaults instead of being
                    // set to null.
                    if (this.Top.HumiditySensor.Has(HumiditySensor.ThreeInternalSensors))
                    {
                        if (this.Top.IsHumiditySensor && dataArray[7] != string.Empty)
                        {
                            recorderItem.HumidityAdditional1 = Convert.ToDouble(dataArray[7], new CultureInfo(Constants.CULTURE_INFO));
                        }
                        else
                        {
                            recorderItem.HumidityAdditional1 = null;
                        }

                        if (this.Top.IsHumiditySensor && dataArray[8] != string.Empty)
                        {
                            recorderItem.HumidityAdditional2 = Convert.ToDouble(dataArray[8], new CultureInfo(Constants.CULTURE_INFO));
                        }
                        else
                        {
                            recorderItem.HumidityAdditional2 = null;
                        }

                        if (this.Top.IsHumiditySensor && dataArray[9] != string.Empty)
                        {
                            recorderItem.HumidityAdditional3 = Convert.ToDouble(dataArray[9], new CultureInfo(Constants.CULTURE_INFO));
                        }
                        else
                        {
                            recorderItem.HumidityAdditional3 = null;
                        }
                    }
                }

                return recorderItem;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests the program list. The reply is a set of id~name entries separated by ';'. If
        /// the first entry equals the name of ProgramsNoData, the result is an empty list; it is
        /// never null.
        /// </summary>
        public IList<ProgramValue> GetProgramList()
        {
            var response = new byte[1024];
            byte[] data = this.utfEncoding.GetBytes(Constants.PROGRAM_LIST);

            try
            {
                this.stream.Write(data, 0, data.Length);
                this.stream.Read(response, 0, 1024);

                // Trailing zero bytes and semicolons are trimmed first, so '3~Dry;7~Cool;' splits
                // into exactly two entries, with ids 3 and 7, and no empty last entry.
                string str = this.utfEncoding.GetString(response).TrimEnd('\0', ';');
                string[] dataArray = str.Split(';');

                IList<ProgramValue> programList = new List<ProgramValue>();

                if (dataArray[0] != ProgramResponse.ProgramsNoData.ToString())
                {
                    for (int i = 0; i < dataArray.Length; i++)
                    {
                        ProgramValue value = new ProgramValue();

                        string[] fields = dataArray[i].Split('~');
                        value.Id = Convert.ToInt32(fields[0]);
                        value.Name = fields[1];

                        programList.Add(value);
                    }
                }

                return programList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests program id and decodes a binary frame that starts with a 16-bit big-endian
        /// length. The layout differs from the one CreateProgramFrame writes: the header has no
        /// name block and no earlier segment count, and each segment starts with a 1-byte id and a
        /// 16-bit number. The name comes from the caller, and the user id and name come from Top.
        /// Returns null when the length is zero or the checksum test fails.
        /// </summary>
        public IProgram GetProgram(int id, string programName)
        {
            short i = 0;
            IProgram program = null;

            // The command is GET_PROGRAM followed by the id in decimal text, so id 12 appends
            // '12'. It is written before the try block, so a write failure reaches the caller
            // directly.
            byte[] data = this.utfEncoding.GetBytes(Constants.GET_PROGRAM + id);
            this.stream.Write(data, 0, data.Length);

            // Frames up to 4096 bytes fit. Once the buffer is full, the next Read is asked for
            // zero bytes, returns 0 and ends the loop.
            byte[] response = new byte[4096];

            try
            {
                int timeout = this.stream.ReadTimeout;
                // Allows 20 s for each read while the frame is collected; the earlier timeout is
                // put back after the loop.
                this.stream.ReadTimeout = 20000;
                // The frame may arrive in several pieces; its first two bytes give its length.
                int received = 0, read;
                // Example: if the first two bytes are 0x01 0x2C, the frame is 300 bytes long, so
                // reading goes on until 300 bytes have arrived, the peer closes the connection and
                // Read returns 0, or a read times out and throws.
                do
                {
                    read = this.stream.Read(response, received, response.Length - received);
                    received += read;
                }
                while (read > 0 && (received < 2 || received < ((response[0] << 8) + response[1])));
                this.stream.ReadTimeout = timeout;

                // Inside unchecked, shifts and narrowing casts wrap instead of throwing, even if
                // overflow checking is turned on for the project.
                unchecked
                {
                    // i advances past every byte it reads, and every 16-bit value is read high
                    // byte first, so 0x01 0x2C gives 300.
                    ushort length = (ushort)((response[i++] << 8) + response[i++]);

                    var crc = new Crc16();
                    // The checksum is computed over the first length bytes, as the header
                    // declares; the frame is accepted only when the result is zero.
                    ushort checkedCrc = crc.ComputeChecksum(response, length);

                    if (length > 0 && checkedCrc == 0)
                    {
                        program = new Program();
                        program.Id = (response[i++] << 8) + response[i++];
                        program.ProgramName = programName;
                        // The nullable UserId is cast to int, which throws when no user is logged
                        // in, for example after Logout has cleared it.
                        program.UserId = (int)this.Top.UserId;
                        program.UserName = this.Top.Username;
                        program.Segments = (short)((response[i++] << 8) + response[i++]);
                        // Type, cycle, interval and protection class are one byte each; the two
                        // protection temperatures follow as signed 16-bit values.
                        program.ProgramType = (ProgramType)response[i++];
                        program.Cycle = response[i++];
                        program.Interval = response[i++];
                        program.ProtectionClass = (SecurityClass)response[i++];
                        program.ProtectionUnderTemp = (short)((response[i++] << 8) + response[i++]);
                        program.ProtectionOverTemp = (short)((response[i++] << 8) + response[i++]);
                        program.StartProgramType = (StartProgramType)response[i++];
                        // The start delay is two bytes, hours then minutes, each padded to two
                        // digits: bytes 2 and 5 give '02:05'.
                        string delayH = Convert.ToString(response[i++]).PadLeft(2, '0');
                        string delayM = Convert.ToString(response[i++]).PadLeft(2, '0');
                        program.StartDelay = delayH + ":" + delayM;
                        // Seven 4-byte day slots follow, each holding start hour, start minute,
                        // end hour and end minute. A first byte of 0xFF marks an unset day: its
                        // slot is skipped and its entry keeps its initial value. Bytes 8, 0, 16,
                        // 30 become '08:00 - 16:30'.
                        for (int j = 0; j < 7; j++)
                        {
                            if (response[i] != 0xFF)
                            {
                                program.SevenDayWorkTime[j] =
                                    Convert.ToString(response[i++]).PadLeft(2, '0') + ":" +
                                    Convert.ToString(response[i++]).PadLeft(2, '0') + " - " +
                                    Convert.ToString(response[i++]).PadLeft(2, '0') + ":" +
                                    Convert.ToString(response[i++]).PadLeft(2, '0');
                            }
                            else
                            {
                                i += 4;
                            }
                        }

                        // All segment objects are created first, so the next loop can fill them
                        // through the indexer.
                        for (int j = 0; j < program.Segments; j++)
                        {
                            ISegment segment = new Segment();
                            program[j] = segment;
                        }

                        // Each segment takes 15 bytes here: id, 16-bit number, 16-bit temperature,
                        // 16-bit hours, a minute byte and seven control bytes.
                        for (ushort j = 0; j < program.Segments; j++)
                        {
                            program[j].Id = response[i++];
                            program[j].Number = (short)((response[i++] << 8) + response[i++]);
                            // Temperature is a signed 16-bit value in tenths of a degree. The
                            // shifted high byte is cast to short before the low byte is added, so
                            // 0xFF 0x38 gives -256 + 56 = -200, which is -20.0, and 0x00 0xFA
                            // gives 25.0.
                            program[j].SegmentTemperature = ((short)(response[i++] << 8) + response[i++]) / 10.0;

                            // The duration is a 16-bit hour count padded to three digits plus a
                            // minute byte: hours 5 and minute 7 give '005:07'. Counts above 999
                            // produce more than three digits.
                            int segmentMinute = (response[i++] << 8) + response[i++];
                            string hh = Convert.ToString(segmentMinute).PadLeft(3, '0');
                            string mm = Convert.ToString(response[i++]).PadLeft(2, '0');
                            program[j].SegmentTime = hh + ":" + mm;
                            program[j].SegmentFan = response[i++];
                            program[j].SegmentAirflap = response[i++];
                            program[j].SegmentHumidity = response[i++];
                            program[j].SegmentLight1 = response[i++];
                            program[j].SegmentLight2 = response[i++];
                            program[j].SegmentLight3 = response[i++];
                            program[j].SegmentOutputs = (OtherOutputs)response[i++];
                        }

                        // Edge blocks follow only for sawtooth cooling programs, one for each
                        // segment. edgeSegments is 0 or 1 and multiplies the loop count, so for
                        // any other program type the loop runs zero times.
                        byte edgeSegments;
                        if (program.ProgramType.Has(ProgramType.SawtoothUpCooling) ||
                            program.ProgramType.Has(ProgramType.SawtoothDownCooling))
                        {
                            edgeSegments = 1;
                        }
                        else
                        {
                            edgeSegments = 0;
                        }

                        for (int j = 0; j < program.Segments * edgeSegments; j++)
                        {
                            string hh = Convert.ToString(response[i++]).PadLeft(2, '0');
                            string mm = Convert.ToString(response[i++]).PadLeft(2, '0');
                            program[j].EdgeTime = hh + ":" + mm;
                            // Edge fan and airflap bytes are present only when the profile enables
                            // segment fan or airflap control, so these byte offsets depend on Top
                            // as well as on the frame.
                            if (this.Top.IsSegmentFanControl)
                            {
                                program[j].EdgeFan = response[i++];
                            }

                            if (this.Top.IsSegmentAirFlapControl)
                            {
                                program[j].EdgeAirflap = response[i++];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return program;
        }

        /// <summary>
        /// Sends START with the program id and, for a delayed start, DATA_DELIMITER and the start
        /// time in DATE_FORMAT. The reply is compared with ProgramResponse member names; any text
        /// that matches none of StartSuccess, StartErrorDefrosting or StartWaitingMode gives
        /// StartError.
        /// </summary>
        public ProgramResponse ProgramStart(int id, DateTime? delayedStart)
        {
            try
            {
                string frame = Constants.START + id;
                if (delayedStart.HasValue)
                {
                    frame += Constants.DATA_DELIMITER + delayedStart.Value.ToString(Constants.DATE_FORMAT);
                }

                byte[] data = this.utfEncoding.GetBytes(frame);
                this.stream.Write(data, 0, data.Length);
                var response = new byte[150];
                this.stream.Read(response, 0, 150);

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                // Replies are compared with the enum member names produced by ToString, so the
                // device must answer with those exact names.
                if (str == ProgramResponse.StartSuccess.ToString())
                {
                    return ProgramResponse.StartSuccess;
                }

                if (str == ProgramResponse.StartErrorDefrosting.ToString())
                {
                    return ProgramResponse.StartErrorDefrosting;
                }

                if (str == ProgramResponse.StartWaitingMode.ToString())
                {
                    return ProgramResponse.StartWaitingMode;
                }

                return ProgramResponse.StartError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends STOP and maps a reply of StopSuccess or StopNoAction to the matching member; any
        /// other text gives StopError. I/O failures are rethrown.
        /// </summary>
        public ProgramResponse ProgramStop()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.STOP);
                this.stream.Write(data, 0, data.Length);
                var response = new byte[150];
                this.stream.Read(response, 0, 150);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == ProgramResponse.StopSuccess.ToString())
                {
                    return ProgramResponse.StopSuccess;
                }

                if (str == ProgramResponse.StopNoAction.ToString())
                {
                    return ProgramResponse.StopNoAction;
                }

                return ProgramResponse.StopError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the binary program frame used by AddProgram and UpdateProgram: a 57-byte header
        /// with seven day slots, 12 bytes per segment, edge blocks for sawtooth cooling programs,
        /// and a 2-byte checksum. Multi-byte numbers are written high byte first.
        /// </summary>
        public byte[] CreateProgramFrame(IProgram program)
        {
            byte edgeSegments;
            if (program.ProgramType.Has(ProgramType.SawtoothUpCooling) || program.ProgramType.Has(ProgramType.SawtoothDownCooling))
            {
                edgeSegments = 1;
            }
            else
            {
                edgeSegments = 0;
            }

            short i = 0;
            // Size is 57 header bytes, plus 12 per segment, plus 4 per segment for edge blocks,
            // plus 2 checksum bytes. For 3 segments without edges that is 57 + 36 + 2 = 95; with
            // edges it is 57 + 36 + 12 + 2 = 107. The value is cast to short, and its two bytes
            // become the frame's first field.
            short programSize = (short)(57 + (12 * program.Segments) + (4 * edgeSegments * program.Segments) + 2);

            byte[] data = new byte[programSize];

            // The name is encoded as UTF-8 and then cut or zero-padded to exactly 10 bytes. The
            // cut counts bytes, not characters.
            byte[] name10BytesSrc = this.utfEncoding.GetBytes(program.ProgramName);
            byte[] name10BytesDest = new byte[10];
            Array.Copy(name10BytesSrc, name10BytesDest, Math.Min(name10BytesSrc.Length, name10BytesDest.Length));
            // Length, id and every later 16-bit value are split the same way: shifting by 8 gives
            // the high byte and masking with 255 gives the low byte, so 300 becomes 0x01 0x2C.
            data[i++] = (byte)(programSize >> 8);
            data[i++] = (byte)(255 & programSize);
            data[i++] = (byte)(((int)program.Id) >> 8);
            data[i++] = (byte)(255 & ((int)program.Id));
            data[i++] = name10BytesDest[0];
            data[i++] = name10BytesDest[1];
            data[i++] = name10BytesDest[2];
            data[i++] = name10BytesDest[3];
            data[i++] = name10BytesDest[4];
            data[i++] = name10BytesDest[5];
            data[i++] = name10BytesDest[6];
            data[i++] = name10BytesDest[7];
            data[i++] = name10BytesDest[8];
            data[i++] = name10BytesDest[9];
            // The segment count from before editing is sent ahead of the current count.
            data[i++] = (byte)(program.SegmentsBeforeEdit >> 8);
            data[i++] = (byte)(255 & program.SegmentsBeforeEdit);
            data[i++] = (byte)(program.Segments >> 8);
            data[i++] = (byte)(255 & program.Segments);
            data[i++] = (byte)program.ProgramType;
            data[i++] = program.Cycle;
            data[i++] = program.Interval;
            data[i++] = (byte)program.ProtectionClass;
            data[i++] = (byte)((program.ProtectionUnderTemp) >> 8);
            data[i++] = (byte)(255 & program.ProtectionUnderTemp);
            data[i++] = (byte)((program.ProtectionOverTemp) >> 8);
            data[i++] = (byte)(255 & program.ProtectionOverTemp);
            data[i++] = (byte)program.StartProgramType;

            // StartDelay must be 'H:M' text whose two parts each fit in a byte; otherwise
            // Convert.ToByte throws.
            string[] startDelay = program.StartDelay.Split(':');
            data[i++] = Convert.ToByte(startDelay[0]);
            data[i++] = Convert.ToByte(startDelay[1]);

            unchecked
            {
                // An unset day goes out as four 0xFF bytes, the marker that GetProgram treats as
                // an empty slot. A set day such as '08:00 - 16:30' is split on '-' and ':' into
                // four numbers and sent as 8, 0, 16, 30.
                for (int j = 0; j < 7; j++)
                {
                    if (program.SevenDayWorkTime[j] != null)
                    {
                        string[] workTime = program.SevenDayWorkTime[j].Split(new char[] { '-', ':' });
                        data[i++] = Convert.ToByte(workTime[0]);
                        data[i++] = Convert.ToByte(workTime[1].TrimEnd(' '));
                        data[i++] = Convert.ToByte(workTime[2]);
                        data[i++] = Convert.ToByte(workTime[3].TrimStart(' '));
                    }
                    else
                    {
                        data[i++] = 0xFF;
                        data[i++] = 0xFF;
                        data[i++] = 0xFF;
                        data[i++] = 0xFF;
                    }
                }

                for (short j = 0; j < program.Segments; j++)
                {
                    // Temperature is sent in tenths and rounded by Convert.ToInt32: 21.5 becomes
                    // 215, sent as 0x00 0xD7, and -20.0 becomes -200, sent as 0xFF 0x38.
                    int segmentTemperature = Convert.ToInt32(program[j].SegmentTemperature * 10);
                    data[i++] = (byte)(segmentTemperature >> 8);
                    data[i++] = (byte)(255 & segmentTemperature);

                    // SegmentTime is 'hours:minutes'. Hours go out as 16 bits and minutes as one
                    // byte, so '005:07' becomes 0x00 0x05 0x07.
                    string[] time = program[j].SegmentTime.Split(':');
                    short segmentTime = Convert.ToInt16(time[0]);
                    data[i++] = (byte)(segmentTime >> 8);
                    data[i++] = (byte)(255 & segmentTime);
                    data[i++] = Convert.ToByte(time[1]);
                    data[i++] = program[j].SegmentFan;
                    data[i++] = program[j].SegmentAirflap;
                    data[i++] = program[j].SegmentHumidity;
                    data[i++] = program[j].SegmentLight1;
                    data[i++] = program[j].SegmentLight2;
                    data[i++] = program[j].SegmentLight3;
                    data[i++] = (byte)program[j].SegmentOutputs;
                }

                // Each edge block holds two bytes for the 'HH:MM' edge time, followed by a fan
                // byte and an airflap byte only when those values are set.
                for (int j = 0; j < program.Segments * edgeSegments; j++)
                {
                    string[] time = program[j].EdgeTime.Split(':');
                    data[i++] = Convert.ToByte(time[0]);
                    data[i++] = Convert.ToByte(time[1]);

                    if (program[j].EdgeFan != null)
                    {
                        data[i++] = (byte)program[j].EdgeFan;
                    }

                    if (program[j].EdgeAirflap != null)
                    {
                        data[i++] = (byte)program[j].EdgeAirflap;
                    }
                }

                // The checksum covers the i bytes written so far and is stored in the two bytes
                // right after them.
                var crc = new Crc16();
                byte[] checkSum = crc.ComputeChecksumBytes(data, (ushort)i);
                data[i++] = checkSum[0];
                data[i] = checkSum[1];
            }

            return data;
        }

        /// <summary>
        /// Sends the INSERT_PROGRAM text immediately followed by the binary frame, in one write.
        /// Success and ErrorExists are recognised; any other reply gives Error. I/O failures are
        /// rethrown.
        /// </summary>
        public ProgramResponse AddProgram(IProgram program)
        {
            try
            {
                byte[] requestFrame = this.utfEncoding.GetBytes(Constants.INSERT_PROGRAM);

                byte[] dataFrame = this.CreateProgramFrame(program);

                var data = new byte[requestFrame.Length + dataFrame.Length];

                requestFrame.CopyTo(data, 0);
                dataFrame.CopyTo(data, requestFrame.Length);

                this.stream.Write(data, 0, data.Length);

                var response = new byte[150];

                int timeout = this.stream.ReadTimeout;
                // A timeout of -1 means the read waits with no limit for the device to store the
                // program; the previous timeout is restored afterwards.
                this.stream.ReadTimeout = -1;
                this.stream.Read(response, 0, 150);
                this.stream.ReadTimeout = timeout;

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == ProgramResponse.Success.ToString())
                {
                    return ProgramResponse.Success;
                }

                if (str == ProgramResponse.ErrorExists.ToString())
                {
                    return ProgramResponse.ErrorExists;
                }

                return ProgramResponse.Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same framing as AddProgram, but with UPDATE_PROGRAM, and only EditSaveSuccess
        /// counts as success.
        /// </summary>
        public ProgramResponse UpdateProgram(IProgram program)
        {
            try
            {
                byte[] requestFrame = this.utfEncoding.GetBytes(Constants.UPDATE_PROGRAM);

                byte[] dataFrame = this.CreateProgramFrame(program);

                var data = new byte[requestFrame.Length + dataFrame.Length];

                requestFrame.CopyTo(data, 0);
                dataFrame.CopyTo(data, requestFrame.Length);

                this.stream.Write(data, 0, data.Length);
                // Programs with more than 10 segments get one second of read timeout per segment,
                // so 25 segments wait up to 25000 ms. Afterwards the timeout is set to 10000 ms,
                // whatever it was before.
                if (program.Segments > 10)
                {
                    this.stream.ReadTimeout = program.Segments * 1000;
                }

                var response = new byte[150];
                this.stream.Read(response, 0, 150);
                this.stream.ReadTimeout = 10000;

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == ProgramResponse.EditSaveSuccess.ToString())
                {
                    return ProgramResponse.EditSaveSuccess;
                }

                return ProgramResponse.EditSaveError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends DELETE_PROGRAM with the id. DeleteSuccess and DeleteBlockEdge are returned as they
        /// are; any other reply gives DeleteError.
        /// </summary>
        public ProgramResponse DeleteProgram(int id)
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(string.Concat(Constants.DELETE_PROGRAM, id));
                var response = new byte[150];

                // A write or read failure returns DeleteError instead of throwing.
                try
                {
                    this.stream.Write(data, 0, data.Length);
                    this.stream.Read(response, 0, 150);
                }
                catch
                {
                    return ProgramResponse.DeleteError;
                }

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == ProgramResponse.DeleteSuccess.ToString())
                {
                    return ProgramResponse.DeleteSuccess;
                }

                if (str == ProgramResponse.DeleteBlockEdge.ToString())
                {
                    return ProgramResponse.DeleteBlockEdge;
                }

                return ProgramResponse.DeleteError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Downloads the stored recorder points one at a time. It first sends RECORDER_GET_COUNT
        /// with a 60 s timeout and reads the count, then sends RECORDER_NEXT for each point until
        /// the count reaches zero or the device answers RECORDER_NO_MORE_DATA. A pending
        /// cancellation sends ABORT_DATA_DOWNLOADING and returns null, and any exception also sends
        /// it before being rethrown.
        /// </summary>
        public IList<RecorderPointValue> GetRecorder(BackgroundWorker bw, int progress)
        {
            byte[] data = this.utfEncoding.GetBytes(Constants.RECORDER_GET_COUNT);

            try
            {
                this.stream.Write(data, 0, data.Length);

                var response = new byte[200];
                int timeout = this.stream.ReadTimeout;
                this.stream.ReadTimeout = 60000;
                this.stream.Read(response, 0, 200);
                this.stream.ReadTimeout = timeout;

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                // The whole count reply must be a single integer. A count of 0 skips the loop and
                // returns an empty list.
                int counter = Convert.ToInt32(str);

                IList<RecorderPointValue> recorder = new List<RecorderPointValue>(counter);

                byte[] nextData = this.utfEncoding.GetBytes(Constants.RECORDER_NEXT);

                while (counter > 0)
                {
                    this.stream.Write(nextData, 0, nextData.Length);
                    // Each point is decoded only from the bytes this Read returned, so leftovers
                    // from a longer earlier reply in the shared buffer are left out.
                    int length = this.stream.Read(response, 0, 200);
                    string rspStr = this.utfEncoding.GetString(response, 0, length).TrimEnd('\0');

                    string[] dataArray = rspStr.Split(';');

                    // Field 0 is only compared with the end marker; the end marker stops the loop
                    // early and returns the points read so far.
                    if (dataArray[0] == Constants.RECORDER_NO_MORE_DATA)
                    {
                        break;
                    }
                    else
                    {
                        RecorderPointValue recorderItem = new RecorderPointValue();
                        // Point data starts at field 1: date, program name, temperature, door
                        // state, additional value, humidity and three extra humidity values.
                        recorderItem.Date = Convert.ToDateTime(dataArray[1]);
                        recorderItem.ProgramName = dataArray[2];
                        recorderItem.Temperature = Convert.ToDouble(dataArray[3], new CultureInfo(Constants.CULTURE_INFO));

                        // The door state is parsed whenever the profile has a door sensor;
                        // otherwise it is set to null.
                        if (this.Top.IsOpenDoorSensor)
                        {
                            recorderItem.IsDoorOpen = Convert.ToBoolean(dataArray[4]);
                        }
                        else
                        {
                            recorderItem.IsDoorOpen = null;
                        }

                        // The additional value is set only when the sensor exists and the field is
                        // not empty; otherwise it is set to null.
                        if (this.Top.IsAdditionalTemperatureSensor && !string.IsNullOrEmpty(dataArray[5]))
                        {
                            recorderItem.Additional = Convert.ToDouble(dataArray[5], new CultureInfo(Constants.CULTURE_INFO));
                        }
                        else
                        {
                            recorderItem.Additional = null;
                        }

                        if (this.Top.IsHumiditySensor)
                        {
                            if (!string.IsNullOrEmpty(dataArray[6]))
                            {
                                recorderItem.Humidity = Convert.ToDouble(dataArray[6], new CultureInfo(Constants.CULTURE_INFO));
                            }

                            // The three extra humidity values are read only when a humidity sensor
                            // is present and flagged ThreeInternalSensors, and each of them must
                            // be a number.
                            if (this.Top.HumiditySensor.Has(HumiditySensor.ThreeInternalSensors))
                            {
                                recorderItem.HumidityAdditional1 = Convert.ToDouble(dataArray[7], new CultureInfo(Constants.CULTURE_INFO));
                                recorderItem.HumidityAdditional2 = Convert.ToDouble(dataArray[8], new CultureInfo(Constants.CULTURE_INFO));
                                recorderItem.HumidityAdditional3 = Convert.ToDouble(dataArray[9], new CultureInfo(Constants.CULTURE_INFO));
                            }
                        }

                        recorder.Add(recorderItem);
                        counter--;

                        // Progress counts on from the caller's start value: a start of 40 reports
                        // 41, 42 and so on.
                        bw.ReportProgress(++progress);

                        // Cancellation is checked only after a point has been stored. The abort
                        // command is sent and null is returned, so the points already read are
                        // discarded.
                        if (bw.CancellationPending)
                        {
                            byte[] abortData = this.utfEncoding.GetBytes(Constants.ABORT_DATA_DOWNLOADING);
                            this.stream.Write(abortData, 0, abortData.Length);

                            return null;
                        }
                    }
                }

                return recorder;
            }
            catch (Exception ex)
            {
                // On any failure, the device is told to stop sending before the exception is
                // rethrown.
                byte[] abortData = this.utfEncoding.GetBytes(Constants.ABORT_DATA_DOWNLOADING);
                this.stream.Write(abortData, 0, abortData.Length);

                throw ex;
            }
        }

        /// <summary>
        /// Sends the same count command as GetRecorder but only returns the first ';' field as an
        /// integer. It waits up to 25 s and then restores the previous timeout.
        /// </summary>
        public int GetRecorderState()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.RECORDER_GET_COUNT);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[200];

                int timeout = this.stream.ReadTimeout;
                this.stream.ReadTimeout = 25000;
                this.stream.Read(response, 0, 200);
                this.stream.ReadTimeout = timeout;
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                string[] dataArray = str.Split(';');
                return Convert.ToInt32(dataArray[0]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clears user events through ClearEvents with EVENTS_CLEAR.
        /// </summary>
        public bool ClearUserEventsData()
        {
            try
            {
                return this.ClearEvents(Constants.EVENTS_CLEAR);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts user events through GetEventsState with EVENTS_GET_COUNT.
        /// </summary>
        public int GetUserEventsState()
        {
            try
            {
                return this.GetEventsState(Constants.EVENTS_GET_COUNT);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Downloads user events through GetEvents with EVENTS_GET_COUNT. On failure, the abort
        /// command is written here before the exception is rethrown.
        /// </summary>
        public IList<TopEventData> GetUserEventsData(BackgroundWorker worker, int progressStart)
        {
            try
            {
                return this.GetEvents(worker, progressStart, Constants.EVENTS_GET_COUNT);
            }
            catch (Exception ex)
            {
                byte[] abortData = this.utfEncoding.GetBytes(Constants.ABORT_DATA_DOWNLOADING);
                this.stream.Write(abortData, 0, abortData.Length);

                throw ex;
            }
        }

        /// <summary>
        /// Sends RECORDER_CLEAR and returns true only when the reply equals
        /// RECORDER_CLEAR_RESPONSE_SUCCESS exactly.
        /// </summary>
        public bool ClearRecorder()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.RECORDER_CLEAR);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[150];
                this.stream.Read(response, 0, 150);

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == Constants.RECORDER_CLEAR_RESPONSE_SUCCESS)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The reply has two ';' fields, and the result is field 0 minus field 1, so '20;5' gives
        /// 15. GetNumberOfDefinedPrograms sends the same command and returns field 1 alone, which
        /// is 5 in this example.
        /// </summary>
        public int GetUserProgramCountState()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.PROGRAM_USER_COUNT);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[200];
                this.stream.Read(response, 0, 200);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                string[] dataArray = str.Split(';');
                return Convert.ToInt32(dataArray[0]) - Convert.ToInt32(dataArray[1]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the same request as GetUserProgramCountState but returns only field 1.
        /// </summary>
        public int GetNumberOfDefinedPrograms()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.PROGRAM_USER_COUNT);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[200];
                this.stream.Read(response, 0, 200);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                string[] dataArray = str.Split(';');
                return Convert.ToInt32(dataArray[1]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends TOUCH_SCREEN_CALIBRATION and returns true only on the exact success reply; I/O
        /// failures are rethrown.
        /// </summary>
        public bool CalibrationTouchScreen()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.TOUCH_SCREEN_CALIBRATION);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[150];
                this.stream.Read(response, 0, 150);

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == Constants.TOUCH_SCREEN_CALIBRATION_RESPONSE_SUCCESS)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The value is appended to BACKLIGHT_SET as decimal text, so 80 appends '80'. Returns true
        /// only on the exact success reply.
        /// </summary>
        public bool Backlight(byte value)
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.BACKLIGHT_SET + value);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[150];
                this.stream.Read(response, 0, 150);

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == Constants.BACKLIGHT_SET_RESPONSE_SUCCESS)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends APPLICATION_CLOSE without waiting for a reply; returns true whenever the write
        /// completes.
        /// </summary>
        public bool CloseApplication()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.APPLICATION_CLOSE);
                this.stream.Write(data, 0, data.Length);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests the user list. The reply is a set of id~name~role entries separated by ';'. A
        /// first entry equal to the name of UsersNoData gives an empty list.
        /// </summary>
        public IList<UserValue> GetUsersList()
        {
            var response = new byte[1024];
            byte[] data = this.utfEncoding.GetBytes(Constants.USERS_LIST);

            try
            {
                this.stream.Write(data, 0, data.Length);
                this.stream.Read(response, 0, 1024);

                // Trailing zero bytes and ';' are trimmed first, so '4~u1~Admin;' gives exactly
                // one user, with id 4 and role Admin.
                string str = this.utfEncoding.GetString(response).TrimEnd('\0', ';');
                string[] dataArray = str.Split(';');

                IList<UserValue> users = new List<UserValue>();

                if (dataArray[0] != UsersResponse.UsersNoData.ToString())
                {
                    for (int i = 0; i < dataArray.Length; i++)
                    {
                        var userValue = new UserValue();

                        string[] userFields = dataArray[i].Split('~');
                        userValue.Id = Convert.ToInt32(userFields[0]);
                        userValue.Name = userFields[1];
                        userValue.UserRole = (UserRole)Enum.Parse(typeof(UserRole), userFields[2]);

                        users.Add(userValue);
                    }
                }

                return users;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Has no try/catch, so I/O errors reach the caller directly. The result is field 1 minus
        /// field 0, the reverse of the order in GetUserProgramCountState: '3;10' gives 7.
        /// </summary>
        public int GetUsersCountState()
        {
            byte[] data = this.utfEncoding.GetBytes(Constants.USERS_COUNT);
            this.stream.Write(data, 0, data.Length);

            var response = new byte[200];
            this.stream.Read(response, 0, 200);

            string str = this.utfEncoding.GetString(response).TrimEnd('\0');
            string[] dataArray = str.Split(';');

            return Convert.ToInt32(dataArray[1]) - Convert.ToInt32(dataArray[0]);
        }

        /// <summary>
        /// Splits the reply on both ';' and '~', so the five fields id, name, password,
        /// NumberOfPrograms and role may be separated by either character. The userName argument is
        /// not used to build the result.
        /// </summary>
        public IUser GetUser(int id, string userName)
        {
            byte[] data = this.utfEncoding.GetBytes(Constants.GET_USER + id);
            this.stream.Write(data, 0, data.Length);

            var response = new byte[150];
            this.stream.Read(response, 0, 150);
            string str = this.utfEncoding.GetString(response).TrimEnd('\0');
            string[] dataArray = str.Split(new char[] { ';', '~' });

            IUser user = new UserValue();
            user.Id = Convert.ToInt32(dataArray[0]);
            user.Name = dataArray[1];
            user.Password = dataArray[2];
            // An empty NumberOfPrograms field gives null; any other value must fit in a byte.
            if (string.IsNullOrEmpty(dataArray[3]))
            {
                user.NumberOfPrograms = null;
            }
            else
            {
                user.NumberOfPrograms = Convert.ToByte(dataArray[3]);
            }

            user.UserRole = (UserRole)Enum.Parse(typeof(UserRole), dataArray[4]);

            return user;
        }

        /// <summary>
        /// Builds INSERT_USER followed by id, name, password, role name and NumberOfPrograms,
        /// joined by DATA_DELIMITER; a null NumberOfPrograms adds an empty last field. A write or
        /// read failure returns AddError. AddSuccess and IdExists are returned as they are.
        /// </summary>
        public UsersResponse AddUser(IUser user)
        {
            string frame = Constants.INSERT_USER + user.Id + Constants.DATA_DELIMITER + user.Name + Constants.DATA_DELIMITER + user.Password + Constants.DATA_DELIMITER + user.UserRole.ToString() + Constants.DATA_DELIMITER + user.NumberOfPrograms;
            byte[] data = this.utfEncoding.GetBytes(frame);
            var response = new byte[150];

            try
            {
                this.stream.Write(data, 0, data.Length);
                this.stream.Read(response, 0, 150);
            }
            catch
            {
                return UsersResponse.AddError;
            }

            string str = this.utfEncoding.GetString(response).TrimEnd('\0');

            if (str == UsersResponse.AddSuccess.ToString())
            {
                return UsersResponse.AddSuccess;
            }

            if (str == UsersResponse.IdExists.ToString())
            {
                return UsersResponse.IdExists;
            }

            return UsersResponse.AddError;
        }

        /// <summary>
        /// Adds BeforeEditUserRole as a sixth field after the AddUser fields. Besides
        /// UpdateSuccess, the replies IdExists, UpdateNotFound, UpdateErrorLogged and UpdateEditor
        /// are returned as they are; anything else, including an I/O failure, gives UpdateError.
        /// </summary>
        public UsersResponse UpdateUser(IUser user)
        {
            string frame = Constants.UPDATE_USER + user.Id + Constants.DATA_DELIMITER + user.Name + Constants.DATA_DELIMITER + user.Password + Constants.DATA_DELIMITER + user.UserRole.ToString() + Constants.DATA_DELIMITER + user.NumberOfPrograms + Constants.DATA_DELIMITER + user.BeforeEditUserRole.ToString();
            byte[] data = this.utfEncoding.GetBytes(frame);

            var response = new byte[150];

            try
            {
                this.stream.Write(data, 0, data.Length);
                this.stream.Read(response, 0, 150);
            }
            catch
            {
                return UsersResponse.UpdateError;
            }

            string str = this.utfEncoding.GetString(response).TrimEnd('\0');

            if (str == UsersResponse.UpdateSuccess.ToString())
            {
                return UsersResponse.UpdateSuccess;
            }

            if (str == UsersResponse.IdExists.ToString())
            {
                return UsersResponse.IdExists;
            }

            if (str == UsersResponse.UpdateNotFound.ToString())
            {
                return UsersResponse.UpdateNotFound;
            }

            if (str == UsersResponse.UpdateErrorLogged.ToString())
            {
                return UsersResponse.UpdateErrorLogged;
            }

            if (str == UsersResponse.UpdateEditor.ToString())
            {
                return UsersResponse.UpdateEditor;
            }

            return UsersResponse.UpdateError;
        }

        /// <summary>
        /// Sends DELETE_USER with the id. DeleteSuccess and DeleteNotFound are returned as they
        /// are, and an UpdateEditor reply is returned as UpdateEditor; I/O failures and any other
        /// reply give DeleteError.
        /// </summary>
        public UsersResponse DeleteUser(int id)
        {
            byte[] data = this.utfEncoding.GetBytes(Constants.DELETE_USER + id);
            var response = new byte[150];

            try
            {
                this.stream.Write(data, 0, data.Length);
                this.stream.Read(response, 0, 150);
            }
            catch
            {
                return UsersResponse.DeleteError;
            }

            string str = this.utfEncoding.GetString(response).TrimEnd('\0');

            if (str == UsersResponse.DeleteSuccess.ToString())
            {
                return UsersResponse.DeleteSuccess;
            }

            if (str == UsersResponse.DeleteNotFound.ToString())
            {
                return UsersResponse.DeleteNotFound;
            }

            if (str == UsersResponse.UpdateEditor.ToString())
            {
                return UsersResponse.UpdateEditor;
            }

            return UsersResponse.DeleteError;
        }

        /// <summary>
        /// A null or empty command falls back to EVENTS_GET_COUNT. The whole reply must parse as
        /// one integer, or Convert.ToInt32 throws.
        /// </summary>
        public int GetEventsState(string command)
        {
            try
            {
                byte[] data;
                if (string.IsNullOrEmpty(command))
                {
                    data = this.utfEncoding.GetBytes(Constants.EVENTS_GET_COUNT);
                }
                else
                {
                    data = this.utfEncoding.GetBytes(command);
                }

                this.stream.Write(data, 0, data.Length);
                var response = new byte[200];
                this.stream.Read(response, 0, 200);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                return Convert.ToInt32(str);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the default count command, because an empty command makes GetEvents send
        /// EVENTS_GET_COUNT.
        /// </summary>
        public IList<TopEventData> GetEvents(BackgroundWorker bw, int progress)
        {
            return this.GetEvents(bw, progress, string.Empty);
        }

        /// <summary>
        /// Runs the same download loop as GetRecorder, using the given count command
        /// (EVENTS_GET_COUNT by default) with a 30 s timeout for the count, then RECORDER_NEXT for
        /// each item. Cancellation returns null after sending the abort command, and an exception
        /// sends it before being rethrown.
        /// </summary>
        public IList<TopEventData> GetEvents(BackgroundWorker bw, int progress, string command)
        {
            byte[] data;
            if (string.IsNullOrEmpty(command))
            {
                data = this.utfEncoding.GetBytes(Constants.EVENTS_GET_COUNT);
            }
            else
            {
                data = this.utfEncoding.GetBytes(command);
            }

            try
            {
                this.stream.Write(data, 0, data.Length);

                var response = new byte[200];
                int timeout = this.stream.ReadTimeout;
                this.stream.ReadTimeout = 30000;
                this.stream.Read(response, 0, 200);
                this.stream.ReadTimeout = timeout;

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                int counter = Convert.ToInt32(str);

                // Unlike in GetRecorder, the list is not pre-sized from the count.
                IList<TopEventData> events = new List<TopEventData>();
                byte[] nextData = this.utfEncoding.GetBytes(Constants.RECORDER_NEXT);

                while (counter > 0)
                {
                    this.stream.Write(nextData, 0, nextData.Length);
                    int length = this.stream.Read(response, 0, 200);
                    string rspStr = this.utfEncoding.GetString(response, 0, length).TrimEnd('\0');

                    string[] dataArray = rspStr.Split(';');

                    // Event fields start at index 1: date, name, type, source, category and
                    // description. Type and source come in the opposite order from
                    // GetLastUserEventData.
                    if (dataArray[0] == Constants.RECORDER_NO_MORE_DATA)
                    {
                        break;
                    }
                    else
                    {
                        var eventData = new TopEventData();
                        eventData.Date = Convert.ToDateTime(dataArray[1]);
                        eventData.EventName = dataArray[2];
                        eventData.Type = dataArray[3];
                        eventData.Source = dataArray[4];
                        eventData.Category = dataArray[5];
                        eventData.Description = dataArray[6];
                        events.Add(eventData);
                        counter--;

                        bw.ReportProgress(++progress);

                        if (bw.CancellationPending)
                        {
                            byte[] abortData = this.utfEncoding.GetBytes(Constants.ABORT_DATA_DOWNLOADING);
                            this.stream.Write(abortData, 0, abortData.Length);
                            return null;
                        }
                    }
                }

                return events;
            }
            catch (Exception ex)
            {
                byte[] abortData = this.utfEncoding.GetBytes(Constants.ABORT_DATA_DOWNLOADING);
                this.stream.Write(abortData, 0, abortData.Length);

                throw ex;
            }
        }

        /// <summary>
        /// A null or empty command falls back to EVENTS_CLEAR. Returns true only when the reply
        /// equals EVENTS_CLEAR_RESPONSE_SUCCESS exactly.
        /// </summary>
        public bool ClearEvents(string command)
        {
            try
            {
                byte[] data;
                if (string.IsNullOrEmpty(command))
                {
                    data = this.utfEncoding.GetBytes(Constants.EVENTS_CLEAR);
                }
                else
                {
                    data = this.utfEncoding.GetBytes(command);
                }

                this.stream.Write(data, 0, data.Length);

                var response = new byte[150];
                this.stream.Read(response, 0, 150);

                string str = this.utfEncoding.GetString(response).TrimEnd('\0');

                if (str == Constants.EVENTS_CLEAR_RESPONSE_SUCCESS)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests all settings and reads them by position from one ';' reply of up to 1024 bytes,
        /// with an index that each parsed field advances. Returns null when field 0 equals
        /// GET_ALL_SETTINGS_ERROR. Any missing or malformed field throws and is rethrown.
        /// </summary>
        public TopConfigurationSettings GetSettings()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.GET_ALL_SETTINGS);
                this.stream.Write(data, 0, data.Length);
                var response = new byte[1024];
                this.stream.Read(response, 0, 1024);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                string[] dataArray = str.Split(';');

                TopConfigurationSettings settings = new TopConfigurationSettings();
                unchecked
                {
                    // i is a byte inside unchecked, so it would wrap past 255 instead of throwing.
                    byte i = 0;
                    if (dataArray[0] != Constants.GET_ALL_SETTINGS_ERROR)
                    {
                        settings = new TopConfigurationSettings();

                        settings.CurrentDateTime = Convert.ToDateTime(dataArray[i++]);

                        // Only the text before the first space is kept as the language, so
                        // 'Deutsch de' becomes 'Deutsch'.
                        if (dataArray[i].IndexOf(' ') == -1)
                        {
                            settings.Language = dataArray[i++];
                        }
                        else
                        {
                            settings.Language = dataArray[i].Remove(dataArray[i].IndexOf(' '), dataArray[i].Length - dataArray[i].IndexOf(' '));
                            i++;
                        }

                        settings.TemperatureScale = (TemperatureScale)Enum.Parse(typeof(TemperatureScale), dataArray[i++]);
                        settings.IP = dataArray[i++];
                        settings.Mask = dataArray[i++];
                        settings.Gateway = dataArray[i++];
                        settings.Dns = dataArray[i++];
                        settings.Port = int.Parse(dataArray[i++]);

                        var uart = new Uart();
                        uart.Protocol = (UartProtocol)Enum.Parse(typeof(UartProtocol), dataArray[i++]);
                        uart.BaudRateIndex = Convert.ToByte(dataArray[i++]);
                        uart.BaudRate = Convert.ToInt32(dataArray[i++]);
                        // The interval is parsed as TimeSpan text, the same form SetSettings
                        // writes.
                        uart.Interval = TimeSpan.Parse(dataArray[i++]);
                        uart.ModbusAddress = Convert.ToByte(dataArray[i++]);
                        settings.Uart = uart;
                        // The alarm thresholds are optional and use InvariantCulture, so '.' is
                        // the decimal separator. An empty field leaves the property unset, but the
                        // index still advances past it.
                        if (dataArray[i] != string.Empty)
                        {
                            settings.TemperatureAlarm = float.Parse(dataArray[i], CultureInfo.InvariantCulture);
                        }

                        i++;
                        if (dataArray[i] != string.Empty)
                        {
                            settings.HumidityAlarm = float.Parse(dataArray[i], CultureInfo.InvariantCulture);
                        }

                        i++;

                        settings.ProtectionClass = (SecurityClass)Enum.Parse(typeof(SecurityClass), dataArray[i++]);
                        settings.ProtectionTempMin = short.Parse(dataArray[i++]);
                        settings.ProtectionTempMax = short.Parse(dataArray[i++]);

                        settings.UserCorrectionT1 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserCorrectionT2 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserCorrectionT3 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserCorrectionT4 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserCorrectionT5 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserHumidityPoint1 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserHumidityPoint2 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.UserHumidityPoint3 = float.Parse(dataArray[i++], CultureInfo.InvariantCulture);
                        settings.ExternalStorageDevice = bool.Parse(dataArray[i++]);
                        settings.IsAutomaticDefrosting = bool.Parse(dataArray[i++]);
                        settings.DefrostingFrequency = byte.Parse(dataArray[i++]);
                        settings.TimeOfDefrosting = byte.Parse(dataArray[i++]);
                        // The SMS group always takes four fields. An empty first field leaves Sms
                        // null, and the four fields are skipped either way.
                        if (dataArray[i] != string.Empty)
                        {
                            settings.Sms = new Sms();
                            settings.Sms.Number1 = dataArray[i];
                            settings.Sms.Number2 = dataArray[i + 1];
                            settings.Sms.IsHumidityAlarming = bool.Parse(dataArray[i + 2]);
                            settings.Sms.IsTemperatureAlarming = bool.Parse(dataArray[i + 3]);
                        }

                        // The index moves past the whole SMS group whether it was read or not, so
                        // the fields after it stay aligned.
                        i += 4;

                        settings.IsDefrostingEnabled = Convert.ToBoolean(dataArray[i++]);
                        settings.FanMinimumRange = Convert.ToByte(dataArray[i++]);
                        settings.FanMinimumValue = Convert.ToByte(dataArray[i++]);

                        settings.Compensation = new Compensation();
                        settings.Compensation.Mode = (Data.Enums.CompensationMode)Enum.Parse(typeof(Data.Enums.CompensationMode), dataArray[i++]);
                        settings.Compensation.BaudrateId = byte.Parse(dataArray[i++]);
                        settings.Compensation.Limit = byte.Parse(dataArray[i++]);

                        settings.IsEmailAlarming = bool.Parse(dataArray[i++]);
                        settings.Email = new Email();
                        settings.Email.SmtpServerName = dataArray[i++];
                        settings.Email.SmtpServerPort = int.Parse(dataArray[i++]);
                        settings.Email.User = dataArray[i++];
                        settings.Email.Password = dataArray[i++];
                        settings.Email.From = dataArray[i++];
                        settings.Email.To1 = dataArray[i++];
                        settings.Email.To2 = dataArray[i++];
                        settings.Email.Secure = bool.Parse(dataArray[i++]);

                        settings.DeviceName = dataArray[i++];
                        settings.OpenDoorAlarmDelay = byte.Parse(dataArray[i++]);
                        settings.IsRemoteLogoutEnabled = bool.Parse(dataArray[i++]);
                        settings.IsAutoLogOutEnabled = bool.Parse(dataArray[i++]);
                        settings.AutoLogOutTimeout = Convert.ToByte(dataArray[i++]);
                        settings.DelayAfterDefrosting = Convert.ToByte(dataArray[i++]);
                        settings.AlarmActiveTime = Convert.ToByte(dataArray[i++]);
                        settings.DelayAfterPowerRestart = Convert.ToByte(dataArray[i++]);
                    }
                    else
                    {
                        settings = null;
                    }
                }

                return settings;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Serialises the settings into one SET_ALL_SETTINGS text in a fixed field order, each
        /// value followed by DATA_DELIMITER. When an optional group is null, a DISABLED_* constant
        /// takes the place of the whole group. Returns true only when the reply equals the success
        /// constant.
        /// </summary>
        public bool SetSettings(TopConfigurationSettings settings)
        {
            var str = Constants.SET_ALL_SETTINGS;

            // A null date or empty text still adds its delimiter, leaving an empty field so the
            // later fields keep their positions.
            if (settings.CurrentDateTime != null)
            {
                str += settings.CurrentDateTime.Value.ToString(Constants.DATE_FORMAT);
            }

            str += Constants.DATA_DELIMITER;

            if (!string.IsNullOrEmpty(settings.Language))
            {
                // The display name is mapped to the device's language constant; an unrecognised
                // name sends an empty field.
                str += this.GetCompatibleLanguageName(settings.Language);
            }

            str += Constants.DATA_DELIMITER;

            if (!string.IsNullOrEmpty(settings.IP))
            {
                str += settings.IP;
            }

            str += Constants.DATA_DELIMITER;

            if (!string.IsNullOrEmpty(settings.Mask))
            {
                str += settings.Mask;
            }

            str += Constants.DATA_DELIMITER;

            if (!string.IsNullOrEmpty(settings.Gateway))
            {
                str += settings.Gateway;
            }

            str += Constants.DATA_DELIMITER;

            if (!string.IsNullOrEmpty(settings.Dns))
            {
                str += settings.Dns;
            }

            str += Constants.DATA_DELIMITER;

            if (settings.Port != null)
            {
                str += settings.Port;
            }

            str += Constants.DATA_DELIMITER;

            // The UART group holds the protocol name, baud rate index, baud rate, interval as
            // TimeSpan text such as '00:00:05', and Modbus address, each followed by its own
            // delimiter.
            if (settings.Uart != null)
            {
                str += settings.Uart.Protocol.ToString() + Constants.DATA_DELIMITER
                       + settings.Uart.BaudRateIndex + Constants.DATA_DELIMITER
                       + settings.Uart.BaudRate + Constants.DATA_DELIMITER
                       + settings.Uart.Interval + Constants.DATA_DELIMITER
                       + settings.Uart.ModbusAddress + Constants.DATA_DELIMITER;
            }
            else
            {
                // DISABLED_UART is added with no delimiter after it.
                str += Constants.DISABLED_UART;
            }

            // A missing alarm threshold is sent as NO_DATA instead of an empty field; values are
            // written with InvariantCulture.
            if (settings.TemperatureAlarm != null)
            {
                str += settings.TemperatureAlarm.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                str += Constants.NO_DATA;
            }

            str += Constants.DATA_DELIMITER;

            if (settings.HumidityAlarm != null)
            {
                str += settings.HumidityAlarm.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                str += Constants.NO_DATA;
            }

            str += Constants.DATA_DELIMITER;

            // The protection temperatures form one group: if either is set, both are sent, and a
            // null one becomes empty text. DISABLED_SECURITY is used only when both are null.
            // ProtectionClass is not part of this frame.
            if (settings.ProtectionTempMin != null || settings.ProtectionTempMax != null)
            {
                str += settings.ProtectionTempMin + Constants.DATA_DELIMITER + settings.ProtectionTempMax + Constants.DATA_DELIMITER;
            }
            else
            {
                str += Constants.DISABLED_SECURITY;
            }

            // Calibration group: eight values written with InvariantCulture. If any of them is
            // set, all eight are written, and null ones become empty fields.
            if (settings.UserCorrectionT1 != null
                || settings.UserCorrectionT2 != null
                || settings.UserCorrectionT3 != null
                || settings.UserCorrectionT4 != null
                || settings.UserCorrectionT5 != null
                || settings.UserHumidityPoint1 != null
                || settings.UserHumidityPoint2 != null
                || settings.UserHumidityPoint3 != null)
            {
                str += settings.UserCorrectionT1?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserCorrectionT2?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserCorrectionT3?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserCorrectionT4?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserCorrectionT5?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserHumidityPoint1?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserHumidityPoint2?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER
                       + settings.UserHumidityPoint3?.ToString(CultureInfo.InvariantCulture) + Constants.DATA_DELIMITER;
            }
            else
            {
                str += Constants.DISABLED_COMPENSATION;
            }

            // Boolean values are written in their default text form, 'True' or 'False', and null
            // values as empty text.
            if (settings.ExternalStorageDevice != null || settings.IsAutomaticDefrosting != null || settings.DefrostingFrequency != null || settings.TimeOfDefrosting != null)
            {
                str += settings.ExternalStorageDevice
                       + Constants.DATA_DELIMITER
                       + settings.IsAutomaticDefrosting
                       + Constants.DATA_DELIMITER
                       + settings.DefrostingFrequency
                       + Constants.DATA_DELIMITER
                       + settings.TimeOfDefrosting
                       + Constants.DATA_DELIMITER;
            }
            else
            {
                str += Constants.DISABLED_TEST;
            }

            // The SMS group is written as four fields, and a null Sms is replaced by
            // DISABLED_TEST.
            if (settings.Sms != null)
            {
                str += settings.Sms.Number1
                       + Constants.DATA_DELIMITER
                       + settings.Sms.Number2
                       + Constants.DATA_DELIMITER
                       + settings.Sms.IsHumidityAlarming
                       + Constants.DATA_DELIMITER
                       + settings.Sms.IsTemperatureAlarming
                       + Constants.DATA_DELIMITER;
            }
            else
            {
                str += Constants.DISABLED_TEST;
            }

            // TemperatureScale and FanMinimumValue are written after the SMS group, which is a
            // different position from where GetSettings reads the scale.
            str += settings.TemperatureScale.ToString() + Constants.DATA_DELIMITER;
            str += settings.FanMinimumValue + Constants.DATA_DELIMITER;

            if (settings.Compensation != null)
            {
                str += settings.Compensation.Mode.ToString() + Constants.DATA_DELIMITER;
                str += settings.Compensation.BaudrateId + Constants.DATA_DELIMITER;
                str += settings.Compensation.Limit + Constants.DATA_DELIMITER;
            }
            else
            {
                str += Constants.DISABLED_COMPENSATION_COMPOSITION;
            }

            // IsEmailAlarming is sent only inside the e-mail group, so a null Email replaces it
            // too.
            if (settings.Email != null)
            {
                str += settings.IsEmailAlarming.ToString() + Constants.DATA_DELIMITER;
                str += settings.Email.SmtpServerName + Constants.DATA_DELIMITER;
                str += settings.Email.SmtpServerPort + Constants.DATA_DELIMITER;
                str += settings.Email.User + Constants.DATA_DELIMITER;
                str += settings.Email.Password + Constants.DATA_DELIMITER;
                str += settings.Email.From + Constants.DATA_DELIMITER;
                str += settings.Email.To1 + Constants.DATA_DELIMITER;
                str += settings.Email.To2 + Constants.DATA_DELIMITER;
                str += settings.Email.Secure + Constants.DATA_DELIMITER;
            }
            else
            {
                str += Constants.DISABLED_EMAIL_COMPOSITION;
            }

            // The trailing fields are always written. A null value concatenates as empty text, and
            // each field still gets its delimiter.
            if (!string.IsNullOrEmpty(settings.DeviceName))
            {
                str += settings.DeviceName;
            }

            str += Constants.DATA_DELIMITER;
            str += settings.OpenDoorAlarmDelay;
            str += Constants.DATA_DELIMITER;
            str += settings.IsRemoteLogoutEnabled;
            str += Constants.DATA_DELIMITER;
            str += settings.IsAutoLogOutEnabled;
            str += Constants.DATA_DELIMITER;
            str += settings.AutoLogOutTimeout;
            str += Constants.DATA_DELIMITER;
            str += settings.DelayAfterDefrosting;
            str += Constants.DATA_DELIMITER;
            str += settings.AlarmActiveTime;
            str += Constants.DATA_DELIMITER;
            str += settings.DelayAfterPowerRestart;
            str += Constants.DATA_DELIMITER;

            // The reply is read with one Read of at most 1024 bytes and must equal
            // SET_ALL_SETTINGS_RESPONSE_SUCCESS exactly.
            try
            {
                byte[] data = this.utfEncoding.GetBytes(str);
                this.stream.Write(data, 0, data.Length);

                var response = new byte[1024];
                this.stream.Read(response, 0, 1024);
                string result = this.utfEncoding.GetString(response).TrimEnd('\0');
                return result == Constants.SET_ALL_SETTINGS_RESPONSE_SUCCESS;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The reply is a '|'-separated list of segment records, each
        /// id;count;tmin;tmax;tavg;hmin;hmax;havg. A record equal to NO_DATA leaves a null entry at
        /// its position in the array, so callers must check each element.
        /// </summary>
        public TopSegmentStatistic[] GetStatistics()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.GET_STATISTICS);

                this.stream.Write(data, 0, data.Length);
                var response = new byte[1024];
                this.stream.Read(response, 0, 1024);
                // Trailing zero bytes and '|' are trimmed, so a closing separator does not create
                // an extra empty record.
                string str = this.utfEncoding.GetString(response).TrimEnd('\0', '|');
                string[] segments = str.Split('|');

                TopSegmentStatistic[] statistic = new TopSegmentStatistic[segments.Length];

                for (int i = 0; i < segments.Length; i++)
                {
                    if (segments[i] != Constants.NO_DATA)
                    {
                        string[] fields = segments[i].Split(';');

                        statistic[i] = new TopSegmentStatistic();
                        statistic[i].SegmentId = byte.Parse(fields[0]);
                        statistic[i].RecorderCount = int.Parse(fields[1]);
                        // The temperature triple is set only when all three values are present,
                        // and the same holds for the humidity triple; otherwise those properties
                        // keep their defaults.
                        if (fields[2] != string.Empty && fields[3] != string.Empty && fields[4] != string.Empty)
                        {
                            statistic[i].TemperatureMinimum =
                                float.Parse(fields[2], CultureInfo.InvariantCulture);
                            statistic[i].TemperatureMaximum =
                                float.Parse(fields[3], CultureInfo.InvariantCulture);
                            statistic[i].TemperatureAvarage =
                                float.Parse(fields[4], CultureInfo.InvariantCulture);
                        }

                        if (fields[5] != string.Empty && fields[6] != string.Empty && fields[7] != string.Empty)
                        {
                            statistic[i].HumidityMinimum = float.Parse(fields[5], CultureInfo.InvariantCulture);
                            statistic[i].HumidityMaximum = float.Parse(fields[6], CultureInfo.InvariantCulture);
                            statistic[i].HumidityAvarage = float.Parse(fields[7], CultureInfo.InvariantCulture);
                        }
                    }
                }

                return statistic;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the reply split on ';' with no further interpretation.
        /// </summary>
        public string[] GetSoftwareVersion()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.SOFTWARE_VERSION_GET);
                this.stream.Write(data, 0, data.Length);
                var response = new byte[150];
                this.stream.Read(response, 0, 150);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                return str.Split(';');
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The reply fields are serial number, program id, program name, start time and end time.
        /// While building the report, it sends two more requests on the same stream, GetProgram and
        /// then GetStatistics. Returns null when field 0 equals the no-data constant.
        /// </summary>
        public ProgramReport GetProgramReport()
        {
            try
            {
                byte[] data = this.utfEncoding.GetBytes(Constants.GET_STATISTIC_FROM_PROGRAM);

                this.stream.Write(data, 0, data.Length);
                var response = new byte[400];
                this.stream.Read(response, 0, 400);
                string str = this.utfEncoding.GetString(response).TrimEnd('\0');
                string[] dataArray = str.Split(';');
                ProgramReport report = null;
                // Field 0 is checked against the no-data constant before any other field is read.
                if (dataArray[0] != Constants.GET_STATISTIC_FROM_PROGRAM_ERROR_NO_DATA)
                {
                    report = new ProgramReport();
                    var processDetails = new TopDeviceProcessInfo();

                    processDetails.SerialNumber = dataArray[0];
                    // GetProgram is called with the id and name from this reply before the times
                    // are parsed. It returns null when the checksum test fails, which leaves
                    // report.Program null.
                    report.Program = this.GetProgram(int.Parse(dataArray[1]), dataArray[2]);
                    processDetails.ProgramStartTime = Convert.ToDateTime(dataArray[3]);
                    processDetails.ProgramEndTime = Convert.ToDateTime(dataArray[4]);
                    report.TopDeviceProcessInfo = processDetails;
                    report.SegmentStatistic = this.GetStatistics();
                }

                return report;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the display names of seven languages to the device's language constants; any other
        /// name, including null, gives an empty string.
        /// </summary>
        private string GetCompatibleLanguageName(string name)
        {
            switch (name)
            {
                case "Nederlands":
                    {
                        return Constants.LANGUAGE_NEDERLANDS;
                    }

                case "Русский язык":
                    {
                        return Constants.LANGUAGE_RUSSIAN;
                    }

                case "Polski":
                    {
                        return Constants.LANGUAGE_POLISH;
                    }

                case "Deutsch":
                    {
                        return Constants.LANGUAGE_GERMAN;
                    }

                case "Français":
                    {
                        return Constants.LANGUAGE_FRENCH;
                    }

                case "Italiano":
                    {
                        return Constants.LANGUAGE_ITALIAN;
                    }

                case "Español":
                    {
                        return Constants.LANGUAGE_SPANISH;
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
