using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using LanlaNex;
using Microsoft.Win32;

namespace SolroNix
{
    internal static class Program
    {
        private static bool gSwallowOOMexceptions = true;

        [STAThread]
        static void Main(string[] args)
        {
            // Forces en-US with a '.' decimal separator for this thread and every new thread, so
            // numbers format and parse the same whatever the user's regional settings.
            CultureInfo ci = CultureInfo.CreateSpecificCulture("en-US");
            ci.NumberFormat.NumberDecimalSeparator = ".";
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            // The count includes this process, so more than one means another instance with the
            // same name is running.
            string procname = Process.GetCurrentProcess().ProcessName;
            Process[] pname = Process.GetProcessesByName(procname);
            int pnum = pname.Length;

            // Arguments are joined with a backtick, the separator CopyData_DataReceived splits on,
            // so a name containing a backtick would be split. Example: a.pplx and b.pplx become
            // a.pplx`b.pplx.
            string fn = string.Empty;
            foreach (string fa in args)
            {
                if (fn.Length > 0)
                {
                    fn += '`';
                }
                fn += fa;
            }

            // Each setting follows the same pattern. It is read if the key exists; otherwise the
            // key is created with the default so it can be edited later. A value Convert.ToBoolean
            // cannot read, such as "yes", throws, and the catch keeps the default.
            bool amr = false;
            try
            {
                string rk = PPLMain.cRegistryBase + "Control";
                const string vk = "AllowMultipleRunning";
                PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(rk);
                if (key != null)
		        {
                    var ovk = key.GetValue(vk, amr);
                    if (ovk != null)
		            {
                        amr = Convert.ToBoolean(ovk);
		            }
                }
                else
		        {
                    key = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(rk); 
                    key.SetValue(vk, amr);
                }
            }
            catch { }

            // A second launch hands its file names to the first instance on channel PPLV and exits
            // without any window. An empty list is still sent, which brings the first window
            // forward.
            if ((amr==false) && (pnum > 1))
            {
                CopyData c = new CopyData();
                c.Channels.Add("PPLV");
                c.Channels["PPLV"].Send(fn);
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                SplashScreen cSplashScreen = null;
                bool showSS = true;
                try
                {
                    string rk = PPLMain.cRegistryBase + "SplashScreen";
                    const string vk = "DisplaySplashScreen";
                    PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(rk);
                    if (key != null)
		            {
                        var ovk = key.GetValue(vk, showSS);
                        if (ovk != null)
		                {
                            showSS = Convert.ToBoolean(ovk);
		                }
                    }
                    else
		            {
                        key = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(rk); 
                        key.SetValue(vk, showSS);
                    }
                }
                catch
                {
                }

    	        // CatchOOMexceptions defaults to true through the field initializer.
    	        try
	            {
                    string rkE = PPLMain.cRegistryBase + "Exceptions";
                    const string vkE = "CatchOOMexceptions";
                    PPLMain.PPLRegistry.RegistryKey keyE = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(rkE);
                    if (keyE != null)
		            {
                        var ovk = keyE.GetValue(vkE, gSwallowOOMexceptions);
                        if (ovk != null)
		                {
                            gSwallowOOMexceptions = Convert.ToBoolean(ovk);
		                }
                    }
                    else
            	    {
                        keyE = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(rkE);
                        keyE.SetValue(vkE, gSwallowOOMexceptions);
                    }
                }
                catch {}

                // The splash is shown before the main form is built. Update paints it now because
                // no message loop is running yet.
                if (showSS == true)
                {
                    cSplashScreen = new SplashScreen();
                    cSplashScreen.ShowInTaskbar = false;
                    cSplashScreen.Show();
                    cSplashScreen.Update();
                }

                // The form keeps this splash screen and disposes it at the end of its Load
                // handler.
                PPL ppl = new PPL(ref cSplashScreen);
                // Command-line files take the same path as names forwarded from a second launch,
                // so they load before the window is shown.
                DataReceivedEventArgs data = new DataReceivedEventArgs("PPLV", fn, DateTime.Now);
                ppl.CopyData_DataReceived(ppl,data);

                bool NETex = false;
                try
                {
                    string rkE = PPLMain.cRegistryBase + "Exceptions";
                    const string vkE = "UseWindowsExceptionHandler";
                    PPLMain.PPLRegistry.RegistryKey keyE = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(rkE);
                    if (keyE != null)
		            {
                        var ovk = keyE.GetValue(vkE, NETex);
                        if (ovk != null)
		                {
                            NETex = Convert.ToBoolean(ovk);
		                }
                    }
                    else
            	    {
                        keyE = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(rkE);
                        keyE.SetValue(vkE, NETex);
                    }
                }
                catch {}
                // Handlers are attached only when UseWindowsExceptionHandler is false, the
                // default; otherwise the framework's own handling applies.
                if (NETex == false)
                {
                    //add exceptions handler
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    Application.ThreadException += Application_ThreadException;
                }

                Application.Run(ppl);
            }
        }

        /// <summary>
        /// Shows the exception with its inner messages and stack trace, then exits. The finally
        /// exits even if building the message throws, for example when ExceptionObject is not an
        /// Exception.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                string m = "O-Calc Pro has encountered a problem.\n\n" + ex.Message + "\n";
                m += "\nSource: " + ex.Source;
                m += "\nTarget Site: " + ex.TargetSite;
                Exception ei = ex.InnerException;
                while (ei != null)
                {
                    m += "\n" + ei.Message;
                    ei = ei.InnerException;
                }
                m += "\n\n" + ex.StackTrace;
                m += "\n\nIf this problem continues please contact technical support.";
                MessageBox.Show(m, "O-Calc Fatal Exception", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Application.Exit();
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DialogResult r = DialogResult.Abort;
            try
            {
                Thread t = (Thread)sender;
                if ((gSwallowOOMexceptions == true) && (e.Exception is OutOfMemoryException))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Thread.Sleep(100);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Thread.Sleep(100);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Thread.Sleep(100);
                    return;
                }
                Exception ex = e.Exception;
                string m = "O-Calc Pro has encountered a problem.\n\n" + ex.Message + "\n";
                m += "\nSource: " + ex.Source;
                m += "\nTarget Site: " + ex.TargetSite;
                Exception ei = ex.InnerException;
                while (ei != null)
                {
                    m += "\n" + ei.Message;
                    ei = ei.InnerException;
                }
                m += "\n\n" + ex.StackTrace;
                m += "\n\nIf this problem continues please contact technical support.";
                m += "\n\nDo you wish to try to continue?";
                r = MessageBox.Show(m, "O-Calc Unexpected Error", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            }
            finally
            {
                if (r == DialogResult.No)
                {
                    Application.Exit();
                }
            }
        }
    }
}
