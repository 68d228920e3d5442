/*
 * Represents a form node in the configuration tree and works out from where it sits in the tree
 * whether it is predefined. A form under a Document, Catalog or ReportForm is predefined; any
 * other form is a dialog form. That one check drives deletion, the help path and help topic, and
 * the nested type converter. Create builds a new form with a fresh module file name and, when
 * sizes exist, one initial design.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Utils;
using Configurator.Utils;

namespace Configurator.Configuration
{
    [TypeConverter(typeof(ConfigurationElementForm.ConfigurationElementFormClassTypeConverter))]
	public class ConfigurationElementForm : ConfigurationForm, IPropertyHelpBase, ISupportsContextHelp
	{
		#region Constructors

		// НуженКонструктор без параметра для рефлексии!
		public ConfigurationElementForm()
		{}

		/// <summary>
		/// Predefined forms cannot be deleted; dialog forms can.
		/// </summary>
		public override bool CanDelete
		{
			get { return !IsPredefined(); }
		}

		public ConfigurationElementForm(string name)
			: base(name)
		{

		}

		#endregion Constructors


		public bool IsPredefined()
		{
			return NodeUtilities.HasParent<Document>(this) || NodeUtilities.HasParent<Catalog>(this) || NodeUtilities.HasParent<ReportForm>(this);
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
		}

		/// <summary>
		/// Walks up from this form, itself included, and stops at the first node that has a
		/// "Tables" child. The table with tableId is looked up only there, and its child nodes are
		/// returned. Returns null when no node on the path has "Tables".
		/// </summary>
		public INodeCollection GetRequisiteCollection(string tableId)
		{
			for (INode node = this; node != null; node = node.Parent)
			{
				if (node["Tables"] != null)
					return (node["Tables"].Nodes as ConfigurationNodeCollection).GetById(tableId).Nodes;
			}
			return null;
		}

		public static ConfigurationElementForm Create()
		{
			var form = new ConfigurationElementForm();
			// A new GUID plus the module extension gives each new form its own module file name.
			// When the current document defines no sizes, the form starts with no design.
			form.Module = Guid.NewGuid().ToString() + Settings.ModuleExtension;
			FormSize[] sizes = ConfigurationDocument.Current.GetSizes();
			if (sizes != null && sizes.Length > 0)
				form.Nodes.Add(new FormDesign(Program.Language["Design1"], sizes[0].Id));
			return form;
		}

		#region IPropertyHelpBase Members

		public string PropertyHelpBasePath
		{
			get
			{
				// Example: a predefined form with Id "ListForm" gets "...Forms.Form.ListForm",
				// while every dialog form shares "...Forms.Form.DialogForm".
				string pathPrefix = "Configurator.ConfigurationTree.Forms.Form.";
				if (IsPredefined())
				{
					pathPrefix += Id;
				}
				else
				{
					pathPrefix += "DialogForm";
				}
				return pathPrefix;
			}
		}

		#endregion

		#region ISupportsContextHelp Members

		public HelpCommand GetCommand()
		{

			if (IsPredefined())
			{
				if (Id == "ElementForm")
				{
					return HelpCommand.CreateTopicCommand("ElementForm");
				}
				else if (Id == "DocumentForm")
				{
					return HelpCommand.CreateTopicCommand("DocumentForm");
				}
				else if (Id == "ListForm")
				{
					// A ListForm under a Document gets the document list topic. The Document check
					// comes first, so it wins over a Catalog; other ids, and all dialog forms, get
					// null.
					if (NodeUtilities.FindParent<Document>(this, false) != null)
					{
						return HelpCommand.CreateTopicCommand("DocumentListForm");
					}
					else if (NodeUtilities.FindParent<Catalog>(this, false) != null)
					{
						return HelpCommand.CreateTopicCommand("ListForm");
					}
				}
			}
			return null;
		}

		#endregion

		private class ConfigurationElementFormClassTypeConverter : CommonTypeConverter
		{
			/// <summary>
			/// Expects value to be a PropertyBag that wraps a ConfigurationElementForm. Each
			/// descriptor is rewrapped with a copy of its attributes, and the result is sorted and
			/// keeps the original collection's read-only flag.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				var element = (value as PropertyBag).Value as ConfigurationElementForm;
				PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(value, attributes);
				var propertyDescriptorList = new System.Collections.Generic.List<PropertyDescriptor>();
				foreach (PropertyDescriptor descriptor in propertyDescriptorCollection)
				{
					var attributeList = new System.Collections.Generic.List<Attribute>(descriptor.Attributes.OfType<Attribute>());
					// Only Id is changed, and only for predefined forms, so the grid shows their
					// Id as not editable.
					if (descriptor.Name == "Id" && element.IsPredefined())
					{
						attributeList.Add(ReadOnlyAttribute.Yes);
					}
					Attribute[] attributesArray = attributeList.ToArray();
					propertyDescriptorList.Add(new CustomPropertyDescriptor(descriptor, attributesArray));
				}
				return Sort(new PropertyDescriptorCollection(propertyDescriptorList.ToArray(), ((System.Collections.IList)propertyDescriptorCollection).IsReadOnly));
			}
		}
	}
}
