// Stand-in for DevComponents DotNetBar: the ribbon control, its panels and bars.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's RibbonControl: a strip of tabs (its RibbonTabItems, shown by their text)
    // above the RibbonPanel they open.
    public class RibbonControl : Control
    {
        private const int TabStripHeight = 24;

        public RibbonControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public List<BaseItem> Items { get; } = new List<BaseItem>();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public RibbonSystemText SystemText { get; } = new RibbonSystemText();
        public bool CaptionVisible { get; set; }
        public bool EnableQatPlacement { get; set; }
        public bool UseCustomizeDialog { get; set; }
        public Font KeyTipsFont { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public int TabGroupHeight { get; set; }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = base.DisplayRectangle;
                return new Rectangle(area.X, area.Y + TabStripHeight, area.Width, Math.Max(0, area.Height - TabStripHeight));
            }
        }

        /// <summary>
        /// Changed is hooked only for the items in Items at the moment the control is created, so
        /// items added afterwards never cause a repaint in this stub. DotNetBar's RibbonControl
        /// follows changes to items added later as well.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (BaseItem item in Items)
            {
                item.Changed += delegate { Invalidate(); };
            }
        }

        /// <summary>
        /// Tabs are only painted: this stub has no mouse handling, so clicking a tab neither checks
        /// it nor shows its panel. DotNetBar's RibbonControl switches to the clicked tab and shows
        /// its RibbonPanel.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(223, 233, 245));
            int x = 8;
            foreach (BaseItem item in Items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab == null)
                {
                    continue;
                }
                int width = TextRenderer.MeasureText(tab.Text ?? string.Empty, Font).Width + 20;
                Rectangle bounds = new Rectangle(x, 3, width, TabStripHeight - 3);
                if (tab.Checked)
                {
                    e.Graphics.FillRectangle(Brushes.White, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                }
                TextRenderer.DrawText(e.Graphics, tab.Text, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += width + 2;
            }
            base.OnPaint(e);
        }
    }

    // Stands for DotNetBar's RibbonControl system texts (quick access toolbar and minimize captions); only set by designer code.
    public class RibbonSystemText
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    // Stands for DotNetBar's RibbonPanel: the panel of a ribbon tab, holding its RibbonBars.
    public class RibbonPanel : Panel
    {
        public RibbonPanel()
        {
            BackColor = Color.White;
        }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }

    // Stands for DotNetBar's RibbonBarMergeContainer: ribbon bars a form offers to merge into the main ribbon.
    public class RibbonBarMergeContainer : RibbonPanel
    {
    }

    // Stands for DotNetBar's RibbonBar: a group of items on a ribbon panel with its caption (Text)
    // beneath. Buttons are clickable with image and text; a button with AutoExpandOnClick opens its
    // SubItems as a menu; changes to an item's Text, Image or Enabled show at once.
    public class RibbonBar : Control
    {
        private const int CaptionHeight = 18;
        private readonly Dictionary<BaseItem, Control> itemControls = new Dictionary<BaseItem, Control>();

        public RibbonBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public List<BaseItem> Items { get; } = new List<BaseItem>();
        /// <summary>
        /// This is only stored: a bar here widens in OnLayout to fit all its items. DotNetBar
        /// instead collapses a RibbonBar with AutoOverflowEnabled into a single overflow button
        /// when space runs short.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SuspendLayout();
            AddItemControls(Items);
            ResumeLayout(true);
        }

        /// <summary>
        /// Only ItemContainer, ComboBoxItem and ButtonItem get controls, and only the items present
        /// when the control is created. Any other item kind is left out of the bar in this stub,
        /// while DotNetBar displays every item type a RibbonBar holds.
        /// </summary>
        private void AddItemControls(List<BaseItem> items)
        {
            foreach (BaseItem item in items)
            {
                if (item is ItemContainer)
                {
                    AddItemControls(((ItemContainer)item).SubItems);
                }
                else if (item is ComboBoxItem)
                {
                    itemControls[item] = ((ComboBoxItem)item).ComboBox;
                    Controls.Add(((ComboBoxItem)item).ComboBox);
                }
                else if (item is ButtonItem)
                {
                    ButtonItem buttonItem = (ButtonItem)item;
                    Button button = new Button();
                    button.FlatStyle = FlatStyle.Flat;
                    button.FlatAppearance.BorderSize = 0;
                    button.TextImageRelation = TextImageRelation.ImageAboveText;
                    button.Click += delegate { ButtonClicked(buttonItem, button); };
                    buttonItem.Changed += delegate
                    {
                        ShowButtonItem(buttonItem, button);
                        PerformLayout();
                    };
                    ShowButtonItem(buttonItem, button);
                    itemControls[item] = button;
                    Controls.Add(button);
                }
            }
        }

        private static void ShowButtonItem(ButtonItem item, Button button)
        {
            button.Text = item.AutoExpandOnClick && item.SubItems.Count > 0 ? item.Text + " \u25BE" : item.Text;
            button.Image = item.Image;
            button.Enabled = item.Enabled;
        }

        private static void ButtonClicked(ButtonItem item, Button button)
        {
            if (item.AutoExpandOnClick && item.SubItems.Count > 0)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Font = button.Font;
                foreach (BaseItem subItem in item.SubItems)
                {
                    ButtonItem subButton = subItem as ButtonItem;
                    if (subButton == null)
                    {
                        continue;
                    }
                    ToolStripMenuItem entry = new ToolStripMenuItem(subButton.Text, subButton.Image);
                    entry.Enabled = subButton.Enabled;
                    entry.Click += delegate { subButton.RaiseClick(); };
                    menu.Items.Add(entry);
                }
                menu.Show(button, new Point(0, button.Height));
            }
            else
            {
                item.RaiseClick();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = 3;
            foreach (BaseItem item in Items)
            {
                x += LayoutItem(item, x, 3, Height - CaptionHeight - 6).Width + 2;
            }
            int width = Math.Max(x + 1, TextRenderer.MeasureText(Text ?? string.Empty, Font).Width + 12);
            if (itemControls.Count > 0 && Width != width)
            {
                Width = width;
            }
        }

        private Size LayoutItem(BaseItem item, int x, int y, int height)
        {
            ItemContainer container = item as ItemContainer;
            if (container != null)
            {
                int width = 0;
                int used = 0;
                foreach (BaseItem subItem in container.SubItems)
                {
                    if (container.LayoutOrientation == eOrientation.Vertical)
                    {
                        Size size = LayoutItem(subItem, x, y + used, height - used);
                        width = Math.Max(width, size.Width);
                        used += size.Height;
                    }
                    else
                    {
                        Size size = LayoutItem(subItem, x + width, y, height);
                        width += size.Width;
                        used = Math.Max(used, size.Height);
                    }
                }
                return new Size(Math.Max(width, container.FixedSize.Width), used);
            }

            Control control;
            if (!itemControls.TryGetValue(item, out control))
            {
                return Size.Empty;
            }
            if (control is ComboBox)
            {
                control.Location = new Point(x + 2, y + 4);
                return new Size(control.Width + 4, control.Height + 4);
            }
            int imageWidth = control is Button && ((Button)control).Image != null ? ((Button)control).Image.Width : 0;
            int buttonWidth = Math.Max(48, Math.Max(imageWidth, TextRenderer.MeasureText(control.Text, control.Font).Width) + 14);
            control.SetBounds(x, y, buttonWidth, height);
            return control.Size;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle caption = new Rectangle(0, Height - CaptionHeight, Width - 1, CaptionHeight - 1);
            e.Graphics.Clear(BackColor);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(223, 233, 245)))
            {
                e.Graphics.FillRectangle(brush, caption);
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 2, Width - 1, Height - 2);
            TextRenderer.DrawText(e.Graphics, Text, Font, caption, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }
    }
}
