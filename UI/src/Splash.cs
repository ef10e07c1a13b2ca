using System.Drawing;
using System.Windows.Forms;
using SettingsLib;

namespace UI
{
    /// <summary>
    /// The start-up window with the application name; Main closes it two seconds after it loads.
    /// </summary>
    public class Splash : Form
    {
        public Splash()
        {
            InitializeComponent();

            lbAppName.Text = ConfigurationSettings.AppName;
            lbVersion.Text = ConfigurationSettings.AppVersion;
        }

        /// <summary>
        /// ControlBox is off, so the window has no close button and stays until its caller closes
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbAppName = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbAppName
            // 
            this.lbAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.lbAppName.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.lbAppName.Location = new System.Drawing.Point(0, 50);
            this.lbAppName.Name = "lbAppName";
            this.lbAppName.Size = new System.Drawing.Size(400, 50);
            this.lbAppName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(0, 110);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(400, 30);
            this.lbVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.lbAppName);
            this.Controls.Add(this.lbVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.Name = "Splash";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbAppName;
        private System.Windows.Forms.Label lbVersion;
    }
}
