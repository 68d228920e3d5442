/*
 * Builds and shows a hover balloon that describes the configuration object attached to a tree
 * node. The CurrentNode setter does all the work. It ignores a repeat of the same node, then hides
 * and clears the one shared balloon. It then checks the type of the node's Tag and adds an image
 * preview and/or localized property rows. The balloon appears at the mouse only if something was
 * added. Labels come from Program.Language, and View texts are rendered through the current
 * document's MainDictionaryRU. Setting null, or a node with no supported Tag, leaves the balloon
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using Configurator.Configuration;
using Configurator.UI.Components;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Класс для вывода сообщений при наведении мыши на узел
    /// </summary>
    internal class ConfigurationTreeFormBalloon
    {
        /// <summary>
        /// Записб размера в подходящих единицах измерения
        /// </summary>        
        /// <param name="bytes">Размер в байтах</param>
        /// <returns>Размер</returns>
        private String SizeString(Int64 bytes)
        {
            // Units in ascending steps of 1024; the loop below advances an index into this table.
            String[] unit = { "b", "Kb", "Mb", "Gb" };
            double dbytes = bytes;
            int iteration;

            // Divides by 1024 while the value is at least 1024, counting the steps. For example,
            // 3,500,000 bytes becomes 3417.97 and then 3.34, which stops at index 2 and gives
            // "3.34 Mb". Values under 1024 stay in bytes.
            for (iteration = 0; (unit.Count() > iteration) && (dbytes >= 1024); ++iteration, dbytes /= 1024) { /* void */ }

            // Rounds to two decimals, and double.ToString uses the current culture, so the decimal
            // separator follows the user's locale.
            return (Math.Round(dbytes, 2).ToString() + " " + unit[iteration]);
        }

        /// <summary>
        /// The node whose balloon is being shown, or null when the mouse is over no node.
        /// </summary>
        private TreeNode m_currentNode;
        public TreeNode CurrentNode
        {
            get
            {
                return m_currentNode;
            }
            set
            {
                // Re-assigning the same node returns early, so mouse moves within one node don't
                // hide and rebuild the balloon.
                if (value == m_currentNode) return;

                this.m_currentNode = value;
                // The balloon is hidden and emptied before the new content is built. This way a
                // node with nothing to show never leaves the previous node's text visible.
                this.m_NodeBalloon.Hide();
                this.m_NodeBalloon.Clear();

                // Used only to turn Type values into display names in the Constant and Requisite
                // branches.
                ConfigurationTreeLanguage lang = ConfigurationTreeLanguage.GetCurrentLanguage();

                if (this.m_currentNode != null)
                {
                    // The branches are tested in this order, and only the first Tag type that
                    // matches adds content.
                    if (this.m_currentNode.Tag is ConfigurationImage)
                    {
                        Image image = ((ConfigurationImage)this.m_currentNode.Tag).Image;
                        this.m_NodeBalloon.AddImage(image);
                        this.m_NodeBalloon.AddSeparator();
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_ImageResolution"],
                            image.Width.ToString() + "x" + image.Height.ToString());
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_ImageColorDepth"],
                            Image.GetPixelFormatSize(image.PixelFormat).ToString());

                        // The size is computed from the pixel data (width × height × bits per
                        // pixel / 8), not read from any file. For example, 100×50 at 32 bits gives
                        // 20000 bytes, shown as "19.53 Kb".
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_ImageFileSize"],
                            SizeString(image.Width * image.Height * Image.GetPixelFormatSize(image.PixelFormat) / 8));
                    }
                    else if (this.m_currentNode.Tag is Constant)
                    {
                        Constant constant = this.m_currentNode.Tag as Constant;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            constant.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Type"], lang.GetTypeName(constant.Type));

                        // Length is shown only for "String" and sign/precision only for "Number";
                        // any other type shows just its name.
                        if (constant.Type == "String")
                        {
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Length"], constant.Length.ToString());
                        }

                        if (constant.Type == "Number")
                        {
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Sign"], constant.AllowNegative ?
                                Program.Language["PropValue_True"] : Program.Language["PropValue_False"]);
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Precision"],
                                constant.Precision.ToString());
                        }

                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], constant.Comment);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Tip"], constant.TipText);
                    }
                    else if (this.m_currentNode.Tag is Numerator)
                    {
                        Numerator numerator = this.m_currentNode.Tag as Numerator;
                        // Looks up the enum member by name and reads its DescriptionAttribute. The
                        // description is used as a key into Program.Language, and the raw enum
                        // text is the fallback when there is no attribute.
                        DescriptionAttribute attribute = Attribute.GetCustomAttribute(
                            typeof(Areas).GetField(Enum.GetName(typeof(Areas), numerator.Area)),
                            typeof(DescriptionAttribute)) as DescriptionAttribute;
                        String currentArea;
                        if (attribute != null)
                        {
                            currentArea = Program.Language[attribute.Description];
                        }
                        else
                        {
                            currentArea = numerator.Area.ToString();
                        }

                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_NumberArea"], currentArea);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Length"], numerator.Length.ToString());

                        // Same attribute-to-language-key lookup as for Area, applied to the Period
                        // value.
                        attribute = Attribute.GetCustomAttribute(typeof(Periods).GetField(Enum.GetName(
                            typeof(Periods), numerator.Period)), typeof(DescriptionAttribute)) as DescriptionAttribute;
                        String currentPeriod;
                        if (attribute != null)
                        {
                            currentPeriod = Program.Language[attribute.Description];
                        }
                        else
                        {
                            currentPeriod = numerator.Period.ToString();
                        }

                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Period"], currentPeriod);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Random"], numerator.Random ?
                            Program.Language["PropValue_True"] : Program.Language["PropValue_False"]);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Unique"], numerator.Unique ?
                            Program.Language["PropValue_True"] : Program.Language["PropValue_False"]);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], numerator.Comment);
                    }
                    else if (this.m_currentNode.Tag is Enumeration)
                    {
                        Enumeration enumeration = this.m_currentNode.Tag as Enumeration;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"], enumeration.View.ToString(
                            ConfigurationDocument.Current.MainDictionaryRU, true));
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], enumeration.Comment);
                    }
                    else if (this.m_currentNode.Tag is EnumerationElement)
                    {
                        EnumerationElement element = this.m_currentNode.Tag as EnumerationElement;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            element.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                    }
                    else if (this.m_currentNode.Tag is Dictionary)
                    {
                        Dictionary dictionary = this.m_currentNode.Tag as Dictionary;
                        // Corruption is checked against the DictionariesFolder of the
                        // ConfigurationDocument that owns this dictionary. A corrupted dictionary
                        // shows only a status text instead of its language and comment.
                        if (dictionary.IsCorrupted(NodeUtilities.FindParent<ConfigurationDocument>(dictionary,
                            false).DictionariesFolder))
                        {
                            this.m_NodeBalloon.AddText(Program.Language["StatusDictionaryCorrupted"]);
                        }
                        else
                        {
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Language"], dictionary.LangName);
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], dictionary.Comment);
                        }
                    }
                    else if (this.m_currentNode.Tag is FontNode)
                    {
                        FontNode font = this.m_currentNode.Tag as FontNode;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Name"], font.Id);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], font.Comment);
                    }
                    else if (this.m_currentNode.Tag is Configuration.FormElements.PopupMenu)
                    {
                        Configuration.FormElements.PopupMenu popupMenu = this.m_currentNode.Tag as Configuration.FormElements.PopupMenu;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], popupMenu.Comment);
                    }
                    else if (this.m_currentNode.Tag is Folder)
                    {
                        Folder folder = this.m_currentNode.Tag as Folder;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            folder.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], folder.Comment);
                    }
                    else if (this.m_currentNode.Tag is ConfigurationForm)
                    {
                        ConfigurationForm form = this.m_currentNode.Tag as ConfigurationForm;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            form.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                        // Same DescriptionAttribute lookup pattern, turning the ShowModal value
                        // into localized text with the enum text as fallback.
                        DescriptionAttribute attribute = Attribute.GetCustomAttribute(
                            typeof(ShowModalValues).GetField(Enum.GetName(
                            typeof(ShowModalValues), form.ShowModal)), typeof(DescriptionAttribute))
                            as DescriptionAttribute;
                        String currentShowModal;
                        if (attribute != null)
                        {
                            currentShowModal = Program.Language[attribute.Description];
                        }
                        else
                        {
                            currentShowModal = form.ShowModal.ToString();
                        }

                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_ShowModal"], currentShowModal);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], form.Comment);
                    }
                    else if (this.m_currentNode.Tag is Table)
                    {
                        Table table = this.m_currentNode.Tag as Table;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], table.Comment);
                    }
                    else if (this.m_currentNode.Tag is Requisite)
                    {
                        Requisite requisite = this.m_currentNode.Tag as Requisite;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            requisite.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Type"], lang.GetTypeName(requisite.Type));

                        if (requisite.Type == "String")
                        {
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Length"], requisite.Length.ToString());
                        }

                        if (requisite.Type == "Number")
                        {
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Sign"], requisite.AllowNegative ?
                                Program.Language["PropValue_True"] : Program.Language["PropValue_False"]);
                            this.m_NodeBalloon.AddProperty(Program.Language["Prop_Precision"],
                                requisite.Precision.ToString());
                        }

                        // The Prop_Sorting row is filled from EnabledFilter.
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Sorting"], requisite.EnabledFilter ?
                            Program.Language["PropValue_True"] : Program.Language["PropValue_False"]);
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Tip"], requisite.TipText);
                    }
                    else if (this.m_currentNode.Tag is ReportForm)
                    {
                        ReportForm report = this.m_currentNode.Tag as ReportForm;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], report.Comment);
                    }
                    else if (this.m_currentNode.Tag is Document)
                    {
                        Document document = this.m_currentNode.Tag as Document;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            document.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], document.Comment);
                    }
                    else if (this.m_currentNode.Tag is Catalog)
                    {
                        Catalog catalog = this.m_currentNode.Tag as Catalog;
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_View"],
                            catalog.View.ToString(ConfigurationDocument.Current.MainDictionaryRU, true));
                        this.m_NodeBalloon.AddProperty(Program.Language["Prop_Comment"], catalog.Comment);
                    }

                    // A Tag of an unlisted type, or a null Tag, adds nothing, so the balloon is
                    // not shown empty.
                    if (this.m_NodeBalloon.HasContent)
                    {
                        this.m_NodeBalloon.ShowAtMouse();
                    }
                }
            }
        }

        /// <summary>
        /// A single balloon manager is created with the object and reused for every node.
        /// </summary>
        private BalloonWPF.BalloonManager m_NodeBalloon = new BalloonWPF.BalloonManager();
    }
}
