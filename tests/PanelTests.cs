/*
 * Drives NetworkCommunication against a panel program run as a separate process, checking login,
 * status, programs, users, recorder, events and settings as the panel answers them. PanelFixture
 * starts that process once for the class and logs an administrator session and a user session in.
 * All tests share this panel, so each one removes the programs and users it adds and uses its own
 * program id from 30 to 33, while changes to settings, recorder and events stay. Only the login
 * test uses the user session, and it logs that session out. One test starts a second panel of its
 * own so it can see an empty one and close it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CalviRo.Data;
using Communication.Network;
using Data;
using Data.Enums;
using Data.Program;
using Data.Reports;
using Data.Users;
using Data.Users.Enums;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The panel stand-in (stubs/PanelStub) on a free port of 127.0.0.1, with an administrator and
    /// a user session logged in side by side (each login waits 5 s).
    /// </summary>
    public sealed class PanelFixture : IDisposable
    {
        public PanelFixture()
        {
            this.Panel = StartPanel(out int port);
            this.Port = port;
            // The two logins run on pool threads side by side, so their waits overlap rather than
            // add up; Result blocks for each one and rethrows a failure wrapped in
            // AggregateException.
            Task<LoginResponse> admin = Task.Run(() => this.Admin.Login(Top(port), "admin", "admin"));
            Task<LoginResponse> user = Task.Run(() => this.User.Login(Top(port), "operator", "1234"));
            this.AdminLogin = admin.Result;
            this.UserLogin = user.Result;
        }

        public Process Panel { get; }

        public int Port { get; }

        public NetworkCommunication Admin { get; } = new NetworkCommunication();

        public NetworkCommunication User { get; } = new NetworkCommunication();

        public LoginResponse AdminLogin { get; }

        public LoginResponse UserLogin { get; }

        public static TopHelp Top(int port)
        {
            return new TopHelp { Hostname = "127.0.0.1", Port = port };
        }

        public static Process StartPanel(out int port)
        {
            string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelStub.exe");
            Process panel = Process.Start(new ProcessStartInfo("mono", "\"" + stub + "\" 0") { UseShellExecute = false, RedirectStandardOutput = true });
            // The port is the part after the first colon of the program's first output line;
            // ReadLine blocks until that line is written, and a line with no colon throws here.
            port = int.Parse(panel.StandardOutput.ReadLine().Split(':')[1]);
            return panel;
        }

        public void Dispose()
        {
            // Kill on a process that has already exited throws InvalidOperationException, hence
            // the check.
            if (!this.Panel.HasExited)
            {
                this.Panel.Kill();
            }

            this.Panel.Dispose();
        }
    }

    public class PanelTests : IClassFixture<PanelFixture>
    {
        private readonly PanelFixture panel;
        private readonly NetworkCommunication admin;

        public PanelTests(PanelFixture panel)
        {
            this.panel = panel;
            this.admin = panel.Admin;
        }

        [Fact]
        public void LoginFillsTheDeviceAndLogoutClosesTheSession()
        {
            NetworkCommunication user = this.panel.User;
            Assert.Equal(LoginResponse.AdministratorLogin, this.panel.AdminLogin);
            Assert.Equal(LoginResponse.Success, this.panel.UserLogin);
            // Login fills user.Top with what the panel reports: role, humidity sensor kind, extra
            // temperature sensor and serial number.
            Assert.Equal(UserRole.User, user.Top.UserRole);
            Assert.Equal(HumiditySensor.Internal, user.Top.HumiditySensor);
            Assert.True(user.Top.IsAdditionalTemperatureSensor);
            Assert.Equal("P-0001", user.Top.SerialNumber);
            // A user-role session asking to delete account 2 is answered with UpdateEditor, and
            // the connection stays open afterwards.
            Assert.Equal(UsersResponse.UpdateEditor, user.DeleteUser(2));
            Assert.True(user.Client.Connected);
            Assert.True(user.Logout());
            // After Logout the session can no longer be used, so a status request throws.
            Assert.ThrowsAny<Exception>(() => user.GetStatus());
        }

        [Theory]
        [InlineData(true, LoginResponse.ErrorIncorrectDetails)]
        [InlineData(false, LoginResponse.ErrorConnectNetwork)]
        public void LoginReportsItsErrors(bool panelListens, LoginResponse expected)
        {
            int port = this.panel.Port;
            // For the refused case, a listener takes a free port from the system and is stopped at
            // once, which leaves a port with nothing listening, so the connect fails.
            if (!panelListens)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
            }

            Assert.Equal(expected, new NetworkCommunication().Login(PanelFixture.Top(port), "admin", "wrong"));
        }

        [Fact]
        public void StatusReadingAndVersionComeFromThePanel()
        {
            StatusValue status = this.admin.GetStatus();
            // Nothing runs at this point, since each test that starts a program stops it before it
            // ends.
            Assert.Null(status.RunningProgram);
            Assert.Equal(
                new object[] { 21.5, 45.0, false, 20.5 },
                new object[] { status.Temperature, status.Humidity, status.IsDoorOpen, status.Additional });
            RecorderPointValue reading = this.admin.GetRecorderData();
            Assert.Equal(ProfilePhase.NonRunningProgram, reading.ProfilePhase);
            Assert.Equal(
                new object[] { 21.5, 45.0, false, 20.5 },
                new object[] { reading.Temperature, reading.Humidity, reading.IsDoorOpen, reading.Additional });
            Assert.Equal(new[] { "PanelStub", "1.96.0.0", "P-0001" }, this.admin.GetSoftwareVersion());
        }

        [Fact]
        public void AddedProgramIsListedReadBackAndDeleted()
        {
            // Both counts are read first, so the check below measures the change caused by one add
            // rather than absolute values: one free slot fewer, one defined program more.
            int free = this.admin.GetUserProgramCountState();
            int defined = this.admin.GetNumberOfDefinedPrograms();
            IProgram sent = NewProgram(30, "Soak", ProgramType.SawtoothUpCooling, 30.0, -5.5);
            Assert.Equal(ProgramResponse.Success, this.admin.AddProgram(sent));
            Assert.Equal(ProgramResponse.ErrorExists, this.admin.AddProgram(sent));
            Assert.Contains(this.admin.GetProgramList(), p => p.Id == 30 && p.Name == "Soak");
            Assert.Equal(new[] { free - 1, defined + 1 }, new[] { this.admin.GetUserProgramCountState(), this.admin.GetNumberOfDefinedPrograms() });

            IProgram read = this.admin.GetProgram(30, "Soak");
            Assert.Equal(
                new object[] { 30, ProgramType.SawtoothUpCooling, (short)2, StartProgramType.SevenDay },
                new object[] { read.Id, read.ProgramType, read.Segments, read.StartProgramType });
            // NewProgram sets only day index 2, so the two entries before it come back null.
            Assert.Equal(new[] { null, null, "06:15 - 22:45" }, read.SevenDayWorkTime.Take(3));
            // Index 1 is the second segment, holding -5.5, with the time, humidity and edge values
            // that NewProgram gives every segment.
            Assert.Equal(
                new object[] { -5.5, "001:30", (byte)60, "00:10", (byte?)50, (byte?)20 },
                new object[] { read[1].SegmentTemperature, read[1].SegmentTime, read[1].SegmentHumidity, read[1].EdgeTime, read[1].EdgeFan, read[1].EdgeAirflap });
            this.AssertSessionTimeout();

            Assert.Equal(ProgramResponse.DeleteSuccess, this.admin.DeleteProgram(30));
            Assert.DoesNotContain(this.admin.GetProgramList(), p => p.Id == 30);
            // Once the program is deleted, reading it gives null and deleting it again gives
            // DeleteError.
            Assert.Null(this.admin.GetProgram(30, "Soak"));
            Assert.Equal(ProgramResponse.DeleteError, this.admin.DeleteProgram(30));
        }

        [Fact]
        public void ProgramAsReadIsSentBackUpdated()
        {
            // A name longer than the frame's 10 bytes, and a reply long enough to come in two pieces.
            Assert.Equal(ProgramResponse.Success, this.admin.AddProgram(NewProgram(31, "Utwardzanie żywicy", ProgramType.SimpleWithTimePriority, Enumerable.Repeat(40.0, 70).ToArray())));
            // The read asks for id 31 under a different name and still brings back all 70
            // segments.
            IProgram read = this.admin.GetProgram(31, "Cure");
            Assert.Equal(70, read.Segments);
            read[0].SegmentTemperature = 42.5;
            // Sending the read program back saves the change to segment 0, and the seven-day entry
            // must survive this round trip untouched.
            Assert.Equal(ProgramResponse.EditSaveSuccess, this.admin.UpdateProgram(read));
            IProgram updated = this.admin.GetProgram(31, "Cure");
            Assert.Equal(new object[] { 42.5, "06:15 - 22:45" }, new object[] { updated[0].SegmentTemperature, updated.SevenDayWorkTime[2] });
            Assert.Equal(ProgramResponse.DeleteSuccess, this.admin.DeleteProgram(31));
        }

        [Fact]
        public void ProgramStartsNowOrDelayedAndStops()
        {
            Assert.Equal(ProgramResponse.Success, this.admin.AddProgram(NewProgram(32, "Run", ProgramType.SimpleWithTimePriority, 35.0)));
            // A second start while the program runs is refused with StartError.
            Assert.Equal(ProgramResponse.StartSuccess, this.admin.ProgramStart(32, null));
            Assert.Equal(ProgramResponse.StartError, this.admin.ProgramStart(32, null));
            StatusValue status = this.admin.GetStatus();
            Assert.Equal(
                new object[] { "Run", "admin", 35.0, ProfilePhase.AchievingSetValue },
                new object[] { status.RunningProgram, status.User, status.SetTemperature, status.ProfilePhase });
            // A running program cannot be deleted; the panel answers DeleteBlockEdge.
            Assert.Equal(ProgramResponse.DeleteBlockEdge, this.admin.DeleteProgram(32));
            Assert.Equal(ProgramResponse.StopSuccess, this.admin.ProgramStop());
            Assert.Null(this.admin.GetStatus().RunningProgram);
            Assert.Equal(ProgramResponse.StopNoAction, this.admin.ProgramStop());

            // A start time in the future puts the panel in waiting mode; the status then shows the
            // DelayedStart phase and the start time as yyyy-MM-dd HH:mm:ss text.
            Assert.Equal(ProgramResponse.StartWaitingMode, this.admin.ProgramStart(32, new DateTime(2030, 1, 2, 3, 4, 5)));
            status = this.admin.GetStatus();
            Assert.Equal(
                new object[] { ProfilePhase.DelayedStart, "2030-01-02 03:04:05" },
                new object[] { status.ProfilePhase, status.RunningProgramStartDate });
            // Stop also cancels the waiting start, so the program can be deleted.
            Assert.Equal(ProgramResponse.StopSuccess, this.admin.ProgramStop());
            Assert.Equal(ProgramResponse.DeleteSuccess, this.admin.DeleteProgram(32));
        }

        [Fact]
        public void StatisticsAndReportDescribeTheLastRun()
        {
            Assert.Equal(ProgramResponse.Success, this.admin.AddProgram(NewProgram(33, "Report", ProgramType.SimpleWithTimePriority, 30.0, 45.5)));
            // The program is started and stopped at once, so the statistics and the report
            // describe a run of program 33.
            Assert.Equal(ProgramResponse.StartSuccess, this.admin.ProgramStart(33, null));
            Assert.Equal(ProgramResponse.StopSuccess, this.admin.ProgramStop());

            TopSegmentStatistic[] statistics = this.admin.GetStatistics();
            Assert.Equal(new byte[] { 1, 2 }, statistics.Select(s => s.SegmentId));
            // The second segment's minimum and average temperature equal its set value of 45.5,
            // and its humidity maximum equals the 60 that NewProgram sets.
            Assert.Equal(
                new object[] { 90, 45.5f, 45.5f, 60f },
                new object[] { statistics[1].RecorderCount, statistics[1].TemperatureMinimum, statistics[1].TemperatureAvarage, statistics[1].HumidityMaximum });

            ProgramReport report = this.admin.GetProgramReport();
            Assert.Equal(
                new object[] { "Report", (short)2, "P-0001", 2 },
                new object[] { report.Program.ProgramName, report.Program.Segments, report.TopDeviceProcessInfo.SerialNumber, report.SegmentStatistic.Length });
            // The end time must lie between the start time and one minute past the test's clock.
            Assert.InRange(report.TopDeviceProcessInfo.ProgramEndTime, report.TopDeviceProcessInfo.ProgramStartTime, DateTime.Now.AddMinutes(1));
            Assert.Equal(ProgramResponse.DeleteSuccess, this.admin.DeleteProgram(33));
        }

        [Fact]
        public void UsersAreAddedReadUpdatedAndDeleted()
        {
            // Free user slots are counted first, so the add can be checked as one slot fewer.
            int free = this.admin.GetUsersCountState();
            IUser user = new UserValue { Id = 7, Name = "kate", Password = "pw7", UserRole = UserRole.Service, NumberOfPrograms = 3 };
            Assert.Equal(UsersResponse.AddSuccess, this.admin.AddUser(user));
            Assert.Equal(UsersResponse.IdExists, this.admin.AddUser(user));
            Assert.Contains(this.admin.GetUsersList(), u => u.Id == 7 && u.Name == "kate" && u.UserRole == UserRole.Service);
            Assert.Equal(free - 1, this.admin.GetUsersCountState());
            Assert.Equal((byte?)3, this.admin.GetUser(7, "kate").NumberOfPrograms);

            user.Password = "new";
            // NumberOfPrograms set to null must come back as null, not as the earlier 3.
            user.NumberOfPrograms = null;
            Assert.Equal(UsersResponse.UpdateSuccess, this.admin.UpdateUser(user));
            IUser read = this.admin.GetUser(7, "kate");
            Assert.Equal(
                new object[] { "kate", "new", null, UserRole.Service },
                new object[] { read.Name, read.Password, read.NumberOfPrograms, read.UserRole });

            Assert.Equal(UsersResponse.DeleteSuccess, this.admin.DeleteUser(7));
            Assert.DoesNotContain(this.admin.GetUsersList(), u => u.Id == 7);
        }

        /// <summary>
        /// An unknown id 99 is reported as not found for both update and delete; updating id 1 with
        /// the admin name and password gives UpdateErrorLogged.
        /// </summary>
        [Theory]
        [InlineData(false, 99, UsersResponse.UpdateNotFound)]
        [InlineData(false, 1, UsersResponse.UpdateErrorLogged)]
        [InlineData(true, 99, UsersResponse.DeleteNotFound)]
        public void UserChangesThePanelRefuses(bool delete, int id, UsersResponse expected)
        {
            IUser user = new UserValue { Id = id, Name = "admin", Password = "admin", UserRole = UserRole.Admin };
            Assert.Equal(expected, delete ? this.admin.DeleteUser(id) : this.admin.UpdateUser(user));
        }

        [Fact]
        public void RecorderDownloadsCancelsAndClears()
        {
            // The panel holds five recorder points; a download cancelled when progress reaches 2
            // returns null and leaves all five in place.
            Assert.Equal(5, this.admin.GetRecorderState());
            Assert.Null(this.admin.GetRecorder(Worker(2), 0));
            Assert.Equal(5, this.admin.GetRecorderState());

            IList<RecorderPointValue> points = this.admin.GetRecorder(Worker(0), 0);
            // Empty program names mark points taken with no program running, and the fourth point
            // has no additional temperature.
            Assert.Equal(new[] { "Drying", string.Empty, "Heat", string.Empty, "Heat" }, points.Select(p => p.ProgramName));
            Assert.Equal(new double?[] { 25.25, 20, 30.5, 31, 29.75 }, points.Select(p => p.Temperature));
            Assert.Equal(new double?[] { 40.5, 41, 42.25, 43, 44.5 }, points.Select(p => p.Humidity));
            Assert.Equal(new double?[] { 21.75, 21, 22.5, null, 23.5 }, points.Select(p => p.Additional));
            Assert.Equal(new bool?[] { false, true, false, false, true }, points.Select(p => p.IsDoorOpen));
            Assert.Equal(new DateTime(2024, 5, 1, 8, 40, 0), points[4].Date);
            Assert.Equal(21.5, this.admin.GetStatus().Temperature);
            this.AssertSessionTimeout();

            // Clearing empties the recorder: a new download gives an empty list rather than null,
            // and the count drops to 0.
            Assert.True(this.admin.ClearRecorder());
            Assert.Empty(this.admin.GetRecorder(Worker(0), 0));
            Assert.Equal(0, this.admin.GetRecorderState());
        }

        [Fact]
        public void EventsComeFromPanelControlAndClear()
        {
            // Clearing user events first makes the last event null, and it leaves the later count
            // at exactly the two events this test causes.
            Assert.True(this.admin.ClearUserEventsData());
            Assert.Null(this.admin.GetLastUserEventData());
            Assert.True(this.admin.CalibrationTouchScreen());
            Assert.True(this.admin.Backlight(5));
            // A backlight level of 150 is refused and adds no event, as the count of 2 below
            // shows.
            Assert.False(this.admin.Backlight(150));

            TopEventData last = this.admin.GetLastUserEventData();
            Assert.Equal(new[] { "Backlight", "Remote", "Info", "5" }, new[] { last.EventName, last.Source, last.Type, last.Description });
            // Clearing the last event only resets what GetLastUserEventData returns; both events
            // are still listed below.
            Assert.True(this.admin.ClearLastEventData());
            Assert.Null(this.admin.GetLastUserEventData());

            Assert.Equal(2, this.admin.GetUserEventsState());
            Assert.Null(this.admin.GetEvents(Worker(1), 0, Constants.EVENTS_GET_COUNT));
            IList<TopEventData> events = this.admin.GetUserEventsData(Worker(0), 0);
            Assert.Equal(new[] { "TouchScreenCalibration", "Backlight" }, events.Select(e => e.EventName));
            Assert.Equal(new[] { "admin", "5" }, events.Select(e => e.Description));
            Assert.Equal(new[] { "Panel", "Panel" }, events.Select(e => e.Category));
            Assert.Equal(2, this.admin.GetEventsState(null));
            this.AssertSessionTimeout();

            Assert.True(this.admin.ClearEvents(null));
            Assert.Empty(this.admin.GetEvents(Worker(0), 0));
        }

        [Fact]
        public void SettingsWrittenComeBack()
        {
            // The panel starts with English, a 35.5 temperature alarm, no SMS settings and 9600
            // baud.
            TopConfigurationSettings settings = this.admin.GetSettings();
            Assert.Equal(
                new object[] { "English", 35.5f, null, 9600 },
                new object[] { settings.Language, settings.TemperatureAlarm, settings.Sms, settings.Uart.BaudRate });
            settings.Language = "Polski";
            settings.DeviceName = "Chamber 7";
            settings.TemperatureAlarm = null;
            settings.HumidityAlarm = 80.5f;
            settings.UserCorrectionT2 = -1.5f;
            // A new Sms object leaves IsHumidityAlarming at its default of false, which the
            // read-back checks.
            settings.Sms = new Sms { Number1 = "600100200", Number2 = string.Empty, IsTemperatureAlarming = true };
            settings.Email.To1 = "lab@localhost";
            settings.AutoLogOutTimeout = 25;
            // Uart is left as it was read, so 9600 must come back unchanged; these settings stay
            // on the shared panel after the test.
            Assert.True(this.admin.SetSettings(settings));

            TopConfigurationSettings read = this.admin.GetSettings();
            Assert.Equal(
                new object[] { "Polski", "Chamber 7", null, 80.5f, -1.5f, "600100200", true, false, "lab@localhost", (byte)25, 9600 },
                new object[]
                {
                    read.Language, read.DeviceName, read.TemperatureAlarm, read.HumidityAlarm, read.UserCorrectionT2, read.Sms.Number1,
                    read.Sms.IsTemperatureAlarming, read.Sms.IsHumidityAlarming, read.Email.To1, read.AutoLogOutTimeout, read.Uart.BaudRate,
                });
            // The panel clock read back must lie within one minute after the clock read before the
            // write.
            Assert.InRange(read.CurrentDateTime.Value, settings.CurrentDateTime.Value, settings.CurrentDateTime.Value.AddMinutes(1));
        }

        [Fact]
        public void FreshPanelHasNoRunAndClosesItsApplication()
        {
            // This panel belongs to the test alone, so the shared panel keeps its programs and
            // keeps running.
            Process fresh = PanelFixture.StartPanel(out int port);
            try
            {
                var session = new NetworkCommunication();
                Assert.Equal(LoginResponse.AdministratorLogin, session.Login(PanelFixture.Top(port), "admin", "admin"));
                Assert.Empty(session.GetProgramList());
                Assert.Null(session.GetProgramReport());
                // With no run yet, the statistics are a single null entry and the report is null.
                Assert.Equal(new TopSegmentStatistic[] { null }, session.GetStatistics());
                Assert.True(session.CloseApplication());
                // The panel process must exit within 10 s after CloseApplication.
                Assert.True(fresh.WaitForExit(10000));
            }
            finally
            {
                // The finally stops the process if the close or an assertion failed, so no panel
                // outlives the test.
                if (!fresh.HasExited)
                {
                    fresh.Kill();
                }

                fresh.Dispose();
            }
        }

        /// <summary>
        /// Builds a seven-day program with one segment per temperature, in the given order. Every
        /// segment gets the same 001:30 time, humidity 60 and edge values, and day index 2 gets the
        /// 06:15 - 22:45 window that the tests read back.
        /// </summary>
        private static IProgram NewProgram(int id, string name, ProgramType type, params double[] temperatures)
        {
            IProgram program = new Program { Id = id, ProgramName = name, ProgramType = type, Cycle = 1, StartDelay = "00:00", StartProgramType = StartProgramType.SevenDay };
            program.Segments = (short)temperatures.Length;
            program.SevenDayWorkTime[2] = "06:15 - 22:45";
            for (int j = 0; j < temperatures.Length; j++)
            {
                program[j] = new Segment { SegmentTemperature = temperatures[j], SegmentTime = "001:30", SegmentHumidity = 60, EdgeTime = "00:10", EdgeFan = 50, EdgeAirflap = 20 };
            }

            return program;
        }

        /// <summary>
        /// A worker for the downloads; it asks to cancel when the progress reaches cancelAt (0: never).
        /// </summary>
        private static BackgroundWorker Worker(int cancelAt)
        {
            // ProgressChanged fires only when the download calls ReportProgress, and CancelAsync
            // only sets CancellationPending; stopping is left to the code that checks that flag.
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.ProgressChanged += (sender, e) =>
            {
                if (e.ProgressPercentage == cancelAt)
                {
                    worker.CancelAsync();
                }
            };
            return worker;
        }

        /// <summary>
        /// The 10 s read timeout Login gives the session is back after a job that changed it.
        /// </summary>
        private void AssertSessionTimeout()
        {
            // ReadTimeout is in milliseconds and is read from the stream of the admin session's
            // TcpClient.
            Assert.Equal(10000, this.admin.Client.GetStream().ReadTimeout);
        }
    }
}
