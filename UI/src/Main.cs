/*
 * Main window that holds a serial connection to a device, downloads recorder data or the event log
 * from it on a background worker, and shows the result in the central panel for export to TXT or
 * CSV. The UI language comes from the saved application setting and is applied once at load and
 * again each time the language combo changes. Every download follows the same path: a click
 * handler creates the shared progressWindow, wires three worker handlers to it and shows it
 * modally; DoWork talks to Serial off the UI thread, and RunWorkerCompleted swaps the result view
 * into MainPanelContainer and closes the window. The form stays disabled until a two-second timer
 * closes the splash screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using SettingsLib;
using Data;
using System.Globalization;
using TranslateManager;

namespace UI
{
    public partial class Main : DevComponents.DotNetBar.Office2007RibbonForm
    {
        public Main()
        {
            InitializeComponent();
        }

        #region PROPERTIES
        /// <summary>
        /// Must hold a splash form by the time the first timer tick fires, because timer_Tick
        /// closes it without a null check.
        /// </summary>
        public Splash HSplashScreen { get; set;}
        /// <summary>
        /// Null means no open connection; btnConnect_Click uses this to choose between connecting
        /// and disconnecting. Every download handler dereferences it, so downloads assume a
        /// connection is open.
        /// </summary>
        Communication.Serial.SerialCommunication serial = null;
        public Communication.Serial.SerialCommunication Serial 
        {
            get 
            {
                return serial;
            } 
            set 
            {
                serial = value;
            } 
        }
        #endregion

        #region LANGUAGE

        /// <summary>
        /// Item order here fixes the combo indexes used elsewhere: Polish 0, English 1, Czech 2.
        /// Captions are translated with the current culture, so this must run after CurrentCulture
        /// is set for them to show in the new language.
        /// </summary>
        private void FillLanguageList()
        {
            cbLanguage.Items.Clear();
            // Removing before adding keeps exactly one subscription, because this method runs at
            // load and again after every language change.
            DevComponents.DotNetBar.LocalizationKeys.LocalizeString -= LocalizationKeys_LocalizeString;
            DevComponents.DotNetBar.LocalizationKeys.LocalizeString += LocalizationKeys_LocalizeString;
            // Turned off so DotNetBar message boxes take their button texts from the
            // LocalizeString handler below rather than from the system.
            DevComponents.DotNetBar.MessageBoxEx.UseSystemLocalizedString = false;

            DevComponents.DotNetBar.ComboBoxItem itemLangPolska = new DevComponents.DotNetBar.ComboBoxItem();
            itemLangPolska.Text = ResourceTranslateManager.Instance.GetString("Polish", ConfigurationSettings.CurrentCulture);
            // The tag is a fixed key independent of the displayed caption; it matches both the
            // saved Language setting and the switch cases in cbLanguage_SelectedIndexChanged.
            itemLangPolska.Tag = "Polish";
            cbLanguage.Items.Add(itemLangPolska);

            DevComponents.DotNetBar.ComboBoxItem itemLangEnglish = new DevComponents.DotNetBar.ComboBoxItem();
            itemLangEnglish.Text = ResourceTranslateManager.Instance.GetString("English", ConfigurationSettings.CurrentCulture);
            itemLangEnglish.Tag = "English";
            cbLanguage.Items.Add(itemLangEnglish);

            DevComponents.DotNetBar.ComboBoxItem itemLangCzech = new DevComponents.DotNetBar.ComboBoxItem();
            itemLangCzech.Text = ResourceTranslateManager.Instance.GetString("Czech", ConfigurationSettings.CurrentCulture);
            itemLangCzech.Tag = "Czech";
            cbLanguage.Items.Add(itemLangCzech);
            
        }

        /// <summary>
        /// Relabels every fixed UI text from translation keys under
        /// ConfigurationSettings.CurrentCulture, so the culture has to be set before the call.
        /// </summary>
        private void UpdateLanguage()
        {
            this.Text = ConfigurationSettings.AppName;

            //Ribbon Control items
            rtiFile.Text = ResourceTranslateManager.Instance.GetString("File", ConfigurationSettings.CurrentCulture);

            //DockContainer items
            DeviceBar.Text = ResourceTranslateManager.Instance.GetString("Device", ConfigurationSettings.CurrentCulture);
            DeviceDockContainerItem.Text = ResourceTranslateManager.Instance.GetString("Device", ConfigurationSettings.CurrentCulture);
            
            //Buttons items
            btnDownloadHeader.Text = ResourceTranslateManager.Instance.GetString("Download", ConfigurationSettings.CurrentCulture);
            btnDataDownload.Text = ResourceTranslateManager.Instance.GetString("DataDownload", ConfigurationSettings.CurrentCulture);
            btnDownloadEventLog.Text = ResourceTranslateManager.Instance.GetString("EventLogDownload", ConfigurationSettings.CurrentCulture);
            btnConnect.Text = ResourceTranslateManager.Instance.GetString("Connect", ConfigurationSettings.CurrentCulture);
            btnAbout.Text = ResourceTranslateManager.Instance.GetString("About", ConfigurationSettings.CurrentCulture);
            
            rbMain.Text = ResourceTranslateManager.Instance.GetString("Main", ConfigurationSettings.CurrentCulture);
            rbExport.Text = ResourceTranslateManager.Instance.GetString("Export", ConfigurationSettings.CurrentCulture);
            rbSettings.Text = ResourceTranslateManager.Instance.GetString("Settings", ConfigurationSettings.CurrentCulture);

            // Device info views are created at run time by ShowDeviceInfo, so they are reached
            // through the panel's children and told to relabel themselves.
            foreach (Control control in DeviceInfoPanelContainer.Controls)
            {
                if (control is Controls.DeviceInfoControl)
                {
                    ((Controls.DeviceInfoControl)control).LanguageUpdate();
                }
            }
        }

        /// <summary>
        /// Supplies translated texts for the DotNetBar system strings the library asks for, looked
        /// up under the current culture at the moment of the request.
        /// </summary>
        private void LocalizationKeys_LocalizeString(object sender, DevComponents.DotNetBar.LocalizeEventArgs e)
        {
            if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MdiSystemItemRestoreTooltip)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Restore", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MdiSystemItemMinimizeTooltip)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Minimize", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MdiSystemItemCloseTooltip)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Close", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MdiSystemItemMenuMaximize)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Maximize", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MonthCalendarTodayButtonText)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Today", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MonthCalendarClearButtonText)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Clear", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MessageBoxYesButton)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Yes", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MessageBoxNoButton)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("No", ConfigurationSettings.CurrentCulture);
            }
            else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.MessageBoxCancelButton)
            {
                e.LocalizedValue = ResourceTranslateManager.Instance.GetString("Cancel", ConfigurationSettings.CurrentCulture);
            }
            // Set for every key, including keys not matched above, whose LocalizedValue is left
            // unchanged.
            e.Handled = true;
        }

        #endregion

        /// <summary>
        /// Load main window event. Initialize language, window icon and splash screen timer.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            // Runs first so the form is disabled and labelled before it is shown; timer_Tick
            // re-enables it.
            InitializeLanguage();

            // The window icon depends on the configured company; any value other than CalviRo
            // gets the default icon.
            switch (ConfigurationSettings.Company)
            {
                case SettingsLib.Enum.Company.CALVIRO:
                    {
                        this.Icon = Properties.Resources.easylabBasic;
                    }
                    break;
                default:
                    {
                        this.Icon = Properties.Resources.bellelin;
                    }
                    break;
            }

            // One-shot delay: timer_Tick stops the timer on its first tick, so the splash stays up
            // for about 2000 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 2000;
            timer.Tick += timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Disables the form, restores the saved language and wires the combo's change handler. If
        /// the saved value is none of the three names, no culture is set, the list is not filled
        /// and the designer texts remain.
        /// </summary>
        private void InitializeLanguage()
        {
            this.Enabled = false;
            string language = Properties.AppConfiguration.Default.Language;
            switch (language)
            {
                case "Polish":
                    {
                        ConfigurationSettings.CurrentCulture = CultureInfo.CreateSpecificCulture("pl");
                        FillLanguageList();
                        // Setting SelectedIndex here does not save or rebuild anything, because
                        // the change handler is only attached at the end of this method.
                        cbLanguage.SelectedIndex = 0;
                        UpdateLanguage();
                    }
                    break;
                case "English":
                    {
                        ConfigurationSettings.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
                        FillLanguageList();
                        cbLanguage.SelectedIndex = 1;
                        UpdateLanguage();
                    }
                    break;
                case "Czech":
                    {
                        ConfigurationSettings.CurrentCulture = CultureInfo.CreateSpecificCulture("cs");
                        FillLanguageList();
                        cbLanguage.SelectedIndex = 2;
                        UpdateLanguage();
                    }
                    break;
                default:
                    break;
            }
            this.Refresh();
            // Attached last so only user selections made after load are handled.
            cbLanguage.SelectedIndexChanged += cbLanguage_SelectedIndexChanged;
        }

        /// <summary>
        /// Stopping through sender makes the timer fire only once; the splash is closed and input
        /// is allowed from then on.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Stop();
            HSplashScreen.Close();
            this.Enabled = true;
        }

        #region CONTROL EVENTS

        /// <summary>
        /// Applies and saves the chosen language, then rebuilds the combo so its own captions
        /// appear in that language. Example: picking Czech sets culture cs, saves "Czech", relabels
        /// the UI, sets index to 2, and reselects item 2 in the rebuilt list.
        /// </summary>
        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index follows the item order built in FillLanguageList: Polish 0, English 1,
            // Czech 2. It stays 0 when the tag matches none of the three cases.
            int index = 0;
            // Reads the tag of the item the combo reports as selected; the sender is cast to the
            // combo item type.
            switch (((DevComponents.DotNetBar.ComboBoxItem)((DevComponents.DotNetBar.ComboBoxItem)sender).SelectedItem).Tag.ToString())
            {
                case "Polish":
                    {
                        ConfigurationSettings.CurrentCulture = CultureInfo.CreateSpecificCulture("pl");
                        Properties.AppConfiguration.Default.Language = "Polish";
                        Properties.AppConfiguration.Default.Save();
                        UpdateLanguage();
                    }
                    break;
                case "English":
                    {
                        ConfigurationSettings.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
                        Properties.AppConfiguration.Default.Language = "English";
                        Properties.AppConfiguration.Default.Save();
                        UpdateLanguage();
                        index++;
                    }
                    break;
                case "Czech":
                    {
                        ConfigurationSettings.CurrentCulture = CultureInfo.CreateSpecificCulture("cs");
                        Properties.AppConfiguration.Default.Language = "Czech";
                        Properties.AppConfiguration.Default.Save();
                        UpdateLanguage();
                        index += 2;
                    }
                    break;
                default:
                    break;
            }

            // Detached while the list is rebuilt and reselected, so setting SelectedIndex does not
            // re-enter this handler and save again.
            cbLanguage.SelectedIndexChanged -= cbLanguage_SelectedIndexChanged;
            FillLanguageList(); 
            cbLanguage.SelectedIndex = index;
            cbLanguage.SelectedIndexChanged += cbLanguage_SelectedIndexChanged;

            this.Refresh();
        }

        /// <summary>
        /// Toggles the connection. With no connection it opens the connection dialog; otherwise it
        /// closes the port and clears everything that depended on it.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (Serial == null)
            {
                NewConnectionWindow newConnectionWindow = new NewConnectionWindow();
                newConnectionWindow.Owner = this;
                DialogResult result = newConnectionWindow.ShowDialog();
                // Serial is checked again after the dialog, because the connection only counts as
                // made if Serial has been assigned by the time the dialog returns OK.
                if (result == DialogResult.OK && Serial != null)
                {
                    btnConnect.Image = Properties.Resources.disconnect_32px;

                    // Downloads are only offered while connected; the disconnect branch turns this
                    // back off.
                    btnDownloadHeader.Enabled = true;
                    btnConnect.Text = ResourceTranslateManager.Instance.GetString("Disconnect", ConfigurationSettings.CurrentCulture);
                    this.Redraw();
                }
            }
            else
            {
                // Closed before the field is cleared so no open port is left without a reference.
                serial.CloseEx();
                serial = null;

                // Both the device info view and any downloaded data view belong to the closed
                // connection, so they are removed.
                DeviceInfoPanelContainer.Controls.Clear();
                MainPanelContainer.Controls.Clear();
                btnConnect.Image = Properties.Resources.connect_established_32px;
                btnDownloadHeader.Enabled = false;
                btnConnect.Text = ResourceTranslateManager.Instance.GetString("Connect", ConfigurationSettings.CurrentCulture);
            }
        }

        /// <summary>
        /// Shared by both download flows: each click replaces it, and the DoWork, ProgressChanged
        /// and RunWorkerCompleted handlers reach the window through this field rather than through
        /// sender.
        /// </summary>
        CalviRo.UI.ProgressWindow progressWindow = null;

        /// <summary>
        /// Starts the recorder data download. The worker is started before ShowDialog, which then
        /// blocks until dataDownloadBW_RunWorkerCompleted closes the window, after which it is
        /// disposed here.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            progressWindow = new CalviRo.UI.ProgressWindow();
            string downloadinData = ResourceTranslateManager.Instance.GetString("DownloadingRecorderData", ConfigurationSettings.CurrentCulture);
            progressWindow.HeaderText = downloadinData;
            progressWindow.backgroundWorker.WorkerSupportsCancellation = true;

            progressWindow.backgroundWorker.DoWork += dataDownloadBW_DoWork;
            progressWindow.backgroundWorker.ProgressChanged += dataDownloadBW_ProgressChanged;
            progressWindow.backgroundWorker.RunWorkerCompleted += dataDownloadBW_RunWorkerCompleted;

            progressWindow.backgroundWorker.RunWorkerAsync();
            progressWindow.ShowDialog();
            progressWindow.Dispose();
        }

        /// <summary>
        /// Runs on the worker thread, so every change to the progress window goes through Invoke.
        /// The count query and the download run only if no cancellation is pending after the
        /// one-second pause.
        /// </summary>
        private void dataDownloadBW_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(1000);
            if (!progressWindow.backgroundWorker.CancellationPending)
            {
                progressWindow.Invoke(new EventHandler(delegate 
                {
                    string gettingRecorder = ResourceTranslateManager.Instance.GetString("GettingRecorder", ConfigurationSettings.CurrentCulture);
                    progressWindow.HeaderText = gettingRecorder;
                    progressWindow.Progress.Update();
                }));
                // Asks the device how many recorder entries exist; this count becomes the progress
                // bar maximum and is passed to GetRecorder.
                int recorderCount = Serial.DataCountInfo(Communication.Serial.Enums.SerialCommand.Recorders);

                // A count of zero or less skips the download and leaves Result null, which the
                // completed handler reports as no data.
                if (recorderCount > 0)
                {
                    if (progressWindow.InvokeRequired)
                    {
                        progressWindow.Invoke(new EventHandler(delegate { progressWindow.Progress.Maximum = recorderCount; }));
                    }
                    if (progressWindow.backgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
                    // The worker is passed on so GetRecorder can report progress and see
                    // cancellation; its return value becomes e.Result, checked by type in the
                    // completed handler.
                    e.Result = Serial.GetRecorder(worker, recorderCount);
                }
                else
                {
                    e.Result = null;
                }

                // Checked after the download too, so a cancel requested during GetRecorder ends as
                // Cancelled and the returned data is not shown.
                if (progressWindow.backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The reported ProgressPercentage is stored as a raw value against Maximum (the entry
        /// count) and then turned into a percentage. Example: Maximum 250 and a reported 50 give 50
        /// / 250 * 100 = 20, shown as "20 %".
        /// </summary>
        private void dataDownloadBW_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressWindow.Progress.Value = e.ProgressPercentage;
            int percentage = (int)((double)progressWindow.Progress.Value / progressWindow.Progress.Maximum * 100);
            progressWindow.Progress.Text = percentage + " %";
            // While a cancel is pending, the request is passed to the worker again.
            if (progressWindow.backgroundWorker.CancellationPending)
            {
                progressWindow.backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Runs after DoWork ends. Error is checked first, then Cancelled, and Result is only read
        /// in the last branch; in every branch the window is closed at the end.
        /// </summary>
        private void dataDownloadBW_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            string message;

            if (e.Error != null)
            {
                // Timeouts get their own message; any other exception shares a generic download
                // error message.
                if (e.Error is System.TimeoutException)
                {
                    message = ResourceTranslateManager.Instance.GetString("TimeoutException", ConfigurationSettings.CurrentCulture);
                }
                else
                {
                    message = ResourceTranslateManager.Instance.GetString("DownloadError", ConfigurationSettings.CurrentCulture);
                }
                DevComponents.DotNetBar.MessageBoxEx.Show(this, (message), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                message = ResourceTranslateManager.Instance.GetString("DownloadCancle", ConfigurationSettings.CurrentCulture);
                DevComponents.DotNetBar.MessageBoxEx.Show(this, (message));
            }
            else
            {
                // Any result other than a recorder list, including the null from a zero count, is
                // reported as no data.
                if (e.Result is IList<RecorderPointValue>)
                {
                    IList<RecorderPointValue> downloadRecorder = (IList<RecorderPointValue>)e.Result;
                    this.Invoke(new EventHandler(delegate
                    {
                        Controls.ThermostaticDataControl dataControl = new Controls.ThermostaticDataControl(this, Serial.Device);
                        message = ResourceTranslateManager.Instance.GetString("DownloadedData", ConfigurationSettings.CurrentCulture);
                        dataControl.dgvRecorder.DataSource = downloadRecorder;
                        dataControl.Dock = DockStyle.Fill;

                        // The panel is cleared first so it holds only the new view; the export
                        // handlers rely on there being exactly one child.
                        MainPanelContainer.Controls.Clear();
                        MainPanelContainer.Controls.Add(dataControl);
                        MainPanelContainer.Invalidate();
                    }));

                    string information = ResourceTranslateManager.Instance.GetString("Information", ConfigurationSettings.CurrentCulture);
                    message = ResourceTranslateManager.Instance.GetString("DownloadingCompleted", ConfigurationSettings.CurrentCulture);

                    DevComponents.DotNetBar.MessageBoxEx.Show(this, message, information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string error = ResourceTranslateManager.Instance.GetString("Error", ConfigurationSettings.CurrentCulture);
                    message = ResourceTranslateManager.Instance.GetString("NonDownloadingData", ConfigurationSettings.CurrentCulture);
                    DevComponents.DotNetBar.MessageBoxEx.Show(this, message, error, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
            // Marks the background work as finished before closing, which ends the ShowDialog call
            // in btnDownload_Click so the window is disposed there.
            progressWindow.BackgroundCompleted = true;
            progressWindow.Close(); 
        }

        private void btnDownloadEventLog_Click(object sender, EventArgs e)
        {
            DownloadEventsData();
        }

        /// <summary>
        /// Event log counterpart of btnDownload_Click, with the same order: wire the handlers,
        /// start the worker, block in ShowDialog, then dispose. Public, and it needs Serial to be
        /// set.
        /// </summary>
        public void DownloadEventsData()
        {
            progressWindow = new CalviRo.UI.ProgressWindow();
            string downloadingEvents = ResourceTranslateManager.Instance.GetString("DownloadingEventsData", ConfigurationSettings.CurrentCulture);
            progressWindow.HeaderText = downloadingEvents;
            progressWindow.backgroundWorker.WorkerSupportsCancellation = true;

            progressWindow.backgroundWorker.DoWork += bwDownloadEvents_DoWork;
            progressWindow.backgroundWorker.ProgressChanged += bwDownloadEvents_ProgressChanged;
            progressWindow.backgroundWorker.RunWorkerCompleted += bwDownloadEvents_RunWorkerCompleted;

            progressWindow.backgroundWorker.RunWorkerAsync();
            progressWindow.ShowDialog();
            progressWindow.Dispose();
        }

        /// <summary>
        /// Mirrors dataDownloadBW_DoWork with the event logger command. The status goes into the
        /// progress bar text instead of the header, and the same cancel checks run before and after
        /// the download.
        /// </summary>
        private void bwDownloadEvents_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(1000);
            if (!progressWindow.backgroundWorker.CancellationPending)
            {
                progressWindow.Invoke(new EventHandler(delegate
                {
                    string initialization = ResourceTranslateManager.Instance.GetString("Initialization", ConfigurationSettings.CurrentCulture);
                    progressWindow.Progress.Text = initialization + "...";
                    progressWindow.Progress.Update();
                }));

                // The event count sets the progress maximum and is passed to GetEventsLogger
                // together with the worker for progress and cancellation.
                int eventsCount = Serial.DataCountInfo(Communication.Serial.Enums.SerialCommand.EventsLogger);
                if (eventsCount > 0)
                {
                    if (progressWindow.InvokeRequired)
                    {
                        progressWindow.Invoke(new EventHandler(delegate { progressWindow.Progress.Maximum = eventsCount; }));
                    }
                    if (progressWindow.backgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
                    e.Result = Serial.GetEventsLogger(worker, eventsCount);
                }
                else
                {
                    e.Result = null;
                }

                if (progressWindow.backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Same count-to-percent conversion as dataDownloadBW_ProgressChanged, against the event
        /// count as Maximum.
        /// </summary>
        private void bwDownloadEvents_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressWindow.Progress.Value = e.ProgressPercentage;
            int percentage = (int)((double)progressWindow.Progress.Value / progressWindow.Progress.Maximum * 100);
            progressWindow.Progress.Text = percentage + " %";
            if (progressWindow.backgroundWorker.CancellationPending)
            {
                progressWindow.backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Same outcome order as the recorder handler: error, cancel, then a type check on the
        /// result for a list of device events.
        /// </summary>
        private void bwDownloadEvents_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            string message;
            if (e.Error != null)
            {
                if (e.Error is System.TimeoutException)
                {
                    message = ResourceTranslateManager.Instance.GetString("TimeoutException", ConfigurationSettings.CurrentCulture);
                }
                else
                {
                    message = ResourceTranslateManager.Instance.GetString("DownloadError", ConfigurationSettings.CurrentCulture);
                }
                DevComponents.DotNetBar.MessageBoxEx.Show(this, (message), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                message = ResourceTranslateManager.Instance.GetString("DownloadCancle", ConfigurationSettings.CurrentCulture);
                DevComponents.DotNetBar.MessageBoxEx.Show(this, (message));
            }
            else
            {
                if (e.Result is IList<Data.Events.DeviceEventModel>)
                {
                    IList<Data.Events.DeviceEventModel> deviceEventsLogger = (IList<Data.Events.DeviceEventModel>)e.Result;
                    this.Invoke(new EventHandler(delegate
                    {
                        CalviRo.UI.ThermostaticLogger dataControl = new CalviRo.UI.ThermostaticLogger(this, Serial.Device);
                        message = ResourceTranslateManager.Instance.GetString("EventsLogger", ConfigurationSettings.CurrentCulture);
                        dataControl.dgvRecorder.DataSource = deviceEventsLogger;
                        dataControl.Dock = DockStyle.Fill;
                        // The logger view is a form, so it is made a non-top-level borderless
                        // child to be hosted in the panel, and it needs an explicit Show once
                        // added.
                        dataControl.TopLevel = false;
                        dataControl.FormBorderStyle = FormBorderStyle.None;

                        MainPanelContainer.Controls.Clear();
                        MainPanelContainer.Controls.Add(dataControl);
                        dataControl.Show();
                        MainPanelContainer.Invalidate();
                    }));
                    string information = ResourceTranslateManager.Instance.GetString("Information", ConfigurationSettings.CurrentCulture);
                    message = ResourceTranslateManager.Instance.GetString("DownloadingCompleted", ConfigurationSettings.CurrentCulture);
                    DevComponents.DotNetBar.MessageBoxEx.Show(this, message, information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string error = ResourceTranslateManager.Instance.GetString("Error", ConfigurationSettings.CurrentCulture);
                    message = ResourceTranslateManager.Instance.GetString("NonDownloadingData", ConfigurationSettings.CurrentCulture);
                    DevComponents.DotNetBar.MessageBoxEx.Show(this, message, error, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
            // Closing here returns control to DownloadEventsData, which disposes the window.
            progressWindow.BackgroundCompleted = true;
            progressWindow.Close(); 
        }

        /// <summary>
        /// Opened modally; the form is not disposed here.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            CalviRo.UI.AboutForm aboutForm = new CalviRo.UI.AboutForm();
            aboutForm.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Ends the message loop of the UI thread, so the application stops when this window closes
        /// even if other forms on the thread are still open.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.ExitThread();
        }

        /// <summary>
        /// Adds a device info view filling the left dock panel, built from the current Serial.
        /// Nothing is cleared first, so each call adds another view; disconnecting removes them
        /// all.
        /// </summary>
        internal void ShowDeviceInfo()
        {
            Controls.DeviceInfoControl deviceInfoCtrl = new Controls.DeviceInfoControl(this, Serial);
            deviceInfoCtrl.Dock = DockStyle.Fill;

            DeviceInfoPanelContainer.Controls.Add(deviceInfoCtrl);
            DeviceInfoPanelContainer.Invalidate();
        }

        /// <summary>
        /// Acts only when the main panel holds exactly one view, as it does after either download,
        /// and casts that view to ILoggerControl to save it. With an empty panel the click does
        /// nothing.
        /// </summary>
        private void btnExportToTXT_Click(object sender, EventArgs e)
        {
            if (MainPanelContainer.Controls.Count == 1)
            {
                Controls.ILoggerControl loggerCtrl = (Controls.ILoggerControl)MainPanelContainer.Controls[0];
                loggerCtrl.SaveAsTxtFile();
            }

        }

        /// <summary>
        /// Same single-view check and cast as the TXT export, saving as CSV instead.
        /// </summary>
        private void btnExportToCSV_Click(object sender, EventArgs e)
        {
            if (MainPanelContainer.Controls.Count == 1)
            {
                Controls.ILoggerControl loggerCtrl = (Controls.ILoggerControl)MainPanelContainer.Controls[0];
                loggerCtrl.SaveAsCsvFile();
            }
        }
    }
}
