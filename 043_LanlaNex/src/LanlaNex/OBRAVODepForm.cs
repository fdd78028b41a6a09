/*
 * A dockable window that hosts one grid panel and keeps it sized to the window. It gives callers
 * ways to repaint every grid or only the grids that hold a given element, to clear the panel, and
 * to move focus into a lone grid. When the docking layout is saved, the window is stored under
 * cGuid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
namespace LanlaNex {
  public class OBRAVODepForm : DockContent {
    #region members
    public Guid cGuid;
    private IContainer components;
    public OBRAVOGridPanel obravoGridPanel1;
    #endregion members

    #region construction
    /// <summary>
    /// The docking library saves this string with the layout and uses it to match the window on
    /// restore, so cGuid must be assigned before the layout is saved.
    /// </summary>
    protected override string GetPersistString() {
      return cGuid.ToString();
    }
    public OBRAVODepForm() {
      InitializeComponent();
    }
    #endregion construction

    #region eventHandlers
    /// <summary>
    /// Resizes the panel to fill the whole client area on every resize, overriding the fixed 12,12
    /// location and size set in the designer.
    /// </summary>
    private void OBRAVODepForm_Resize(object sender, EventArgs e) {
      obravoGridPanel1.Left = this.ClientRectangle.X;
      obravoGridPanel1.Top = this.ClientRectangle.Y;
      obravoGridPanel1.Width = this.ClientRectangle.Width;
      obravoGridPanel1.Height = this.ClientRectangle.Height;
    }
    #endregion eventHandlers

    #region publics
    /// <summary>
    /// Update all grids
    /// </summary>
    public void UpdateAllGrids() {
      foreach (OBRAVOGridControl obravoGrid in obravoGridPanel1.cGrids) {
        obravoGrid.Invalidate();
      }
    }//UpdateAllGrids
     /// <summary>
     /// Put the focus on the  DGV, input cell
     /// </summary>
    public void SetFocusOnGrid() {
      // Focus moves only when the panel holds exactly one grid. With no grids or with several
      // grids, nothing happens.
      if (obravoGridPanel1.cGrids.Count == 1) {
        obravoGridPanel1.cGrids[0].SetFocusOnCell();
      }
    }//SetFocusOnGrid
    public void Clear() {
      obravoGridPanel1.Clear();
    }
    /// <summary>
    /// Only grids whose ContainsElement accepts pElem are invalidated. Grids without the element
    /// keep their current painting.
    /// </summary>
    public void UpdateValuesForElement(OBRAVOElement pElem) {
      foreach(OBRAVOGridControl obravoGrid in obravoGridPanel1.cGrids) {
        if(obravoGrid.ContainsElement(pElem)) {
          obravoGrid.Invalidate();
        }
      }
    }
    #endregion publics

    #region designer
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(OBRAVODepForm));
      this.obravoGridPanel1 = new OBRAVOGridPanel(false);
      this.SuspendLayout();
      // 
      // obravoGridPanel1
      // 
      this.obravoGridPanel1.AutoScroll = true;
      this.obravoGridPanel1.BackColor = SystemColors.ButtonShadow;
      this.obravoGridPanel1.Location = new Point(12, 12);
      this.obravoGridPanel1.Name = "corvusGridPanel1";
      this.obravoGridPanel1.Size = new Size(889, 242);
      this.obravoGridPanel1.TabIndex = 0;
      // 
      // OBRAVODepForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(913, 266);
      this.CloseButton = false;
      this.CloseButtonVisible = false;
      this.Controls.Add(this.obravoGridPanel1);
      this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.Name = "OBRAVODepForm";
      this.Text = "OBRAVODepForm";
      this.Resize += new EventHandler(this.OBRAVODepForm_Resize);
      this.ResumeLayout(false);
    }
    #endregion designer
  }//class OBRAVODepForm : DockContent
}
