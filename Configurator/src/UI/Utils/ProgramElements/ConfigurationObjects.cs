/*
 * Supplies code completion with global variables describing the loaded configuration: catalogs,
 * documents, enumerations, numerators, constants, form groups, global modules and a ModulesName
 * grouping. Their types are ConfigurationObjectsType instances. Each such type, when its Members
 * getter is read, lists one variable per child node of a configuration group. Each type follows
 * ConfigurationDocument.Current through the static CurrentConfigurationChanged event and its
 * group's Changed event, and either event marks it stale. A rebuild also appends the members of a
 * same-named entry from GlobalL9Elements.All, which is only found once GlobalL9Elements.Load has
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Configurator.Configuration;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Utils.ProgramElements
{
    internal static class ConfigurationObjects
    {
        /// <summary>
        /// Type given to each catalog under ModulesName.Catalogs, with ElementForm and ListForm
        /// members, both of undefined type.
        /// </summary>
        private static readonly L9Type CatalogType = new L9Type(
                "#CatalogName",
                "#ИмяСправочника",
                new L9TypeMember[] {
                    new L9Variable("ElementForm",
                                   "ФормаЭлемента", L9Type.Undefined),
                    new L9Variable("ListForm",
                                   "ФормаСписка", L9Type.Undefined),
                });

        private static readonly L9Type DocumentType = new L9Type(
                "#DocumentName",
                "#ИмяДокумента",
                new L9TypeMember[] {
                    new L9Variable("DocumentForm",
                                   "ФормаДокумента", L9Type.Undefined),
                    new L9Variable("ListForm",
                                   "ФормаСписка", L9Type.Undefined),
                });

        /// <summary>
        /// Both catalog types read the same group. CatalogsType types each catalog as CatalogType,
        /// while CatalogsTypeStr uses the default factory, so catalogs reached through the Catalogs
        /// global have no form members.
        /// </summary>
        private static readonly L9Type CatalogsType = new ConfigurationObjectsType<Catalog>(
                "#Catalogs",
                "#Справочники",
                configuration => configuration.Catalogs,
                catalog => new L9Variable(catalog.Id, catalog.Id, CatalogType));

        private static readonly L9Type CatalogsTypeStr = new ConfigurationObjectsType<Catalog>(
                "#Catalogs",
                "#Справочники",
                configuration => configuration.Catalogs);

        private static readonly L9Type DocumentsType = new ConfigurationObjectsType<Document>(
                "#Documents",
                "#Документы",
                configuration => configuration.Documents,
                document => new L9Variable(document.Id, document.Id, DocumentType));

        private static readonly L9Type DocumentsTypeStr = new ConfigurationObjectsType<Document>(
                "#Documents",
                "#Документы",
                configuration => configuration.Documents,
                document => new L9Variable(document.Id, document.Id, DocumentType));

        private static readonly L9Type NumeratorsType = new ConfigurationObjectsType<Numerator>(
                "#Numerators",
                "#Нумераторы",
                configuration => configuration.Numerators);

        /// <summary>
        /// Each constant becomes a variable of its own "#Constant" type, built by
        /// MakeConstantVariable.
        /// </summary>
        private static readonly L9Type ConstantsType = new ConfigurationObjectsType<Constant>(
                "#Constants",
                "#Константы",
                configuration => configuration.Constants, MakeConstantVariable);

        /// <summary>
        /// Caches one element type per Enumeration object. GetValue below creates the type on first
        /// use, and the entry lives only as long as that enumeration object.
        /// </summary>
        private static readonly ConditionalWeakTable<Enumeration, L9Type> EnumerationElementTypes = new ConditionalWeakTable<Enumeration, L9Type>();

        /// <summary>
        /// Each enumeration becomes a variable whose type, built by the parent-bound constructor,
        /// lists that enumeration's EnumerationElement children.
        /// </summary>
        private static readonly L9Type EnumerationsType = new ConfigurationObjectsType<Enumeration>(
                "Enumerations",
                "Перечисления",
                configuration => configuration.Enumerations,
                enumeration => new L9Variable(enumeration.Id, enumeration.Id, EnumerationElementTypes.GetValue(enumeration, e => new ConfigurationObjectsType<EnumerationElement>(e))));

        private static readonly L9Type DialogFormsType = new ConfigurationObjectsType<ConfigurationModule>(
                "#DialogForms",
                "#ФормыДиалогов",
                configuration => configuration.Forms.DialogForms);

        private static readonly L9Type ReportFormsType = new ConfigurationObjectsType<ConfigurationModule>(
                "#ReportForms",
                "#ФормыОтчетов",
                configuration => configuration.Forms.ReportForms);

        private static readonly L9Type GlobalModulesType = new ConfigurationObjectsType<ConfigurationModule>(
                "#GlobalModules",
                "#ГлобальныеМодули",
                configuration => configuration.GlobalModules);

        private static readonly L9Variable Catalogs =
            new L9Variable(
            "Catalogs",
            "Справочники", CatalogsTypeStr);


        private static readonly L9Variable Documents =
            new L9Variable("Documents",
                           "Документы", DocumentsTypeStr);

        private static readonly L9Variable Enumerations =
            new L9Variable("Enumerations",
                           "Перечисления", EnumerationsType);

        private static readonly L9Variable Numerators =
            new L9Variable("Numerators",
                           "Нумераторы", NumeratorsType);

        private static readonly L9Variable Constants =
            new L9Variable("Constants",
                           "Константы", ConstantsType);

        private static readonly L9Variable DialogForms =
            new L9Variable("DialogForms",
                           "ФормыДиалогов", DialogFormsType);

        private static readonly L9Variable ReportForms =
            new L9Variable("ReportForms",
                           "ФормыОтчетов", ReportFormsType);

        private static readonly L9Variable GlobalModules =
             new L9Variable("Global",
                            "ГлобальныеМодули", GlobalModulesType);

        /// <summary>
        /// Here Catalogs and Documents use the form-typed variants, while the dialog-form,
        /// report-form and global-module variables are the same instances listed in _globals.
        /// </summary>
        private static readonly L9Variable ModulesNames =
            new L9Variable("ModulesName",
                           "ИменаМодулей", 
                           new L9Type("#ModulesName",
                                      "#ИменаМодулей",
                                      new L9TypeMember[] {
                                          new L9Variable("Catalogs", "Справочники", CatalogsType),
                                          new L9Variable("Documents", "Документы", DocumentsType),
                                          DialogForms, ReportForms, GlobalModules }));

        /// <summary>
        /// Nine globals. The Catalogs and Documents members of ModulesNames are separate variables
        /// from the first two entries.
        /// </summary>
        private static readonly List<L9Variable> _globals = new List<L9Variable>
            {
                Catalogs,
                Documents,
                Enumerations,
                Numerators,
                Constants,
                DialogForms,
                ReportForms,
                GlobalModules,
                ModulesNames,
            };

        /// <summary>
        /// Read-only view, so callers cannot add or remove globals.
        /// </summary>
        public static IEnumerable<L9Variable> Globals { get { return _globals.AsReadOnly(); } }

        /// <summary>
        /// Builds a new Get and Set pair for each constant. Both return the undefined type; Get
        /// takes no parameters and Set takes one, Value.
        /// </summary>
        private static L9Variable MakeConstantVariable(Constant constant)
        {
            L9Method get = new L9Function("Get", "Получить",
                          L9Type.Undefined, new L9Variable[] {}, "Intellisence_ConstantGet");
            L9Method set = new L9Function("Set", "Установить",
                          L9Type.Undefined, new L9Variable[] {new L9Variable("Value",
                          "Значение", L9Type.Undefined, "Intellisence_ConstantSet_Value")}, "Intellisence_ConstantSet");

            return new L9Variable(constant.Id, constant.Id, new L9Type("#Constant", "#Константа", get, set));
        }

        /// <summary>
        /// L9Type whose members mirror the TNode children of one configuration node group and are
        /// rebuilt on demand.
        /// </summary>
        private class ConfigurationObjectsType<TNode> : L9Type
            where TNode : ConfigurationNode
        {
            /// <summary>
            /// Picks the group out of a configuration document. It stays null for the parent-bound
            /// constructor, which never rebinds.
            /// </summary>
            private readonly Func<ConfigurationDocument, ConfigurationNode> _getNodesGroup;
            ConfigurationNode _nodesGroup = null;
            private bool _needUpdate = true;
            /// <summary>
            /// Default factory: a variable named only by the node's Id.
            /// </summary>
            private readonly Func<TNode, L9Variable> _createVariable = node => new L9Variable(node.Id);

            public ConfigurationObjectsType(string englishName, string russianName, Func<ConfigurationDocument, ConfigurationNode> getNodesGroup, Func<TNode, L9Variable> createVariable = null)
                : base(englishName, russianName)
            {
                if (createVariable != null) _createVariable = createVariable;
                _getNodesGroup = getNodesGroup;

                // Binds to the current configuration now, and again each time it changes.
                ConfigurationDocument.CurrentConfigurationChanged += (s, ea) => CurrentConfigurationChanged();
                CurrentConfigurationChanged();
            }

            /// <summary>
            /// Bound to one fixed node and not subscribed to configuration changes. _needUpdate
            /// starts true, so the first Members read builds the list. The type name is made from
            /// the parent's full path joined with "_".
            /// </summary>
            public ConfigurationObjectsType(ConfigurationNode parent)
                : base("#Variable type of configuration node: " 
                        + parent.GetFullPath("_"), 
                       "Тип переменной узла конфигурации: " 
                        + parent.GetFullPath("_"))
            {
                _nodesGroup = parent;
                _nodesGroup.Changed += NodesGroup_Changed;
            }

            /// <summary>
            /// Detaches from the old group first, so its later Changed events no longer mark this
            /// type stale. It then attaches to the new configuration's group, or to none when no
            /// configuration is open.
            /// </summary>
            private void CurrentConfigurationChanged()
            {
                _needUpdate = true;
                if (_nodesGroup != null)
                    _nodesGroup.Changed -= NodesGroup_Changed;

                if (ConfigurationDocument.Current != null)
                {
                    _nodesGroup = _getNodesGroup(ConfigurationDocument.Current);
                    _nodesGroup.Changed += NodesGroup_Changed;
                }
                else
                {
                    _nodesGroup = null;
                }
            }

            private void NodesGroup_Changed(object sender, EventArgs e)
            {
                _needUpdate = true;
            }

            /// <summary>
            /// Clears and refills the inherited list. It first adds one variable per TNode child of
            /// the group, or none when unbound, then the members of a matching L9Variable from
            /// GlobalL9Elements.All.
            /// </summary>
            private void UpdateMembers()
            {
                base.Members.Clear();

                if (_nodesGroup != null)
                    base.Members.AddRange(_nodesGroup.FindChildren<TNode>().Select(n => (L9TypeMember)_createVariable(n)));

                L9Variable instance = null;

                // Tries EnglishName and then RussianName; an entry that is not an L9Variable
                // counts as absent.
                if (GlobalL9Elements.All.Contains(EnglishName)) instance = GlobalL9Elements.All[EnglishName] as L9Variable;
                if (instance == null && GlobalL9Elements.All.Contains(RussianName)) instance = GlobalL9Elements.All[RussianName] as L9Variable;
                if (instance != null)
                {
                    base.Members.AddRange(instance.GetReturnType().Members);
                    // The description key is copied only when the global entry has one, so an
                    // existing key is otherwise kept.
                    if (!string.IsNullOrEmpty(instance.DescriptionKey))
                    {
                        this.DescriptionKey = instance.DescriptionKey;
                    }
                }

            }

            /// <summary>
            /// Calls UpdateMembers whenever _needUpdate is set, then returns the inherited list.
            /// </summary>
            public override NamedElementContainer<L9TypeMember> Members
            {
                get
                {
                    if (_needUpdate)
                        UpdateMembers();
                    return base.Members;
                }
            }
        }
    }
}
