using System.Windows.Forms;
using System.ComponentModel;

namespace Configurator.UI.Components
{
    /// <summary>
    /// Provides a represention of a <see cref="System.Windows.Forms.DataGridViewColumn" /> that supports matching a given pattern
    /// </summary>
    public class DataGridViewPatternTextBoxColumn : DataGridViewTextBoxColumn
    {
        /// <summary>
        /// Stock constructor that basically just sets our custom template for what the cell supports.
        /// </summary>
        public DataGridViewPatternTextBoxColumn()
        {
            // Each column created with this constructor holds a pattern cell template, which the
            // Pattern and ErrorMessage properties rely on.
            CellTemplate = new DataGridViewPatternTextBoxCell();
        }

        /// <summary>
        /// Inherited from <see cref="System.Windows.Forms.DataGridViewCell" />
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Any template that is not a DataGridViewPatternTextBoxCell turns into null here.
                base.CellTemplate = value as DataGridViewPatternTextBoxCell;
            }
        }

        /// <summary>
        /// Regex pattern that user input must match
        /// </summary>
        [Category("Behavior")]
        public string Pattern
        {
            get
            {
                // Settings live on the template only, so cells that already exist keep their old
                // values until they are cloned again.
                DataGridViewPatternTextBoxCell cell = CellTemplate as DataGridViewPatternTextBoxCell;
                if (cell != null)
                {
                    return cell.Pattern;
                }
                else
                {
                    // An empty string is returned when no pattern template is present.
                    return "";
                }
            }
            set
            {
                DataGridViewPatternTextBoxCell cell = CellTemplate as DataGridViewPatternTextBoxCell;
                if (cell != null)
                {
                    cell.Pattern = value;
                }
            }
        }

        /// <summary>
        /// Language independent error message that will be displayed to a user typing improperly formatted data
        /// </summary>
        [Category("Behavior")]
        public string ErrorMessage
        {
            get
            {
                DataGridViewPatternTextBoxCell cell = CellTemplate as DataGridViewPatternTextBoxCell;
                if (cell != null)
                {
                    return cell.ErrorMessage;
                }
                else
                {
                    // Same fallback as Pattern: an empty string when the template is not a pattern
                    // cell.
                    return "";
                }
            }
            set
            {
                DataGridViewPatternTextBoxCell cell = CellTemplate as DataGridViewPatternTextBoxCell;
                if (cell != null)
                {
                    cell.ErrorMessage = value;
                }
            }
        }
    }
}
