/*
 * WPF replacement for a WinForms message box, shown modally over the main form. Show builds the
 * window, sets the main form's handle as its owner, records the show time and blocks in
 * ShowDialog. It then returns the DialogResult stored by the clicked button. Each button carries
 * its DialogResult in Tag. Any close attempt within 100 ms of showing is cancelled. Chosen buttons
 * can show the UAC shield icon when the OS has UAC.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Windows.Media.Effects;
using Configurator.UI.Forms;
using Button = System.Windows.Controls.Button;
using Orientation = System.Windows.Controls.Orientation;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Point = System.Windows.Point;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Interaction logic for MessageBoxEx.xaml
    /// </summary>
    public partial class MessageBoxEx : Window
    {
        /// <summary>
        /// Stays at default(DialogResult), that is None, if the window closes without a button
        /// click, for example from the title bar.
        /// </summary>
        private DialogResult _dialogResult;
        /// <summary>
        /// Set by Show just before ShowDialog; Window_Closing measures the 100 ms guard from it.
        /// </summary>
        private DateTime _showTime;
        private const int _waitMilliseconds = 100;

        private MessageBoxEx()
        {
            InitializeComponent();
            // Limits the dialog to half the primary screen's working-area width.
            this.MaxWidth = Screen.PrimaryScreen.WorkingArea.Width / 2;
        }

        private MessageBoxEx(String message, String title, MessageBoxButton buttons, MessageBoxIcon icon,
            UIElement additionalInfo, Configurator.Utils.MessageBoxButtonUAC uacButtons)
            : this()
        {
            Title = title;
            txtMessage.Text = message;

            // The extra-content area is collapsed when no additional element is given, so it takes
            // no space.
            placeHolder.Visibility =
                (additionalInfo != null) ? Visibility.Visible : Visibility.Collapsed;
            if (placeHolder.Visibility == Visibility.Visible)
            {
                placeHolder.Children.Add(additionalInfo);
            }

            Bitmap iconBitmap = GetIcon(icon);
            if (iconBitmap != null)
            {
                // Converts the GDI+ bitmap to a WPF ImageSource; when GetIcon returns null,
                // msgIcon is left without a source.
                msgIcon.Source = new UI.Components.PropertyGridEx.Components.ImageConverter().
                    Convert(iconBitmap, typeof(ImageSource), null, System.Globalization.CultureInfo.CurrentCulture) 
                    as System.Windows.Media.ImageSource;
            }

            GenerateButtons(buttons, uacButtons);
        }

        public DialogResult DialogResult
        {
            get
            {
                return _dialogResult;
            }
        }

        public static DialogResult Show(String message, String title, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxIcon icon = MessageBoxIcon.None, UIElement additionalInfo = null,
            Configurator.Utils.MessageBoxButtonUAC uacButtons = Configurator.Utils.MessageBoxButtonUAC.None)
        {
            MessageBoxEx msgBox = new MessageBoxEx(message, title, buttons, icon, additionalInfo, uacButtons);
            WindowInteropHelper interopHelper = new WindowInteropHelper(msgBox);
            // Makes the WinForms main form the owner, so the dialog stays above it.
            interopHelper.Owner = MainForm.Current.Handle;
            msgBox._showTime = DateTime.Now;
            msgBox.ShowDialog();
            return msgBox.DialogResult;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Tag holds the boxed DialogResult given to CreateButton, so it is cast back here.
            this._dialogResult = (DialogResult)((Button)sender).Tag;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A close attempted within 100 ms of show is cancelled and the window stays open. Any
            // result already stored by button_Click remains until another button overwrites it.
            if (DateTime.Now < _showTime.AddMilliseconds(_waitMilliseconds))
                e.Cancel = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var owner = Forms.MainForm.Current;
            // Centers the dialog on the midpoint of the main form's bounds, using the window's own
            // Width and Height.
            var center = new Point((owner.Left + owner.Right) / 2, (owner.Top + owner.Bottom) / 2);
            Left = center.X - this.Width / 2d;
            Top = center.Y - this.Height / 2d;
        }

        private void GenerateButtons(MessageBoxButton buttons, Configurator.Utils.MessageBoxButtonUAC uacButtons)
        {
            // All four buttons are created, but only those for the requested set are added below.
            // The UAC flag for each one is tested by masking uacButtons.
            var btnOk = CreateButton(Program.Language["btnOk"], DialogResult.OK, (uacButtons & Configurator.Utils.MessageBoxButtonUAC.OK) == Configurator.Utils.MessageBoxButtonUAC.OK);
            var btnCancel = CreateButton(Program.Language["btnCancel"], DialogResult.Cancel, (uacButtons & Configurator.Utils.MessageBoxButtonUAC.Cancel) == Configurator.Utils.MessageBoxButtonUAC.Cancel);
            var btnYes = CreateButton(Program.Language["btnYes"], DialogResult.Yes, (uacButtons & Configurator.Utils.MessageBoxButtonUAC.Yes) == Configurator.Utils.MessageBoxButtonUAC.Yes);
            var btnNo = CreateButton(Program.Language["btnNo"], DialogResult.No, (uacButtons & Configurator.Utils.MessageBoxButtonUAC.No) == Configurator.Utils.MessageBoxButtonUAC.No);

            switch (buttons)
            {
                // IsDefault answers Enter and IsCancel answers Esc. With OK alone the one button
                // is both, so either key returns OK. With YesNo, Esc returns No. With YesNoCancel,
                // Esc returns Cancel.
                case MessageBoxButton.OK:
                    panButtons.Children.Add(btnOk);
                    btnOk.IsDefault = true;
                    btnOk.IsCancel = true;
                    break;
                case MessageBoxButton.OKCancel:
                    panButtons.Children.Add(btnOk);
                    panButtons.Children.Add(btnCancel);
                    btnOk.IsDefault = true;
                    btnCancel.IsCancel = true;
                    break;
                case MessageBoxButton.YesNo:
                    panButtons.Children.Add(btnYes);
                    panButtons.Children.Add(btnNo);
                    btnYes.IsDefault = true;
                    btnNo.IsCancel = true;
                    break;
                case MessageBoxButton.YesNoCancel:
                    panButtons.Children.Add(btnYes);
                    panButtons.Children.Add(btnNo);
                    panButtons.Children.Add(btnCancel);
                    btnYes.IsDefault = true;
                    btnCancel.IsCancel = true;
                    break;
            }
        }

        private Button CreateButton(String text, DialogResult btnResult, Boolean uacButton)
        {
            var btn = new Button()
            {
                MinWidth = 70,
                Margin = new Thickness(5, 3, 5, 3),
                HorizontalContentAlignment = HorizontalAlignment.Center,                
                Tag = btnResult
            };
            // The shield appears only when both the OS reports UAC and this button's flag is set;
            // otherwise the content is plain text.
            if (Program.HasOSUAC() && uacButton)
            {   
                StackPanel stackPanel = new StackPanel() { Orientation = Orientation.Horizontal };

                stackPanel.Children.Add(new System.Windows.Controls.Image()
                {
                    Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                        Program.GetStockIcon(Configurator.Utils.StockIconIdentifier.Shield, Configurator.Utils.StockIconOptions.Small | Configurator.Utils.StockIconOptions.Handle),
                        Int32Rect.Empty, null),
                    Height = 16,
                    Width = 16
                });
                stackPanel.Children.Add(new TextBlock() { Text = text });   
                
                btn.Content = stackPanel;
            }
            else
            {
                btn.Content = text;
            }
            btn.Click += new RoutedEventHandler(button_Click);
            return btn;
        }

        /// <summary>
        /// WinForms aliases share values (Error and Stop equal Hand, Warning equals Exclamation,
        /// Information equals Asterisk), so those map here too. None returns null, which leaves no
        /// icon.
        /// </summary>
        private Bitmap GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {                
                case MessageBoxIcon.Hand:
                    return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Information.ToBitmap();
                default:
                    return null;
            }
        }
    }
}
