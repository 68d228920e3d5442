/*
 * Builds the dialog entirely in code: a message, a list with one line per bad catalog number, and
 * two buttons whose DialogResult values close the dialog and report the choice. The caller acts on
 * that result; the form itself renames nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Configurator.Configuration;

namespace Configurator.UI.Forms
{
    /// <summary>
    /// Lists the catalogs whose head table name does not hold the catalog number and asks whether
    /// to rename them to "CH0" and the number: OK renames, Cancel keeps the names.
    /// </summary>
    public class ErrMainXml : Form
    {
        public ErrMainXml(List<int> badCatalogNumbers, Dictionary<int, ConfigurationDocument.Id_TableName> catalogs)
        {
            Text = Program.Language["ErrMainXml_Caption"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 260);

            var message = new Label
            {
                Text = Program.Language["ErrMainXml_Message"],
                Location = new Point(12, 12),
                Size = new Size(396, 40)
            };

            var list = new ListBox { Location = new Point(12, 56), Size = new Size(396, 150) };
            // Each number in badCatalogNumbers must be a key of catalogs, or the indexer throws
            // KeyNotFoundException.
            foreach (int number in badCatalogNumbers)
            {
                ConfigurationDocument.Id_TableName catalog = catalogs[number];
                // Example: number 7 with id 12 and table name TBL is listed as '12: TBL -> CH07',
                // the number written without padding.
                list.Items.Add(string.Format("{0}: {1} -> CH0{2}", catalog.id, catalog.tableName, number));
            }

            var rename = new Button
            {
                Name = "btnRename",
                Text = Program.Language["ErrMainXml_Rename"],
                DialogResult = DialogResult.OK,
                Location = new Point(252, 220),
                Size = new Size(75, 27)
            };
            var cancel = new Button
            {
                Name = "btnCancel",
                Text = Program.Language["btnCancel"],
                DialogResult = DialogResult.Cancel,
                Location = new Point(333, 220),
                Size = new Size(75, 27)
            };

            Controls.AddRange(new Control[] { message, list, rename, cancel });
            // Enter presses the rename button and Escape the cancel button, so the keyboard gives
            // the same two outcomes as the mouse; closing the dialog by its title bar also yields
            // Cancel.
            AcceptButton = rename;
            CancelButton = cancel;
        }
    }
}
