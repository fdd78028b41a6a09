/*
 * Shows optional warning prompts whose on/off state lives in the Checked property of
 * ToolStripMenuItem entries keyed by message id. A checked entry shows the prompt through
 * OBRAVOMessageBox, and an unchecked one returns the caller's pActionIfNotEnabled without asking.
 * An id missing from gDeletePrompts raises a debug assertion and also returns that fallback, so
 * the dictionary has to be filled before the prompts are used.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanlaNex
{
  public class PPLWarningPrompt
  {
    /// <summary>
    /// Each entry's Checked state decides whether the prompt for that id appears.
    /// </summary>
    public static Dictionary<OBRAVOWarningPrompt.MESSAGE_ID, ToolStripMenuItem> gDeletePrompts = new Dictionary<OBRAVOWarningPrompt.MESSAGE_ID, ToolStripMenuItem>();

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, OBRAVOWarningPrompt.MESSAGE_ID pMessageID, DialogResult pActionIfNotEnabled = DialogResult.Yes)
    {
      if (OBRAVOWarningPrompt.gDeletePrompts.ContainsKey(pMessageID))
      {
        if (OBRAVOWarningPrompt.gDeletePrompts[pMessageID].Checked)
          return OBRAVOMessageBox.Show(text, caption, buttons, MessageBoxIcon.Question);
        return pActionIfNotEnabled;
      }
      OBRAVOMain.DebugAssert(false, "unexpected message id", "Show", 66);
      return pActionIfNotEnabled;
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, OBRAVOWarningPrompt.MESSAGE_ID pMessageID, DialogResult pActionIfNotEnabled = DialogResult.Yes)
    {
      // Under suppression this overload returns pActionIfNotEnabled, while the first overload
      // returns the default-button answer. For a YesNo prompt with pActionIfNotEnabled = No, the
      // first overload gives Yes and this one gives No.
      if (OBRAVOMessageBox.cSuppressMessageBoxes)
        return pActionIfNotEnabled;
      if (OBRAVOWarningPrompt.gDeletePrompts.ContainsKey(pMessageID))
      {
        if (OBRAVOWarningPrompt.gDeletePrompts[pMessageID].Checked)
          return OBRAVOMessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        return pActionIfNotEnabled;
      }
      OBRAVOMain.DebugAssert(false, "unexpected message id", "Show", 91);
      return pActionIfNotEnabled;
    }

    /// <summary>
    /// The Seperator members are ordinary values too, and any id not added to gDeletePrompts takes
    /// the assertion path.
    /// </summary>
    public enum MESSAGE_ID
    {
      Delete_Elements_Warning,
      Substitute_Element_Prompt,
      Seperator1,
      New_Pole_From_Template_Warning,
      Pole_Not_Saved_Warning,
      Newer_File_Version_Warning,
      Remove_All_Images_Warning,
      Seperator2,
      Delete_Catalog_Item_Warning,
      Remove_Catalog_Tab,
      Seperator3,
      Unseal_LoadCase_Warning,
      ReSeal_LoadCase_Warning,
      Seperator4,
      Delete_Docking_Layout_Warning,
      New_Reporting_Layout_Warning,
      Delete_Reporting_Layout_Warning,
      Delete_Export_Layout_Warning,
      Seperator5,
      Bulk_Create_Clearance_Vectors,
      Unsaved_Clearance_Edits,
      Delete_Clearance_Rule_Warning,
      Delete_Clearance_Surface_Warning,
      Delete_Clearance_Group_Warning,
      Delete_Clearance_Vector_Warning,
      Delete_Clearance_Point_Warning,
      Seperator6,
      Cancel_Batch_Operation_Prompt,
      Seperator7,
      Delete_Bundle_Span_Warning,
      Unsaved_Bundle_Changes_Warning,
      Substitute_All_Spans_on_Crossarm_Prompt,
      Substitute_All_Spans_at_Height,
    }
  }
}
