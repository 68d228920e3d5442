/*
 * Holds the design-time settings of one table box column and turns them into a COLUMN element for
 * the saved configuration. Width and height limits, cell height and the auto-height flag live in
 * private fields. Each setter stores the value and then raises a property-change notice. CopyTo
 * builds a detached copy that clones the shared reference-type values. WriteXml mixes these fields
 * with entries read from the inherited CommonProperty lookup and with the parent table box's
 * width, so it needs a DesignTableBox parent and the View, Format, Location, Multiline, Data,
 * CheckData and VerticalAlignment entries to be present.
 */
namespace Configurator.Configuration.Design {
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Xml;

    using Configurator.UI.Components.PropertyGridEx;
    using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
    using Configurator.UI.Components.PropertyGridEx.Validators;

    #endregion

    /// <summary>
    /// Marked serializable, so every field added here must itself be serializable or be excluded
    /// from serialization.
    /// </summary>
    [Serializable]
    public class DesignTableBoxColumn : DesignBaseColumn {
        #region Fields

        private int _minimumWidth;
        private int _maximumWidth;
        /// <summary>
        /// Named "minimal", but WriteXml writes it under the MINIMUMHEIGHT attribute, and
        /// _maximalHeight likewise under MAXIMUMHEIGHT.
        /// </summary>
        private int _minimalHeight;
        private int _maximalHeight;
        private int _cellHeight;
        private bool _autoCellHeight;

        #endregion

        #region Constructor

        public DesignTableBoxColumn(string id, DesignElementCollection collection)
            : base(id, collection) {
        }

        public DesignTableBoxColumn(string id)
            : base(id) {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The input filter accepts only digit strings, so negative numbers can't be typed in the
        /// property grid, but the setter itself accepts any int.
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxMinimumWidth", Category = "Prop_Properties", TypeConverter = typeof(NumberTypeConverter), InputFilter = "^\\d*$", InputFilterMessage = "FMsg_InvalidNumber")]
        public int MinimumWidth {
            get {
                return _minimumWidth;
            }
            set {
                _minimumWidth = value;

                // The name passed here must match the property name exactly, or listeners that
                // watch this property will not see the change.
                NotifyPropertyChanged("MinimumWidth");
            }
        }

        [Property(DisplayName = "Prop_GridBoxMaximumWidth", Category = "Prop_Properties", TypeConverter = typeof(NumberTypeConverter), InputFilter = "^\\d*$", InputFilterMessage = "FMsg_InvalidNumber")]
        public int MaximumWidth {
            get {
                return _maximumWidth;
            }
            set {
                _maximumWidth = value;

                NotifyPropertyChanged("MaximumWidth");
            }
        }

        [Property(
            DisplayName = "Prop_GridBoxMinimalHeight",
            Category = "Prop_Properties",
            TypeConverter = typeof(NumberTypeConverter),
            InputFilter = "^\\d*$",
            InputFilterMessage = "FMsg_InvalidNumber")]
        public int MinimalHeight {
            get {
                return _minimalHeight;
            }
            set {
                _minimalHeight = value;
                NotifyPropertyChanged("MinimalHeight");
            }
        }

        [Property(DisplayName = "Prop_GridBoxMaximalHeight", Category = "Prop_Properties", TypeConverter = typeof(NumberTypeConverter), InputFilter = "^\\d*$", InputFilterMessage = "FMsg_InvalidNumber")]
        public int MaximalHeight {
            get {
                return _maximalHeight;
            }
            set {
                _maximalHeight = value;
                NotifyPropertyChanged("MaximalHeight");
            }
        }

        /// <summary>
        /// On top of the digits-only filter, CellHeightValidator gets a chance to reject the
        /// entered value before it reaches the setter.
        /// </summary>
        [Property(
            DisplayName = "Prop_GridBoxCellHeight",
            Category = "Prop_Properties",
            TypeConverter = typeof(NumberTypeConverter),
            InputFilter = "^\\d*$",
            InputFilterMessage = "FMsg_InvalidNumber",
            ValueValidator = typeof(CellHeightValidator))]
        public int CellHeight {
            get {
                return _cellHeight;
            }
            set {
                _cellHeight = value;
                NotifyPropertyChanged("CellHeight");
            }
        }

        [Property(DisplayName = "Prop_GridBoxAutoCellHeight", Category = "Prop_Properties", TypeConverter = typeof(BooleanTypeConverter))]
        public bool AutoCellHeight {
            get {
                return _autoCellHeight;
            }
            set {
                _autoCellHeight = value;
                NotifyPropertyChanged("AutoCellHeight");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the id-only constructor, so the copy belongs to no collection, and the initializer
        /// does not set CommonProperty. ColumnWidth and Icon are cloned so the two columns do not
        /// share those objects; the cloned IconPointer points at the same list and icon but has its
        /// own event subscriptions.
        /// </summary>
        public override DesignElement CopyTo() {
            return new DesignTableBoxColumn(Id) {
                Height = Height,
                Width = Width,
                X = X,
                Y = Y,
                ColumnWidth = ColumnWidth.Clone() as ColumnWidth,
                Visible = Visible,
                Icon = (IconPointer) Icon.Clone(),
                MinimumWidth = MinimumWidth,
                MaximumWidth = MaximumWidth,
                MinimalHeight = MinimalHeight,
                MaximalHeight = MaximalHeight,
                CellHeight = CellHeight,
                AutoCellHeight = AutoCellHeight
            };
        }

        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm) {
            xmlWriter.WriteStartElement("COLUMN");

            xmlWriter.WriteAttributeString("NAME", Id);

            // A Text view writes HEADERTEXT and a Dictionary view writes HEADERTEXTDICT. Any other
            // view type writes no header attribute at all.
            View view = CommonProperty["View"] as View;
            if (view.Type == ViewType.Text)
                xmlWriter.WriteAttributeString("HEADERTEXT", view.Value);
            else if (view.Type == ViewType.Dictionary)
                xmlWriter.WriteAttributeString("HEADERTEXTDICT", view.Value);

            // The stored width is worked out against the parent table box's current width, so
            // Parent must be a DesignTableBox when this runs.
            xmlWriter.WriteAttributeString("WIDTH", GetColumnWidth(((DesignTableBox)Parent).Width).ToString());
            xmlWriter.WriteAttributeString("VISIBLE", Visible ? "1" : "0");

            // The two icon attributes are written only for a resolved pointer. HEADICONNUM is the
            // icon's current position in its image list.
            if (!Icon.IsEmpty()) {
                xmlWriter.WriteAttributeString("HEADIMAGELIST", Icon.ImageList.Id);
                xmlWriter.WriteAttributeString("HEADICONNUM", Icon.IconIndex.ToString());
            }

            xmlWriter.WriteAttributeString("FORMAT", (string)CommonProperty["Format"]);
            // The location enum is written as its integer value, not as its name.
            xmlWriter.WriteAttributeString("LOCATION", System.Convert.ToString(System.Convert.ToInt32((TableBoxColumnLocation)CommonProperty["Location"])));
            xmlWriter.WriteAttributeString("MINIMUMWIDTH", System.Convert.ToString(MinimumWidth));
            xmlWriter.WriteAttributeString("MAXIMUMWIDTH", System.Convert.ToString(MaximumWidth));
            xmlWriter.WriteAttributeString("MINIMUMHEIGHT", System.Convert.ToString(MinimalHeight));
            xmlWriter.WriteAttributeString("MAXIMUMHEIGHT", System.Convert.ToString(MaximalHeight));
            // Booleans are written as "1" or "0", here and for VISIBLE and AUTOCELLHEIGHT.
            xmlWriter.WriteAttributeString("MULTILINE", ((bool)CommonProperty["Multiline"]) ? "1" : "0");
            xmlWriter.WriteAttributeString("DATA", (string)CommonProperty["Data"]);
            xmlWriter.WriteAttributeString("CHECKDATA", (string)CommonProperty["CheckData"]);
            xmlWriter.WriteAttributeString("CELLHEIGHT", System.Convert.ToString(CellHeight));

            // Top, Bottom and Center map to their names. Any other value still writes the
            // VERTICALALIGN attribute, with an empty string.
            VerticalAlignment value = (VerticalAlignment)CommonProperty["VerticalAlignment"];
            string result = string.Empty;
            switch (value) {
                case VerticalAlignment.Top:
                    result = "Top";
                    break;
                case VerticalAlignment.Bottom:
                    result = "Bottom";
                    break;
                case VerticalAlignment.Center:
                    result = "Center";
                    break;
            }
            xmlWriter.WriteAttributeString("VERTICALALIGN", result);
            xmlWriter.WriteAttributeString("AUTOCELLHEIGHT", AutoCellHeight ? "1" : "0");

            xmlWriter.WriteEndElement();
        }

        #endregion
    }
}
