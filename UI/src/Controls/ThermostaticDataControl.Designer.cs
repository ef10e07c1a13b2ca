namespace UI.Controls
{
    partial class ThermostaticDataControl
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
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvRecorder = new DevComponents.DotNetBar.Controls.DataGridViewX();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecorder)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRecorder
            // 
            this.dgvRecorder.AllowUserToAddRows = false;
            this.dgvRecorder.AllowUserToDeleteRows = false;
            this.dgvRecorder.AllowUserToOrderColumns = true;
            this.dgvRecorder.AllowUserToResizeColumns = false;
            this.dgvRecorder.AllowUserToResizeRows = false;
            alternatingRowsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvRecorder.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
            this.dgvRecorder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvRecorder.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.dgvRecorder.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dgvRecorder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecorder.DefaultCellStyle = defaultCellStyle;
            this.dgvRecorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecorder.EnableHeadersVisualStyles = false;
            this.dgvRecorder.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.dgvRecorder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgvRecorder.Location = new System.Drawing.Point(0, 0);
            this.dgvRecorder.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRecorder.Name = "dgvRecorder";
            this.dgvRecorder.ReadOnly = true;
            this.dgvRecorder.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.Format = "N0";
            rowHeadersCellStyle.NullValue = null;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecorder.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dgvRecorder.RowHeadersWidth = 60;
            this.dgvRecorder.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvRecorder.RowsDefaultCellStyle = rowsCellStyle;
            this.dgvRecorder.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecorder.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvRecorder.SelectAllSignVisible = false;
            this.dgvRecorder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecorder.ShowCellErrors = false;
            this.dgvRecorder.ShowCellToolTips = false;
            this.dgvRecorder.ShowEditingIcon = false;
            this.dgvRecorder.ShowRowErrors = false;
            this.dgvRecorder.Size = new System.Drawing.Size(908, 515);
            this.dgvRecorder.TabIndex = 2;
            // 
            // ThermostaticDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.dgvRecorder);
            this.Name = "ThermostaticDataControl";
            this.Size = new System.Drawing.Size(908, 515);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecorder)).EndInit();
            this.ResumeLayout(false);
        }

        public DevComponents.DotNetBar.Controls.DataGridViewX dgvRecorder;
    }
}
