/*
 * Represents the single global module, fixed to the id "Main" and non-deletable, with its source
 * taken from Settings.GlobalModuleL9. Create ensures the source file exists before returning the
 * node. WriteModuleXml emits a MODULE element and then a LOAD list naming every GlobalMenuModule
 * found under the current document's GlobalModules node.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.Utils;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;
using System.Windows.Forms;

namespace Configurator.Configuration
{
    public class GlobalModule : ConfigurationModule
    {
        #region Constructors

        public GlobalModule()
        {
            // Writes the field directly, so the Id setter and its property-grid filter are
            // bypassed.
            m_Id = "Main";
            this.Module = Settings.GlobalModuleL9;
        }


        #endregion

        #region Properties
        [Property(DisplayName = "Prop_Name", Required = true, EmptyValue = "", Category = "Prop_Identification", Description = "Prop_ConfigurationNodeIdDescription", InputFilter = @"^\p{L}[\p{L}0-9]*$", InputFilterMessage = "FMsg_InvalidIdentifier", ReadOnly = true, Order = 1)]
        public override string Id
        {
            get => base.Id;
            set => base.Id = value;
        }

        public override bool CanDelete => false;



        #endregion

        #region Functions

        public static GlobalModule Create(string fileName)
        {
            GlobalModule gm = new GlobalModule();
            // An existing file is left untouched. A missing one is created empty, and its handle
            // is closed at once.
            if (!System.IO.File.Exists(fileName))
                System.IO.File.Create(fileName).Close();
            return gm;
        }

        #endregion

        #region XML

        public override void WriteModuleXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("MODULE");
            // ID is the "_"-joined full path lowered, while CONFIGID keeps its original case.
            xmlWriter.WriteAttributeString("ID", GetFullPath("_").ToLower());
            xmlWriter.WriteAttributeString("CONFIGID", GetFullPath("_"));
            xmlWriter.WriteAttributeString("SOURCE", (Settings.GlobalModuleL9));
            xmlWriter.WriteAttributeString("BIN", (Settings.GlobalModuleBin).ToLower());
            
            xmlWriter.WriteStartElement("LOAD");
            // Reads ConfigurationDocument.Current rather than this node's own ancestors. Non-menu
            // global modules are skipped.
            foreach (var node in ConfigurationDocument.Current.GlobalModules.Nodes)
            {
                if (node is GlobalMenuModule)
                {
                    xmlWriter.WriteStartElement("ITEM");
                    xmlWriter.WriteAttributeString("MODULE", node.GetFullPath("_").ToLower());
                    xmlWriter.WriteEndElement();
                }
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }
        #endregion
    }
}
