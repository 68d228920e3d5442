using System;
using System.Xml;
using Configurator.Utils;

namespace Configurator.Configuration
{
	/// <summary>
	/// A global module that can sit in a folder; its folder data comes from the parent folder when
	/// there is one.
	/// </summary>
	class SecondaryGlobalModule : ConfigurationModule, IFolderContained
	{		
		public static SecondaryGlobalModule Create() 
		{
			return new SecondaryGlobalModule { Module = Guid.NewGuid().ToString() + Settings.ModuleExtension };
		}

		private string _folderId;
		private string _folderComment;
		private View _folderView;

		public string FolderId {
			get {
				// A parent Folder takes priority over the stored value, which is used only when
				// the module is not in a folder.
				return (Parent != null && Parent is Folder) ? Parent.Id : _folderId;
			}
			set {
				_folderId = value;
			}
		}

		public View FolderText {
			get {
				return (Parent != null && Parent is Folder) ? ((Folder)Parent).View : _folderView;
			}
			set {
				_folderView = value;
			}
		}

		public string FolderComment {
			get {
				return (Parent != null && Parent is Folder) ? ((Folder)Parent).Comment : _folderComment;
			}
			set {
				_folderComment = value;
			}
		}
		
		public override void WriteModuleXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("MODULE");
			xmlWriter.WriteAttributeString("ID", this.GetFullPath("_").ToLower());

			xmlWriter.WriteAttributeString("CONFIGID", this.GetFullPath("_"));

			xmlWriter.WriteAttributeString("SOURCE", Module);
			xmlWriter.WriteAttributeString("BIN", this.BinModule.ToLower());

			// Folder attributes are written only when both an id and a view are present.
			if (!string.IsNullOrEmpty(this.FolderId) && this.FolderText != null) {
				xmlWriter.WriteAttributeString("FOLDERID", this.FolderId);
				switch (this.FolderText.Type) {
					case ViewType.Text:
						xmlWriter.WriteAttributeString("FOLDERTEXT", this.FolderText.ToString());
						break;
					case ViewType.Dictionary:
						xmlWriter.WriteAttributeString("FOLDERDICT", this.FolderText.Value);
						break;
				}

				xmlWriter.WriteAttributeString("FOLDERCOMMENT", this.FolderComment);
			}
			// Image lists of the whole configuration are written inside each such module element.
			ConfigurationDocument.Current.WriteImageListsXml(xmlWriter);

			xmlWriter.WriteEndElement();
		}
	}
}
