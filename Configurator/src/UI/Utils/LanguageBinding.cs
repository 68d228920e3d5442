/*
 * Markup extension that supplies localized text for Key. Its first value comes from
 * ProvideValueInternal, and each Program.LanguageChanged pushes a new value through UpdateValue.
 * An empty Key yields an empty string. If no language table is loaded, the text is the placeholder
 * "<Id: key>".
 */
using System;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
    internal class LanguageBinding : UpdatableMarkupExtension
    {
        public LanguageBinding()
        {
            // Each instance listens to the static language event, so its target text is replaced
            // whenever the interface language changes, until its target is gone.
            Program.LanguageChanged += new EventHandler(Program_LanguageChanged);
        }

        private void Program_LanguageChanged(object sender, EventArgs e)
        {
            // Once the target is gone, the handler unsubscribes itself, so the static event stops
            // keeping this instance alive.
            if (!TargetAlive)
            {
                Program.LanguageChanged -= Program_LanguageChanged;
                return;
            }
            String example = String.Empty;

            if (!String.IsNullOrEmpty(Key))
            {
                if (Program.Language != null)
                {
                    example = Program.Language[Key];
                }
                else
                {
                    example = FormatKey(Key);
                }
            }

            UpdateValue(example);
        }

        public String Key
        {
            get;
            set;
        }

        protected override Object ProvideValueInternal(IServiceProvider serviceProvider)
        {
            if (String.IsNullOrEmpty(Key))
            {
                return String.Empty;
            }

            if (Program.Language != null)
            {
                return Program.Language[Key];
            }
            else
            {
                return FormatKey(Key);
            }
        }

        /// <summary>
        /// For example, the key "btnOk" produces "&lt;Id: btnOk&gt;".
        /// </summary>
        private String FormatKey(String key)
        {
            return String.Format("<Id: {0}>", key);
        }
    }
}
