/*
 * Tests the serial link against a device program reached through a pseudo-terminal. SerialLine
 * starts socat to make the port. Given a device state, it also starts the device and two relay
 * threads, so a test can hold back answers, flip a bit in them or kill the device. SerialTests
 * opens a SerialPort on such a line and calls SerialCommunication directly. SerialJobTests drives
 * Main and the connection dialog on the UI thread with UiTests' helpers, answering each modal
 * window through Answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Communication.Serial;
using Communication.Serial.Enums;
using Data.Dictionary;
using UI;
using Xunit;
using static Tests.UiTests;

namespace Tests
{
    /// <summary>
    /// A serial line to the stand-in device (stubs/SerialDevice): socat's pty linked as a free
    /// /dev/ttyS41-49, relayed through this process to the device, so that a test can stop the
    /// device, hold back or garble its answers. Without a device state the line is silent. Opening the pty
    /// needs stubs/PtyShim preloaded (tests/run.sh does it).
    /// </summary>
    public sealed class SerialLine : IDisposable
    {
        /// <summary>
        /// Walks up from the test binaries to the folder holding the solution file, where stubs
        /// lives.
        /// </summary>
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// The tests below expect this state to give five recorder readings and six logged events.
        /// </summary>
        public static readonly string Sample = File.ReadAllText(Path.Combine(Root, "stubs", "SerialDevice", "sample-device.txt"));
        /// <summary>
        /// The first of /dev/ttyS41 to /dev/ttyS49 that does not exist yet. If all nine exist,
        /// First throws InvalidOperationException.
        /// </summary>
        public readonly string PortName = Enumerable.Range(41, 9).Select(n => "/dev/ttyS" + n).First(name => !File.Exists(name));
        /// <summary>
        /// Set from the test's thread and read by the relay thread; volatile makes a change visible
        /// at the relay's next check.
        /// </summary>
        public volatile bool Noise, Hold;
        private readonly string stateFile = Path.GetTempFileName();
        private readonly Process socat, device;

        public SerialLine(string state)
        {
            // socat links a raw, echo-free pty at PortName and joins it to its own stdin and
            // stdout, so bytes pass through unchanged.
            socat = Start("socat", "PTY,link=" + PortName + ",raw,echo=0 STDIO");
            // Waits up to 500 × 20 ms, ten seconds, for the link to appear.
            for (int wait = 0; !File.Exists(PortName) && wait < 500; wait++)
            {
                Thread.Sleep(20);
            }
            // With no state, socat's streams are never read, so requests go nowhere and nothing
            // answers.
            if (state == null)
            {
                return;
            }
            File.WriteAllText(stateFile, state);
            device = Start("mono", "\"" + Path.Combine(Root, "stubs", "SerialDevice", "bin", "Debug", "net48", "SerialDevice.exe") + "\" \"" + stateFile + "\"");
            Stream fromLine = socat.StandardOutput.BaseStream, toDevice = device.StandardInput.BaseStream;
            Stream fromDevice = device.StandardOutput.BaseStream, toLine = socat.StandardInput.BaseStream;
            // The port's requests go to the device as they are read; the device's answers come
            // back one frame at a time. Background threads do not keep the process alive.
            new Thread(() => Copy(fromLine, toDevice, false)) { IsBackground = true }.Start();
            new Thread(() => Copy(fromDevice, toLine, true)) { IsBackground = true }.Start();
        }

        /// <summary>Sends on what it reads; the device's answers go frame by frame, not while Hold, and with Noise one bit of each CRC flips.</summary>
        private void Copy(Stream from, Stream to, bool answers)
        {
            // 260 bytes fits the largest frame: a length byte of 255 plus 5.
            byte[] buffer = new byte[260];
            try
            {
                int count;
                // A read of 0 at end of stream ends the loop; a stream closed under the relay ends
                // in the catch.
                while ((count = answers ? ReadFrame(from, buffer) : from.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // Hold parks a complete answer here, so it is sent late once released.
                    while (answers && Hold)
                    {
                        Thread.Sleep(10);
                    }
                    // XOR with 1 flips the lowest bit of the frame's last byte when Noise is on;
                    // XOR with 0 leaves it unchanged.
                    buffer[count - 1] ^= (byte)(answers && Noise ? 1 : 0);
                    to.Write(buffer, 0, count);
                    to.Flush();
                }
            }
            catch (Exception)
            {
                // The line was closed.
            }
        }

        private static int ReadFrame(Stream from, byte[] buffer)
        {
            int count = 0;
            // Reads the three-byte head first, then up to buffer[2] + 5 bytes in all; buffer[2] =
            // 4 gives a nine-byte frame. A read of 0 stops early and returns the partial count, or
            // 0 on an empty stream.
            for (int read = 1; read > 0 && count < (count < 3 ? 3 : buffer[2] + 5); count += read)
            {
                read = from.Read(buffer, count, (count < 3 ? 3 : buffer[2] + 5) - count);
            }
            return count;
        }

        public void StopDevice()
        {
            // Returns only once the device has exited, so its output reaches end of stream and the
            // answer relay stops.
            device.Kill();
            device.WaitForExit();
        }

        public void Dispose()
        {
            // A silent line has no device, and a test may already have stopped it.
            if (device != null && !device.HasExited)
            {
                StopDevice();
            }
            // On the end of its input socat ends and removes the link.
            socat.StandardInput.Close();
            // socat gets five seconds to exit on its own before it is killed.
            if (!socat.WaitForExit(5000))
            {
                socat.Kill();
            }
            File.Delete(stateFile);
        }

        private static Process Start(string file, string arguments)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        }

        private static string FindRoot(string dir)
        {
            return File.Exists(Path.Combine(dir, "ChamberLogger.sln")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
        }
    }

    public class SerialTests : IDisposable
    {
        private SerialLine line;
        private SerialPort port;

        private SerialCommunication Connect(string state)
        {
            line = new SerialLine(state);
            // The port is handed to SerialCommunication open.
            port = new SerialPort(line.PortName) { Encoding = Encoding.GetEncoding("ISO-8859-2") };
            port.Open();
            return new SerialCommunication(port);
        }

        public void Dispose()
        {
            // The port is closed before the line, so the pty is not removed under an open port.
            port.Close();
            line.Dispose();
        }

        [Theory]
        [InlineData("TemperatureSensor AdditionalSensor AmbientTemperatureSensor", "Fahrenheit", "70.5 20.25 -", "70.5|||20.25||°F")]
        [InlineData("HumiditySensor AmbientTemperatureSensor OpenDoorSensor", "Celsius", "55 - open", "|55|||True|°C")]
        [InlineData("OpenDoorSensor AdditionalSensor", "Celsius", "- closed", "||||False|°C")]
        public void ReadingsFollowTheSensorsTheDeviceReports(string sensors, string scale, string values, string expected)
        {
            // Three state lines: the sensors, the temperature scale, and one reading with a value
            // per listed sensor, "-" where it has none.
            var serial = Connect("sensors = " + sensors + "\nscale = " + scale + "\nreading = 2024-01-02 03:04:05 0 Delay " + values + "\n");
            serial.DeviceInfo();

            var point = serial.GetRecorder(new BackgroundWorker { WorkerReportsProgress = true }, 1).Single();

            // Null fields join as empty segments: in "70.5|||20.25||°F" only Temperature and
            // Additional have values, and the scale symbol comes last.
            Assert.Equal(expected, string.Join("|", point.Temperature, point.Humidity, point.AmbientTemperature, point.Additional, point.IsDoorOpen, serial.TemperatureConverter.GetDegreeWithScaleSymbol()));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeviceInfoIsNullWithoutAValidAnswer(bool garbled)
        {
            var serial = Connect(garbled ? SerialLine.Sample : null);
            // Noise is on before any request, so every answer from Sample arrives altered. With no
            // state nothing answers at all; either way Device must stay null.
            line.Noise = garbled;

            Assert.Null(serial.DeviceInfo());
            Assert.Null(serial.Device);
        }

        [Theory]
        [InlineData(false, typeof(TimeoutException))]
        [InlineData(true, typeof(InvalidDataException))]
        public void DownloadFailsWhenTheDeviceStopsOrItsAnswerIsGarbled(bool garbled, Type expected)
        {
            var serial = Connect(SerialLine.Sample);
            serial.DeviceInfo();
            if (garbled)
            {
                line.Noise = true;
            }
            else
            {
                // socat stays up, so the request gets no answer and times out; with Noise the
                // answer arrives altered instead.
                line.StopDevice();
            }

            Assert.Throws(expected, () => serial.DataCountInfo(SerialCommand.Recorders));
        }

        [Fact]
        public void ALateAnswerIsNotTakenForTheNextRequest()
        {
            var serial = Connect(SerialLine.Sample);
            serial.DeviceInfo();
            line.Hold = true;
            Assert.Throws<TimeoutException>(() => serial.DataCountInfo(SerialCommand.Recorders));
            line.Hold = false;
            // After the held answer is released, waits up to 500 × 10 ms for at least nine bytes
            // to be waiting. The next request must still return its own six events rather than
            // read the stale bytes.
            for (int wait = 0; port.BytesToRead < 9 && wait < 500; wait++)
            {
                Thread.Sleep(10);
            }

            Assert.Equal(6, serial.DataCountInfo(SerialCommand.EventsLogger));
        }

        [Fact]
        public void GetRecorderStopsWhenCancelled()
        {
            var serial = Connect(SerialLine.Sample);
            serial.DeviceInfo();
            // Not started, the worker reports progress at once on this thread.
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.ProgressChanged += (sender, e) =>
            {
                // Cancelling once progress reaches 2 must end the download after two of the five
                // readings asked for.
                if (e.ProgressPercentage == 2)
                {
                    worker.CancelAsync();
                }
            };

            Assert.Equal(2, serial.GetRecorder(worker, 5).Count);
        }
    }

    /// <summary>The device jobs, driven through Main's and NewConnectionWindow's own handlers against the stand-in device.</summary>
    [Collection("UI")]
    public class SerialJobTests : IDisposable
    {
        private readonly SerialLine line = new SerialLine(SerialLine.Sample);
        /// <summary>
        /// Export target. The CSV export uses the same name with .csv, and Dispose deletes both.
        /// </summary>
        private readonly string txt = Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid() + ".txt");

        public void Dispose()
        {
            line.Dispose();
            File.Delete(txt);
            File.Delete(Path.ChangeExtension(txt, ".csv"));
        }

        // Chooses the port in the connection dialog and accepts; a failure message is answered.
        private static void Connect(Main main, string portName, string failure = null, Action beforeAccept = null)
        {
            // The outer Answer handles the dialog that btnConnect_Click opens. When a failure is
            // expected, Accept is clicked inside a nested Answer whose timer presses the modal
            // failure box's default button.
            Answer(f => f is NewConnectionWindow, f =>
            {
                ComboBox ports = Get<ComboBox>(f, "cbPort");
                // FindIndex gives -1 when the port is not listed.
                ports.SelectedIndex = ((List<DictionaryItem>)ports.DataSource).FindIndex(item => item.Name == portName);
                // Runs after the port is chosen and just before Accept, so a test can remove the
                // port in between.
                beforeAccept?.Invoke();
                Button accept = Find<Button>(f, Text("Accept"));
                if (failure == null)
                {
                    accept.PerformClick();
                }
                else
                {
                    Answer(box => AllText(box).Contains(failure), box => ((Button)box.AcceptButton).PerformClick(), accept.PerformClick);
                }
            }, () => Call(main, "btnConnect_Click", null, EventArgs.Empty));
        }

        private static void Download(Main main, string handler, string message)
        {
            // Calls the handler directly and presses the default button of the first window whose
            // text contains message.
            Answer(f => AllText(f).Contains(message), f => ((Button)f.AcceptButton).PerformClick(), () => Call(main, handler, null, EventArgs.Empty));
        }

        [Fact]
        public void ConnectShowsTheDevicePanel()
        {
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                Connect(main, line.PortName);

                Assert.Equal("Chłodziarka ZLN", main.Serial.Device.DeviceDescription);
                Assert.Equal(Text("Disconnect"), Get<DevComponents.DotNetBar.ButtonItem>(main, "btnConnect").Text);
                string shown = AllText(Get<Control>(main, "DeviceInfoPanelContainer"));
                foreach (string text in new[] { "Chłodziarka ZLN", "ZLN/115/0421", "-10 - 70 °C", line.PortName, "9600", "8", Text("One"), Text("None") })
                {
                    // AllText ends every control's text with a newline, so "\n" + text + "\n"
                    // matches a control whose whole text is text.
                    Assert.Contains("\n" + text + "\n", shown);
                }
                Close(main);
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConnectToAPortWhereNothingAnswersOrThatHasGoneShowsTheConnectionFailure(bool gone)
        {
            using (SerialLine silent = new SerialLine(null))
            {
                UiThread.Run(delegate
                {
                    Main main = OpenMain();
                    Connect(main, silent.PortName, Text("ConnectionFailure"), gone ? silent.Dispose : (Action)null);

                    Assert.Null(main.Serial);
                    Assert.Empty(Get<Control>(main, "DeviceInfoPanelContainer").Controls);
                    Close(main);
                });
            }
        }

        [Fact]
        public void DownloadedReadingsFillTheTableAndExportAsTxtAndCsv()
        {
            string csv = Path.ChangeExtension(txt, ".csv");
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                Connect(main, line.PortName);
                Download(main, "btnDownload_Click", Text("DownloadingCompleted"));

                // After the download the main panel holds exactly one control, the recorder view.
                var view = Assert.IsType<UI.Controls.ThermostaticDataControl>(Assert.Single(Get<Control>(main, "MainPanelContainer").Controls));
                Assert.Equal(5, view.dgvRecorder.Rows.Count);
                Assert.Equal(Text("door_open"), view.dgvRecorder.Rows[2].Cells["IsDoorOpenDescription"].FormattedValue);
                foreach (string file in new[] { txt, csv })
                {
                    // The inner Answer fills the save dialog the export handler opens; the outer
                    // one closes the completion message that follows.
                    Answer(f => AllText(f).Contains(Text("SavingRecorderCompleted")), f => ((Button)f.AcceptButton).PerformClick(),
                        () => Answer(IsFileDialog, f => Save(f, file), () => Call(main, file == txt ? "btnExportToTXT_Click" : "btnExportToCSV_Click", null, EventArgs.Empty)));
                }
                Close(main);
            });
            // Both exports are read as UTF-16: the text file separates cells with tabs, the CSV
            // with semicolons.
            string[] txtLines = File.ReadAllLines(txt, Encoding.Unicode), csvLines = File.ReadAllLines(csv, Encoding.Unicode);
            Assert.Equal(9, txtLines.Length);
            Assert.EndsWith("\t37.04\t" + Text("NotAvailable") + "\t" + Text("door_closed"), txtLines[7]);
            Assert.Equal(9, csvLines.Length);
            Assert.EndsWith(";-3.5;49.6;" + Text("door_closed"), csvLines[8]);
        }

        [Fact]
        public void DownloadedEventLogFillsTheTableAndDisconnectEmptiesBothPanels()
        {
            UiThread.Run(delegate
            {
                Main main = OpenMain();
                Connect(main, line.PortName);
                Download(main, "btnDownloadEventLog_Click", Text("DownloadingCompleted"));

                var view = Assert.IsType<CalviRo.UI.ThermostaticLogger>(Assert.Single(Get<Control>(main, "MainPanelContainer").Controls));
                Assert.Equal(6, view.dgvRecorder.Rows.Count);
                Assert.Equal(Text("EV_PROGRAM_RUN") + "|" + Text("Program") + " 3", view.dgvRecorder.Rows[1].Cells["Code"].FormattedValue + "|" + view.dgvRecorder.Rows[1].Cells["Value"].FormattedValue);
                Assert.Equal(Text("EV_TEMP_HI") + "|38.5 °C", view.dgvRecorder.Rows[4].Cells["Code"].FormattedValue + "|" + view.dgvRecorder.Rows[4].Cells["Value"].FormattedValue);

                // The port is taken first because main.Serial is null after disconnecting, and the
                // port must then be closed.
                SerialPort port = main.Serial.Serial;
                Call(main, "btnConnect_Click", null, EventArgs.Empty);
                Assert.Null(main.Serial);
                Assert.False(port.IsOpen);
                Assert.Empty(Get<Control>(main, "DeviceInfoPanelContainer").Controls);
                Assert.Empty(Get<Control>(main, "MainPanelContainer").Controls);
                Close(main);
            });
        }

        [Theory]
        [InlineData(false, "TimeoutException")]
        [InlineData(true, "DownloadError")]
        public void DeviceStoppedBeforeOrDuringTheDownloadShowsTheError(bool during, string message)
        {
            // Enough readings that the download still runs when the line is closed under it.
            using (SerialLine busy = new SerialLine(SerialLine.Sample + string.Concat(Enumerable.Repeat("reading = 2024-05-06 11:00:00 2 ProgramEnded 20 40 closed\n", 5000))))
            {
                UiThread.Run(delegate
                {
                    Main main = OpenMain();
                    Connect(main, busy.PortName);
                    if (during)
                    {
                        // Once the progress window shows progress, the line is disposed, so the
                        // port disappears mid-download; the inner Download then waits for the
                        // error message.
                        Answer(f => f is CalviRo.UI.ProgressWindow window && window.Progress.Value > 0, f => busy.Dispose(), () => Download(main, "btnDownload_Click", Text(message)));
                    }
                    else
                    {
                        // Stopped before the request, the device never answers and the download
                        // ends in the timeout message.
                        busy.StopDevice();
                        Download(main, "btnDownload_Click", Text(message));
                    }

                    // Either way the progress window must be gone and the main panel empty.
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is CalviRo.UI.ProgressWindow);
                    Assert.Empty(Get<Control>(main, "MainPanelContainer").Controls);
                    Close(main);
                });
            }
        }
    }
}
