/*
 * Loads the built-in language vocabulary from Intellisence.xml in the application data folder into
 * static containers. These hold keywords, code constructions, CLASS types with their members, and
 * global variables and methods from the root element. Load fills the types in one pass over the
 * CLASS elements and their members in a second, so a TYPE or RETURNTYPE attribute can name any
 * class, whatever its position; unknown names resolve to L9Type.Undefined. A missing required
 * attribute raises MissingAttributeException. All combines global members, keywords and
 * constructions, while types are exposed separately through Types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Configurator.UI.Utils.L9Structures;
using Configurator.Utils;

namespace Configurator.UI.Utils.ProgramElements
{
    internal static class GlobalL9Elements
    {
        private static readonly NamedElementContainer<L9Keyword> _keywords = new NamedElementContainer<L9Keyword>();
        private static readonly NamedElementContainer<L9Type> _types = new NamedElementContainer<L9Type>();
        private static readonly NamedElementContainer<L9TypeMember> _typeMembers = new NamedElementContainer<L9TypeMember>();
        private static readonly NamedElementContainer<NamedElement> _allElements = new NamedElementContainer<NamedElement>();
        private static readonly NamedElementContainer<L9Construction> _constructions = new NamedElementContainer<L9Construction>();

        /// <summary>
        /// Compared case-insensitively: "EndOfBlock" or "endofblock" map to EndBlock, and any other
        /// value, including null, maps to Other.
        /// </summary>
        private static L9Keyword.PurposeType KeywordPurposeFromString(string purpose)
        {
            if (string.Compare(purpose, "EndOfBlock", true, CultureInfo.InvariantCulture) == 0)
                return L9Keyword.PurposeType.EndBlock;

            return L9Keyword.PurposeType.Other;
        }
        /// <summary>
        /// As an XmlException, it carries the missing attribute's name and the element, whose XML
        /// also appears in the message.
        /// </summary>
        private class MissingAttributeException : XmlException
        {
            public readonly string MissingAttributeName;
            public readonly XElement Element;

            public MissingAttributeException(string missingAttributeName, XElement element)
                : base(string.Format("Missing {0} attribute in node: {1}", missingAttributeName, element))
            {
                this.MissingAttributeName = missingAttributeName;
                this.Element = element;
            }
        }

        /// <summary>
        /// Returns two lists aligned with elements by index. An element with both names keeps them,
        /// and one with a single name uses it in both lists. One with neither gets defaults built
        /// from the given prefixes and its 1-based position, made unique against names already seen
        /// with IgnoreCaseStringComparer.
        /// </summary>
        static private void SafeGetNamesOfElements(IList<XElement> elements, out List<string> englishNames, out List<string> russianNames, string defaultEnglishName, string defaultRussianName)
        {
            englishNames = new List<string>();
            russianNames = new List<string>();

            var presented = new HashSet<string>(new IgnoreCaseStringComparer());
            for (int i = 0; i < elements.Count; i++)
            {
                var element = elements[i];
                XAttribute engAttr = element.Attribute("ENGLISHNAME");
                XAttribute rusAttr = element.Attribute("RUSSIANNAME");

                if (engAttr != null && rusAttr != null)
                {
                    englishNames.Add(engAttr.Value);
                    russianNames.Add(rusAttr.Value);

                    presented.Add(engAttr.Value);
                    presented.Add(rusAttr.Value);
                }
                else if (engAttr != null)
                {
                    englishNames.Add(engAttr.Value);
                    russianNames.Add(engAttr.Value);
                    presented.Add(engAttr.Value);
                }
                else if (rusAttr != null)
                {
                    englishNames.Add(rusAttr.Value);
                    russianNames.Add(rusAttr.Value);
                    presented.Add(rusAttr.Value);
                }
                else
                {
                    // Example: the third element has no names and "parameter3" was used earlier,
                    // so the English default becomes "parameter3_2" (then _3, and so on).
                    // "параметр3" is kept if it is unused.
                    var defaultNames = new string[] { defaultEnglishName + (i + 1), defaultRussianName + (i + 1) };
                    var nameLists = new List<string>[] { englishNames, russianNames };
                    for (int j = 0; j < defaultNames.Length; j++)
                    {
                        int k = 2;
                        string name = defaultNames[j];
                        // Only names from earlier elements and defaults already chosen are
                        // checked, not names on later elements.
                        while (presented.Contains(name))
                        {
                            name = string.Format("{0}_{1}", defaultNames[j], k);
                            k++;
                        }
                        nameLists[j].Add(name);
                        presented.Add(name);
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to Undefined instead of failing, so an unknown type name gives an untyped
        /// member.
        /// </summary>
        private static L9Type GetType(string typeName)
        {
            if (_types.Contains(typeName))
                return _types[typeName];

            return L9Type.Undefined;
        }

        private static string EnglishNameOf(XElement namedElement)
        {
            return GetAttribute(namedElement, "ENGLISHNAME");
        }

        private static string RussianNameOf(XElement namedElement)
        {
            return GetAttribute(namedElement, "RUSSIANNAME");
        }

        /// <summary>
        /// When throwException is false, an absent attribute yields null instead of an exception;
        /// GetDescriptionKeyOrDefault relies on this.
        /// </summary>
        private static string GetAttribute(XElement namedElement, string attribName, bool throwException = true)
        {
            XAttribute engAttr = namedElement.Attribute(attribName);
            if (engAttr == null)
            {
                if (throwException)
                {
                    throw new MissingAttributeException(attribName, namedElement);
                }
                else
                {
                    return null;
                }
            }
            return engAttr.Value;
        }

        public static void Load()
        {
            {
                // XDocument.Load throws if the file is missing or is not well-formed XML.
                XDocument intellisence = XDocument.Load(System.IO.Path.Combine(Settings.ApplicationDataFolder, "Intellisence.xml"));
                XElement globalElements = intellisence.Element("GLOBALELEMENTS");
                if (globalElements == null) throw new XmlException("Missing GLOBALELEMENTS node");
                if (globalElements.Attribute("UNDEFINEDTYPENAME") == null) throw new MissingAttributeException("UNDEFINEDTYPENAME", globalElements);

                _types.Add(L9Type.Undefined, new string[] { globalElements.Attribute("UNDEFINEDTYPENAME").Name.LocalName });

                // Keywords
                foreach (XElement element in globalElements.Elements("KEYWORDS"))
                {
                    // The default purpose is read from the KEYWORDS group, falling back to the
                    // root element.
                    XAttribute elementDefaultPurposeAttrib = element.Attribute("DEFAULTPURPOSE") ?? globalElements.Attribute("DEFAULTPURPOSE");
                    // A keyword's own PURPOSE overrides this group default; with no attribute at
                    // any level, the purpose is Other.
                    L9Keyword.PurposeType groupPurpose = elementDefaultPurposeAttrib == null ? L9Keyword.PurposeType.Other : KeywordPurposeFromString(elementDefaultPurposeAttrib.Value);

                    foreach (XElement keyword in element.Elements("KEYWORD"))
                    {
                        XAttribute purposeAttrib = keyword.Attribute("PURPOSE");
                        _keywords.Add(
                            new L9Keyword(EnglishNameOf(keyword), RussianNameOf(keyword), purposeAttrib == null ? groupPurpose : KeywordPurposeFromString(purposeAttrib.Value), GetDescriptionKeyOrDefault(keyword)));
                    }
                }

                // Constructions
                foreach (XElement construction in globalElements.Element("CONSTRUCTIONS").Elements("CONSTRUCTION"))
                {
                    // All four body attributes are required, and L9Construction turns each body
                    // into text plus a selection.
                    _constructions.Add(new L9Construction(EnglishNameOf(construction), RussianNameOf(construction),
                                                          GetAttribute(construction, "ENGLISHBODY"), 
                                                          GetAttribute(construction, "ENGLISHBODYALT"),
                                                          GetAttribute(construction, "RUSSIANBODY"),
                                                          GetAttribute(construction, "RUSSIANBODYALT"),
                                                          GetDescriptionKeyOrDefault(construction)));
                }

                // Types
                foreach (XElement clss in globalElements.Elements("CLASS"))
                {
                    // This first pass registers every class before any member is read, so members
                    // can refer to classes declared later in the file.
                    _types.Add(new L9Type(EnglishNameOf(clss), RussianNameOf(clss)));
                }

                // Members
                foreach (XElement clss in globalElements.Elements("CLASS"))
                {
                    // Classes are looked up by English name here.
                    L9Type type = _types[EnglishNameOf(clss)];
                    type.Members.AddRange(GetVariables(clss).Cast<L9TypeMember>());
                    type.Members.AddRange(GetMethods(clss).Cast<L9TypeMember>());
                }
                // Variables and methods declared directly under the root become global members,
                // not members of any type.
                _typeMembers.AddRange(GetVariables(globalElements).Cast<L9TypeMember>());
                _typeMembers.AddRange(GetMethods(globalElements).Cast<L9TypeMember>());

                // Types themselves are not added to All.
                _allElements.AddRange(_typeMembers.Cast<NamedElement>());
                _allElements.AddRange(_keywords.Cast<NamedElement>());
                _allElements.AddRange(_constructions.Cast<NamedElement>());
            }
        }

        /// <summary>
        /// Returns null when DESCRIPTIONKEY is absent.
        /// </summary>
        private static string GetDescriptionKeyOrDefault(XElement namedElement)
        {
            return GetAttribute(namedElement, "DESCRIPTIONKEY", false);
        }

        /// <summary>
        /// Each VARIABLE needs TYPE and both names, since EnglishNameOf and RussianNameOf throw
        /// when either is absent.
        /// </summary>
        private static IEnumerable<L9Variable> GetVariables(XElement variablesContainer)
        {
            var varList = new List<L9Variable>();

            foreach (XElement element in variablesContainer.Elements("VARIABLE"))
            {
                XAttribute typeAttribute = element.Attribute("TYPE");
                if (typeAttribute == null)
                    throw new MissingAttributeException("TYPE", element);

                varList.Add(new L9Variable(EnglishNameOf(element), RussianNameOf(element), GetType(typeAttribute.Value),
                                           GetDescriptionKeyOrDefault(element)));
            }

            return varList;
        }

        /// <summary>
        /// Unlike variables, parameters may omit names because SafeGetNamesOfElements supplies
        /// them. The index i pairs each element with its names.
        /// </summary>
        private static IEnumerable<L9Variable> GetParameters(XElement parametersContainer)
        {
            List<L9Variable> paramsList = new List<L9Variable>();

            List<string> englishNames, russianNames;
            var elements = new List<XElement>(parametersContainer.Elements("PARAMETER"));
            SafeGetNamesOfElements(elements, out englishNames, out russianNames, "parameter", "параметр");
            for (int i = 0; i < elements.Count; i++)
            {
                XAttribute typeAttrib = elements[i].Attribute("TYPE");
                if (typeAttrib == null)
                    throw new MissingAttributeException("TYPE", elements[i]);

                paramsList.Add(new L9Variable(englishNames[i], russianNames[i], GetType(typeAttrib.Value),
                                              GetDescriptionKeyOrDefault(elements[i])));
            }

            return paramsList;
        }

        /// <summary>
        /// In the result, all PROCEDURE elements come before all FUNCTION elements, whatever their
        /// order in the file. Functions also require RETURNTYPE.
        /// </summary>
        private static IEnumerable<L9Method> GetMethods(XElement methodsContainer)
        {
            var methodsList = new List<L9Method>();

            foreach (XElement procedure in methodsContainer.Elements("PROCEDURE"))
            {
                methodsList.Add(new L9Procedure(EnglishNameOf(procedure), RussianNameOf(procedure),
                                                GetParameters(procedure), GetDescriptionKeyOrDefault(procedure)));
            }
            foreach (XElement function in methodsContainer.Elements("FUNCTION"))
            {
                XAttribute returnTypeAttrib = function.Attribute("RETURNTYPE");
                if (returnTypeAttrib == null)
                    throw new MissingAttributeException("RETURNTYPE", function);

                methodsList.Add(new L9Function(EnglishNameOf(function), RussianNameOf(function),
                                                  GetType(returnTypeAttrib.Value), GetParameters(function),
                                                  GetDescriptionKeyOrDefault(function)));
            }
            return methodsList;
        }

        /// <summary>
        /// Read-only views over the loaded containers; they are empty until Load has run.
        /// </summary>
        public static NamedElementReadOnlyContainer<NamedElement> All { get { return _allElements.AsReadOnly(); } }

        public static NamedElementReadOnlyContainer<L9Type> Types { get { return _types.AsReadOnly(); } }
    }
}
