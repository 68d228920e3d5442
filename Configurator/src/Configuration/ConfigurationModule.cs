/*
 * Represents a configuration tree node that owns one script module file and a collection of form
 * elements. Changes to the comment, to the element collection, or calls to either Notify method
 * all mark the node changed through OnChanged(false). Create builds a node with a GUID-based
 * module name and creates the empty file on disk. WriteModuleXml describes the module by its
 * underscore-joined tree path, its source name and its binary name. GetDependentFSElements reports
 * the module file from the owning document's modules folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Compilation;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.Utils;
using ICSharpCode.SharpZipLib.Zip;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	public class ConfigurationModule : ConfigurationNode, IFormElementContainer
	{
		public ConfigurationModule() : base()
		{
			// Both constructors set the same image index, create the element collection owned by
			// this node, and subscribe to it. Any new constructor must do all three.
			m_ImgIndex = 46;
			_formElements = new FormControlCollection(this);
			SubscribeForEvents();
		}
		public ConfigurationModule(string id) : base(id)
		{
			m_ImgIndex = 46;
			_formElements = new FormControlCollection(this);
			SubscribeForEvents();
		}
		private void SubscribeForEvents()
		{
			// Adding or removing form elements marks the module as changed without the flag
			// OnChanged(true) would pass.
			this._formElements.CollectionChanged += new EventHandler<FormElementsChangedEventArgs>(delegate {
				this.OnChanged(false);
			});
		}

		private string _comment = "";

		[UI.Components.PropertyGridEx.Property(DisplayName = "Prop_Comment", Category = "Prop_Identification", Description = "Prop_CommentDescription", Editor = typeof(UI.Components.PropertyGridEx.CustomTypeConvertors.MultilineStringEditor), HelpTopicPath = "Comment")]
		public string Comment
		{
			get { return _comment; }
			set
			{
				_comment = value;
				this.OnChanged(false);
			}
		}

		public void NotifyModuleTextChanged()
		{
			this.OnChanged(false);
		}

		public void NotifyFormElementChanged()
		{
			this.OnChanged(false);
		}

		private string _module;
		
		public string Module
		{
			get 
			{
				return _module;
			}			
			set
			{
				_module = value;
			}
		}
		
		public string BinModule
		{
			get
			{
				// Takes the module name without its extension and appends the compiled extension,
				// so "abc.src" becomes "abc" plus BinaryExtention. When no module is set,
				// GetFileNameWithoutExtension(null) yields null and only the extension remains.
				return Path.GetFileNameWithoutExtension(this._module) + CompilationSettings.BinaryExtention;
			}
		}
		
		public static ConfigurationModule Create(string id, string path)
		{
			ConfigurationModule mod = new ConfigurationModule(id);
			mod.Module = Guid.NewGuid().ToString() + Settings.ModuleExtension;
			// File.Create returns an open stream, which is closed at once so the file is not
			// locked. An existing file of that name would be truncated.
			System.IO.File.Create(path + "\\" + mod.Module).Close();
			return mod;
		}
		
		public virtual void WriteModuleXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("MODULE");
			// ID is lower-cased, while CONFIGID keeps the original casing of the same path.
			xmlWriter.WriteAttributeString("ID", this.GetFullPath("_").ToLower());
			xmlWriter.WriteAttributeString("CONFIGID", this.GetFullPath("_"));
			xmlWriter.WriteAttributeString("SOURCE", Module);
			xmlWriter.WriteAttributeString("BIN", this.BinModule.ToLower());
			xmlWriter.WriteEndElement();
		}
		
		
		public static ConfigurationModule Current { get; set;}

		private readonly FormControlCollection _formElements;

		public FormControlCollection Elements
		{
			get { return _formElements; }
		}

		protected override FileSystemInfo[] GetDependentFSElements()
		{
			// Requires the node to sit under a ConfigurationDocument, because FindParent's result
			// is dereferenced directly.
			var file = new FileInfo(Path.Combine(NodeUtilities.FindParent<ConfigurationDocument>(this, false).ModulesFolder, this.Module));
			// A missing module file yields null rather than an empty array.
			return file.Exists ? new[] { file } : null;
		}
	}
}
