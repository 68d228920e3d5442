/*
 * Lets the user edit brand settings: four colors, three PNG picture paths, and a form fill that is
 * a color, picture or pattern. Edits are held in private fields until OK is pressed. The
 * constructor copies Settings.Current into those fields with loadingSettings, then
 * initControlContent paints the swatches, text boxes and fill panel from them, so the two must run
 * in that order. Color buttons open a WinForms ColorDialog seeded from the field's hex string and
 * store the choice back as "#RRGGBB". Picture buttons open a PNG-only file dialog. OK copies every
 * field into Settings.Current, Cancel just closes, and restoring defaults writes straight into
 * Settings.Current and then reloads the form.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Drawing;
using System.Windows.Forms;
using Configurator.Utils;
using Point = System.Drawing.Point;

namespace Configurator.UI.Forms
{
	public partial class BrandConfigForm : Window
	{
		/// <summary>
		/// InitializeComponent has to come first because both following calls touch named XAML
		/// controls such as primaryColor_rect.
		/// </summary>
		public BrandConfigForm( bool temporary = false)
		{
			InitializeComponent();

			loadingSettings();
		    initControlContent();

		}
	    #region EventHandlers

		/// <summary>
		/// The dialog opens on the current color, which ColorTranslator.FromHtml parses from the
		/// stored hex string. The swatch and the field change only when the user confirms, so
		/// closing the dialog any other way leaves both as they were.
		/// </summary>
		private void primaryColor_OnClick(object sender, RoutedEventArgs e)
		{
			ColorDialog colDialog = new System.Windows.Forms.ColorDialog();
		    colDialog.Color = ColorTranslator.FromHtml(primaryColor);

			if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fillRect(colDialog.Color, primaryColor_rect);
                primaryColor = RGB2Hex(colDialog.Color);
			}

		}

		/// <summary>
		/// Same flow as the primary color, bound to secondaryColor and its rectangle.
		/// </summary>
		private void secondaryColor_OnClick(object sender, RoutedEventArgs e)
		{
		    ColorDialog colDialog = new System.Windows.Forms.ColorDialog();
            colDialog.Color = ColorTranslator.FromHtml(secondaryColor);

			if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fillRect(colDialog.Color, secondaryColor_rect);
                secondaryColor = RGB2Hex(colDialog.Color);
			}

		}

		/// <summary>
		/// Same flow as the primary color, bound to accientColor and its rectangle.
		/// </summary>
		private void accientColor_OnClick(object sender, RoutedEventArgs e)
		{
		    ColorDialog colDialog = new System.Windows.Forms.ColorDialog();
            colDialog.Color = ColorTranslator.FromHtml(accientColor);

			if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fillRect(colDialog.Color, accientColor_rect);
                accientColor = RGB2Hex(colDialog.Color);
			}
		}
        
		/// <summary>
		/// Same flow as the primary color, bound to mainButtonColor and its rectangle.
		/// </summary>
		private void mainButtonColor_OnClick(object sender, RoutedEventArgs e)
		{
            ColorDialog colDialog = new System.Windows.Forms.ColorDialog();
            colDialog.Color = ColorTranslator.FromHtml(mainButtonColor);

			if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fillRect(colDialog.Color, mainButtonColor_rect);
                mainButtonColor = RGB2Hex(colDialog.Color);
			}
		}

		/// <summary>
		/// pickPicture returns null when nothing valid was chosen. Otherwise the chained assignment
		/// updates the field and the visible text box together, so the two always agree.
		/// </summary>
		private void splashLogo_OnClick(object sender, RoutedEventArgs e)
		{
            string pickedPicture = pickPicture(splashLogo);
			if (pickedPicture != null)
			{
			    splashLogo = splashLogo_textBox.Text = pickedPicture;

			}
		}
		
		/// <summary>
		/// Same flow as the splash logo, for the splash background path.
		/// </summary>
		private void splashBackground_OnClick(object sender, RoutedEventArgs e)
		{
            string pickedPicture = pickPicture(splashBackground);
            if (pickedPicture != null)
            {
                splashBackground = splashBackground_textBox.Text = pickedPicture;
                
            }
        }

		/// <summary>
		/// Same flow as the splash logo, for the form icon path.
		/// </summary>
		private void formIcon_OnClick(object sender, RoutedEventArgs e)
		{
            string pickedPicture = pickPicture(formIcon);
            if (pickedPicture != null)
            {
                formIcon = formIcon_textBox.Text = pickedPicture;
                
            }
        }

		/// <summary>
		/// Sets the color used when the form fill type is Color. It is stored even while another
		/// fill type is selected.
		/// </summary>
		private void formFill_Color_OnClick(object sender, RoutedEventArgs e)
		{
            ColorDialog colDialog = new System.Windows.Forms.ColorDialog();
            colDialog.Color = ColorTranslator.FromHtml(fillFormColor);

			if (colDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
			    fillRect(colDialog.Color, formFill_Color_rect);
                fillFormColor = RGB2Hex(colDialog.Color);

			}
		}

		/// <summary>
		/// Same flow as the splash logo, for the picture used by the Picture fill type.
		/// </summary>
		private void formFill_Picture_OnClick(object sender, RoutedEventArgs e)
		{
            string pickedPicture = pickPicture(fillFormPicture);
            if (pickedPicture != null)
            {
                fillFormPicture = formFill_Picture_textBox.Text = pickedPicture;

            }
        }

		/// <summary>
		/// Same flow as the splash logo, for the picture used by the Pattern fill type.
		/// </summary>
		private void formFill_Pattern_OnClick(object sender, RoutedEventArgs e)
		{
            string pickedPicture = pickPicture(fillFormPattern);
            if (pickedPicture != null)
            {
                fillFormPattern = formFill_Pattern_textBox.Text = pickedPicture;

            }
        }

		/// <summary>
		/// Each fill radio handler hides all three panels before showing its own and recording the
		/// type. That keeps exactly one panel visible and matching formFillType.
		/// </summary>
		private void formFill_colorPanel(object sender, RoutedEventArgs e)
		{
			hideAllFormFillPanels();
			formFill_Color_panel.Visibility = Visibility.Visible;

		    formFillType = FormFillType.Color;
		}
		private void formFill_picturePanel(object sender, RoutedEventArgs e)
		{
            hideAllFormFillPanels();
            formFill_Picture_panel.Visibility = Visibility.Visible;

            formFillType = FormFillType.Picture;
        }
		private void formFill_patternPanel(object sender, RoutedEventArgs e)
		{
            hideAllFormFillPanels();
            formFill_Pattern_panel.Visibility = Visibility.Visible;

		    formFillType = FormFillType.Pattern;

		}

		/// <summary>
		/// Copies all eleven working fields into Settings.Current, including the fill values of the
		/// types that are not selected, then closes the window.
		/// </summary>
		private void OK_OnClick(object sender, RoutedEventArgs e)
		{
		    Settings.Current.primaryColor = primaryColor;
		    Settings.Current.secondaryColor = secondaryColor;
		    Settings.Current.accientColor = accientColor;
		    Settings.Current.mainButtonColor = mainButtonColor;
		    Settings.Current.splashLogo = splashLogo;
		    Settings.Current.splashBackground = splashBackground;
		    Settings.Current.formIcon = formIcon;
		    Settings.Current.formFillType = formFillType;
		    Settings.Current.fillFormColor = fillFormColor;
		    Settings.Current.fillFormPicture = fillFormPicture;
		    Settings.Current.fillFormPattern = fillFormPattern;

		    Close();
		}

		/// <summary>
		/// Settings.Current was never touched by the edits, so closing here discards them.
		/// </summary>
		private void cancel_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// After a Yes/No confirmation, defaults go directly into Settings.Current, so they remain
		/// even if Cancel is pressed afterwards. The form then reloads its fields and controls from
		/// Settings.Current, overwriting any unsaved edits.
		/// </summary>
		private void ToDefault_OnClick(object sender, RoutedEventArgs e)
		{
		    if (System.Windows.Forms.MessageBox.Show("Вы уверенны, что хотите восстановить значения по умолчанию?", "Восстановить значения",
		            System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
		    {
		        Settings.Current.primaryColor = DEFAULT_PRIMARY_COLOR;
		        Settings.Current.secondaryColor = DEFAULT_SECONDARY_COLOR;
		        Settings.Current.accientColor = DEFAULT_ACCIENT_COLOR;
		        Settings.Current.mainButtonColor = DEFAULT_MAIN_BUTTON_COLOR;
		        Settings.Current.splashLogo = DEFAULT_VALUE;
		        Settings.Current.splashBackground = DEFAULT_VALUE;
		        Settings.Current.formIcon = DEFAULT_VALUE;
		        Settings.Current.formFillType = DEFAULT_FORM_FILL_TYPE;
		        Settings.Current.fillFormColor = DEFAULT_FORM_FILL_COLOR;
		        Settings.Current.fillFormPicture = DEFAULT_VALUE;
		        Settings.Current.fillFormPattern = DEFAULT_VALUE;

		        loadingSettings();
		        initControlContent();
		    }
		}

        #endregion

        #region Methods

        /// <summary>
        /// Drops alpha and writes each channel as two uppercase hex digits. For example, R=0,
        /// G=129, B=201 gives "#0081C9". ColorTranslator.FromHtml reads this back.
        /// </summary>
        private string RGB2Hex(System.Drawing.Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        /// <summary>
        /// Alpha is forced to 255, so the swatch is always opaque. A new brush is created on every
        /// call.
        /// </summary>
        private void fillRect(System.Drawing.Color color, System.Windows.Shapes.Rectangle rect)
		{
            SolidColorBrush brush = new SolidColorBrush();
		    brush.Color = System.Windows.Media.Color.FromArgb(255, color.R, color.G, color.B);
            rect.Fill = brush;
		}

        /// <summary>
        /// Uses the folder of the current path as the dialog's starting directory by cutting at the
        /// last backslash. For example, "C:\img\logo.png" becomes "C:\img". A value with no
        /// backslash, such as DEFAULT_VALUE, is passed whole.
        /// </summary>
        private string pickPicture(string startPath)
        {
            OpenFileDialog openFD = new OpenFileDialog();

            int ind = startPath.LastIndexOf("\\");
            if (ind != -1)
            {
                startPath = startPath.Substring(0, ind);
            }
            openFD.InitialDirectory = startPath;

            openFD.Filter = "png files (*.png)|*.png";

            // Requires both a confirmed dialog and a file that exists on disk. Otherwise the
            // caller gets null and keeps its old value.
            if (openFD.ShowDialog() == System.Windows.Forms.DialogResult.OK && System.IO.File.Exists(openFD.FileName))
            {
                return openFD.FileName;
            }

            return null;
        }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps each panel's layout space reserved.
        /// </summary>
        private void hideAllFormFillPanels()
        {
            formFill_Color_panel.Visibility = Visibility.Hidden;
            formFill_Picture_panel.Visibility = Visibility.Hidden;
            formFill_Pattern_panel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Copies the eleven values from Settings.Current into the working fields. It must run
        /// before initControlContent, which reads only those fields.
        /// </summary>
        private void loadingSettings()
        {
            primaryColor = Settings.Current.primaryColor;
            secondaryColor = Settings.Current.secondaryColor;
            accientColor = Settings.Current.accientColor;
            mainButtonColor = Settings.Current.mainButtonColor;

            splashLogo = Settings.Current.splashLogo;
            splashBackground = Settings.Current.splashBackground;
            formIcon = Settings.Current.formIcon;
            formFillType =  Settings.Current.formFillType;
            fillFormColor = Settings.Current.fillFormColor;
            fillFormPicture = Settings.Current.fillFormPicture;
            fillFormPattern = Settings.Current.fillFormPattern;
        }

        /// <summary>
        /// The fill color swatch and both fill picture boxes are populated whatever the active fill
        /// type is, so switching radio buttons later shows the stored values.
        /// </summary>
        private void initControlContent()
        {
            //fill all values, hide all panels
            fillRect(ColorTranslator.FromHtml(primaryColor), primaryColor_rect);
            fillRect(ColorTranslator.FromHtml(secondaryColor), secondaryColor_rect);
                                     
            fillRect(ColorTranslator.FromHtml(accientColor), accientColor_rect);
            fillRect(ColorTranslator.FromHtml(mainButtonColor), mainButtonColor_rect);
                                     
            fillRect(ColorTranslator.FromHtml(fillFormColor), formFill_Color_rect);

            splashLogo_textBox.Text = splashLogo;
            splashBackground_textBox.Text = splashBackground;
            formIcon_textBox.Text = formIcon;

            formFill_Picture_textBox.Text = fillFormPicture;
            formFill_Pattern_textBox.Text = fillFormPattern;
                                     
            hideAllFormFillPanels();
            // Checks the radio button and shows the panel for the stored type. A value outside the
            // three cases leaves every panel hidden and no button checked.
            switch (formFillType)
            {
                case FormFillType.Color:
                    formFill_color_radioButton.IsChecked = true;
                    formFill_Color_panel.Visibility = Visibility.Visible;
                    break;
                case FormFillType.Picture:
                    formFill_pictire_radioButton.IsChecked = true;
                    formFill_Picture_panel.Visibility = Visibility.Visible;
                    break;
                case FormFillType.Pattern:
                    formFill_pattern_radioButton.IsChecked = true;
                    formFill_Pattern_panel.Visibility = Visibility.Visible;
                    break;
            }
        }
        #endregion

        #region InitControl

	    /// <summary>
	    /// Default colors are "#RRGGBB" strings, the same form RGB2Hex produces and
	    /// initControlContent parses.
	    /// </summary>
	    public const string DEFAULT_PRIMARY_COLOR = "#0081C9";
        public const string DEFAULT_SECONDARY_COLOR = "#A1D2EE";
	    public const string DEFAULT_ACCIENT_COLOR = "#9CDA55";
        public const string DEFAULT_MAIN_BUTTON_COLOR = "#0081C9";
        public const string DEFAULT_FORM_FILL_COLOR = "#FFFFFF";
	    /// <summary>
	    /// Pattern is the fill type that ToDefault_OnClick writes back on reset.
	    /// </summary>
	    public const FormFillType DEFAULT_FORM_FILL_TYPE = FormFillType.Pattern;

	    public const string XML_FILE_NAME = "branding_data.xml";
	    public const string REVISION_FILE_NAME = "branding_revision.txt";

        /// <summary>
        /// Written into every picture path on reset and shown as-is in the text boxes in place of a
        /// file path.
        /// </summary>
        public const string DEFAULT_VALUE = "По умолчанию";

	    /// <summary>
	    /// Working copy of the four colors as "#RRGGBB" strings. Settings.Current is updated from
	    /// these only on OK.
	    /// </summary>
	    string primaryColor;
	    string secondaryColor;
	    string accientColor;
	    string mainButtonColor;

	    /// <summary>
	    /// Working copy of the picture paths and fill settings. It follows the same OK-only
	    /// write-back as the color fields.
	    /// </summary>
	    string splashLogo;
	    string splashBackground;
	    string formIcon;
	    FormFillType formFillType;
	    string fillFormColor;
	    string fillFormPicture;
	    string fillFormPattern;

        #endregion

    }
}
