using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The recent files list, shown inline in a drop-down in place of a placeholder item (which
    /// stays hidden while the list has entries), newest first, numbered "1 path" ... and kept
    /// under a registry key as File1 ... FileN.
    /// </summary>
    public class MruStripMenuInline
    {
        public delegate void ClickedHandler(int number, string filename);

        private ToolStripDropDownItem cOwner;
        private ToolStripMenuItem cPlaceholder;
        private ClickedHandler cClicked;
        private string cRegistryPath;
        private int cMaxEntries;
        private List<string> cFiles = new List<string>();
        private List<ToolStripMenuItem> cItems = new List<ToolStripMenuItem>();

        public MruStripMenuInline(ToolStripDropDownItem pOwner, ToolStripMenuItem pPlaceholder, ClickedHandler pClicked, string pRegistryPath, int pMaxEntries)
        {
            cOwner = pOwner;
            cPlaceholder = pPlaceholder;
            cClicked = pClicked;
            cRegistryPath = pRegistryPath;
            cMaxEntries = Math.Max(1, pMaxEntries);
            LoadFromRegistry();
            Rebuild();
        }

        /// <summary>
        /// Puts pFileName at the top; a name already listed (in any letter case) moves up, and the
        /// oldest falls off beyond the depth.
        /// </summary>
        public void AddFile(string pFileName)
        {
            string lFull = pFileName;
            try { lFull = Path.GetFullPath(pFileName); }
            catch { }
            int lIndex = cFiles.FindIndex(f => string.Equals(f, lFull, StringComparison.OrdinalIgnoreCase));
            if (lIndex >= 0) cFiles.RemoveAt(lIndex);
            cFiles.Insert(0, lFull);
            while (cFiles.Count > cMaxEntries) cFiles.RemoveAt(cFiles.Count - 1);
            SaveToRegistry();
            Rebuild();
        }

        /// <summary>
        /// Removes the entry at pNumber, the number the click handler was given.
        /// </summary>
        public void RemoveFile(int pNumber)
        {
            if (pNumber < 0 || pNumber >= cFiles.Count) return;
            cFiles.RemoveAt(pNumber);
            SaveToRegistry();
            Rebuild();
        }

        private void Rebuild()
        {
            ToolStripItemCollection lItems = cOwner.DropDownItems;
            foreach (ToolStripMenuItem lItem in cItems) lItems.Remove(lItem);
            cItems.Clear();
            int lAt = lItems.IndexOf(cPlaceholder);
            for (int i = 0; i < cFiles.Count; i++)
            {
                int lNumber = i;
                string lFile = cFiles[i];
                ToolStripMenuItem lItem = new ToolStripMenuItem((i < 9 ? "&" : "") + (i + 1) + " " + lFile);
                lItem.Click += (s, e) => { if (cClicked != null) cClicked(lNumber, lFile); };
                cItems.Add(lItem);
                if (lAt >= 0) lItems.Insert(lAt + 1 + i, lItem);
                else lItems.Add(lItem);
            }
            cPlaceholder.Visible = cFiles.Count == 0;
            cPlaceholder.Enabled = false;
        }

        private void LoadFromRegistry()
        {
            using (PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(cRegistryPath))
            {
                if (lKey == null) return;
                for (int i = 1; i <= cMaxEntries; i++)
                {
                    string lFile = lKey.GetValue("File" + i) as string;
                    if (!string.IsNullOrEmpty(lFile)) cFiles.Add(lFile);
                }
            }
        }

        private void SaveToRegistry()
        {
            using (PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(cRegistryPath))
            {
                if (lKey == null) return;
                for (int i = 1; i <= cMaxEntries; i++)
                {
                    if (i <= cFiles.Count) lKey.SetValue("File" + i, cFiles[i - 1]);
                    else lKey.DeleteValue("File" + i, false);
                }
            }
        }
    }
}
