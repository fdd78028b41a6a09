using System;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using LanlaNex;

namespace SolroNix
{
    /// <summary>
    /// Main viewer window. It hosts a single PPLMain control and adds file association, drag and
    /// drop, files forwarded from a second launch, window position memory and the DPI warning.
    /// </summary>
    public class PPL : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PPLMain pplMain1;
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER holding the window bounds, the maximized flag and the
        /// DPIwarn choice.
        /// </summary>
        private const string poskey = @"Software\PPL\WindowPos";
        private const string lxkey = @"LocationX";
        private const string lykey = @"LocationY";
        private const string wkey = @"Width";
        private const string hkey = @"Height";
        private const string maxkey = @"Maximized";
        private CopyData copyData;
        private SplashScreen cSplashScreen;

        private enum _Process_DPI_Awareness
        {
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2
        }

        [DllImport("Kernel32.dll")]
        private static extern uint GetShortPathName(string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);
        [DllImport("shcore.dll")]
        private static extern int SetProcessDpiAwareness(_Process_DPI_Awareness value);

        public PPL(ref SplashScreen pSplashScreen)
        {
            try
            {
                // This must run before any window handle exists, so it comes first. shcore.dll is
                // absent before Windows 8.1, which makes the call throw; the empty catch keeps
                // startup going. The returned result is ignored.
                SetProcessDpiAwareness(_Process_DPI_Awareness.Process_DPI_Unaware);
            }
            catch
            {
            }

            cSplashScreen = pSplashScreen;

            // Only the presence of the extension key is checked, so an existing .pplx association
            // is left unchanged.
            if (!IsAssociated(".pplx"))
            {
                System.Reflection.Assembly a = System.Reflection.Assembly.GetEntryAssembly();
                Associate(".pplx", "GalrovikOCalc", "pplx File", "OcalcIcon2.ico", a.Location);
            }
            InitializeComponent();

            pplMain1.SetMode(7414);  //ppl viewer
            pplMain1.cParentForm = this;
            pplMain1.BuildPPLMain("LICENSE_KEY_PLACEHOLDER", cSplashScreen, "PPLV", false);

            pplMain1.exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
            pplMain1.aboutToolStripMenuItem.Click += new EventHandler(aboutToolStripMenuItem_Click);
            pplMain1.toolStripStatusLabelFileName.TextChanged += new EventHandler(toolStripStatusLabelFileName_TextChanged);

            copyData = new CopyData();
            // Reading Handle creates the window handle now, before the form is shown, so messages
            // from a second launch can be received. The channel name must match the one Program
            // sends on.
            copyData.AssignHandle(this.Handle);
            copyData.Channels.Add("PPLV");
            copyData.DataReceived += new DataReceivedEventHandler(CopyData_DataReceived);

            // Handlers go on both the hosted control and the form so a drop anywhere in the window
            // works. DragEnter and DragOver share one handler, which only grants an effect for a
            // .pplx file.
            pplMain1.DragEnter += new  DragEventHandler(pplMain1_DragOver);
            pplMain1.DragOver += new  DragEventHandler(pplMain1_DragOver);
            pplMain1.DragDrop += new  DragEventHandler(pplMain1_DragDrop);
            this.DragEnter += new  DragEventHandler(pplMain1_DragOver);
            this.DragOver += new  DragEventHandler(pplMain1_DragOver);
            this.DragDrop += new  DragEventHandler(pplMain1_DragDrop);
            pplMain1.AllowDrop = true;
            this.AllowDrop = true;
            try
            {
                using (Graphics g = this.CreateGraphics())
                {
	                float dpiX = (float)g.DpiX;
                    if (dpiX > 97)
	                {
                        bool flag = false;
                        try
                        {
                            PPLMain.PPLRegistry.RegistryKey subKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(poskey, false);
                            // A missing key or value makes this throw. The catch leaves flag
                            // false, so the warning is shown.
                            if (subKey.GetValue("DPIwarn").ToString() == "No")
                            {
                                flag = true;
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                        catch
                        {
                        }
                        // Answering No stores DPIwarn = No, which suppresses the warning on later
                        // starts. Answering Yes stores nothing.
                        if (!flag && MessageBox.Show("O-Calc® Pro Viewer is optimized for use at 96 DPI (Dots Per Inch).  Your system's video is set to " + dpiX.ToString() + " DPI (perhaps your font scaling is set to above 100% ?).   You may find the O-Calc® Pro Viewer does not display correctly.\n\nDo you wish to continue receiving this warning?", "Screen Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            try
                            {
                                PPLMain.PPLRegistry.RegistryKey subKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(poskey);
                                subKey.SetValue("DPIwarn", "No");
                            }
                            catch
                            {
                            }
			            }
                    }
                }
            }
            catch
            {
            }
        }

        private void pplMain1_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is loaded; the rest are ignored. A drop only arrives
            // when DragOver granted an effect, which required the first name to end in .pplx.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files.Length > 0)
            {
                pplMain1.LoadPoleFromFile(files[0], true, true);
            }
        }

        private void pplMain1_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // The comparison ignores case and surrounding spaces. Any other drop keeps the
                // default effect None and is refused.
                if ((files.Length > 0) && (files[0].Trim().ToUpper().EndsWith(".PPLX")))
                {
                    e.Effect = DragDropEffects.All;
                }
            }
        }

        /// <summary>
        /// Repeated calls do nothing once the splash screen is gone.
        /// </summary>
        private void CloseSplashScreen(object sender)
        {
            if (cSplashScreen != null)
            {
                cSplashScreen.Dispose();
                cSplashScreen = null;
            }
        }

        private void toolStripStatusLabelFileName_TextChanged(object sender, EventArgs e)
        {
            // The title is rebuilt on each change so an old name never lingers. If the label text
            // is not a valid path, the call throws and the bare title stays.
            Text = "O-Calc® Pro Viewer";
            try
            {
                Text += " - " + Path.GetFileNameWithoutExtension(pplMain1.toolStripStatusLabelFileName.Text);
            }
            catch { }
        }

        /// <summary>
        /// This is public because Program passes command-line files through here as well. Data
        /// holds names joined by a backtick. Each .pplx name loads only after the save prompt for
        /// the current pole agrees, and a declined prompt skips just that file. An empty string
        /// still activates the window.
        /// </summary>
        public void CopyData_DataReceived(Object sender, DataReceivedEventArgs e)
        {
            if (e.ChannelName.Equals("PPLV"))
            {
                string fileName = (string)e.Data;
                this.Activate();
                if (fileName.Length > 0)
                {
                    string[] files = fileName.Split(new char[] { '`' });
                    foreach (string file in files)
                    {
                        if ((file.Trim().ToUpper().EndsWith(".PPLX")) && (pplMain1.TestAndPromptSave()))
                        {
                            pplMain1.LoadPoleFromFile(file, true, true);
                        }
                    }
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Order matters here. The unsaved-changes prompt comes first, and cancelling it keeps the
        /// window open with nothing saved. If the library never loaded, nothing is saved at all.
        /// </summary>
        private void PPL_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!pplMain1.Loaded)
            {
                return;
            }
            if (!pplMain1.TestAndPromptSave())
            {
                e.Cancel = true;
                return;
            }
            if (this.DesignMode)
            {
                return;
            }
            // Position is stored only for a maximized window or an on-screen one larger than 100
            // by 100. A minimized window reports negative coordinates and is skipped. When
            // maximized, only the flag is written, so the previous normal bounds remain for the
            // next start.
            if (((base.Location.X > -1) && (base.Location.Y > -1) && (base.Width > 100) && (base.Height > 100)) || (base.WindowState == FormWindowState.Maximized))
            {
                pplMain1.SaveDockingState();
                PPLMain.PPLRegistry.RegistryKey subKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(poskey);
                if (base.WindowState == FormWindowState.Maximized)
                {
                    subKey.SetValue(maxkey, "Yes");
                }
                else if (base.WindowState != FormWindowState.Minimized)
                {
                    subKey.SetValue(maxkey, "No");
                    subKey.SetValue(lxkey, base.Location.X);
                    subKey.SetValue(lykey, base.Location.Y);
                    subKey.SetValue(wkey, base.Width);
                    subKey.SetValue(hkey, base.Height);
                }
            }
            // Catalogs are saved even when the bounds are not.
            pplMain1.SaveCatalogs();
        }

        private void PPL_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // If the library failed to load there is nothing to show, so the application exits.
            if (!pplMain1.Loaded)
            {
                this.Close();
                Application.Exit();
                return;
            }
            try
            {
                // Bounds were written as DWORD values, hence the int casts. A missing value throws
                // and leaves the remaining settings at their designer defaults.
                PPLMain.PPLRegistry.RegistryKey subKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(poskey, false);
                if (subKey.GetValue(maxkey).ToString() == "Yes")
                {
                    WindowState = FormWindowState.Maximized;
                }
                Location = new Point((int)subKey.GetValue(lxkey), (int)subKey.GetValue(lykey));
                Width  = (int)subKey.GetValue(wkey);
                Height = (int)subKey.GetValue(hkey);
            }
            catch
            {
            }
            // The hosted control is fitted to the client area after the restored size is applied;
            // its Anchor keeps it filled afterwards.
            pplMain1.Left = ClientRectangle.X;
            pplMain1.Top = ClientRectangle.Y;
            pplMain1.Width = ClientRectangle.Width;
            pplMain1.Height = ClientRectangle.Height;
            pplMain1.RestoreDockingState();
            pplMain1.LoadCatalogs();
            System.Windows.Forms.Application.DoEvents();
            CloseSplashScreen(this);
        }

        /// <summary>
        /// Registers extension under HKEY_CLASSES_ROOT. The extension's default value names progID,
        /// whose key holds the description, DefaultIcon and the open command. Any failure, such as
        /// lacking write access, is swallowed.
        /// </summary>
        public static void Associate(string extension, string progID, string description, string icon, string application)
        {
            try
            {
                PPLMain.PPLRegistry.Registry.ClassesRoot.CreateSubKey(extension).SetValue(@"", progID);
                if (progID != null && progID.Length > 0)
                {
                    using (PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.ClassesRoot.CreateSubKey(progID))
                    {
                        if (description != null)
                            key.SetValue(@"", description);
                        if (icon != null)
                            key.CreateSubKey(@"DefaultIcon").SetValue(@"", ToShortPathName(icon));
                        // The executable path is shortened so it needs no quotes. %1 is quoted so
                        // a file path with spaces arrives as one argument.
                        if (application != null)
                            key.CreateSubKey(@"Shell\Open\Command").SetValue(@"", ToShortPathName(application) + " \"%1\"");
                    }
                }
            }
            catch
            {
            }
        }

        public static bool IsAssociated(string extension)
        {
            return PPLMain.PPLRegistry.Registry.ClassesRoot.OpenSubKey(extension, false) != null;
        }

        private static string ToShortPathName(string longName)
        {
            // The return value is not checked. When the call fails the builder stays empty and an
            // empty string is returned.
            StringBuilder s = new StringBuilder(1000);
            uint iSize = (uint)s.Capacity;
            uint iRet = GetShortPathName(longName, s, iSize);
            return s.ToString();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.AppTitle = "O-Calc® Pro Viewer";
            aboutBox.AppDescription = "Galrovik O-Calc® Pro Viewer - Pole Loading";
            aboutBox.AppCopyright = "Copyright Galrovik Utilities Services.  1997-2015";
            aboutBox.AppMoreInfo = "O-Calc® Pro Viewer " + aboutBox.AppVersion + Environment.NewLine +
                                   aboutBox.AppCopyright + Environment.NewLine + Environment.NewLine +
                                   "For information see: http://www.viewer-info.example" + Environment.NewLine +
                                   "For support contact: mailto:support@vendor.example" + Environment.NewLine +
                                   "            or call: 1-555-010-0000" + Environment.NewLine + Environment.NewLine +
                                   Environment.NewLine + Environment.NewLine +
                                   "ZedGraph Class Library - A Flexible Line Graph/Bar Graph Library in C# - Copyright © 2004  Sam Example" + Environment.NewLine + Environment.NewLine +
                                   "DockPanel Suite - .Net Docking Library for Windows Forms - Copyright © Lee Sample 2007 - 2012" + Environment.NewLine + Environment.NewLine +
                                   "MigraDoc Foundation (including PDFSharp) - Copyright © 2005-2009 empira Software GmbH, Cologne (Germany) under The MIT License" + Environment.NewLine + Environment.NewLine +
                                   "SpreadsheetLight - Copyright © 2011 Alex Placeholder under The MIT License";
            aboutBox.AppDetailsButton  = true;
            aboutBox.ShowDialog(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPL));
            this.pplMain1 = new PPLMain();
            this.SuspendLayout();
            // 
            // pplMain1
            // 
            this.pplMain1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pplMain1.AutoSummary = true;
            this.pplMain1.BackColor = SystemColors.ActiveCaptionText;
            this.pplMain1.CurrentPoleLoadInfo = null;
            this.pplMain1.LoadedPolePath = "";
            this.pplMain1.LoadedPolePathBatch = "";
            this.pplMain1.Location = new Point(30, 43);
            this.pplMain1.Name = "pplMain1";
            this.pplMain1.ReportingLoadedPolePath = "";
            this.pplMain1.SaveAsVersionIndex = 0;
            this.pplMain1.show3DViewWhenPoleOpenedToolStripMenuItem.Checked = true;
            this.pplMain1.Size = new Size(947, 600);
            this.pplMain1.TabIndex = 1;
            // 
            // PPL
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(1018, 655);
            this.Controls.Add(this.pplMain1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "SolroNix";
            this.Text = "O-Calc® Pro Viewer";
            this.FormClosing += new FormClosingEventHandler(this.PPL_FormClosing);
            this.Load += new EventHandler(this.PPL_Load);
            this.ResumeLayout(false);
        }
    }  //end of PPL class
}   //end of namespace
