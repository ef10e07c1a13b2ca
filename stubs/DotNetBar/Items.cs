// Stand-in for DevComponents DotNetBar: the button, container, combo box, tab and dock items the bars and ribbons hold.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's BaseItem: an element of a bar, ribbon or container. It holds the item's
    // state; the control it sits in shows it and is told of every change through Changed.
    public class BaseItem
    {
        private string text;

        public string Name { get; set; }
        public object Tag { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnChanged();
            }
        }

        internal event EventHandler Changed;

        protected void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    // Stands for DotNetBar's ButtonItem: a button with image and text; with AutoExpandOnClick its
    // SubItems open as a drop-down menu.
    public class ButtonItem : BaseItem
    {
        private Image image;
        private bool enabled = true;

        public event EventHandler Click;

        public List<BaseItem> SubItems { get; } = new List<BaseItem>();
        public bool AutoExpandOnClick { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public int SubItemsExpandWidth { get; set; }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                OnChanged();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                OnChanged();
            }
        }

        internal void RaiseClick()
        {
            EventHandler handler = Click;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    // Stands for DotNetBar's ItemContainer: lays out its SubItems one after another, across or down.
    public class ItemContainer : BaseItem
    {
        public List<BaseItem> SubItems { get; } = new List<BaseItem>();
        public eOrientation LayoutOrientation { get; set; }
        public Size FixedSize { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
    }

    // Stands for DotNetBar's ComboBoxItem: a drop-down list in a bar. Its entries are shown by their
    // text; SelectedIndexChanged comes with this item as sender, also when SelectedIndex is set in code.
    public class ComboBoxItem : BaseItem
    {
        public ComboBoxItem()
        {
            ComboBox = new ComboBox();
            ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                EventHandler handler = SelectedIndexChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            };
        }

        internal ComboBox ComboBox { get; private set; }

        public event EventHandler SelectedIndexChanged;

        public ComboBox.ObjectCollection Items
        {
            get { return ComboBox.Items; }
        }

        public int SelectedIndex
        {
            get { return ComboBox.SelectedIndex; }
            set { ComboBox.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return ComboBox.SelectedItem; }
        }

        public int ComboWidth
        {
            get { return ComboBox.Width; }
            set { ComboBox.Width = value; }
        }

        public int DropDownHeight
        {
            get { return ComboBox.DropDownHeight; }
            set { ComboBox.DropDownHeight = value; }
        }

        public int DropDownWidth
        {
            get { return ComboBox.DropDownWidth; }
            set { ComboBox.DropDownWidth = value; }
        }
    }

    // Stands for DotNetBar's RibbonTabItem: a ribbon tab, shown by its text, with the panel it opens.
    public class RibbonTabItem : BaseItem
    {
        public bool Checked { get; set; }
        public RibbonPanel Panel { get; set; }
    }

    // Stands for DotNetBar's DockContainerItem: a tab of a docked bar with the control it shows.
    public class DockContainerItem : BaseItem
    {
        public Control Control { get; set; }
    }
}
