/*
 * Saves a form's position, size and maximized state under a per-user registry key named after the
 * form, and restores them later. SaveFormLocation writes the values and LoadFormLocation reads
 * them back, both using the form's Name, so forms with the same Name share one entry.
 */
using System;
using System.Windows.Forms;

namespace LanlaNex
{
    public class PersistFormLocation
    {
        private String poskey = @"Software\Galrovik\WindowPos\";
        private String lxkey = "LocationX";
        private String lykey = "LocationY";
        private String wkey = "Width";
        private String hkey = "Height";
        private String maxkey = "Maximized";
        private Form cForm;
        /// <summary>
        /// When false, LoadFormLocation restores only position and the maximized flag, though
        /// SaveFormLocation still writes the size.
        /// </summary>
        private bool cPersistSize = true;


        public PersistFormLocation(Form pForm)
        {
            this.cForm = pForm;
        }
        public PersistFormLocation(Form pForm, bool pPersistSize)
        {
            cForm = pForm;
            cPersistSize = pPersistSize;
        }


        public void SaveFormLocation()
        {
            String key = this.poskey + this.cForm.Name;

            // && binds tighter than ||, so a maximized form always saves, while any other needs X
            // and Y of at least 0 and both sides over 100; e.g. 80x300 at (10,10) saves nothing.
            if ((this.cForm.Location.X > -1) && (this.cForm.Location.Y > -1) &&
                (this.cForm.Width > 100) && (this.cForm.Height > 100) ||
                (this.cForm.WindowState == FormWindowState.Maximized))
            {
                PPLMain.PPLRegistry.RegistryKey x = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(key);

                // A maximized form writes only the flag and keeps the earlier normal bounds; a
                // minimized form writes nothing.
                if (this.cForm.WindowState == FormWindowState.Maximized)
                    x.SetValue(maxkey, "Yes");
                else if (this.cForm.WindowState != FormWindowState.Minimized)
                {
                    x.SetValue(maxkey, "No");
                    x.SetValue(lxkey, this.cForm.Location.X);
                    x.SetValue(lykey, this.cForm.Location.Y);
                    x.SetValue(wkey, this.cForm.Width);
                    x.SetValue(hkey, this.cForm.Height);
                }
            }
        }


        public void LoadFormLocation()
        {
            String key = this.poskey + this.cForm.Name;
            try
            {
                PPLMain.PPLRegistry.RegistryKey x = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(key, false);

                if (x != null)
                {
                    // A missing value falls back to the form's current one, so a partial entry
                    // changes only what it holds.
                    this.cForm.Location = new System.Drawing.Point(
                        System.Convert.ToInt32(x.GetValue(this.lxkey, this.cForm.Location.X)),
                        System.Convert.ToInt32(x.GetValue(this.lykey, this.cForm.Location.Y)));

                    if (cPersistSize)
                    {
                        this.cForm.Width = System.Convert.ToInt32(x.GetValue(this.wkey, this.cForm.Width));
                        this.cForm.Height = System.Convert.ToInt32(x.GetValue(this.hkey, this.cForm.Height));
                    }

                    // Maximizing after the bounds are set keeps those bounds as the size to
                    // restore to.
                    if (x.GetValue(this.maxkey, "No").ToString() == "Yes")
                        this.cForm.WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception x)
            {
                // Catches failures such as a stored value that is not a number, which can leave
                // the form partly restored.
                PPLMain.LogException(x);
            }
        }
    }
}
