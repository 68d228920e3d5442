/*
 * Supplies localized captions for configuration tree folders, built-in type names and related
 * words. Each concrete subclass fills in the abstract strings for one syntax language. Static
 * factories pick the subclass from a SyntaxLanguage value, or from the current settings.
 * GetTypeName uses the type-name and folder captions to turn a stored type id into display text.
 */
using System;
using Configurator.Configuration.TreeLanguages;
using Configurator.Utils;

namespace Configurator.Configuration
{
	public abstract class ConfigurationTreeLanguage
	{
		public static ConfigurationTreeLanguage GetConfigurationTreeLanguage(SyntaxLanguage syntaxLanguage)
		{
			switch (syntaxLanguage) {
				case SyntaxLanguage.Russian: return new RussianTreeLanguage();
				case SyntaxLanguage.English: return new EnglishTreeLanguage();
				// Any language other than Russian or English yields null, so callers must handle a
				// missing tree language.
				default: return null;
			}
		}

		public static ConfigurationTreeLanguage GetCurrentLanguage()
		{
			// Reads the global Settings.Current each call and returns a new instance every time.
			return ConfigurationTreeLanguage.GetConfigurationTreeLanguage(Settings.Current.SyntaxLanguage);
		}

		public string GetTypeName(string typeId)
		{
			// Built-in ids are matched case-insensitively. A null typeId throws
			// NullReferenceException here.
			switch (typeId.ToLower()) {
				case "undefined":
					return this.UndefinedType;
				case "string":
					return this.StringType;
				case "number":
					return this.NumberType;
				case "datetime":
					return this.DateTimeType;
				case "bool":
					return this.BoolType;
				case "picture":
					return this.PictureType;
				default:
					// Object-type ids have the form Prefix.Name. The prefix is replaced by the
					// localized folder caption, so "Catalog.Goods" becomes Catalogs + ".Goods".
					string[] parts = typeId.Split('.');
					// Split always returns at least one element, so an id without a dot such as
					// "Foo" still reaches the prefix switch.
					if (parts.Length >= 1)
						switch (parts[0]) {
							case "Catalog":
								parts[0] = Catalogs;
								break;
							case "Document":
								parts[0] = Documents;
								break;
							case "Enum":
								parts[0] = Enumerations;
								break;
							case "Numerator":
								parts[0] = Numerators;
								break;
							default:
								// An unknown prefix returns the original id untouched instead of
								// rejoining the parts.
								return typeId;
						}
					// Rejoins all parts, so deeper ids keep their tail: "Document.Invoice.X"
					// becomes Documents + ".Invoice.X".
					return string.Join(".", parts);
			}
		}

		/// <summary>
		/// Each subclass must supply every caption below. GetTypeName reads the six type captions
		/// and the Catalogs, Documents, Enumerations and Numerators folder names.
		/// </summary>
		public abstract string Configuration { get; }
		public abstract string GlobalModules { get; }
		public abstract string Constants { get; }
		public abstract string Catalogs { get; }
		public abstract string CatalogElements { get; }
		public abstract string ElementHead { get; }
		public abstract string TableParts { get; }
		public abstract string CatalogElementForms { get; }
		public abstract string CatalogListForm { get; }
		public abstract string CatalogElementForm { get; }
		public abstract string CatalogGroupings { get; }
		public abstract string CatalogGroupForm { get; }
		public abstract string CatalogPrintForms { get; }
		public abstract string CodeRequisite { get; }
		public abstract string NameRequisite { get; }
		public abstract string Documents { get; }
		public abstract string DocumentListForm { get; }
		public abstract string DocumentForm { get; }
		public abstract string Numerators { get; }
		public abstract string Tables { get; }
		public abstract string Enumerations { get; }
		public abstract string Forms { get; }
		public abstract string ScreenSizes { get; }
		public abstract string DialogForms { get; }
		public abstract string ReportForms { get; }
		public abstract string Resources { get; }
		public abstract string Menus { get; }
		public abstract string Images { get; }
		public abstract string Icons { get; }
		public abstract string Dictionaries { get; }
		public abstract string StringType { get; }
		public abstract string NumberType { get; }
		public abstract string DateTimeType { get; }
		public abstract string BoolType { get; }
		public abstract string PictureType { get; }
		public abstract string UndefinedType { get; }
		public abstract string EndFunctionWord { get; }
		public abstract string EndProcedureWord { get; }

		public abstract string Fonts { get; }
	}
}
