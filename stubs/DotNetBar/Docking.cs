// Stand-in for DevComponents DotNetBar: the bars, dock sites and document containers of the main window's docking layout.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's Bar in its dock-container layout: a caption (Text) above the panel it
    // hosts, which fills the rest.
    public class Bar : Control, ISupportInitialize
    {
        private const int CaptionHeight = 20;

        public Bar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public List<BaseItem> Items { get; } = new List<BaseItem>();
        public bool AutoSyncBarCaption { get; set; }
        public bool CloseSingleTab { get; set; }
        public bool Stretch { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public eLayoutType LayoutType { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(1, CaptionHeight, Math.Max(0, Width - 2), Math.Max(0, Height - CaptionHeight - 1)); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Dock = DockStyle.Fill;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            Rectangle caption = new Rectangle(0, 0, Width - 1, CaptionHeight - 1);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(223, 233, 245)))
            {
                e.Graphics.FillRectangle(brush, caption);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(6, 0, Width - 12, CaptionHeight), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }
    }

    // Stands for DotNetBar's DockSite: a docking area at a form edge; a Bar put in it is docked to
    // its left at the bar's width.
    public class DockSite : Control
    {
        public DocumentDockContainer DocumentDockContainer { get; set; }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is Bar)
            {
                e.Control.Dock = DockStyle.Left;
            }
        }
    }

    // Stands for DotNetBar's DotNetBarManager, which ties a form's dock sites and shortcuts together; only set by designer code.
    public class DotNetBarManager : Component
    {
        public DotNetBarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<eShortcut> AutoDispatchShortcuts { get; } = new List<eShortcut>();
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite TopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public bool EnableFullSizeDock { get; set; }
        public string LicenseKey { get; set; }
        public Form ParentForm { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    // Stands for DotNetBar's DocumentBaseContainer: an element of a dock site's layout description.
    public class DocumentBaseContainer
    {
    }

    // Stands for DotNetBar's DocumentDockContainer: the layout description of a dock site; only set by designer code.
    public class DocumentDockContainer : DocumentBaseContainer
    {
        public DocumentDockContainer()
        {
        }

        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation)
        {
        }
    }

    // Stands for DotNetBar's DocumentBarContainer: a bar and its size in a dock site's layout description.
    public class DocumentBarContainer : DocumentBaseContainer
    {
        public DocumentBarContainer(Bar bar, int width, int height)
        {
        }
    }
}
