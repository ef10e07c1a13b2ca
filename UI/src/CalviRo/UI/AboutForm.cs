namespace CalviRo.UI
{
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using SettingsLib;
    using TranslateManager;

    /// <summary>
    /// Shows the application name and version.
    /// </summary>
    public class AboutForm : global::UI.BaseForm
    {
        public AboutForm()
        {
            this.InitializeComponent();

            // Title and button text follow the current culture; name and version are shown
            // untranslated.
            this.Text = ResourceTranslateManager.Instance.GetString("About", ConfigurationSettings.CurrentCulture);
            this.lbAppName.Text = ConfigurationSettings.AppName;
            this.lbVersion.Text = ConfigurationSettings.AppVersion;
            this.btnClose.Text = ResourceTranslateManager.Instance.GetString("Close", ConfigurationSettings.CurrentCulture);
        }

        /// <summary>
        /// btnClose is both the AcceptButton and returns OK, so Enter or a click closes the form
        /// when shown as a dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbAppName = new LabelX();
            this.lbVersion = new LabelX();
            this.btnClose = new ButtonX();
            this.SuspendLayout();
            // 
            // lbAppName
            // 
            this.lbAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lbAppName.Location = new System.Drawing.Point(12, 20);
            this.lbAppName.Name = "lbAppName";
            this.lbAppName.Size = new System.Drawing.Size(296, 30);
            this.lbAppName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(12, 56);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(296, 24);
            this.lbVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(122, 96);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(320, 134);
            this.Controls.Add(this.lbAppName);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ResumeLayout(false);
        }

        private LabelX lbAppName;
        private LabelX lbVersion;
        private ButtonX btnClose;
    }
}
