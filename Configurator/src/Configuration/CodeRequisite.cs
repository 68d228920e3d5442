/*
 * Defines the code requisite, a string-typed node whose identifier and column name are fixed by
 * the tree rather than typed in, and its XML form. The constructor sets provisional English names.
 * ApplySettings then replaces them once, checking whether the node sits under a Document and which
 * syntax language the settings select. WriteXml emits a single CODE element carrying the id, type,
 * column, length and sort flag.
 */
using System;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.Utils;
using System.Xml;

namespace Configurator.Configuration
{
    public class CodeRequisite : Requisite
    {
        #region Identifiers

        public const string RussianId = "Код";
        public const string EnglishId = "Code";
        public const string DocumentNumberRussianId = "НомерДокумента";
        public const string DocumentNumberEnglishId = "DocNumber";

        #endregion

        /// <summary>
        /// True until ApplySettings has assigned the default names once. Constructing with false
        /// skips that default naming entirely.
        /// </summary>
        private bool _isNew;

        /// <summary>
        /// Walks up the parents looking for a Document ancestor, so the answer depends on where the
        /// node is attached, not on anything set in the constructor.
        /// </summary>
        private bool IsDocumentNumber => NodeUtilities.FindParent<Document>(this) != null;

        #region Constructors

        public CodeRequisite(bool isNew = true)
        {
            // Tree icon index for code requisites.
            m_ImgIndex = 23;
            Id = EnglishId;
            Type = "String";
            ColumnName = EnglishId;
            _isNew = isNew;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Overridden only to attach ReadOnly = true. The filter requires a leading letter followed
        /// by letters or digits, so "Code1" passes and "1Code" is rejected.
        /// </summary>
        [Property(DisplayName = "Prop_Name", Required = true, EmptyValue = "", Category = "Prop_Identification", Description = "Prop_ConfigurationNodeIdDescription", InputFilter = @"^\p{L}[\p{L}0-9]*$", InputFilterMessage = "FMsg_InvalidIdentifier", ReadOnly = true, Order = 1)]
        public override string Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [Property(DisplayName = "Prop_Type", Category = "Prop_Properties", Description = "Prop_RegisterObjectTypeDescription", Editor = typeof(CodeRequisiteTypeEditor), TypeConverter = typeof(TypeNameConverter), Order = 30, Required = true)]
        public override string Type
        {
            get { return base.Type; } 
            set 
            { 
                base.Type = value;
            }
        }

        [Property(DisplayName = "Prop_TableColumn", Category = "Prop_Identification", ReadOnly = true, Description = "Prop_TableColumnDescription", Order = 20)]
        public string ColumnName
        {
            get { return m_columnName; }
            set
            {
                // OnChanged(true) fires only when the name actually differs, so assigning the same
                // value raises no change.
                if (m_columnName != value)
                {
                    m_columnName = value;
                    OnChanged(true);
                }
            }
        }

        #endregion

        #region Functions

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("CODE");
            xmlWriter.WriteAttributeString("ID", m_Id);
            xmlWriter.WriteAttributeString("TYPE", Type);
            xmlWriter.WriteAttributeString("COLUMNNAME", ColumnName);
            xmlWriter.WriteAttributeString("LP", Length.ToString());
            // Convert.ToInt32 turns the flag into 0 or 1 for the SORT attribute.
            xmlWriter.WriteAttributeString("SORT", Convert.ToInt32(EnabledFilter).ToString());
            xmlWriter.WriteEndElement();
        }

        protected override void ApplySettings()
        {
            if (_isNew)
            {
                // The Id follows the syntax language, but ColumnName below is always the English
                // constant. For example, under a Document with Russian syntax the Id becomes
                // DocumentNumberRussianId while ColumnName becomes DocumentNumberEnglishId.
                if (Settings.Current != null && Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian)
                    Id = IsDocumentNumber ? DocumentNumberRussianId : RussianId;
                else
                    Id = IsDocumentNumber ? DocumentNumberEnglishId : EnglishId;

                ColumnName = IsDocumentNumber ? DocumentNumberEnglishId : EnglishId;
                // Clearing the flag stops later ApplySettings calls from overwriting the names
                // again.
                _isNew = false;
            }

            base.ApplySettings();
        }

        #endregion
    }
}
