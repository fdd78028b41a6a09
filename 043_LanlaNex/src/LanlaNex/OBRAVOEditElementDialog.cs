/*
 * A modal dialog that shows one element's values in a grid panel for editing. The constructor
 * records a way to roll the edit back, fills the panel and shrinks the dialog to the grid's layout
 * height. OK closes and keeps the edits. Cancel rolls them back through the undo snapshot or, for
 * catalog elements, from a shallow copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace LanlaNex {
  public class PPLEditElementDialog : Form {
    #region  members
    public OBRAVOMain cOBRAVOMain;
    public OBRAVOElement cElement;
    public bool cSupportUndo;
    /// <summary>
    /// Holds the key returned by SnapForUndo and passed back to UndoSkipRedo. It stays empty when
    /// undo is off.
    /// </summary>
    private string cUndoTarget = string.Empty;
    /// <summary>
    /// Holds the element's values from before editing. It is set only for catalog elements, and
    /// Cancel restores from it.
    /// </summary>
    private OBRAVOElement cCopyOfElement;
    private IContainer components;
    private Button buttonCancel;
    private Button buttonOK;
    private OBRAVOGridPanel corvusGridPanel1;
    #endregion members

    #region construction
    public PPLEditElementDialog(OBRAVOElement pElement, OBRAVOMain pOBRAVOMain, bool pSupportUndo) {
      cElement = pElement;
      this.InitializeComponent();
      this.MinimumSize = new Size(323, 150);
      this.cOBRAVOMain = pOBRAVOMain;
      this.cSupportUndo = pSupportUndo;
      // Starting from Cancel means any close other than the OK button reports Cancel.
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.SuspendLayout();
      corvusGridPanel1.SuspendLayout();

      if ((cElement != null) && cElement.IsInCatalog()) {
        //Never support undo for internal catalog
        cSupportUndo = false;
        cCopyOfElement = cElement.ShallowCopyElement();
        //shallow copy not working for ratedStrength and tension
        if (cElement is OBRAVOSpan) {
          string variableName = "RatedStrength";
          cCopyOfElement.SetValue(variableName, cElement.GetValueDouble(variableName));
          variableName = "Tension";
          cCopyOfElement.SetValue(variableName, cElement.GetValueDouble(variableName));
        }
      }
      if (cSupportUndo) {
        // The snapshot is taken before the grid exists, so every edit made through the grid comes
        // after it.
        cUndoTarget = this.cOBRAVOMain.SnapForUndo("Edit", cElement);
      }

      corvusGridPanel1.cModel = cOBRAVOMain.cSchema.Model;      
      corvusGridPanel1.cOBRAVOMain = cOBRAVOMain;

      cElement.AddToDEP(corvusGridPanel1, false);

      corvusGridPanel1.cGrids[0].Dock = DockStyle.Fill;

      int adj;
      // For example, with a panel height of 319 and a layout height of 200, adj = 319 - 247 = 72.
      // That drops to 70, and the dialog becomes 70 pixels shorter. If adj is 2 or less, the
      // height is kept and the panel is only repainted.
      adj = corvusGridPanel1.ClientRectangle.Height -
        (corvusGridPanel1.cGrids[0].cLayoutHeight + 47);

      if (adj > 2) {
        adj -= 2;
        Height -= adj;
      } else {
        corvusGridPanel1.Invalidate();
      }
      // The grids are marked as laid out only after the dialog has been sized, and before the
      // scroll bars are computed.
      foreach (OBRAVOGridControl grid in corvusGridPanel1.cGrids) {
        grid.LayoutComplete = true;
      }
      corvusGridPanel1.SetScrollBars();
      corvusGridPanel1.ResumeLayout();
      this.ResumeLayout();
    }//ctor
    #endregion construction

    #region eventHandlers
    private void buttonOK_Click(object sender, EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.Close();
    }//buttonOK_Click

    private void buttonCancel_Click(object sender, EventArgs e) {
      if (cSupportUndo) {
        cOBRAVOMain.UndoSkipRedo(cUndoTarget);
        // The displays are rebuilt so that every view drops the edits the undo just removed.
        cOBRAVOMain.RebuildAllDisplays();
      } else {
        // Without undo, only catalog elements are restored. Other elements keep their grid edits
        // even when the dialog is cancelled.
        if (cCopyOfElement != null) {
          cElement.ShallowFillFromElement(cCopyOfElement);
        }
      }
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Close();
    }//buttonCancel_Click
    #endregion eventHandlers

    #region designer
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(OBRAVOEditElementDialog));
      this.buttonCancel = new Button();
      this.buttonOK = new Button();
      this.corvusGridPanel1 = new OBRAVOGridPanel(true);
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new Point(203, 334);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new Size(102, 40);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.buttonOK.Location = new Point(120, 334);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(77, 40);
      this.buttonOK.TabIndex = 3;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
      // 
      // corvusGridPanel1
      // 
      this.corvusGridPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
        | AnchorStyles.Left)
        | AnchorStyles.Right)));
      this.corvusGridPanel1.AutoScroll = true;
      this.corvusGridPanel1.BackColor = SystemColors.ButtonShadow;
      this.corvusGridPanel1.Location = new Point(7, 9);
      this.corvusGridPanel1.Name = "corvusGridPanel1";
      this.corvusGridPanel1.Size = new Size(299, 319);
      this.corvusGridPanel1.TabIndex = 4;
      // 
      // OBRAVOEditElementDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleMode = AutoScaleMode.None;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new Size(315, 380);
      this.ControlBox = false;
      this.Controls.Add(this.corvusGridPanel1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OBRAVOEditElementDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Text = "Edit";
      this.ResumeLayout(false);
    }
    #endregion designer
  }//class PPLEditElementDialog : Form
}
