namespace CalviRo.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using SettingsLib;
    using TranslateManager;

    /// <summary>
    /// A modal window that shows the progress of a background job and lets the user cancel it.
    /// </summary>
    public class ProgressWindow : global::UI.BaseForm
    {
        /// <summary>
        /// The worker that runs the job; it reports progress and the caller attaches its handlers.
        /// </summary>
        public BackgroundWorker backgroundWorker;

        public ProgressWindow()
        {
            this.InitializeComponent();

            this.Text = ConfigurationSettings.AppName;
            this.btnCancel.Text = ResourceTranslateManager.Instance.GetString("Cancel", ConfigurationSettings.CurrentCulture);
        }

        /// <summary>
        /// Gets or sets the text above the progress bar.
        /// </summary>
        public string HeaderText
        {
            get { return this.lbHeader.Text; }
            set { this.lbHeader.Text = value; }
        }

        /// <summary>
        /// Gets the progress bar.
        /// </summary>
        public ProgressBarX Progress
        {
            get { return this.progressBar; }
        }

        /// <summary>
        /// Gets or sets a value that tells whether the job has finished, so the window may close.
        /// </summary>
        public bool BackgroundCompleted { get; set; }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.backgroundWorker.CancelAsync();
        }

        private void ProgressWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.BackgroundCompleted && this.backgroundWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.backgroundWorker = new BackgroundWorker();
            this.lbHeader = new LabelX();
            this.progressBar = new ProgressBarX();
            this.btnCancel = new ButtonX();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            // 
            // lbHeader
            // 
            this.lbHeader.Location = new System.Drawing.Point(12, 12);
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Size = new System.Drawing.Size(336, 24);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 42);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(336, 24);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(273, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ProgressWindow
            // 
            this.ClientSize = new System.Drawing.Size(360, 113);
            this.ControlBox = false;
            this.Controls.Add(this.lbHeader);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.Name = "ProgressWindow";
            this.FormClosing += new FormClosingEventHandler(this.ProgressWindow_FormClosing);
            this.ResumeLayout(false);
        }

        private LabelX lbHeader;
        private ProgressBarX progressBar;
        private ButtonX btnCancel;
    }
}
