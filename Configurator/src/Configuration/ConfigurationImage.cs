/*
 * Keeps an image node whose pixels live in a file under the current document's ImagesFolder. The
 * node itself holds only a generated file name, a comment and a format tag. Setting Image saves
 * the file and records its format, and getting it reads back an independent copy.
 * GetDependentFSElements reports that file as belonging to the node, and WriteXml describes the
 * node in an IMAGE element.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration
{
	public class ConfigurationImage : ConfigurationNode
	{
		private string m_Comment = "";
		private string _format;
		
		public ConfigurationImage()
		{
            m_ImgIndex = 42;
            // The name is a new GUID string followed by "img". The loop draws new GUIDs while a
            // file of that name already exists in the images folder. When no document is current,
            // the first name is kept without checking.
            FileName = Guid.NewGuid().ToString() + "img";
            while (ConfigurationDocument.Current != null && File.Exists(Path.Combine(ConfigurationDocument.Current.ImagesFolder, FileName))) FileName = Guid.NewGuid().ToString() + "img";
		}

		public ConfigurationImage(string Id):
			base(Id)
		{
            m_ImgIndex = 42;
            FileName = Guid.NewGuid().ToString() + "img";
            while (ConfigurationDocument.Current != null && File.Exists(Path.Combine(ConfigurationDocument.Current.ImagesFolder, FileName))) FileName = Guid.NewGuid().ToString() + "img";
		}
		
		public string FileName
		{
			get;
			set;
		}

		[Property(
			 DisplayName = "Prop_Comment",
			 Category = "Prop_Identification",
			 Description = "Prop_CommentDescription",
			 Editor = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.MultilineStringEditor))]	
		public string Comment
		{
			get
			{
				return m_Comment;
			}
			set
			{
				m_Comment = value;
				// Like the Image setter, this passes false to OnChanged.
				OnChanged(false);
			}
		}
         
		[Property(
			DisplayName = "Prop_Image",
			Category = "Prop_Data",
			Required = true,
            Editor = typeof(ImageEditor))]	
        public Image Image
        {
            get
            {
				// An id that is null, empty or only whitespace yields null without touching the
				// disk.
				if (m_Id == null || m_Id.Trim() == string.Empty)
				{
					return null;
				}

				Image originalImage = null;
				Bitmap imageCopy = null;
				try
				{
					// Needs ConfigurationDocument.Current to be set. The image is redrawn into a
					// new Bitmap of the same size while the stream is still open. The stream and
					// the decoded image are then disposed, so the returned bitmap does not depend
					// on the file, and GDI+ no longer holds the file open.
					using (FileStream fStream = File.OpenRead(Path.Combine(ConfigurationDocument.Current.ImagesFolder, FileName)))
					{
						using (Image im = originalImage = Image.FromStream(fStream))
						{
                            imageCopy = new Bitmap(im.Width, im.Height);
                            using (Graphics gr = Graphics.FromImage(imageCopy))
                                gr.DrawImage(im, 0, 0, im.Width, im.Height);
                        }
					}
				}
                catch (FileNotFoundException)
                {
                    // A missing file and any other read or decode error both end in null, so
                    // callers get no image instead of an exception.
                    return null;
                }
				catch(Exception)
				{
                    return null;
				}
                return imageCopy;
            }
            set
            {
                // Overwrites the file at FileName before the format is worked out.
                value.Save(Path.Combine(ConfigurationDocument.Current.ImagesFolder, FileName));

                // Maps RawFormat to a short tag. An in-memory bitmap (MemoryBmp) is also tagged
                // "bmp". Any other format leaves _format unchanged, which is null if it was never
                // set.
                if (value.RawFormat.Guid == ImageFormat.Bmp.Guid)
                {
                    _format = "bmp";
                }
                else if (value.RawFormat.Guid == ImageFormat.Gif.Guid)
                {
                    _format = "gif";
                }
                else if (value.RawFormat.Guid == ImageFormat.Jpeg.Guid)
                {
                    _format = "jpg";
                }
                else if (value.RawFormat.Guid == ImageFormat.Png.Guid)
                {
                    _format = "png";
                }
                else if (value.RawFormat.Guid == ImageFormat.Wmf.Guid)
                {
                    _format = "wmf";
                }
				else if (value.RawFormat.Guid == ImageFormat.MemoryBmp.Guid)
				{
					_format = "bmp";
				}

                OnChanged(false);
            }
        }

		public override TreeNode GetTreeNode()
		{
			return base.GetTreeNode();
		}

		protected override FileSystemInfo[] GetDependentFSElements()
		{
			return new FileSystemInfo[] 
			{ 
				new FileInfo(Path.Combine(ConfigurationDocument.Current.ImagesFolder, FileName)) 
			};
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("IMAGE");

			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("DESCRIPTION", m_Comment);
			// Path.GetFileName writes only the name part of FileName.
			xmlWriter.WriteAttributeString("FILENAME", Path.GetFileName(FileName));
			xmlWriter.WriteAttributeString("FORMAT", _format);

			xmlWriter.WriteEndElement();

		}
	}
}
