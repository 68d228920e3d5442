/*
 * Snapshots a grid table's columns and the grid's layout in each design of a form, so a later edit
 * can be undone. The constructor clones the column collection and pairs each design's live grid
 * layout with a copy of it. Rollback puts the cloned columns back on the grid and swaps each live
 * layout for its copy. It then relinks the copy to the grid and each copied column to the restored
 * column with the same id.
 */
using Configurator.Configuration.Design;
using System.Collections.Generic;
using System.Linq;

namespace Configurator.Configuration.FormElements.RollbackUtils
{
    class FormGridTableRollback
    {
        private FormControlCollection _RestoreColumns;
        List<KeyValuePair<DesignBaseTable, DesignBaseTable>> _RestoreDesignGrids;

        private FormGrid _GridTable;

        public FormGridTableRollback(ConfigurationForm form, FormGrid gridTable)
        {
            _GridTable = gridTable;

            _RestoreColumns = (FormControlCollection)gridTable.Elements.Clone();

            _RestoreDesignGrids = new List<KeyValuePair<DesignBaseTable, DesignBaseTable>>();

            //  Копируем дизайны
            foreach (FormDesign formDesign in form.Nodes)
            {
                // Looks the grid up by id in each design; designs that do not contain it are
                // skipped.
                var design = (DesignBaseTable)formDesign.Document.Find(gridTable.Id, null);
                if (design != null)
                    _RestoreDesignGrids.Add(new KeyValuePair<DesignBaseTable, DesignBaseTable>(design, (DesignBaseTable)design.CopyTo()));
            }
        }

        public void Rollback()
        {
            // Columns are restored first, because the relinking below looks them up by id in this
            // collection.
            _GridTable.Elements = _RestoreColumns;

            foreach (var design in _RestoreDesignGrids)
            {
                var container = design.Key.Parent;
                // A layout that is no longer in any container is not restored.
                if (container != null)
                {
                    container.Elements.Remove(design.Key);

                    design.Value.CommonProperty = this._GridTable;
                    foreach (DesignElement column in design.Value.Elements)
                    {
                        // Each copied column is linked to the restored column with the same id, or
                        // to null when none matches.
                        column.CommonProperty = _RestoreColumns.FirstOrDefault(c => c.Id == column.Id);
                    }

                    container.Elements.Add(design.Value);
                }
            }
        }
    }
}
