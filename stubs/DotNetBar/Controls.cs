// Stand-in for DevComponents DotNetBar: the panels, labels, buttons, combo box, grid and progress bar the forms place.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's PanelEx: a styled panel; here a plain panel.
    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
    }

    // Stands for DotNetBar's PanelDockContainer: the panel shown by a docked bar's tab; here a plain panel.
    public class PanelDockContainer : Panel
    {
        public Color DisabledBackColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
    }

    // Stands for DotNetBar's LabelX: a styled label; here a plain label.
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    // Stands for DotNetBar's ButtonX: a styled button; here a plain button.
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    // Stands for DotNetBar's ComboBoxEx: a combo box that draws its entries itself, by their display text.
    public class ComboBoxEx : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    // Stands for DotNetBar's DataGridViewX: a styled data grid; here a plain one.
    public class DataGridViewX : DataGridView
    {
        public bool SelectAllSignVisible { get; set; }
    }

    // Stands for DotNetBar's ProgressBarX: a progress bar that paints its Text over the bar.
    public class ProgressBarX : Control
    {
        private int maximum = 100;
        private int value;

        public ProgressBarX()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                Invalidate();
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            int filled = maximum > 0 ? (int)((long)(Width - 2) * Math.Min(value, maximum) / maximum) : 0;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(120, 170, 230)))
            {
                e.Graphics.FillRectangle(brush, 1, 1, Math.Max(0, filled), Height - 2);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }
    }
}

namespace DevComponents.Editors
{
    // Stands for DotNetBar's ComboItem: an entry of a ComboBoxEx, shown (and returned by ToString) as its Text.
    public class ComboItem
    {
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
