/*
 * Adds a two-item menu to the host application's toolbar that moves a pole between the host and
 * the clipboard as a QR code holding its file path. One action encodes the loaded pole's path into
 * a QR image on the clipboard; the other decodes a clipboard image and loads the file its text
 * names. AddToMenu stores the host's main object in a field that both click handlers read, so it
 * must run before either handler fires. Exceptions in either handler are shown in a message box
 * rather than passed to the host.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using LanlaNex;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Rendering;
using System.IO;
using System.Drawing;

namespace OCalcProPlugin
{
    public class Plugin : PPLPluginInterface
    {
        /// <summary>
        /// Assigned in AddToMenu; both click handlers use it without a null check.
        /// </summary>
        private PPLMain cPPLMain;

        #region PPLPluginInterface members

        public PLUGIN_TYPE Type
        {
            get { return PLUGIN_TYPE.PPLMenuOnly; }
        }

        public string Name
        {
            get { return "Open from QR code"; }
        }

        public string Description
        {
            get { return Name; }
        }

        public void AddForm(PPLMain pPPLMain)
        {
            // Throws on every call, in line with Type reporting a menu-only plugin.
            throw new NotImplementedException(Name + " is not a docked plugin.");
        }

        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {
            cPPLMain = pPPLMain;
            ToolStripMenuItem cMainItem = new ToolStripMenuItem(Name);

            //Add Advanced Menu Item
            int nIndex = 0;
            // The submenu is attached only when the first toolbar item is a drop-down button;
            // otherwise it is built but never shown.
            if (pToolStrip.Items[nIndex] is ToolStripDropDownButton)
            {
                ToolStripDropDownButton cDrop = pToolStrip.Items[nIndex] as ToolStripDropDownButton;
                // Inserting at Count - 1 puts the item, then the separator, ahead of the last
                // entry: with five entries the item lands at index 4, the separator at 5, and the
                // old last entry moves to 6.
                cDrop.DropDownItems.Insert(cDrop.DropDownItems.Count - 1, cMainItem);
                cDrop.DropDownItems.Insert(cDrop.DropDownItems.Count - 1, new ToolStripSeparator());
            }

            //Create submenu items and subscribe to events
            ToolStripMenuItem cMenuNewEmpty = new ToolStripMenuItem("Get QR code from clipboard and open");

            cMainItem.DropDownItems.Add(cMenuNewEmpty);

            cMenuNewEmpty.Click += new EventHandler(fromClipboard_Click);

            ToolStripMenuItem cMenuNewDemo = new ToolStripMenuItem("Copy QR code of this pole to clipboard");
            cMainItem.DropDownItems.Add(cMenuNewDemo);

            cMenuNewDemo.Click += new EventHandler(toClipboard_Click);
        }

        private void toClipboard_Click(object sender, EventArgs e)
        {
            if (cPPLMain.GetPole() == null)
            {
                PPLMessageBox.Show("No pole loaded.");
                return;
            }

            // The QR code is made only when TestAndPromptSave returns true; otherwise nothing
            // reaches the clipboard.
            if (cPPLMain.TestAndPromptSave())
            {
                try
                {
                    QRCodeWriter objQRCodeWriter = new QRCodeWriter();

                    // The QR code holds the pole's file path, not its contents, at a requested
                    // size of 256 by 256.
                    BitMatrix matrix = objQRCodeWriter.encode(cPPLMain.LoadedPolePath, BarcodeFormat.QR_CODE, 256, 256);

                    BitmapRenderer renderer = new BitmapRenderer();

                    Bitmap bmp = renderer.Render(matrix, BarcodeFormat.QR_CODE, cPPLMain.LoadedPolePath);

                    Clipboard.SetImage(bmp);
                }
                catch (Exception ex)
                {
                    PPLMessageBox.Show(ex.Message, "Error");
                }
            }
        }

        private void fromClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                // stackoverflow.com: 2314893
                BarcodeReader reader = new BarcodeReader();

                Image image = Clipboard.GetImage();

                if (image == null)
                {
                    PPLMessageBox.Show("No image was found in the clipboard.");
                    return;
                }

                // stackoverflow.com 538429
                Result result = reader.Decode(image as Bitmap);

                if (result == null)
                {
                    PPLMessageBox.Show("No QR code detected within image in the clipboard.");
                    return;
                }

                string qr_code = result.Text;

                // The decoded text must name an existing file, and this is checked before any save
                // prompt appears.
                if (File.Exists(qr_code))
                {
                    if (!cPPLMain.TestAndPromptSave())
                        return;

                    cPPLMain.LoadPoleFromFile(qr_code, false, true);
                }
                else
                {
                    PPLMessageBox.Show("File not found : " + qr_code);
                    return;
                }
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show(ex.Message, "Error");
            }
        }

        public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            // Returns null, so the plugin supplies no clearance sag provider.
            return null;
        }

        #endregion

    }
}
