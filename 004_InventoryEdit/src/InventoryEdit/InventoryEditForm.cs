/*
 * Shows a scrollable modal form that lists the host's current groundline element and everything
 * beneath it as grid panels in a flow layout. On load it walks the groundline's children
 * depth-first. Each element gets its own PPLGridPanel, sized from that panel's first grid and
 * appended in pre-order, so a parent's panel comes before its descendants'. The PPLMain passed in
 * must be non-null before Load runs, because Load reads it directly.
 */
using System;
using System.Windows.Forms;
using LanlaNex;

namespace InventoryEdit
{
    public class InventoryEditForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private PPLMain cPPLMain = null;
        private FlowLayoutPanel flowLayoutPanel1;

        public InventoryEditForm(PPLMain pPPLMian = null)
        {
            cPPLMain = pPPLMian;
            InitializeComponent();
        }

        private void InventoryEditForm_Load(object sender, EventArgs e)
        {
            // If no groundline element is current, the form opens empty.
            PPLElement cGroundline = cPPLMain.cCurrentGroundlineElement;

            if (cGroundline == null)
                return;

            foreach (PPLElement elem in cGroundline.Children)
            {
                AddToPanel(elem);
            }
        }

        /// <summary>
        /// Adds the panel for pElem and then recurses into its children, so every level of the
        /// element tree below the groundline gets its own panel.
        /// </summary>
        private void AddToPanel(PPLElement pElem)
        {
            PPLGridPanel newPanel = new PPLGridPanel(true);
            newPanel.cModel = cPPLMain.cSchema.Model;
            newPanel.cOBRAVOMain = cPPLMain;
            // The sizing below reads cGrids[0], so it relies on this call having added at least
            // one grid.
            pElem.AddToDEP(newPanel, false);
            // The panel is the first grid's layout size plus fixed margins; for example, a 300 by
            // 200 layout gives a 320 by 247 panel.
            newPanel.Width = newPanel.cGrids[0].cLayoutWidth + 20;
            newPanel.Height = newPanel.cGrids[0].cLayoutHeight + 47;
            newPanel.cGrids[0].LayoutComplete = true;
            newPanel.SetScrollBars();
            this.flowLayoutPanel1.Controls.Add(newPanel);
            foreach (PPLElement child in pElem.Children)
            {
                AddToPanel(child);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(907, 658);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // InventoryEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(907, 658);
            this.Controls.Add(this.flowLayoutPanel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "InventoryEditForm";
            this.ShowInTaskbar = false;
            this.Text = "Inventory Edit Form";
            this.Load += new System.EventHandler(this.InventoryEditForm_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
