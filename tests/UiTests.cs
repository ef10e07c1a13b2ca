/*
 * Drives the main window and its dialogs as a user would, calling private handlers and reading
 * private fields through reflection. Everything runs on the single message-loop thread that
 * UiThread owns. UiThread.Run posts each test body there and waits for it. Inside, OpenMain and
 * Close bracket each Main, and Answer runs an action while a timer answers the first matching
 * window, so modal dialogs do not block. The remaining helpers find controls, collect their text
 * and type a path into file dialogs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Data.Events;
using SettingsLib;
using TranslateManager;
using UI;
using Xunit;

namespace Tests
{
    // Drives the main window through its own handlers, on one thread that owns every form.
    [Collection("UI")]
    public class UiTests : IDisposable
    {
        /// <summary>
        /// The static culture as it was at construction, restored in Dispose because tests change
        /// it.
        /// </summary>
        private readonly CultureInfo culture = ConfigurationSettings.CurrentCulture;

        public void Dispose()
        {
            ConfigurationSettings.CurrentCulture = culture;
        }

        [Fact]
        public void ProgramShowsTheSplashThenTheMainWindowWithItsRibbonAndEmptyPanels()
        {
            UiThread.Run(delegate
            {
                var controller = new CalviRo.AppStarter.SingleInstanceController();
                // OnCreateMainForm builds the form and sets the non-public MainForm property,
                // which is read back by reflection.
                Call(controller, "OnCreateMainForm");
                Main main = (Main)controller.GetType().GetProperty("MainForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
                main.Show();
                Assert.True(main.HSplashScreen.Visible);
                Assert.Equal(ConfigurationSettings.AppName, main.Text);
                Assert.Equal(Text("Connect"), Get<DevComponents.DotNetBar.ButtonItem>(main, "btnConnect").Text);
                // Three languages, matching the three cases of the language test below.
                Assert.Equal(3, Get<DevComponents.DotNetBar.ComboBoxItem>(main, "cbLanguage").Items.Count);
                Assert.Empty(Get<Control>(main, "DeviceInfoPanelContainer").Controls);

                // With nothing in the main panel the export buttons do nothing.
                Call(main, "btnExportToTXT_Click", null, EventArgs.Empty);
                Call(main, "btnExportToCSV_Click", null, EventArgs.Empty);

                Close(main);
                Assert.False(main.HSplashScreen.Visible);
            });
        }

        [Theory]
        [InlineData("Polish", "pl", 0)]
        [InlineData("English", "en", 1)]
        [InlineData("Czech", "cs", 2)]
        public void ChosenLanguageRelabelsTheRibbonAndIsBackAfterARestart(string language, string cultureName, int index)
        {
            UiThread.Run(delegate
            {
                // The saved language is set to one other than the choice, so selecting it is a
                // real change that must be saved.
                UI.Properties.AppConfiguration.Default.Language = language == "Polish" ? "Czech" : "Polish";
                Main main = OpenMain();
                var combo = Get<DevComponents.DotNetBar.ComboBoxItem>(main, "cbLanguage");
                combo.SelectedIndex = index;

                CultureInfo chosen = new CultureInfo(cultureName);
                Assert.Equal(Text("Connect", chosen), Get<DevComponents.DotNetBar.ButtonItem>(main, "btnConnect").Text);
                Assert.Equal(Text("Main", chosen), Get<Control>(main, "rbMain").Text);
                Assert.Equal(Text("Device", chosen), Get<Control>(main, "DeviceBar").Text);
                Assert.Equal(index, combo.SelectedIndex);
                Assert.Equal(Text(language, chosen), combo.SelectedItem.ToString());
                Close(main);

                // Reload rereads the saved settings, so this checks the choice was written out,
                // not just held in memory.
                UI.Properties.AppConfiguration.Default.Reload();
                Assert.Equal(language, UI.Properties.AppConfiguration.Default.Language);
                main = OpenMain();
                // A new Main must select the saved language on its own.
                Assert.Equal(index, Get<DevComponents.DotNetBar.ComboBoxItem>(main, "cbLanguage").SelectedIndex);
                Assert.Equal(Text("Connect", chosen), Get<DevComponents.DotNetBar.ButtonItem>(main, "btnConnect").Text);
                Close(main);
            });
        }

        [Fact]
        public void AboutShowsTheNameAndVersionAndCloses()
        {
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                string shown = null;
                Answer(f => f is CalviRo.UI.AboutForm, f =>
                {
                    // The text is captured before the default button closes the form.
                    shown = AllText(f);
                    ((Button)f.AcceptButton).PerformClick();
                }, () => Call(main, "btnAbout_Click", null, EventArgs.Empty));
                Assert.Contains(ConfigurationSettings.AppName, shown);
                Assert.Contains(ConfigurationSettings.AppVersion, shown);
                Close(main);
            });
        }

        [Fact]
        public void ConnectOpensTheConnectionDialogAndCancelLeavesItDisconnected()
        {
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                Answer(f => f is NewConnectionWindow, f => Find<Button>(f, Text("Cancel")).PerformClick(),
                    () => Call(main, "btnConnect_Click", null, EventArgs.Empty));
                Assert.Null(main.Serial);
                Assert.Equal(Text("Connect"), Get<DevComponents.DotNetBar.ButtonItem>(main, "btnConnect").Text);
                Close(main);
            });
        }

        [Fact]
        public void DataDownloadWithoutADeviceReportsTheFailureAndClosesTheProgressWindow()
        {
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                // Without a connection the download reports DownloadError, and the handler must
                // still hide the progress window.
                Answer(f => AllText(f).Contains(Text("DownloadError")), f => ((Button)f.AcceptButton).PerformClick(),
                    () => Call(main, "btnDownload_Click", null, EventArgs.Empty));
                Assert.False(Get<Form>(main, "progressWindow").Visible);
                Close(main);
            });
        }

        [Fact]
        public void DownloadedEventsShowInTheMainPanelAndExportAsTxtAndCsv()
        {
            string txt = Path.Combine(Path.GetTempPath(), "ui-events-" + Guid.NewGuid() + ".txt");
            string csv = Path.ChangeExtension(txt, ".csv");
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                // An unopened port and a new ProgressWindow give the completion handler what it
                // uses, without a device.
                main.Serial = new Communication.Serial.SerialCommunication(new SerialPort());
                Set(main, "progressWindow", new CalviRo.UI.ProgressWindow());
                var events = new List<DeviceEventModel>
                {
                    new DeviceEventModel { Date = new DateTime(2024, 5, 6, 7, 8, 9), Code = LoggerEventType.EV_DEVICE_ON },
                    new DeviceEventModel { Date = new DateTime(2024, 5, 6, 7, 9, 0), Code = LoggerEventType.EV_PROGRAM_RUN, Value = 3 },
                };
                // Passes two events as the worker's Result straight to the completion handler,
                // skipping the download itself.
                Answer(f => AllText(f).Contains(Text("DownloadingCompleted")), f => ((Button)f.AcceptButton).PerformClick(),
                    () => Call(main, "bwDownloadEvents_RunWorkerCompleted", null, new System.ComponentModel.RunWorkerCompletedEventArgs(events, null, false)));

                Control panel = Get<Control>(main, "MainPanelContainer");
                var view = Assert.IsType<CalviRo.UI.ThermostaticLogger>(Assert.Single(panel.Controls));
                Assert.True(view.Visible);
                Assert.Equal(2, view.dgvRecorder.Rows.Count);

                Answer(IsFileDialog, f => Save(f, txt), () => Call(main, "btnExportToTXT_Click", null, EventArgs.Empty));
                Answer(IsFileDialog, f => Save(f, csv), () => Call(main, "btnExportToCSV_Click", null, EventArgs.Empty));
                Close(main);
            });
            string[] txtLines = File.ReadAllLines(txt, Encoding.Unicode);
            // One line above the two events; the second event's value 3 is the last cell of its
            // line.
            Assert.Equal(3, txtLines.Length);
            Assert.Contains("\t" + Text("EV_DEVICE_ON") + "\t", txtLines[1]);
            Assert.EndsWith("\t3", txtLines[2]);
            string[] csvLines = File.ReadAllLines(csv, Encoding.Unicode);
            Assert.Equal(3, csvLines.Length);
            Assert.EndsWith("\t" + Text("Program") + " 3", csvLines[2]);
            File.Delete(txt);
            File.Delete(csv);
        }

        [Fact]
        public void AnErrorOnTheUiThreadAsksAndRetryKeepsTheProgramRunning()
        {
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                MethodInfo handler = typeof(CalviRo.AppStarter.SingleInstanceController).Assembly.GetType("AppStarter.Program")
                    .GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static);
                // Invokes the thread-exception handler directly with a known message, and finds
                // the Retry button by its DialogResult rather than its text.
                Answer(f => AllText(f).Contains("lost the link"), f => Find<Button>(f, null, b => b.DialogResult == DialogResult.Retry).PerformClick(),
                    () => handler.Invoke(null, new object[] { null, new ThreadExceptionEventArgs(new InvalidOperationException("lost the link")) }));
                Assert.True(main.Visible);
                Close(main);
            });
        }

        internal static Main OpenMain()
        {
            Main main = new Main();
            // Each Main gets its own splash, which Close disposes with it.
            main.HSplashScreen = new Splash();
            main.Show();
            return main;
        }

        // Waits for Main's timer to close the splash, then disposes both windows.
        internal static void Close(Main main)
        {
            // Pumps messages for up to 20 seconds so Main's timer can run; if Main is still
            // disabled after that, the assert fails.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!main.Enabled && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(main.Enabled);
            main.HSplashScreen.Dispose();
            main.Dispose();
        }

        internal static string Text(string key, CultureInfo chosen = null)
        {
            // The current culture is used unless another is given.
            return ResourceTranslateManager.Instance.GetString(key, chosen ?? ConfigurationSettings.CurrentCulture);
        }

        // Runs action; a timer meanwhile answers the first visible window that matches.
        internal static void Answer(Func<Form, bool> match, Action<Form> answer, Action action)
        {
            // answered is touched only on this thread, by the tick handler and the final assert.
            bool answered = false;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // The open forms are copied because answering may close one and change the
                    // collection.
                    foreach (Form form in new List<Form>(EnumerateForms()))
                    {
                        if (!answered && form.Visible && match(form))
                        {
                            answered = true;
                            // Stopped before answer runs, so a window the answer opens, or a
                            // nested Answer's own timer, is not raced by this one.
                            timer.Stop();
                            answer(form);
                        }
                    }
                };
                timer.Start();
                action();
            }
            // Fails when no window matched before action returned.
            Assert.True(answered);
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }

        internal static bool IsFileDialog(Form form)
        {
            // A form whose type comes from the Windows Forms assembly itself, is not plain Form,
            // and has a default button.
            return form.GetType().Assembly == typeof(Form).Assembly && form.GetType() != typeof(Form) && form.AcceptButton != null;
        }

        // Types the path into the file dialog's name box and presses its Save button.
        internal static void Save(Form dialog, string path)
        {
            // The first plain ComboBox, not a subclass, with the editable DropDown style.
            ComboBox name = Find<ComboBox>(dialog, null, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = path;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        internal static string AllText(Control control)
        {
            // Depth first, each text followed by a newline; a form "A" with one child "B" gives
            // "A\nB\n".
            StringBuilder text = new StringBuilder(control.Text).Append('\n');
            foreach (Control child in control.Controls)
            {
                text.Append(AllText(child));
            }
            return text.ToString();
        }

        /// <summary>
        /// Depth first, each control checked before its children, returning the first match. A null
        /// text matches any text; null is returned when nothing matches.
        /// </summary>
        internal static T Find<T>(Control parent, string text, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                if (found != null && (text == null || found.Text == text) && (match == null || match(found)))
                {
                    return found;
                }
                found = Find(child, text, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static T Get<T>(object target, string field)
        {
            // GetField on the runtime type does not see private fields of base classes; a name not
            // found gives null, and GetValue then throws NullReferenceException.
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        internal static void Call(object target, string method, params object[] args)
        {
            try
            {
                // The name must not be overloaded, or GetMethod throws AmbiguousMatchException.
                target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception rather than the reflection wrapper, so
                // Assert.Throws and failure messages see it.
                throw e.InnerException;
            }
        }
    }

    // One thread with a message loop that creates and drives every form of the UI tests. The saved
    // user settings go to a temporary folder.
    internal static class UiThread
    {
        private static readonly Control invoker;
        private static Exception threadException;

        static UiThread()
        {
            // A new folder per process, deleted on unload or exit if it was created.
            string settings = Path.Combine(Path.GetTempPath(), "ui-tests-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", settings);
            EventHandler cleanup = delegate
            {
                if (Directory.Exists(settings))
                {
                    Directory.Delete(settings, true);
                }
            };
            AppDomain.CurrentDomain.DomainUnload += cleanup;
            AppDomain.CurrentDomain.ProcessExit += cleanup;
            Control created = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            // The thread forces a control's handle so BeginInvoke has a window on it to post to.
            // It installs UiContext, and only then signals ready and enters a message loop with no
            // form.
            Thread thread = new Thread(delegate()
            {
                // An exception reaching the loop is kept for Run's final assert instead of ending
                // the thread.
                Application.ThreadException += (sender, e) => threadException = e.Exception;
                created = new Control();
                created.CreateControl();
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                ready.Set();
                Application.Run();
            });
            // STA as Windows Forms needs; a background thread, so the loop does not keep the
            // process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // The static constructor returns only once the thread is ready, so invoker has a
            // handle before any Run.
            ready.WaitOne();
            invoker = created;
        }

        public static void Run(Action action)
        {
            Exception failure = null;
            // Cleared on each call, so an exception from an earlier body does not fail this one.
            threadException = null;
            // Mono posts the work of every Windows Forms context to the first thread that made one;
            // while this runs, this thread keeps its own.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            IAsyncResult run = invoker.BeginInvoke(new MethodInvoker(delegate
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }));
            // A job that hangs fails here instead of holding up the whole run.
            Assert.True(run.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2)), "The UI thread is still busy after two minutes");
            WindowsFormsSynchronizationContext.AutoInstall = true;
            if (failure != null)
            {
                // The body's exception is wrapped with its message and kept as InnerException.
                throw new Exception("UI thread: " + failure.Message, failure);
            }
            // Fails when the message loop caught an exception during the body, for example from a
            // handler a timer ran.
            Assert.Null(threadException);
        }

        // Runs posted work (such as a BackgroundWorker's progress and completion) on the UI thread.
        private class UiContext : SynchronizationContext
        {
            /// <summary>
            /// Post queues the callback on the UI thread and returns; Send below blocks until the
            /// callback has run there.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                invoker.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                invoker.Invoke(d, state);
            }
        }
    }
}
