/*
 * Base for table elements that own a collection of column elements. UpdateGridTableColumns
 * rebuilds the columns of a TableWithSubcolumnsWF held inside a ControlWithHeader from the visible
 * design columns, translating each column's location and width and the table's text alignment.
 * Subclasses call it after building their control. Find looks a column up by id, and GetCommand
 * picks a help topic from the grid type stored in CommonProperty.
 */
using System;
using System.Windows.Forms;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.UI.Components;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public abstract class DesignBaseTable : DesignElement, IElementContainer, ISupportsContextHelp, IPropertyHelpBase
    {
        public DesignBaseTable(string id)
            : base(id)
        {
            // The collection is created with this table as its owner, so Elements is non-null from
            // construction on.
            m_Elements = new DesignElementCollection(this);
        }

        public void UpdateGridTableColumns(Control ctrl)
        {
            // The passed control is expected to be a ControlWithHeader; gtc is null when its inner
            // control is not a TableWithSubcolumnsWF.
            var gtc = ((ctrl as ControlWithHeader).Ctrl as TableWithSubcolumnsWF);

            // Nothing is rebuilt unless CommonProperty is a FormGrid.
            if (gtc == null || !(this.CommonProperty is Configuration.FormElements.FormGrid))
                return;

            HorizontalAlignment gridTextAlign = HorizontalAlignment.Left;

            // Only grid tables read TextAlign; every other table keeps Left alignment for all its
            // columns.
            if (this is DesignGridTable)
            {
                switch ((TextAlign)this.CommonProperty["TextAlign"])
                {
                    case TextAlign.Left:
                        gridTextAlign = HorizontalAlignment.Left;
                        break;
                    case TextAlign.Center:
                        gridTextAlign = HorizontalAlignment.Center;
                        break;
                    case TextAlign.Right:
                        gridTextAlign = HorizontalAlignment.Right;
                        break;
                    default:
                        break;
                }
            }

            // Columns are cleared first, so calling this again rebuilds the list instead of
            // appending duplicates.
            gtc.ClearColumns();
            // Every element must be a DesignBaseColumn, or the foreach cast throws.
            foreach (DesignBaseColumn column in this.Elements)
            {
                if (column.Visible)
                {
                    // Default value is 'SameColumn'.
                    var location = ColumnLocation.SameColumn;
                    if (this is DesignTableBox)
                    {
                        // Table boxes store their own location enum: both scrolling variants map
                        // like their plain counterparts, SameRow maps to SameColumn, and an
                        // unlisted value keeps the SameColumn default.
                        switch ((TableBoxColumnLocation)column.CommonProperty["Location"])
                        {
                            case TableBoxColumnLocation.NewColumn:
                            case TableBoxColumnLocation.NewScrollingColumn:
                                location = ColumnLocation.NewColumn;
                                break;
                            case TableBoxColumnLocation.NewRow:
                            case TableBoxColumnLocation.NewScrollingRow:
                                location = ColumnLocation.OnNextRow;
                                break;
                            case TableBoxColumnLocation.SameRow:
                                location = ColumnLocation.SameColumn;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                        location = (ColumnLocation)column.CommonProperty["Location"];

                    // Width is resolved against the table's own Width, so a 50 percent column in a
                    // 300-wide table gets 150; the header text starts empty and is filled by the
                    // binding below.
                    var col = new TableWithSubcolumnsWF.Column(column.GetColumnWidth(Width), location, "", null);
                    if (!column.Icon.IsEmpty())
                    {
                        // The icon's Image16 is copied into a new Bitmap owned by the grid column.
                        col.Image = new System.Drawing.Bitmap(column.Icon.Image16);
                    }

                    BindTextToView(col, column, "Text");
                    
                    col.HorizontalAlignment = gridTextAlign;
                    gtc.AddColumn(col);
                }
            }
        }

        public DesignBaseColumn Find(string id)
        {
            // Linear search that returns the first column with a matching id, or null if none
            // matches.
            foreach (DesignBaseColumn column in this.Elements)
            {
                if (column.Id == id)
                    return column;
            }

            return null;
        }

        private DesignElementCollection m_Elements;
        // Columns collection
        [Property(DisplayName = "Prop_ColumnHeaderCollection",
            Category = "Prop_Behavior",
            Description = "Prop_ColumnCollectionDescription",
            TypeConverter = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.GridTableColumnCollectionTypeConverter),
            Editor = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.GridTableColumnCollectionEditor),
            HelpTopicPath = "Columns"
            )]
        public DesignElementCollection Elements
        {
            get { return m_Elements; }
            set
            {
                NotifyPropertyChanging("Elements", value);
                m_Elements = value;
                NotifyPropertyChanged("Elements");
            }
        }

        #region Implementation of ISupportsContextHelp

        public HelpCommand GetCommand()
        {
            // Table, Tree and Data grids each get their own help topic; any other grid type
            // returns null.
            switch ((GridType)this.CommonProperty["GridType"])
            {
                case GridType.Table:
                    return HelpCommand.CreateTopicCommand("Table");
                case GridType.Tree:
                    return HelpCommand.CreateTopicCommand("TreeGrid");
                case GridType.Data:
                    return HelpCommand.CreateTopicCommand("DataGrid");
                default:
                    return null;
            }
        }

        #endregion

        public string PropertyHelpBasePath
        {
            get { return (string)this.CommonProperty["PropertyHelpBasePath"]; }
        }
    }
}
