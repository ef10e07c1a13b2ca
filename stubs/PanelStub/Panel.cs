// Stand-in for the chamber's touch-panel controller: the state it holds and its answers to
// NetworkCommunication's requests. Fields are split by Constants.DATA_DELIMITER, every reply is
// one send sized for the client's read buffer, program frames are checked and returned with
// CrcLib.Crc16. Starting state: users admin/admin (Admin) and operator/1234 (User), five recorder
// points, no programs, one "PanelStarted" event, the settings below and a chamber at 21.5 °C,
// 45 %RH, additional sensor 20.5 °C, door closed.
namespace PanelStub
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Communication.Network;
    using CrcLib;
    using Data.Enums;
    using Data.Users.Enums;

    public sealed class Panel
    {
        private const int MaxSessions = 4;
        private const int MaxUsers = 10;
        private const int MaxPrograms = 10;
        private const string SerialNumber = "P-0001";

        private static readonly Dictionary<string, string> Languages = new Dictionary<string, string>
        {
            { Constants.LANGUAGE_NEDERLANDS, "Nederlands" }, { Constants.LANGUAGE_RUSSIAN, "Русский язык" },
            { Constants.LANGUAGE_POLISH, "Polski" }, { Constants.LANGUAGE_GERMAN, "Deutsch" },
            { Constants.LANGUAGE_FRENCH, "Français" }, { Constants.LANGUAGE_ITALIAN, "Italiano" },
            { Constants.LANGUAGE_SPANISH, "Español" },
        };

        /// <summary>
        /// Where each of the 54 fields of SET_ALL_SETTINGS lands among the 57 of GET_ALL_SETTINGS.
        /// </summary>
        private static readonly int[] SetToGet =
        {
            0, 1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28,
            29, 30, 31, 32, 33, 2, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56,
        };

        private readonly object sync = new object();
        private readonly Crc16 crc = new Crc16();
        private readonly List<Session> sessions = new List<Session>();
        private readonly List<User> users = new List<User>
        {
            new User { Id = 1, Name = "admin", Password = "admin", Role = "Admin", Programs = string.Empty },
            new User { Id = 2, Name = "operator", Password = "1234", Role = "User", Programs = "5" },
        };

        /// <summary>
        /// Programs as the INSERT_PROGRAM / UPDATE_PROGRAM frames they came in (CRC included).
        /// </summary>
        private readonly SortedDictionary<int, byte[]> programs = new SortedDictionary<int, byte[]>();

        /// <summary>
        /// Recorder points: date; program; temperature; door; additional; humidity.
        /// </summary>
        private readonly List<string> recorder = new List<string>
        {
            "2024-05-01 08:00:00;Drying;25.25;False;21.75;40.5",
            "2024-05-01 08:10:00;;20;True;21;41",
            "2024-05-01 08:20:00;Heat;30.5;False;22.5;42.25",
            "2024-05-01 08:30:00;;31;False;;43",
            "2024-05-01 08:40:00;Heat;29.75;True;23.5;44.5",
        };

        /// <summary>
        /// Events: date, name, type, source, category, description.
        /// </summary>
        private readonly List<string[]> events = new List<string[]>();

        /// <summary>
        /// Settings in the order GET_ALL_SETTINGS sends them; field 0 is replaced by the clock.
        /// </summary>
        private readonly string[] settings =
        {
            string.Empty, "English", "Celsius", "127.0.0.1", "255.0.0.0", "127.0.0.1", "127.0.0.1", "3000",
            "ModbusRTU", "3", "9600", "00:05:00", "1", "35.5", string.Empty, "KLASA_1", "-5", "110",
            "0", "0.5", "0", "0", "0", "0", "0", "0", "False", "True", "6", "20",
            string.Empty, string.Empty, "False", "False", "True", "30", "20", "Measure", "1", "5",
            "False", "localhost", "25", string.Empty, string.Empty, "panel@localhost", "service@localhost", string.Empty, "False",
            "Chamber 1", "5", "True", "False", "15", "10", "30", "5",
        };

        private TimeSpan clockOffset;
        private int lastEventsSeen;
        private Run running;
        private Run lastRun;
        private double temperature = 21.5;
        private double humidity = 45.0;
        private double additional = 20.5;
        private bool doorOpen;

        public Panel()
        {
            this.AddEvent("PanelStarted", "Info", "Panel", "System", SerialNumber);
        }

        /// <summary>
        /// Answers the request at the start of <paramref name="request"/>; returns the bytes it used
        /// (0 while a program frame is still incomplete). A null reply means none is sent.
        /// </summary>
        public int Handle(Session session, byte[] request, out byte[] reply)
        {
            reply = null;
            string text = Encoding.UTF8.GetString(request);
            lock (this.sync)
            {
                foreach (string command in new[] { Constants.INSERT_PROGRAM, Constants.UPDATE_PROGRAM })
                {
                    if (text.StartsWith(command, StringComparison.Ordinal))
                    {
                        int start = command.Length;
                        if (request.Length < start + 2 || request.Length < start + ((request[start] << 8) | request[start + 1]))
                        {
                            return 0;
                        }

                        var frame = new byte[(request[start] << 8) | request[start + 1]];
                        Array.Copy(request, start, frame, 0, frame.Length);
                        reply = Encoding.UTF8.GetBytes(this.SaveProgram(session, command == Constants.INSERT_PROGRAM, frame));
                        return start + frame.Length;
                    }
                }

                if (text.StartsWith(Constants.ABORT_DATA_DOWNLOADING, StringComparison.Ordinal))
                {
                    session.Download = null;
                    return Constants.ABORT_DATA_DOWNLOADING.Length;
                }

                try
                {
                    reply = text.StartsWith(Constants.GET_PROGRAM, StringComparison.Ordinal)
                        ? this.GetProgram(int.Parse(text.Substring(Constants.GET_PROGRAM.Length)))
                        : Encoding.UTF8.GetBytes(this.Answer(session, text));
                }
                catch (Exception)
                {
                    reply = Encoding.UTF8.GetBytes("ERROR");
                }

                return request.Length;
            }
        }

        public void End(Session session)
        {
            lock (this.sync)
            {
                this.sessions.Remove(session);
            }
        }

        private static string Join(params object[] fields)
        {
            return string.Join(Constants.DATA_DELIMITER, fields.Select(Text));
        }

        private static string Text(object value)
        {
            return value is double number ? number.ToString(CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Date(DateTime date)
        {
            return date.ToString(Constants.DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        private static int Word(byte[] frame, int at)
        {
            return (frame[at] << 8) | frame[at + 1];
        }

        private static string[] Args(string text, string command)
        {
            return text.Substring(command.Length).Split(Constants.DATA_DELIMITER[0]);
        }

        private string Answer(Session session, string text)
        {
            switch (text)
            {
                case Constants.LOG_OUT:
                    this.AddEvent("Logout", "Info", "Remote", "User", session.User?.Name);
                    session.User = null;
                    return Constants.LOG_IN_RESPONSE_SUCCESS;
                case Constants.STATE:
                    return this.State();
                case Constants.RECORDER_DATA:
                    return Join(Date(this.Now()), this.Phase(), this.running == null ? string.Empty : "1", this.temperature, this.doorOpen, this.additional, this.humidity);
                case Constants.SOFTWARE_VERSION_GET:
                    return Join("PanelStub", typeof(Panel).Assembly.GetName().Version, SerialNumber);
                case Constants.RECORDER_GET_COUNT:
                    session.Download = new Queue<string>(this.recorder.Select((point, i) => (i + 1) + Constants.DATA_DELIMITER + point));
                    return this.recorder.Count.ToString();
                case Constants.EVENTS_GET_COUNT:
                    session.Download = new Queue<string>(this.events.Select((e, i) => (i + 1) + Constants.DATA_DELIMITER + Join(e)));
                    return this.events.Count.ToString();
                case Constants.RECORDER_NEXT:
                    return session.Download != null && session.Download.Count > 0 ? session.Download.Dequeue() : Constants.RECORDER_NO_MORE_DATA;
                case Constants.RECORDER_CLEAR:
                    this.recorder.Clear();
                    this.AddEvent("RecorderCleared", "Info", "Remote", "Recorder", session.User?.Name);
                    return Constants.RECORDER_CLEAR_RESPONSE_SUCCESS;
                case Constants.LAST_EVENT:
                    if (this.events.Count == this.lastEventsSeen)
                    {
                        return Constants.DATA_LAST_EVENT + "|" + Constants.NO_DATA;
                    }

                    string[] last = this.events[this.events.Count - 1];
                    return Constants.DATA_LAST_EVENT + "|" + Join(last[0], last[1], last[3], last[2], last[5]);
                case Constants.CLEAR_LAST_EVENT:
                    this.lastEventsSeen = this.events.Count;
                    return Constants.CLEAR_LAST_EVENT_RESPONSE_SUCCESS;
                case Constants.EVENTS_CLEAR:
                    this.events.Clear();
                    this.lastEventsSeen = 0;
                    return Constants.EVENTS_CLEAR_RESPONSE_SUCCESS;
                case Constants.PROGRAM_LIST:
                    return this.programs.Count == 0
                        ? ProgramResponse.ProgramsNoData.ToString()
                        : string.Concat(this.programs.Select(p => p.Key + "~" + this.NameOf(p.Value) + Constants.DATA_DELIMITER));
                case Constants.PROGRAM_USER_COUNT:
                    return Join(MaxPrograms, this.programs.Count);
                case Constants.STOP:
                    if (this.running == null)
                    {
                        return ProgramResponse.StopNoAction.ToString();
                    }

                    this.running.End = this.Now();
                    this.lastRun = this.running;
                    this.running = null;
                    this.AddEvent("ProgramStop", "Info", "Remote", "Program", this.lastRun.Name);
                    return ProgramResponse.StopSuccess.ToString();
                case Constants.GET_STATISTICS:
                    return this.lastRun == null ? Constants.NO_DATA : this.Statistics(this.lastRun.Frame);
                case Constants.GET_STATISTIC_FROM_PROGRAM:
                    return this.lastRun == null
                        ? Constants.GET_STATISTIC_FROM_PROGRAM_ERROR_NO_DATA
                        : Join(SerialNumber, this.lastRun.Id, this.lastRun.Name, Date(this.lastRun.Start), Date(this.lastRun.End));
                case Constants.USERS_LIST:
                    return this.users.Count == 0
                        ? UsersResponse.UsersNoData.ToString()
                        : string.Concat(this.users.Select(u => u.Id + "~" + u.Name + "~" + u.Role + Constants.DATA_DELIMITER));
                case Constants.USERS_COUNT:
                    return Join(this.users.Count, MaxUsers);
                case Constants.GET_ALL_SETTINGS:
                    this.settings[0] = Date(this.Now());
                    return Join(this.settings);
                case Constants.TOUCH_SCREEN_CALIBRATION:
                    this.AddEvent("TouchScreenCalibration", "Info", "Remote", "Panel", session.User?.Name);
                    return Constants.TOUCH_SCREEN_CALIBRATION_RESPONSE_SUCCESS;
                case Constants.APPLICATION_CLOSE:
                    Environment.Exit(0);
                    break;
            }

            if (text.StartsWith(Constants.LOG_IN, StringComparison.Ordinal))
            {
                return this.Login(session, Args(text, Constants.LOG_IN));
            }

            if (text.StartsWith(Constants.START, StringComparison.Ordinal))
            {
                return this.Start(session, Args(text, Constants.START));
            }

            if (text.StartsWith(Constants.DELETE_PROGRAM, StringComparison.Ordinal))
            {
                int id = int.Parse(text.Substring(Constants.DELETE_PROGRAM.Length));
                if (this.running != null && this.running.Id == id)
                {
                    return ProgramResponse.DeleteBlockEdge.ToString();
                }

                return (this.programs.Remove(id) ? ProgramResponse.DeleteSuccess : ProgramResponse.DeleteError).ToString();
            }

            if (text.StartsWith(Constants.BACKLIGHT_SET, StringComparison.Ordinal))
            {
                byte value = byte.Parse(text.Substring(Constants.BACKLIGHT_SET.Length));
                if (value > 100)
                {
                    return "BACKLIGHT_SET_ERROR";
                }

                this.AddEvent("Backlight", "Info", "Remote", "Panel", value.ToString());
                return Constants.BACKLIGHT_SET_RESPONSE_SUCCESS;
            }

            if (text.StartsWith(Constants.SET_ALL_SETTINGS, StringComparison.Ordinal))
            {
                return this.SetSettings(session, Args(text, Constants.SET_ALL_SETTINGS));
            }

            if (text.StartsWith(Constants.GET_USER, StringComparison.Ordinal) ||
                text.StartsWith(Constants.INSERT_USER, StringComparison.Ordinal) ||
                text.StartsWith(Constants.UPDATE_USER, StringComparison.Ordinal) ||
                text.StartsWith(Constants.DELETE_USER, StringComparison.Ordinal))
            {
                return this.UserCommand(session, text);
            }

            return "UNKNOWN_COMMAND";
        }

        private string Login(Session session, string[] args)
        {
            User user = this.users.FirstOrDefault(u => u.Name == args[0] && u.Password == args[1]);
            if (user == null)
            {
                return Constants.LOG_IN_RESPONSE_ERROR_INCORRECT_DETAILS;
            }

            if (this.sessions.Any(s => s.User == user))
            {
                return Constants.LOG_IN_RESPONSE_ERROR_USER_LOGGED;
            }

            if (this.sessions.Count(s => s.User != null) >= MaxSessions)
            {
                return Constants.LOG_IN_RESPONSE_ERROR_LIMIT;
            }

            session.User = user;
            if (!this.sessions.Contains(session))
            {
                this.sessions.Add(session);
            }

            this.AddEvent("Login", "Info", "Remote", "User", user.Name);

            // capabilities: door sensor, additional sensor, humidity sensor, fan/airflap/humidity
            // segment control, no light, UV or DALI; ranges in the order the client reads them
            return Join(
                Constants.LOG_IN_RESPONSE_SUCCESS, user.Id, user.Role, DeviceType.CLW, -20, 100, true, "Normal", true,
                true, true, true, false, false, this.settings[2], false, false, false, 0, 0, 20, this.running?.Name,
                10, 90, this.settings[36], 10, 98, false, 0, this.settings[15], this.settings[16], this.settings[17],
                HumiditySensor.Internal, SerialNumber);
        }

        private string State()
        {
            var fields = new string[25];
            if (this.running != null)
            {
                byte[] frame = this.running.Frame;
                int segments = Word(frame, 16);
                double setTemperature = (short)Word(frame, 57) / 10.0;
                fields[0] = this.running.Name;
                fields[1] = this.running.User;
                fields[2] = frame[18].ToString();
                fields[3] = ((int)(setTemperature > this.temperature ? ProgramControl.Heating : ProgramControl.Cooling)).ToString();
                fields[4] = ((int)this.Phase()).ToString();
                fields[5] = fields[15] = segments.ToString();
                fields[6] = fields[7] = "1";
                fields[8] = (this.running.Delayed ? TimeSpan.Zero : this.Now() - this.running.Start).ToString(@"hh\:mm\:ss");
                fields[9] = Text(setTemperature);
                fields[10] = frame[57 + 7].ToString();
                fields[16] = frame[19].ToString();
                fields[17] = Date(this.running.Start);
            }

            fields[11] = Text(this.temperature);
            fields[12] = Text(this.humidity);
            fields[13] = Text(this.doorOpen);
            fields[14] = Text(this.additional);
            return string.Join(Constants.DATA_DELIMITER, fields.Select(f => f ?? string.Empty));
        }

        private ProfilePhase Phase()
        {
            return this.running == null ? ProfilePhase.NonRunningProgram : this.running.Delayed ? ProfilePhase.DelayedStart : ProfilePhase.AchievingSetValue;
        }

        private string Start(Session session, string[] args)
        {
            byte[] frame;
            if (this.running != null || !this.programs.TryGetValue(int.Parse(args[0]), out frame))
            {
                return ProgramResponse.StartError.ToString();
            }

            var run = new Run { Id = int.Parse(args[0]), Name = this.NameOf(frame), Frame = frame, User = session.User?.Name, Start = this.Now() };
            if (args.Length > 1)
            {
                DateTime start;
                if (!DateTime.TryParseExact(args[1], Constants.DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                {
                    return ProgramResponse.StartError.ToString();
                }

                run.Start = start;
                run.Delayed = true;
            }

            this.running = run;
            this.AddEvent("ProgramStart", "Info", "Remote", "Program", run.Name);
            return (run.Delayed ? ProgramResponse.StartWaitingMode : ProgramResponse.StartSuccess).ToString();
        }

        /// <summary>
        /// Statistics of the last run, as if each segment held its set values for its whole time
        /// at one reading a minute: segment; count; temperature min, max, average; humidity ditto.
        /// </summary>
        private string Statistics(byte[] frame)
        {
            var groups = new List<string>();
            for (int j = 0; j < Word(frame, 16); j++)
            {
                int at = 57 + (12 * j);
                double setTemperature = (short)Word(frame, at) / 10.0;
                groups.Add(Join(j + 1, (Word(frame, at + 2) * 60) + frame[at + 4], setTemperature, setTemperature, setTemperature, frame[at + 7], frame[at + 7], frame[at + 7]));
            }

            return string.Join("|", groups);
        }

        private string SaveProgram(Session session, bool insert, byte[] frame)
        {
            int id = frame.Length < 4 ? -1 : Word(frame, 2);
            if (frame.Length < 59 || this.crc.ComputeChecksum(frame, (ushort)frame.Length) != 0)
            {
                return (insert ? ProgramResponse.Error : ProgramResponse.EditSaveError).ToString();
            }

            if (insert && this.programs.ContainsKey(id))
            {
                return ProgramResponse.ErrorExists.ToString();
            }

            if (insert ? this.programs.Count >= MaxPrograms : !this.programs.ContainsKey(id) || (this.running != null && this.running.Id == id))
            {
                return (insert ? ProgramResponse.Error : ProgramResponse.EditSaveError).ToString();
            }

            this.programs[id] = frame;
            this.AddEvent(insert ? "ProgramAdded" : "ProgramUpdated", "Info", "Remote", "Program", this.NameOf(frame));
            return (insert ? ProgramResponse.Success : ProgramResponse.EditSaveSuccess).ToString();
        }

        /// <summary>
        /// The stored frame in the form GET_PROGRAM answers: no name and no previous segment count,
        /// each segment led by its id and number, then the edges, the length first and the CRC last.
        /// An unknown id gets a zero length.
        /// </summary>
        private byte[] GetProgram(int id)
        {
            byte[] frame;
            if (!this.programs.TryGetValue(id, out frame))
            {
                return new byte[2];
            }

            int segments = Word(frame, 16);
            var reply = new List<byte> { 0, 0, frame[2], frame[3], frame[16], frame[17] };
            reply.AddRange(frame.Skip(18).Take(39));
            for (int j = 0; j < segments; j++)
            {
                reply.Add((byte)(j + 1));
                reply.Add((byte)((j + 1) >> 8));
                reply.Add((byte)(j + 1));
                reply.AddRange(frame.Skip(57 + (12 * j)).Take(12));
            }

            reply.AddRange(frame.Skip(57 + (12 * segments)).Take(frame.Length - 2 - 57 - (12 * segments)));
            reply[0] = (byte)((reply.Count + 2) >> 8);
            reply[1] = (byte)(reply.Count + 2);
            reply.AddRange(this.crc.ComputeChecksumBytes(reply.ToArray(), (ushort)reply.Count));
            return reply.ToArray();
        }

        private string UserCommand(Session session, string text)
        {
            string command = text.Substring(0, text.IndexOf(Constants.DATA_DELIMITER, StringComparison.Ordinal) + 1);
            string[] args = Args(text, command);
            User user = this.users.FirstOrDefault(u => u.Id == int.Parse(args[0]));
            bool admin = session.User != null && session.User.Role == UserRole.Admin.ToString();
            bool logged = this.sessions.Any(s => s.User != null && s.User == user);
            switch (command)
            {
                case Constants.GET_USER:
                    return user == null ? UsersResponse.UsersNoData.ToString() : Join(user.Id, user.Name, user.Password, user.Programs, user.Role);
                case Constants.INSERT_USER:
                    if (!admin || this.users.Count >= MaxUsers)
                    {
                        return UsersResponse.AddError.ToString();
                    }

                    if (user != null || this.users.Any(u => u.Name == args[1]))
                    {
                        return UsersResponse.IdExists.ToString();
                    }

                    this.users.Add(new User { Id = int.Parse(args[0]), Name = args[1], Password = args[2], Role = args[3], Programs = args[4] });
                    this.AddEvent("UserAdded", "Info", "Remote", "User", args[1]);
                    return UsersResponse.AddSuccess.ToString();
                case Constants.UPDATE_USER:
                    if (!admin)
                    {
                        return UsersResponse.UpdateEditor.ToString();
                    }

                    if (user == null)
                    {
                        return UsersResponse.UpdateNotFound.ToString();
                    }

                    if (logged)
                    {
                        return UsersResponse.UpdateErrorLogged.ToString();
                    }

                    if (this.users.Any(u => u != user && u.Name == args[1]))
                    {
                        return UsersResponse.IdExists.ToString();
                    }

                    user.Name = args[1];
                    user.Password = args[2];
                    user.Role = args[3];
                    user.Programs = args[4];
                    this.AddEvent("UserUpdated", "Info", "Remote", "User", args[1]);
                    return UsersResponse.UpdateSuccess.ToString();
                default:
                    if (!admin)
                    {
                        return UsersResponse.UpdateEditor.ToString();
                    }

                    if (user == null)
                    {
                        return UsersResponse.DeleteNotFound.ToString();
                    }

                    if (logged)
                    {
                        return UsersResponse.DeleteError.ToString();
                    }

                    this.users.Remove(user);
                    this.AddEvent("UserDeleted", "Info", "Remote", "User", user.Name);
                    return UsersResponse.DeleteSuccess.ToString();
            }
        }

        /// <summary>
        /// Stores the 54 fields sent. An empty field keeps the stored value where the panel cannot
        /// hold an empty one, and so does a block sent empty (disabled); NO_DATA clears an alarm.
        /// </summary>
        private string SetSettings(Session session, string[] fields)
        {
            if (fields.Length != 55)
            {
                return "SET_ALL_SETTINGS_ERROR";
            }

            bool emailSent = fields.Skip(37).Take(9).Any(f => f.Length > 0);
            for (int i = 0; i < 54; i++)
            {
                string value = fields[i] == Constants.NO_DATA ? string.Empty : fields[i];
                bool mayBeEmpty = (i >= 2 && i <= 5) || (i >= 28 && i <= 31) || i == 12 || i == 13 || i == 46 || (i >= 37 && i <= 45 && emailSent);
                if (value.Length == 0 && !mayBeEmpty)
                {
                    continue;
                }

                if (i == 0)
                {
                    this.clockOffset = DateTime.ParseExact(value, Constants.DATE_FORMAT, CultureInfo.InvariantCulture) - DateTime.Now;
                }

                this.settings[SetToGet[i]] = i == 1 ? Languages[value] : value;
            }

            this.AddEvent("SettingsChanged", "Info", "Remote", "Settings", session.User?.Name);
            return Constants.SET_ALL_SETTINGS_RESPONSE_SUCCESS;
        }

        private DateTime Now()
        {
            return DateTime.Now + this.clockOffset;
        }

        private string NameOf(byte[] frame)
        {
            return Encoding.UTF8.GetString(frame, 4, 10).TrimEnd('\0');
        }

        private void AddEvent(string name, string type, string source, string category, string description)
        {
            this.events.Add(new[] { Date(this.Now()), name, type, source, category, description ?? string.Empty });
        }

        public sealed class User
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public string Password { get; set; }

            public string Role { get; set; }

            public string Programs { get; set; }
        }

        private sealed class Run
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public byte[] Frame { get; set; }

            public string User { get; set; }

            public DateTime Start { get; set; }

            public DateTime End { get; set; }

            public bool Delayed { get; set; }
        }
    }
}
