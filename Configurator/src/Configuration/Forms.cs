/*
 * Fixed, undeletable "Forms" node whose tree text comes from the current tree language. Create
 * fills it with a form-size group holding two QVGA sizes, a dialog-form group and a report-form
 * group. The three accessor properties find those groups again by exact runtime type, and
 * GetCommand links the node to the "Form" help topic.
 */
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
    /// <summary>
    /// Представление коллекции форм приложения
    /// </summary>
    public class Forms : ConfigurationNode, ISupportsContextHelp
    {
        /// <summary>
        /// Инициализация свойств класса
        /// </summary>
        public Forms()
            : base()
        {
            m_ImgIndex = 14;
            m_Id = "Forms";
        }

        public override bool CanDelete
        {
            get { return false; }
        }

        /// <summary>
        /// Группа атрибутов отчетов
        /// </summary>
        public ReportFormGroup ReportForms
        {
            get
            {
                foreach (var node in this.Nodes)
                {
                    // Matches the exact type only, so an instance of a subclass is not returned;
                    // the first match wins, and null is returned when no such child exists.
                    if (node.GetType() == typeof(ReportFormGroup))
                        return (ReportFormGroup)node;
                }

                return null;
            }
        }

        public FormSizesGroup FormSizes
        {
            get
            {
                foreach (var node in this.Nodes)
                {
                    if (node.GetType() == typeof(FormSizesGroup))
                        return (FormSizesGroup)node;
                }

                return null;
            }
        }

        public DialogFormGroup DialogForms
        {
            get
            {
                foreach (var node in this.Nodes)
                {
                    if (node.GetType() == typeof(DialogFormGroup))
                        return (DialogFormGroup)node;
                }

                return null;
            }            
        }

       
        public static Forms Create()
        {
            var result = new Forms();

            var sizeGroup = new FormSizesGroup();
            // Portrait is 240×268 and landscape is 320×188, with labels taken from the localized
            // strings.
            sizeGroup.Nodes.Add(new FormSize(Program.Language["QVGA_Portrait"], 240, 268, true));
            sizeGroup.Nodes.Add(new FormSize(Program.Language["QVGA_Landscape"], 320, 188, true));
            result.Nodes.Add(sizeGroup);

            result.Nodes.Add(new DialogFormGroup());
            result.Nodes.Add(new ReportFormGroup());

            return result;
        }

        public override string Text
        {
            get { return ConfigurationTreeLanguage.GetCurrentLanguage().Forms; }
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Form");
        }
    }
}
