using System;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Edits the list of catalogs that PPLCatalogManager builds its catalog panels from: the
    /// Catalogs registry key, CatalogCount and the numbered Catalog1..N subkeys (Name, CatalogPath,
    /// ExpansionStatePath, Type). A path given to the constructor, such as a dropped .pplc, is added
    /// as a user catalog. The list is written on OK only; the caller rebuilds the panels then.
    /// </summary>
    public partial class CatalogMaintenanceForm : Form
    {
        /// <summary>
        /// All catalogs live under one key under the application's registry base, with a
        /// CatalogCount value and the numbered subkeys Catalog1..CatalogN.
        /// </summary>
        private static readonly string cKey = PPLMain.cRegistryBase + "Catalogs";

        public CatalogMaintenanceForm(string pAddCatpath)
        {
            InitializeComponent();
            columnType.Items.AddRange(Enum.GetNames(typeof(PPLCatalogForm.CATALOG_TYPE)));
            PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(cKey);
            // A missing Catalogs key reads as zero catalogs, so the grid starts empty.
            int lCount = (lKey == null) ? 0 : Convert.ToInt32(lKey.GetValue("CatalogCount", 0));
            for (int i = 1; i <= lCount; i++)
            {
                // A numbered subkey that cannot be opened is skipped, so its slot is lost. The
                // next OK renumbers the rows from 1 without gaps.
                PPLMain.PPLRegistry.RegistryKey lCatalog = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(cKey + "\\Catalog" + i.ToString());
                if (lCatalog != null)
                    dataGridViewCatalogs.Rows.Add(lCatalog.GetValue("Name", string.Empty), lCatalog.GetValue("Type", "USER"),
                        lCatalog.GetValue("CatalogPath", string.Empty), lCatalog.GetValue("ExpansionStatePath", string.Empty));
            }
            // The extra catalog is added after the stored ones, so it lands last. If its path is
            // already listed, it is not added again.
            if (!String.IsNullOrEmpty(pAddCatpath))
                AddCatalog(pAddCatpath);
        }

        private void AddCatalog(string pPath)
        {
            foreach (DataGridViewRow lRow in dataGridViewCatalogs.Rows)
            {
                // Column 2 holds the catalog path. Matching is ordinal and ignores case, so
                // "C:\A.pplc" and "c:\a.pplc" count as the same catalog.
                if (String.Equals(lRow.Cells[2].Value as string, pPath, StringComparison.OrdinalIgnoreCase))
                    return;
            }
            string lName = Path.GetFileNameWithoutExtension(pPath);
            // Expansion states are kept per user, as for the default catalogs.
            string lExpansion = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GalrovikPPL\\" + lName + ".pexp";
            // Cells go in grid column order: Name, Type, CatalogPath, ExpansionStatePath.
            dataGridViewCatalogs.Rows.Add(lName, PPLCatalogForm.CATALOG_TYPE.USER.ToString(), pPath, lExpansion);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog lDialog = new OpenFileDialog())
            {
                lDialog.Filter = "O-Calc® Pro Catalog (.pplc)|*.pplc";
                lDialog.Title = "Add Catalog (a new name creates an empty catalog)";
                // Lets the user type a name that does not exist yet. That name is then created as
                // a blank catalog before it is listed.
                lDialog.CheckFileExists = false;
                if (lDialog.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    if (!File.Exists(lDialog.FileName))
                        PPLCatalogManager.CreateBlankCatalog(lDialog.FileName);
                    AddCatalog(lDialog.FileName);
                }
                catch (Exception ex)
                {
                    // If creating the catalog fails, no row is added. A file that was partly
                    // created may still be on disk.
                    PPLMessageBox.Show("The catalog could not be created:" + Environment.NewLine + ex.Message, "Add Catalog");
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewCatalogs.CurrentRow != null)
                dataGridViewCatalogs.Rows.Remove(dataGridViewCatalogs.CurrentRow);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            MoveCurrentRow(-1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            MoveCurrentRow(1);
        }

        private void MoveCurrentRow(int pBy)
        {
            DataGridViewRow lRow = dataGridViewCatalogs.CurrentRow;
            if (lRow == null)
                return;
            int lIndex = lRow.Index + pBy;
            if (lIndex < 0 || lIndex >= dataGridViewCatalogs.Rows.Count)
                return;
            dataGridViewCatalogs.Rows.Remove(lRow);
            dataGridViewCatalogs.Rows.Insert(lIndex, lRow);
            // Resetting the current cell keeps the moved row selected, so repeated Up or Down
            // clicks keep moving the same row.
            dataGridViewCatalogs.CurrentCell = lRow.Cells[0];
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its value is both checked and saved.
            dataGridViewCatalogs.EndEdit();
            foreach (DataGridViewRow lRow in dataGridViewCatalogs.Rows)
            {
                // Every row is checked before anything is written. One blank name or path leaves
                // the registry as it was.
                if (String.IsNullOrWhiteSpace(lRow.Cells[0].Value as string) || String.IsNullOrWhiteSpace(lRow.Cells[2].Value as string))
                {
                    PPLMessageBox.Show("Every catalog needs a name and a file.", "Catalogs");
                    return;
                }
            }
            PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(cKey);
            // Subkeys are numbered from the row index plus one, so they always run 1..CatalogCount
            // in grid order. Subkeys numbered above the new count are left in place; readers stop
            // at CatalogCount.
            lKey.SetValue("CatalogCount", dataGridViewCatalogs.Rows.Count);
            foreach (DataGridViewRow lRow in dataGridViewCatalogs.Rows)
            {
                PPLMain.PPLRegistry.RegistryKey lCatalog = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(cKey + "\\Catalog" + (lRow.Index + 1).ToString());
                // The check above ensures Name and path are non-blank strings here, so the casts
                // and Trim have a value.
                lCatalog.SetValue("Name", ((string)lRow.Cells[0].Value).Trim());
                // A Type cell never set is written as USER.
                lCatalog.SetValue("Type", lRow.Cells[1].Value as string ?? PPLCatalogForm.CATALOG_TYPE.USER.ToString());
                lCatalog.SetValue("CatalogPath", ((string)lRow.Cells[2].Value).Trim());
                lCatalog.SetValue("ExpansionStatePath", lRow.Cells[3].Value as string ?? string.Empty);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
