namespace UI.Controls
{
    partial class DeviceInfoControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbDeviceDescription = new DevComponents.DotNetBar.LabelX();
            this.lbDeviceTemperatureRange = new DevComponents.DotNetBar.LabelX();
            this.lbType = new DevComponents.DotNetBar.LabelX();
            this.lbTemperatureRangeCaption = new DevComponents.DotNetBar.LabelX();
            this.lbBaudRate = new DevComponents.DotNetBar.LabelX();
            this.lbPortName = new DevComponents.DotNetBar.LabelX();
            this.lbDataBits = new DevComponents.DotNetBar.LabelX();
            this.lbStopBits = new DevComponents.DotNetBar.LabelX();
            this.lbParity = new DevComponents.DotNetBar.LabelX();
            this.lbLine = new DevComponents.DotNetBar.LabelX();
            this.lbPortCaption = new DevComponents.DotNetBar.LabelX();
            this.lbBaudrateCaption = new DevComponents.DotNetBar.LabelX();
            this.lbDataBitsCaption = new DevComponents.DotNetBar.LabelX();
            this.lbStopBitsCaption = new DevComponents.DotNetBar.LabelX();
            this.lbParityCaption = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.lbSN = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // lbDeviceDescription
            // 
            this.lbDeviceDescription.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbDeviceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbDeviceDescription.Location = new System.Drawing.Point(121, 3);
            this.lbDeviceDescription.Name = "lbDeviceDescription";
            this.lbDeviceDescription.Size = new System.Drawing.Size(108, 23);
            this.lbDeviceDescription.TabIndex = 0;
            this.lbDeviceDescription.Text = "-";
            // 
            // lbDeviceTemperatureRange
            // 
            this.lbDeviceTemperatureRange.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbDeviceTemperatureRange.Location = new System.Drawing.Point(121, 61);
            this.lbDeviceTemperatureRange.Name = "lbDeviceTemperatureRange";
            this.lbDeviceTemperatureRange.Size = new System.Drawing.Size(108, 23);
            this.lbDeviceTemperatureRange.TabIndex = 2;
            this.lbDeviceTemperatureRange.Text = "-";
            // 
            // lbType
            // 
            this.lbType.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbType.Location = new System.Drawing.Point(0, 3);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(115, 23);
            this.lbType.TabIndex = 3;
            this.lbType.Text = "Typ";
            // 
            // lbTemperatureRangeCaption
            // 
            this.lbTemperatureRangeCaption.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbTemperatureRangeCaption.Location = new System.Drawing.Point(0, 61);
            this.lbTemperatureRangeCaption.Name = "lbTemperatureRangeCaption";
            this.lbTemperatureRangeCaption.Size = new System.Drawing.Size(115, 23);
            this.lbTemperatureRangeCaption.TabIndex = 5;
            this.lbTemperatureRangeCaption.Text = "Zakres temp.";
            // 
            // lbBaudRate
            // 
            this.lbBaudRate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbBaudRate.Location = new System.Drawing.Point(121, 147);
            this.lbBaudRate.Name = "lbBaudRate";
            this.lbBaudRate.Size = new System.Drawing.Size(108, 23);
            this.lbBaudRate.TabIndex = 6;
            this.lbBaudRate.Text = "-";
            // 
            // lbPortName
            // 
            this.lbPortName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbPortName.Location = new System.Drawing.Point(121, 116);
            this.lbPortName.Name = "lbPortName";
            this.lbPortName.Size = new System.Drawing.Size(108, 23);
            this.lbPortName.TabIndex = 7;
            this.lbPortName.Text = "-";
            // 
            // lbDataBits
            // 
            this.lbDataBits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbDataBits.Location = new System.Drawing.Point(121, 178);
            this.lbDataBits.Name = "lbDataBits";
            this.lbDataBits.Size = new System.Drawing.Size(108, 23);
            this.lbDataBits.TabIndex = 8;
            this.lbDataBits.Text = "-";
            // 
            // lbStopBits
            // 
            this.lbStopBits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbStopBits.Location = new System.Drawing.Point(121, 209);
            this.lbStopBits.Name = "lbStopBits";
            this.lbStopBits.Size = new System.Drawing.Size(108, 23);
            this.lbStopBits.TabIndex = 9;
            this.lbStopBits.Text = "-";
            // 
            // lbParity
            // 
            this.lbParity.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbParity.Location = new System.Drawing.Point(121, 240);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(108, 23);
            this.lbParity.TabIndex = 10;
            this.lbParity.Text = "-";
            // 
            // lbLine
            // 
            this.lbLine.BackColor = System.Drawing.Color.Black;
            this.lbLine.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbLine.Location = new System.Drawing.Point(14, 92);
            this.lbLine.Name = "lbLine";
            this.lbLine.Size = new System.Drawing.Size(202, 1);
            this.lbLine.TabIndex = 11;
            this.lbLine.Text = "-";
            // 
            // lbPortCaption
            // 
            this.lbPortCaption.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbPortCaption.Location = new System.Drawing.Point(0, 116);
            this.lbPortCaption.Name = "lbPortCaption";
            this.lbPortCaption.Size = new System.Drawing.Size(115, 23);
            this.lbPortCaption.TabIndex = 12;
            this.lbPortCaption.Text = "Port";
            // 
            // lbBaudrateCaption
            // 
            this.lbBaudrateCaption.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbBaudrateCaption.Location = new System.Drawing.Point(0, 147);
            this.lbBaudrateCaption.Name = "lbBaudrateCaption";
            this.lbBaudrateCaption.Size = new System.Drawing.Size(115, 23);
            this.lbBaudrateCaption.TabIndex = 13;
            this.lbBaudrateCaption.Text = "Prędkość";
            // 
            // lbDataBitsCaption
            // 
            this.lbDataBitsCaption.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbDataBitsCaption.Location = new System.Drawing.Point(0, 178);
            this.lbDataBitsCaption.Name = "lbDataBitsCaption";
            this.lbDataBitsCaption.Size = new System.Drawing.Size(115, 23);
            this.lbDataBitsCaption.TabIndex = 14;
            this.lbDataBitsCaption.Text = "Bity danych";
            // 
            // lbStopBitsCaption
            // 
            this.lbStopBitsCaption.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbStopBitsCaption.Location = new System.Drawing.Point(0, 209);
            this.lbStopBitsCaption.Name = "lbStopBitsCaption";
            this.lbStopBitsCaption.Size = new System.Drawing.Size(115, 23);
            this.lbStopBitsCaption.TabIndex = 15;
            this.lbStopBitsCaption.Text = "Bity stopu";
            // 
            // lbParityCaption
            // 
            this.lbParityCaption.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbParityCaption.Location = new System.Drawing.Point(0, 240);
            this.lbParityCaption.Name = "lbParityCaption";
            this.lbParityCaption.Size = new System.Drawing.Size(115, 23);
            this.lbParityCaption.TabIndex = 16;
            this.lbParityCaption.Text = "Parzystość";
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(0, 32);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(115, 23);
            this.labelX1.TabIndex = 18;
            this.labelX1.Text = "S/N";
            // 
            // lbSN
            // 
            this.lbSN.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbSN.Location = new System.Drawing.Point(121, 32);
            this.lbSN.Name = "lbSN";
            this.lbSN.Size = new System.Drawing.Size(108, 23);
            this.lbSN.TabIndex = 17;
            this.lbSN.Text = "-";
            // 
            // DeviceInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.lbSN);
            this.Controls.Add(this.lbParityCaption);
            this.Controls.Add(this.lbStopBitsCaption);
            this.Controls.Add(this.lbDataBitsCaption);
            this.Controls.Add(this.lbBaudrateCaption);
            this.Controls.Add(this.lbPortCaption);
            this.Controls.Add(this.lbLine);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.lbStopBits);
            this.Controls.Add(this.lbDataBits);
            this.Controls.Add(this.lbPortName);
            this.Controls.Add(this.lbBaudRate);
            this.Controls.Add(this.lbTemperatureRangeCaption);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.lbDeviceTemperatureRange);
            this.Controls.Add(this.lbDeviceDescription);
            this.Name = "DeviceInfoControl";
            this.Size = new System.Drawing.Size(230, 282);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.LabelX lbDeviceDescription;
        private DevComponents.DotNetBar.LabelX lbDeviceTemperatureRange;
        private DevComponents.DotNetBar.LabelX lbType;
        private DevComponents.DotNetBar.LabelX lbTemperatureRangeCaption;
        private DevComponents.DotNetBar.LabelX lbBaudRate;
        private DevComponents.DotNetBar.LabelX lbPortName;
        private DevComponents.DotNetBar.LabelX lbDataBits;
        private DevComponents.DotNetBar.LabelX lbStopBits;
        private DevComponents.DotNetBar.LabelX lbParity;
        private DevComponents.DotNetBar.LabelX lbLine;
        private DevComponents.DotNetBar.LabelX lbPortCaption;
        private DevComponents.DotNetBar.LabelX lbBaudrateCaption;
        private DevComponents.DotNetBar.LabelX lbDataBitsCaption;
        private DevComponents.DotNetBar.LabelX lbStopBitsCaption;
        private DevComponents.DotNetBar.LabelX lbParityCaption;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX lbSN;
    }
}
