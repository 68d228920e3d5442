/*
 * Base for the design-time columns of a table. Each column carries a header icon, a visibility
 * flag and a width that is either absolute or a percentage, all exposed to the property grid and
 * raising changing/changed notifications on assignment. GetColumnWidth turns the stored width into
 * a concrete value against the parent's width, Clone returns the result of CreateDeepCopy, and
 * BaseName looks up a localized name keyed by the runtime type.
 */
using Common;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Utils;
using System;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public abstract class DesignBaseColumn : DesignElement, IUniqName, ICloneable, IPropertyHelpBase
    {
        /// <summary>
        /// Initial width value of 70 given to every new column by both constructors; DefaultWidth
        /// wraps the same number in a separate ColumnWidth instance.
        /// </summary>
        private static int m_defaultWidth = 70;
        public static readonly ColumnWidth DefaultWidth = new ColumnWidth(m_defaultWidth);

        private IconPointer _icon;
        private ColumnWidth m_ColumnWidth;
        private bool m_Visible = true;

        /// <summary>
        /// Base constructor for all columns
        /// </summary>
        /// <param name="id"></param>
        /// <param name="collection"></param>
        public DesignBaseColumn(string id, DesignElementCollection collection)
            : base(id)
        {
            // Assigning null to Icon goes through its setter, which substitutes
            // IconPointer.Create(), so the icon is never null after construction and later code
            // calls methods on it without a check.
            ColumnWidth = new ColumnWidth(m_defaultWidth);
            Visible = true;
            Icon = null;
        }
        public DesignBaseColumn(string id)
            : base(id)
        {
            ColumnWidth = new ColumnWidth(m_defaultWidth);
            Visible = true;
            Icon = null;
        }
        // Column header icon
        [Property(DisplayName = "Prop_ColumnHeaderIcon",
            Category = "Prop_Interface",
            Description = "Prop_ColumnIconDescription",
            Editor = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeEditors.GridTableColumnIconEditor),
            Order = 10,
            HelpTopicPath = "Icon"
            )]
        public IconPointer Icon
        {
            get { return _icon; }
            set
            {
                NotifyPropertyChanging("Icon", value);
                if (_icon != null)
                {
                    // The old pointer is unhooked before it is disposed so it can no longer raise
                    // Changed into this column; the column disposes whatever pointer it held when
                    // a new one is assigned.
                    _icon.Changed -= Icon_Changed;
                    _icon.Dispose();
                }
                _icon = value ?? IconPointer.Create();
                NotifyPropertyChanged("Icon");
                // Subscribing after the replacement means edits made inside the new pointer are
                // re-raised by Icon_Changed as an Icon change on the column.
                _icon.Changed += Icon_Changed;
            }
        }

        void Icon_Changed(object sender, System.EventArgs e)
        {
            NotifyPropertyChanged("Icon");
        }

        // Column visibility
        [Property(DisplayName = "Prop_Visible",
            Category = "Prop_Interface",
            Description = "Prop_ColumnVisibleDescription",
            TypeConverter = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.BooleanTypeConverter),
            Order = 20,
            HelpTopicPath = "Visible"
            )]
        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                NotifyPropertyChanging("Visible", value);
                m_Visible = value;
                NotifyPropertyChanged("Visible");
            }
        }

        protected int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        protected int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        protected int X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        protected int Y
        {
            get
            {
                // Scroll box
                int Y = m_Y;
                // Inside a scroll box the stored position is shifted by the box's ScrollLocation:
                // with m_Y 200 and ScrollLocation -50, Y returns 250.
                if (this.Parent is Design.DesignScrollBox)
                {
                    Y -= ((DesignScrollBox)this.Parent).ScrollLocation;
                }

                return Y;
            }
            set { m_Y = value; }
        }

        // Column width
        [Property(DisplayName = "Prop_Width",
            Category = "Prop_Properties",
            TypeConverter = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.ColumnWidthConverter),
            Editor = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeEditors.ColumnWidthEditor),
            Description = "Prop_ColumnWidthDescription",
            HelpTopicPath = "Width"
            )]
        public ColumnWidth ColumnWidth
        {
            get { return m_ColumnWidth; }
            set
            {
                this.NotifyPropertyChanging("ColumnWidth", value);
                // What is stored is whatever GetCorrectColumnWidth returns for the assigned value,
                // not the assigned object itself.
                this.m_ColumnWidth = ColumnWidth.GetCorrectColumnWidth(value);
                this.NotifyPropertyChanged("ColumnWidth");
            }
        }

        public int GetColumnWidth(int parentWidth)
        {
            // Absolute widths are returned as is; percentages are scaled by the parent width and
            // truncated, so 33 of 250 gives 82.5 and returns 82; any other width type yields -1.
            if (this.ColumnWidth.Type == WidthType.Absolute)
                return this.ColumnWidth.Value;
            else if (this.ColumnWidth.Type == WidthType.Procent)
                return (int)((((double)this.ColumnWidth.Value) / 100) * (double)parentWidth);

            return -1;
        }

        #region Implementation of IClonable

        public object Clone()
        {
            return this.CreateDeepCopy();
        }
        #endregion
        public string BaseName
        {
            get
            {
                // The key is built from the runtime type, so a column whose class is named X looks
                // up "UN_X".
                return Program.Language[string.Format("UN_{0}", this.GetType().Name)];
            }
        }
        #region Overridden methods
        public override string ToString()
        {
            return String.Format("{0} (Id = {1})", base.ToString(), this.Id);
        }
        #endregion

        public string PropertyHelpBasePath
        {
            get { return (string)this.CommonProperty["PropertyHelpBasePath"]; }
        }
    }
}
