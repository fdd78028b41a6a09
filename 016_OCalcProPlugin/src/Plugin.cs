/*
 * Adds a "Photo Edit" entry to the File drop-down of the photo viewer's toolstrip. Clicking it
 * starts a process on the current image's file, and when that process exits, the selected image is
 * loaded again so the edits appear. The entry is re-enabled each time the drop-down opens, and
 * only if an image is current. AddToMenu must run first, because it stores the main object that
 * every handler uses.
 */
using System;
using System.Windows.Forms;
using LanlaNex;
using PPL_CorvusImageViewer;
using System.Diagnostics;

namespace OCalcProPlugin
{
	public class Plugin : PPLPluginInterface
	{
		/// <summary>
		/// Set only by AddToMenu, so each handler checks it for null before use.
		/// </summary>
		PPLMain cPPLMain;
		public PLUGIN_TYPE Type { get { return PLUGIN_TYPE.TOOL; } }
		public string Name { get { return "Photo Edit"; } }
		public string Description { get { return Name + " plugin tool"; } }


		public void AddForm(PPLMain pPPLMain)
		{
			// Always throws, because this plugin is a menu entry rather than a docked form.
			throw new NotImplementedException(Name + " is not a docked plugin.");
		}

		//Main Toolstrip plugin button
		ToolStripMenuItem cPluginToolstripButton;
		public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
		{
			cPPLMain = pPPLMain;

			cPluginToolstripButton = new ToolStripMenuItem(Name);

			PPL_CorvusImageViewer.CorvusImageControl cImageControl = cPPLMain.cPhotoMeasure.corvusImageControl1;
			ToolStripItemCollection cImageControlItems = cImageControl.toolStrip1.Items;
			int nImageControlIndex = 0;	//File toolstrip index
			// The entry is shown only when the viewer's first toolstrip item is a drop-down
			// button. Otherwise the item is created and wired but never added, and pToolStrip is
			// not used.
			if (cImageControlItems[nImageControlIndex] is ToolStripDropDownButton) 
			{
				ToolStripDropDownButton cImageControlFileDropDownButton = (cImageControlItems[nImageControlIndex] as ToolStripDropDownButton);
				cImageControlFileDropDownButton.DropDownItems.Add(cPluginToolstripButton);
				cImageControlFileDropDownButton.DropDownOpened += new EventHandler(tsb_DropDownOpened);
			}
			
			cPluginToolstripButton.Click += new EventHandler(pluginToolstripButton_Click);
		}

		
		private void pluginToolstripButton_Click(object sender, EventArgs e)
		{
			try 
			{
				if (cPPLMain != null)
				{
					CorvusImageData cImageData = cPPLMain.cPhotoMeasure.corvusImageControl1.GetCurrentImageData();
					if (cImageData != null)
					{
						Process proc = new Process();
						proc.StartInfo.FileName = cImageData.cImagePath;
						// Without this, Exited never fires and the image would not reload after
						// editing.
						proc.EnableRaisingEvents = true;
						proc.Exited += new EventHandler(proc_Exited);
						proc.Start();
					}
				}
			}
			catch (Exception errMsg) 
			{
				// Any failure while starting the process is shown to the user instead of being
				// thrown on.
				MessageBox.Show(errMsg.Message);
			}
		}


		private void proc_Exited(object sender, EventArgs e) //Edit process exited
		{
			ReloadImage();
		}

		private void ReloadImage()
		{
			if (cPPLMain != null)
			{
				// Exited can arrive on a background thread, so the reload is re-run on the UI
				// thread through the main form.
				if (cPPLMain.cPhotoMeasure.corvusImageControl1.thumbnailsListBox.InvokeRequired)
				{
					LoadImageCallback d = new LoadImageCallback(ReloadImage);
					cPPLMain.Invoke(d, new object[] {  });
					return;
				}
				// Re-applying the selected index makes the viewer load that image again.
				int nSelectedImage = cPPLMain.cPhotoMeasure.corvusImageControl1.thumbnailsListBox.SelectedIndex;
				cPPLMain.cPhotoMeasure.corvusImageControl1.SetCurrentImage(nSelectedImage);
			}
		}
        private delegate void LoadImageCallback();

        private void tsb_DropDownOpened(object sender, EventArgs e)
        {
			bool bEnabled = false;
			if (cPPLMain != null)
            {
				bEnabled = cPPLMain.cPhotoMeasure.corvusImageControl1.GetCurrentImageData() != null;
            }

			cPluginToolstripButton.Enabled = bEnabled;
		}

		public LanlaNex.PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
		{
			return null;
		}
	}
}
