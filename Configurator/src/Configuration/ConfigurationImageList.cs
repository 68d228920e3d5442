/*
 * Keeps an image-list node of the configuration: icon ids and transparent colors plus six PNG
 * sheets, one per icon size from 16 to 144 pixels, named by the _file fields and stored in the
 * document's images folder. The icons are built lazily from the 16-pixel sheet and the IconInfo
 * array given at construction, the first time the Icons getter runs. IconsWithImages gives the
 * property grid a wrapper collection built from the sheets; setting it writes every sheet back,
 * replaces the icons and raises IconsChanged. WriteXml writes the file names and each icon, and
 * the deletion checks pass through only to icons that are already loaded.
 */
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Utils;
using Configurator.Utils.Icons;
using Configurator.Utils.ImageProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;

namespace Configurator.Configuration
{
    public class ConfigurationImageList : ConfigurationNode, IPropertyHelpBase
    {
        /// <summary>
        /// Id and transparent color read from the configuration for one icon; the color's alpha is
        /// always set to 255.
        /// </summary>
        public class IconInfo
        {
            private string _id;
            private Color _transparentColor;

            public IconInfo(string id, Color transparentColor)
            {
                _id = id;
                _transparentColor = Color.FromArgb(255, transparentColor);
            }

            public IconInfo(string id, string transparentColor)
                : this(id, Color.FromArgb(Convert.ToInt32(transparentColor, 16)))
            { }

            public string Id { get { return _id; } }
            public Color TransparentColor { get { return _transparentColor; } }
        }

        // Informations to create icons
        private ConfigurationImageList.IconInfo[] _iconsInfo;

        // Image file names for save/load phases
        private string _file16;
        private string _file32;
        private string _file48;
        private string _file72;
        private string _file96;
        private string _file144;

        // List of icons with images
        private IList<ConfigurationIcon> _icons;

        private string GetImageFilePath(string imageFileName)
        {
            // Joins the name to the folder with a backslash; a null or empty name gives the folder
            // path plus a trailing backslash.
            return ConfigurationDocument.Current.ImagesFolder + @"\" + imageFileName;
        }

        private string GetNewImageFileName(System.Drawing.Size size)
        {
            // For 16x16 the name is 16x16icons_ followed by a new GUID, with .png added below.
            string fileName = size.Width.ToString() + "x" + size.Height.ToString() + "icons_" + Guid.NewGuid().ToString();
            string ext = ".png";
            string result = fileName + ext;
            int nameIndex = 1;
            // On a clash the suffix starts at _2, because the index is raised before its first
            // use.
            while (File.Exists(this.GetImageFilePath(result)))
            {
                nameIndex++;
                result = fileName + "_" + nameIndex.ToString() + ext;
            }

            return result;
        }

        [Property(DisplayName = "Prop_Icons",
                  Category = "Prop_Data",
                  Description = "Prop_IconsDescription",
                  Required = true,
                  Editor = typeof(ImageListEditor),
                  TypeConverter = typeof(CollectionTypeConverter),
                  HelpTopicPath = "Icons")]
        public ConfigurationIconWrapperCollection IconsWithImages
        {
            get
            {
                // Every read loads all six sheets from disk and returns a new collection.
                Image image16 = LoadImageFromFile(_file16);
                Image image32 = LoadImageFromFile(_file32);
                Image image48 = LoadImageFromFile(_file48);
                Image image72 = LoadImageFromFile(_file72);
                Image image96 = LoadImageFromFile(_file96);
                Image image144 = LoadImageFromFile(_file144);

                // The three smallest sheets are required, or an empty collection is returned; the
                // 72, 96 and 144 sheets may be null and are passed on as they are.
                if (image16 == null || image32 == null || image48 == null)
                    return new ConfigurationIconWrapperCollection();
                else
                    return new ConfigurationIconWrapperCollection(image16, image32, image48, image72, image96, image144, Icons);
            }
            set
            {
                if (value == null)
                    value = new ConfigurationIconWrapperCollection();

                // Edits made in the editor are pushed into each wrapper's base icon before the
                // icons are taken from it.
                foreach (ConfigurationIconWrapper iconWrapper in value)
                    iconWrapper.ApplyChanges();

                Icons = value.Select(iconWrapper => iconWrapper.BaseIcon).ToList();
                // Each size is rewritten in full; for a size whose combined image is null, the old
                // file is deleted and none is written.
                SaveIconsToFile(ref _file16, value.GetImages16Solid(), 16);
                SaveIconsToFile(ref _file32, value.GetImages32Solid(), 32);
                SaveIconsToFile(ref _file48, value.GetImages48Solid(), 48);
                SaveIconsToFile(ref _file72, value.GetImages72Solid(), 72);
                SaveIconsToFile(ref _file96, value.GetImages96Solid(), 96);
                SaveIconsToFile(ref _file144, value.GetImages144Solid(), 144);

                this.OnIconsChanged(value);
                // Cleared only after IconsChanged has run, so handlers see the edited wrappers.
                value.Clear();
            }
        }

        public ConfigurationImageList() : 
            this("", null, null, null, null, null, null, null)
        { }

        public ConfigurationImageList(string Id, string file16, string file32, string file48, string file72, string file96, string file144, ConfigurationImageList.IconInfo[] iconsInfo) :
            base(Id)
        {
            this.m_ImgIndex = 42;

            _file16 = file16;
            _file32 = file32;
            _file48 = file48;
            _file72 = file72;
            _file96 = file96;
            _file144 = file144;

            _iconsInfo = iconsInfo;
        }

        public IList<ConfigurationIcon> Icons
        {
            get
            {
                // With no current document, LoadIcons returns early and null is returned; the next
                // read tries again.
                if (_icons == null)
                    this.LoadIcons();

                return _icons;
            }
            set
            {
                _icons = value ?? new List<ConfigurationIcon>();
                OnChanged(false);
            }
        }

        private void LoadIcons()
        {
            if (ConfigurationDocument.Current == null)
                return;

            Image icons = LoadImageFromFile(_file16);

            _icons = new List<ConfigurationIcon>();
            if (icons != null)
            {
                // The 16-pixel sheet is cut into as many 16x16 slots as there are IconInfo
                // entries, and each slot is paired with the entry at the same index.
                var storedImages = ImageAllocator.Allocate(new System.Drawing.Size(16, 16), icons, _iconsInfo.Length);
                for (int i = 0; i < storedImages.Count; i++)
                    _icons.Add(new ConfigurationIcon(storedImages[i], _iconsInfo[i]));
            }
            // Dropped after the first load, because the icons now carry their own ids and colors.
            _iconsInfo = null;
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("IMAGELIST");
            xmlWriter.WriteAttributeString("ID", this.m_Id);
            // Reading Icons here may load the icons from disk; with no icons, only the ID
            // attribute is written.
            if (this.Icons != null && this.Icons.Count > 0)
            {
                xmlWriter.WriteAttributeString("FILE16", _file16);
                xmlWriter.WriteAttributeString("FILE32", _file32);
                xmlWriter.WriteAttributeString("FILE48", _file48);
                xmlWriter.WriteAttributeString("FILE72", _file72);
                xmlWriter.WriteAttributeString("FILE96", _file96);
                xmlWriter.WriteAttributeString("FILE144", _file144);

                foreach (ConfigurationIcon icon in this.Icons)
                    icon.WriteXml(xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        private bool SaveIconsToFile(ref string fileName, Image icons, int iconSize)
        {
            // Through the ref parameter a newly made name is stored in the caller's field, so
            // later saves reuse it.
            if (String.IsNullOrEmpty(fileName))
                fileName = GetNewImageFileName(new System.Drawing.Size(iconSize, iconSize));

            string filePath = this.GetImageFilePath(fileName);
            // The old file is deleted first, so a null image leaves no old sheet behind.
            if (File.Exists(filePath))
                File.Delete(filePath);

            if (icons != null)
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                    try
                    {
                        icons.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    finally { fs.Close(); }
                // True only when a PNG was written.
                return true;
            }

            return false;
        }

        private Image LoadImageFromFile(string fileName)
        {
            string path = this.GetImageFilePath(fileName);
            // A missing file, or a null name that resolves to the folder itself, gives null.
            if (!File.Exists(path))
                return null;

            Image image = null;
            // The decoded image is copied into a new bitmap, so the stream can be closed right
            // after decoding.
            using (FileStream fs = new FileStream(path, FileMode.Open))
            using (Image decoded = Image.FromStream(fs))
            {
                image = new Bitmap(decoded);
            }

            return image;
        }

        protected override FileSystemInfo[] GetDependentFSElements()
        {
            // Only files that exist on disk are returned; sheets that are missing or were never
            // saved are skipped.
            Action<List<FileInfo>, FileInfo> check = (List<FileInfo> list, FileInfo item) =>
                {
                    if (item.Exists)
                        list.Add(item);
                };

            List<FileInfo> result = new List<FileInfo>();
            check(result, new FileInfo(this.GetImageFilePath(_file16)));
            check(result, new FileInfo(this.GetImageFilePath(_file32)));
            check(result, new FileInfo(this.GetImageFilePath(_file48)));
            check(result, new FileInfo(this.GetImageFilePath(_file72)));
            check(result, new FileInfo(this.GetImageFilePath(_file96)));
            check(result, new FileInfo(this.GetImageFilePath(_file144)));

            return result.ToArray();
        }

        public bool IsDeletingSuppressed()
        {
            // Icons that are not loaded yet are skipped, so this check never loads them from disk.
            if (_icons != null)
            {
                foreach (ConfigurationIcon icon in Icons)
                    if (icon.IsDeletingSuppressed())
                        return true;
            }

            return false;
        }

        public void ForceDeleteRelations()
        {
            // As in IsDeletingSuppressed, only icons already loaded get the forced delete.
            if (_icons != null)
            {
                foreach (ConfigurationIcon icon in Icons)
                    icon.ForceDeleteRelations();
            }
        }

        private void OnIconsChanged(IList<ConfigurationIconWrapper> newIcons)
        {
            // Handlers get the new wrappers first, and then the node is marked as changed.
            if (IconsChanged != null)
                IconsChanged(this, new IconsEditedEventArgs(newIcons));

            this.OnChanged(false);
        }

        public event EventHandler<IconsEditedEventArgs> IconsChanged;

        public string PropertyHelpBasePath
        {
            get { return "Configurator.ConfigurationTree.Resources.IconList"; }
        }
    }
}
