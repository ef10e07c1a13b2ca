// Stand-in for DevComponents DotNetBar: the message box the program shows and its localizable button texts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's MessageBoxEx: shows a modal message box and returns the button pressed.
    // Its Yes, No and Cancel captions are asked for through LocalizationKeys.LocalizeString when
    // UseSystemLocalizedString is false.
    public static class MessageBoxEx
    {
        /// <summary>
        /// ButtonsDividerVisible and EnableGlass are only stored here, and nothing in this stub's
        /// dialog reads them. DotNetBar's MessageBoxEx uses them to draw a divider line above the
        /// buttons and to give the box a glass look.
        /// </summary>
        public static bool ButtonsDividerVisible { get; set; }
        public static bool EnableGlass { get; set; }
        public static bool UseSystemLocalizedString { get; set; } = true;

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (MessageBoxForm form = new MessageBoxForm(text, caption, buttons, icon, defaultButton))
            {
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }

        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Yes:
                    return Localize(LocalizationKeys.MessageBoxYesButton, "&Yes");
                case DialogResult.No:
                    return Localize(LocalizationKeys.MessageBoxNoButton, "&No");
                case DialogResult.Cancel:
                    return Localize(LocalizationKeys.MessageBoxCancelButton, "Cancel");
                default:
                    return result.ToString();
            }
        }

        private static string Localize(string key, string defaultText)
        {
            if (UseSystemLocalizedString)
            {
                return defaultText;
            }
            LocalizeEventArgs e = new LocalizeEventArgs(key, defaultText);
            LocalizationKeys.RaiseLocalizeString(e);
            return e.Handled ? e.LocalizedValue : defaultText;
        }

        private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        private static Icon SystemIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }

        // The dialog itself: the icon and the text above a row of buttons.
        private class MessageBoxForm : Form
        {
            public MessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            {
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;

                Icon image = SystemIcon(icon);
                int left = 12;
                if (image != null)
                {
                    PictureBox picture = new PictureBox();
                    picture.Image = image.ToBitmap();
                    picture.SetBounds(12, 12, 32, 32);
                    Controls.Add(picture);
                    left = 56;
                }

                Label label = new Label();
                label.Text = text;
                Size textSize = TextRenderer.MeasureText(text, label.Font, new Size(560, 0), TextFormatFlags.WordBreak);
                label.SetBounds(left, 12, textSize.Width + 8, Math.Min(textSize.Height + 4, 500));
                Controls.Add(label);

                DialogResult[] results = ButtonResults(buttons);
                List<Button> buttonControls = new List<Button>();
                int top = Math.Max(label.Bottom, 44) + 12;
                int width = Math.Max(label.Right + 12, results.Length * 81 + 12);
                int x = width - results.Length * 81;
                foreach (DialogResult result in results)
                {
                    Button button = new Button();
                    button.Text = ButtonText(result);
                    button.DialogResult = result;
                    button.SetBounds(x, top, 75, 23);
                    Controls.Add(button);
                    buttonControls.Add(button);
                    x += 81;
                    if (result == DialogResult.Cancel || results.Length == 1)
                    {
                        CancelButton = button;
                    }
                }
                int index = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
                AcceptButton = buttonControls[Math.Min(index, buttonControls.Count - 1)];
                ActiveControl = (Control)AcceptButton;
                ClientSize = new Size(width, top + 35);
            }
        }
    }

    // Stands for DotNetBar's LocalizationKeys: the keys of its own texts and the event that asks the
    // program for them.
    public static class LocalizationKeys
    {
        public const string MdiSystemItemRestoreTooltip = "MdiSystemItemRestoreTooltip";
        public const string MdiSystemItemMinimizeTooltip = "MdiSystemItemMinimizeTooltip";
        public const string MdiSystemItemCloseTooltip = "MdiSystemItemCloseTooltip";
        public const string MdiSystemItemMenuMaximize = "MdiSystemItemMenuMaximize";
        public const string MonthCalendarTodayButtonText = "MonthCalendarTodayButtonText";
        public const string MonthCalendarClearButtonText = "MonthCalendarClearButtonText";
        public const string MessageBoxYesButton = "MessageBoxYesButton";
        public const string MessageBoxNoButton = "MessageBoxNoButton";
        public const string MessageBoxCancelButton = "MessageBoxCancelButton";

        public static event EventHandler<LocalizeEventArgs> LocalizeString;

        internal static void RaiseLocalizeString(LocalizeEventArgs e)
        {
            EventHandler<LocalizeEventArgs> handler = LocalizeString;
            if (handler != null)
            {
                handler(null, e);
            }
        }
    }

    // Stands for DotNetBar's LocalizeEventArgs: a key, its text (the default text on arrival) and
    // whether a handler supplied it.
    public class LocalizeEventArgs : EventArgs
    {
        public LocalizeEventArgs(string key, string localizedValue)
        {
            Key = key;
            LocalizedValue = localizedValue;
        }

        public string Key { get; private set; }
        public string LocalizedValue { get; set; }
        public bool Handled { get; set; }
    }
}
