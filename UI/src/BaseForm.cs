/*
 * Serves as the common base for the program's forms: a fixed-size, double-buffered dialog centered
 * on screen and kept off the taskbar, with an ambient style manager created on its components
 * container.
 */
using DevComponents.DotNetBar;
using Settings = SettingsLib;
using UI.Properties;

namespace UI
{
    public class BaseForm : OfficeForm
    {
        public BaseForm()
        {
            InitializeComponent();

            // The window icon depends on the configured company setting, and every form derived
            // from this one inherits it.
            if (Settings.ConfigurationSettings.Company == SettingsLib.Enum.Company.CALVIRO)
            {
                this.Icon = Properties.Resources.easylabBasic;
            }
            else
            {
                // Any company value other than CALVIRO gets this icon.
                this.Icon = Resources.bellelin;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.styleManagerAmbient1 = new DevComponents.DotNetBar.StyleManagerAmbient(this.components);
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 302);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BaseForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BaseForm";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stays null until InitializeComponent runs, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.StyleManagerAmbient styleManagerAmbient1;
    }
}
