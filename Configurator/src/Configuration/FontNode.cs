/*
 * Represents a font entry whose file is kept in the current document's fonts folder under a
 * generated name such as fnt.ttf or fnt1.ttf. Assigning FontFile remembers the source path and
 * assigns the stored name on first use. It then copies the source over the stored copy, unless
 * both paths are the same file, and marks the node changed. The getter prefers the source path
 * chosen in this session and otherwise builds the stored path. WriteXml persists only the id,
 * stored name and comment, and FileDelete removes the stored copy.
 */
using System;
using System.IO;
using System.Xml;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Components.PropertyGridEx.Validators;

namespace Configurator.Configuration
{
	class FontNode : ConfigurationNode
	{
		public FontNode() : base()
		{
			this.m_ImgIndex = 47;
		}
		
		/// <summary>
		/// The parameterless base constructor runs implicitly. Id is then assigned through the
		/// overriding property, which raises OnChanged(false) when the value differs from the
		/// current one.
		/// </summary>
		public FontNode(string id)
		{
			this.Id = id;
			this.m_ImgIndex = 47;
		}
		
		private string _fileName;
		
		public string FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				_fileName = value;
			}
		}
		
		private string _initFile;
		
		[Property(DisplayName = "Prop_FontFile", Category = "Prop_Identification", Description = "Prop_FontFileDescription", Editor = typeof(FontEditor), ValueValidator = typeof(FileValidator), ValueValidatorParams = new object[] {})]
		public string FontFile
		{
			get
			{
				// A source file picked in this session wins over the stored copy. With neither
				// set, the result is an empty string.
				if (!string.IsNullOrEmpty(this._initFile))
				{
					return this._initFile;
				}
				else if (!string.IsNullOrEmpty(this._fileName))
				{
					return System.IO.Path.Combine(ConfigurationDocument.Current.FontsFolder, this._fileName);
				}					
				else
				{
					return "";
				}
			}
			set
			{
				// установка исходного файла
				this._initFile = value;
				// установка имени и копирование файла в каталог шрифтов
				if (string.IsNullOrEmpty(this._fileName))
				{
					this._fileName = this.GenerateFileName();
				}
				string restImg = System.IO.Path.Combine(ConfigurationDocument.Current.FontsFolder,
				                                        this.FileName);
				// Comparing full paths skips the copy when the chosen file already is the stored
				// copy, since File.Copy onto itself throws. The copy overwrites an existing
				// destination.
				if (Path.GetFullPath(restImg) != Path.GetFullPath(this._initFile))
				{
					System.IO.File.Copy(this._initFile, restImg, true);
				}
				this.OnChanged(false);
			}
		}
		
		[Property(DisplayName = "Prop_Name", Required = true, EmptyValue = "", Category = "Prop_Identification", Description = "Prop_ConfigurationNodeIdDescription",
		         InputFilter = @"^\p{L}[\p{L}0-9]*$", InputFilterMessage = "FMsg_InvalidIdentifier", Order = 1, HelpTopicPath = "Name")]
		public override string Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				// Only a real change updates the base id and raises OnChanged.
				if (Id != value)
				{
					base.Id = value;
					OnChanged(false);
				}
			}
		}		

		/// <summary>
		/// Finds the first free name: with fnt.ttf and fnt1.ttf present, it returns fnt2.ttf. It is
		/// only called while _fileName is empty, so the extension defaults to ".ttf". Without a
		/// current document or fonts folder, the result is "fnt.ttf" with no existence check. The
		/// result is lower-cased.
		/// </summary>
		private string GenerateFileName()
		{
			int number = 0;
			string exp = Path.GetExtension(_fileName);
			if (string.IsNullOrEmpty(exp))
				exp = ".ttf";
			string fontDir = ConfigurationDocument.Current != null ? ConfigurationDocument.Current.FontsFolder : null;
			if (!string.IsNullOrEmpty(fontDir))
			{
				number = 0;
				while (System.IO.File.Exists(Path.Combine(fontDir, "fnt" + (number > 0 ? number.ToString() : "") + exp))) 
				{
					number++;
				}
			}
			return ("fnt" + (number > 0 ? number.ToString() : "") + exp).ToLower();
		}
		
		private string m_Comment = "";
		
		[Property(DisplayName = "Prop_Comment", Category = "Prop_Identification", Description = "Prop_CommentDescription", Editor = typeof(UI.Components.PropertyGridEx.CustomTypeConvertors.MultilineStringEditor), HelpTopicPath = "Comment")]
		public string Comment
		{
			get
			{
				return m_Comment;
			}
			set
			{
				m_Comment = value;
				this.OnChanged(false);
			}
		}
		
		protected override FileSystemInfo[] GetDependentFSElements()
		{
			// Unlike the module node, this returns the file even when it does not exist on disk.
			return new[]{new FileInfo(Path.Combine(ConfigurationDocument.Current.FontsFolder, this.FileName))};			
		}
		
		public override System.Windows.Forms.TreeNode GetTreeNode()
		{
			return base.GetTreeNode();
		}
		
		public void FileDelete()
		{
			string pathImgOri = System.IO.Path.Combine(ConfigurationDocument.Current.FontsFolder, this.FileName);
			if (System.IO.File.Exists(pathImgOri))
				System.IO.File.Delete(pathImgOri);
		}
		
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("FONT");
			xmlWriter.WriteAttributeString("ID", this.m_Id);
			// Only the stored name is persisted. The original source path in _initFile is not
			// written.
			xmlWriter.WriteAttributeString("FILENAME", _fileName);
			xmlWriter.WriteAttributeString("COMMENT", this.m_Comment);
			xmlWriter.WriteEndElement();
		}
	}
}
