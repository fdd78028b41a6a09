/*
 * Wraps MessageBox.Show in overloads that all end in the five-argument Show. That Show hides a
 * visible splash screen first. When the static suppression flag is set, it records the text
 * instead of showing a dialog and returns the answer the default button would give. The static
 * fields are shared by all callers: Reset clears the collected text and the shown flag, so a
 * caller can set cSuppressMessageBoxes, run some work, and then read cMessages and
 * cMessageWasShown. The exception overloads ask two Yes/No questions and open a mailto report only
 * after two Yes answers.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

namespace LanlaNex
{
  public class PPLMessageBox
  {
    public static bool cSuppressMessageBoxes = false;
    public static StringCollection cMessages = new StringCollection();
    public static bool cMessageWasShown = false;

    public static void Reset()
    {
      OBRAVOMessageBox.cMessages.Clear();
      OBRAVOMessageBox.cMessageWasShown = false;
    }

    public static DialogResult Show(Exception pEx)
    {
      return OBRAVOMessageBox.Show(pEx, "Error");
    }

    public static DialogResult Show(Exception pEx, string pCaption)
    {
      // Both questions default to No (Button2), and the second is asked only after a Yes because
      // || short-circuits. Under suppression the first question already answers No, so no report
      // is attempted and OK is returned.
      if (OBRAVOMessageBox.Show(pEx.Message + Environment.NewLine + Environment.NewLine + "Show Details?", pCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.No || OBRAVOMessageBox.Show(pEx.Message + Environment.NewLine + Environment.NewLine + pEx.StackTrace + Environment.NewLine + Environment.NewLine + "Send error report to Example Vendor Ltd. ?", pCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.No)
        return DialogResult.OK;
      try
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("mailto:");
        stringBuilder.Append("support@vendor.example");
        stringBuilder.Append("?cc=developer@vendor.example");
        stringBuilder.Append("&subject=");
        stringBuilder.Append("O-Calc%20Pro%20error%20report");
        stringBuilder.Append("&body=");
        // Spaces, CR and LF are percent-encoded so multi-line text survives in the mailto body;
        // for example "a b\r\n" becomes "a%20b%0D%0A".
        stringBuilder.Append(pEx.Message.Replace(" ", "%20").Replace("\r", "%0D").Replace("\n", "%0A"));
        stringBuilder.Append("%0D%0A");
        stringBuilder.Append(pEx.StackTrace.Replace(" ", "%20").Replace("\r", "%0D").Replace("\n", "%0A"));
        // The mailto URL goes to whatever handler the shell has registered, and a failure to start
        // it lands in the catch below.
        System.Diagnostics.Process.Start(stringBuilder.ToString());
      }
      catch
      {
        OBRAVOMessageBox.Show("Error sending report, your mail client is not registered with \"mailto\"", "Mailto");
      }
      // The result is OK whether or not the report was sent.
      return DialogResult.OK;
    }

    public static DialogResult Show(string text)
    {
      return OBRAVOMessageBox.Show(text, "O-Calc® Pro");
    }

    public static DialogResult Show(string text, string caption)
    {
      return OBRAVOMessageBox.Show(text, caption, MessageBoxButtons.OK);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
    {
      return OBRAVOMessageBox.Show(text, caption, buttons, MessageBoxIcon.Asterisk);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      return OBRAVOMessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defbutton)
    {
      // The splash screen is hidden on both the shown and the suppressed path.
      if (OBRAVOMain.cSplashScreen != null && OBRAVOMain.cSplashScreen.Visible)
        OBRAVOMain.cSplashScreen.Visible = false;
      if (!OBRAVOMessageBox.cSuppressMessageBoxes)
        return MessageBox.Show(text, caption, buttons, icon, defbutton);
      OBRAVOMessageBox.cMessageWasShown = true;
      OBRAVOMessageBox.cMessages.Add(text);
      // Suppressed answers copy the default button. For example, YesNoCancel with Button3 falls
      // past both checks and returns Cancel, and any other button set returns OK.
      switch (buttons)
      {
        case MessageBoxButtons.OK:
          return DialogResult.OK;
        case MessageBoxButtons.OKCancel:
          if (defbutton == MessageBoxDefaultButton.Button1)
            return DialogResult.OK;
          return DialogResult.Cancel;
        case MessageBoxButtons.YesNo:
          if (defbutton == MessageBoxDefaultButton.Button1)
            return DialogResult.Yes;
          return DialogResult.No;
        case MessageBoxButtons.YesNoCancel:
          if (defbutton == MessageBoxDefaultButton.Button1)
            return DialogResult.Yes;
          if (defbutton == MessageBoxDefaultButton.Button2)
            return DialogResult.No;
          return DialogResult.Cancel;
        default:
          return DialogResult.OK;
      }
    }
  }
}
