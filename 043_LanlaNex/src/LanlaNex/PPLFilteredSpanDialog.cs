/*
 * Lets the user pick a span whose conductor diameter is within a percentage tolerance of a
 * measured diameter and whose span type is ticked in a filter menu. Each rebuild copies a source
 * tree (master catalog, user catalog, or the inventory root) into one tree control that moves
 * between tabs. The copy keeps folders that contain spans and wraps each span that passes both
 * filters in SpanData. Expansion flags are kept on the shared element objects, so they survive the
 * clear-and-rebuild. Choosing a span leaf fills SelectedSpan and enables OK, while filter,
 * tolerance or tab changes rebuild the tree and disable OK. Tolerance and tab are read from the
 * registry on Load and written back only when the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LanlaNex
{
	public class PPLFilteredSpanDialog : System.Windows.Forms.Form
	{

		/// <summary>
		/// Filter menu item that marks its checked state by recolouring its own icon, on top of the
		/// normal painting.
		/// </summary>
		public class CustomCheckedMenuItem : ToolStripMenuItem
		{
			/// <summary>
			/// Lets the base paint the item first, then draws a recoloured copy of the icon over
			/// it. Any exception is logged rather than allowed out of the paint handler.
			/// </summary>
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);

                try
                {

                    // Only checked items that show both an image and text are recoloured; other
                    // items keep the plain base painting.
                    if (this.Checked && this.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                    {
                        // redraw the image with its background colour replaced by orange to mark the checked state
                        GraphicsUnit cUnit = GraphicsUnit.Pixel;

                        // GetBounds in pixel units gives the image's own rectangle at the origin,
                        // not its position on the item.
                        RectangleF cImageBounds = Image.GetBounds(ref cUnit);

                        // Example for a 16x16 icon: X moves from 0 to 2, then Inflate(-3,-3) gives
                        // a 10x10 rectangle at (5,3).
                        cImageBounds.X += 2;

                        // shrink the image to fit inside the box
                        cImageBounds.Inflate(-3, -3);

                        // An Image that is not a Bitmap throws on this cast, and the exception
                        // ends in the catch below.
                        Bitmap cImage = (Bitmap)this.Image;

                        using (Bitmap bmp = new Bitmap(cImage))
                        {

                            // The top-left pixel is taken as the background colour, and only
                            // pixels that exactly equal it are replaced.
                            Color TransparencyColor = cImage.GetPixel(0, 0);

                            for (int x = 0; x < bmp.Width; x++)
                            {
                                for (int y = 0; y < bmp.Height; y++)
                                {
                                    // Pixels are read from the original image and written to the
                                    // copy, so the item's own Image is never changed.
                                    Color pColor = cImage.GetPixel(x, y);
                                    if (pColor == TransparencyColor)
                                    {
                                        pColor = Color.Orange;
                                    }
                                    bmp.SetPixel(x, y, pColor);
                                }
                            }
                            // Scales the whole recoloured copy into the shrunken rectangle.
                            e.Graphics.DrawImage(bmp, new Rectangle((int)cImageBounds.Left, (int)cImageBounds.Top, (int)cImageBounds.Width, (int)cImageBounds.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                        }

                    }
                }
                catch (Exception pExc)
                {
                    PPLMain.LogException(pExc);
                }

			}
		}

		#region Private Variables
		/// <summary>
		/// Main application object; supplies the schema, catalog and inventory trees, icons, and
		/// cursor-side tests for the tip popup.
		/// </summary>
		private PPLMain cPPLMain;

        /// <summary>
        /// Content control and popup window that show element details when the mouse is over a node
        /// icon.
        /// </summary>
        InfoTipControl cInfoTip;
        Popup cInfoTipPopup;

		/// <summary>
		/// Span handed back through SelectedSpan. It is created once in the constructor and then
		/// refilled in place on each span selection.
		/// </summary>
		PPLSpan		cSelectedSpan = null;
		PPLSpan		cOrigSpan;
		/// <summary>
		/// Measured conductor diameter in inches. It is the centre of the tolerance range and the
		/// reference for each SpanData rating.
		/// </summary>
		private double	cMeasuredValue;

		#endregion

		#region Constants
		/// <summary>
		/// Current-user registry subkey and value names used to remember the last tab and the
		/// tolerance percentage.
		/// </summary>
		private const string spansubkey = @"Software\PPL\SpanSubstitution\";
		private const string tabkey = "LastActiveTab";
		private const string tolkey = "LastTolerance";
		#endregion

		#region Properties
		public PPLSpan SelectedSpan
		{
			get	{return cSelectedSpan;}
		}

		#endregion

		/// <summary>
		/// Setting Checked on a filter item raises CheckedChanged, which rebuilds the tree. The
		/// tree is therefore rebuilt here and again when Load runs.
		/// </summary>
		public PPLFilteredSpanDialog(PPLMain pPPLMain, PPLSpan pOrigSpan, double pMeasuredValue)
		{

			cPPLMain = pPPLMain;
			cOrigSpan = pOrigSpan;
			cMeasuredValue = pMeasuredValue;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// OK stays disabled until a span leaf is selected in the tree.
			buttonOk.Enabled = false;

			string element_unit = PPLElement.LabelInOrMm;
			// Shows inches to four decimals, or millimetres to two; for example 0.5 in becomes
			// 12.70 in metric.
			string texttoset = string.Format("{0:F4} {1}", cMeasuredValue, element_unit);
			if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
				texttoset = string.Format("{0:F2} {1}", PPLGridModel.Attribute.InchesToMillimeters(cMeasuredValue), element_unit);
			measurementTextBox.Text = texttoset;

			// Ticks only the filter item that matches the original span's type. An unlisted type
			// ticks nothing, which hides every span until the user ticks a filter.
			switch(pOrigSpan.GetValueString("SpanType"))
			{
				case "Primary":
					primaryFilterMenuItem.Checked = true;
					break;
				case "Secondary":
					secondaryFilterMenuItem.Checked = true;
					break;
				case "Telco":
					telcoFilterMenuItem.Checked = true;
					break;
				case "CATV":
					catvFilterMenuItem.Checked = true;
					break;
				case "Other":
					otherToolStripMenuItem.Checked = true;
					break;
				case "Neutral":
					neutralToolStripMenuItem.Checked = true;
					break;
				case "Sub-Transmission":
					subTransmissionFilterMenuItem.Checked = true;
					break;
				case "Service":
					serviceFilterMenuItem.Checked = true;
					break;
				case "Unknown":
					unknownFilterMenuItem.Checked = true;
					break;
			}

            RebuildSpanData(pplTreeBase1.Nodes);

			// Gives SelectedSpan a shallow copy of the original span, so the caller gets a
			// non-null span even if no span leaf is ever chosen.
			if(cSelectedSpan == null)
			{
				cSelectedSpan = new PPLSpan(cPPLMain.cSchema);
				cSelectedSpan.ShallowFillFromElement(pOrigSpan);
			}

            cInfoTip = new InfoTipControl();
            cInfoTipPopup = new Popup(cInfoTip);
            // The popup neither closes itself nor takes focus when shown; the mouse handlers open
            // and close it explicitly.
            cInfoTipPopup.AutoClose = false;
            cInfoTipPopup.FocusOnOpen = false;
            cInfoTipPopup.ShowingAnimation = PopupAnimations.Blend;
            cInfoTipPopup.HidingAnimation = PopupAnimations.Blend;

            pplTreeBase1.ImageList = pPPLMain.IconImageList;
			pplTreeBase1.ItemHeight = 15;
			pplTreeBase1.ExpandAll();

			if(pplTreeBase1.Nodes.Count > 0)
			{
				pplTreeBase1.Nodes[0].EnsureVisible();
				pplTreeBase1.SelectedNode = pplTreeBase1.Nodes[0];
			}

            UpdateButtons();

		}

        /// <summary>
        /// Scroll offsets saved before a rebuild and re-applied after it.
        /// </summary>
        private System.Drawing.Point cScrollPosition = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Depth-first search that returns the first node whose Tag, read as a PPLElement, equals
        /// the given element. Span leaves carry SpanData tags, so they cast to null and never match
        /// a non-null element.
        /// </summary>
        private TreeNode FindTreeNode(PPLElement pElem, TreeNodeCollection pNodes)
        {

            foreach (TreeNode cNode in pNodes)
            {

                if ((cNode.Tag as PPLElement) == pElem)
                {
                    return cNode;
                }

                TreeNode cFound = FindTreeNode(pElem, cNode.Nodes);

                if (cFound != null)
                {
                    return cFound;
                }

            }

            return null;

        }

        /// <summary>
        /// Selects the node only if it is tagged with an element that is not a ground line. Returns
        /// false when no such node is found.
        /// </summary>
        public bool SelectElement(PPLElement pElement)
        {
            TreeNode cNode = FindTreeNode(pElement, pplTreeBase1.Nodes);

            if (cNode != null && cNode.Tag != null && cNode.Tag is PPLElement && !(cNode.Tag is PPLGroundLine))
            {
                List<TreeNode> list = new List<TreeNode>();
                list.Add(cNode);
                pplTreeBase1.SelectedNodes = list;
                return true;
            }

            return false;

        }

        /// <summary>
        /// Currently just recolours the nodes for the active filter state.
        /// </summary>
        public void UpdateButtons()
        {

            int cNumSelectedItems = pplTreeBase1.SelectedNodes.Count;

			// Support for Span Filtering
            SignalFilter();

        }

        /// <summary>
        /// Walks every root and, recursively, every child, setting each node's background from the
        /// global and per-element filter state.
        /// </summary>
        public void SignalFilter()
		{

			foreach(TreeNode pNode in pplTreeBase1.Nodes)
			{
				SignalFilter(pNode);
			}

		}

		private void SignalFilter(TreeNode pNode)
		{

            PPLElement cElem = null;

            // A node counts as selected if it is in the multi-selection list or is the tree's
            // current node.
            bool isSelected = pplTreeBase1.SelectedNodes.Contains(pNode) || (pplTreeBase1.SelectedNode == pNode);

            if (pNode.Tag is SpanData)
			{
				cElem = (pNode.Tag as SpanData).Span;
			}
			else
			{
				cElem = (PPLElement) pNode.Tag;
			}

			// Nodes whose element is null or not filterable by height or angle keep their current
			// colour.
			Color cColor = pNode.BackColor;

			if(cElem != null && cElem.FilterableByHeightOrAngle())
			{

				// With no filter applied anywhere, every filterable node gets the normal colours:
				// dark blue when selected, otherwise white.
				if(!PPLElement.FilterAppliedToAnyElement)
				{

					if (isSelected)
					{
						cColor = Color.DarkBlue;
					}
					else
					{
						cColor = Color.White;
					}

				}
				else
				{

					if(cElem.FilterAppliedToThisElement(PPLElement.FILTER_TYPE.ANY))
					{

						if (isSelected)
						{
							cColor = Color.DarkBlue;
						}
						else
						{
							cColor = Color.White;
						}

					}
					else
					{

						// A filter exists elsewhere but not on this element, so it is highlighted:
						// dark green when selected, otherwise yellow.
						if (isSelected)
							cColor = Color.DarkGreen;
						else
							cColor = Color.Yellow;

					}

				}

			}
			// Assigns the colour only when it differs from the current one.
			if(pNode.BackColor != cColor)
			{
				pNode.BackColor = cColor;
			}

            foreach (TreeNode pChild in pNode.Nodes)
			{
				SignalFilter(pChild);
			}

		}

		/// <summary>
		/// Order matters: expansion and scroll are saved while the old nodes still exist, the tree
		/// is cleared and refilled from the active tab's source, and then state is restored.
		/// </summary>
		private void RebuildSpanData(TreeNodeCollection pTarget)
		{

			SaveExpansionState();

			pplTreeBase1.Nodes.Clear();

			List<TreeNode> pParentNodes = null;

            if (tabControl1.SelectedTab == tabPage1)
            {
                pParentNodes = cPPLMain.cCatalogManager.MasterNodes;
            }
            else if (tabControl1.SelectedTab == tabPage2)
            {
                pParentNodes = cPPLMain.cCatalogManager.UserNodes;
            }
            else if (tabControl1.SelectedTab == tabPage3)
            {
                // The inventory tab uses only the first root node of the inventory tree.
                pParentNodes = new List<TreeNode>();
                pParentNodes.Add(cPPLMain.cInventory.obravoTreeBase1.Nodes[0]);
            }

            BuildSpanData(pParentNodes, pplTreeBase1.Nodes);

            RestoreExpansionState();

            if (pplTreeBase1.Nodes.Count > 0)
			{
				pplTreeBase1.ExpandAll();
				pplTreeBase1.Nodes[0].EnsureVisible();
            }
        
        }

		private void BuildSpanData(List<TreeNode> pParentNodes, TreeNodeCollection pTarget)
		{

            foreach(TreeNode pParentNode in pParentNodes)
			{
				BuildSpanData(pParentNode, pTarget);
			}

		}

		/// <summary>
		/// A node with a span anywhere below it is copied as a folder, and its children are
		/// processed recursively. A folder is still kept even if every span under it is later
		/// filtered out.
		/// </summary>
		private void BuildSpanData(TreeNode pParentNode, TreeNodeCollection pTarget)
		{

			if(HasChildSpan(pParentNode))
			{

				TreeNode pNew = pTarget.Add(pParentNode.Text);

				// The copy shares the source node's Tag object, so expansion flags saved on it
				// carry over to later rebuilds.
				pNew.Tag = pParentNode.Tag;
				pNew.ImageIndex = pParentNode.ImageIndex;
				pNew.SelectedImageIndex = pParentNode.ImageIndex;
				pNew.ExpandAll();

				foreach(TreeNode pChildNode in pParentNode.Nodes)
				{
					BuildSpanData(pChildNode, pNew.Nodes);
				}

			}
			else
			{


				// Any other node must be tagged with a span that passes both the type filter and
				// the diameter filter. Nodes without spans are dropped.
				PPLSpan pSpan = pParentNode.Tag as PPLSpan;

				if (pSpan != null && !SpanTypeFiltered(pSpan) && !DiameterFiltered(pSpan))
				{
					// The leaf is tagged with a SpanData wrapper, not the span itself, which keeps
					// leaves apart from folders in the handlers.
					SpanData cSpan = new SpanData(pSpan, cMeasuredValue);

					TreeNode pNew	= pTarget.Add(pParentNode.Text);

					pNew.Tag				= cSpan;
					pNew.ImageIndex			= pParentNode.ImageIndex;
					pNew.SelectedImageIndex = pParentNode.ImageIndex;

				}

			}

		}

		/// <summary>
		/// Keeps spans whose diameter lies in the inclusive range measured × (1 ± tolerance).
		/// Example: measured 0.5 and tolerance 0.2 give 0.4–0.6, so 0.62 is filtered out and 0.6 is
		/// kept.
		/// </summary>
		private bool DiameterFiltered(PPLSpan catalogSpan)
		{

			double cDiameter = catalogSpan.GetValueDouble("ConductorDiameter");

			double cMin = cMeasuredValue - (cPctTolerance * cMeasuredValue);
			double cMax = cMeasuredValue + (cPctTolerance * cMeasuredValue);

			if(cDiameter >= cMin && cDiameter <= cMax)
				return false;

			return true;

		}

		/// <summary>
		/// A span is kept (false) only when its type is one of the nine listed strings and the
		/// matching menu item is ticked. Every other case returns true and filters the span out.
		/// </summary>
		private bool SpanTypeFiltered(PPLSpan catalogSpan)
		{
		
			switch(catalogSpan.GetValueString("SpanType"))
			{

				case "Primary":
					if(primaryFilterMenuItem.Checked)
						return false;
					break;
				case "Secondary":
					if(secondaryFilterMenuItem.Checked)
						return false;
					break;
				case "CATV":
					if(catvFilterMenuItem.Checked)
						return false;
					break;
				case "Telco":
					if(telcoFilterMenuItem.Checked)
						return false;
					break;
				case "Service":
					if(serviceFilterMenuItem.Checked)
						return false;
					break;
				case "Sub-Transmission":
					if(subTransmissionFilterMenuItem.Checked)
						return false;
					break;
				case "Other":
					if(otherToolStripMenuItem.Checked)
						return false;
					break;
				case "Neutral":
					if(neutralToolStripMenuItem.Checked)
						return false;
					break;
				case "Unknown":
					if(unknownFilterMenuItem.Checked)
						return false;
					break;
				default:
					return true;

			}
			return true;
		}

		/// <summary>
		/// Returns true if any descendant at any depth is tagged with a PPLSpan. Once a span is
		/// found, the remaining siblings are not searched. A node with no children returns false.
		/// </summary>
		private bool HasChildSpan(TreeNode pParentNode)
		{
			bool	cFound		= false;

			foreach(TreeNode pNode in pParentNode.Nodes)
			{

				if(cFound == false)
				{

					if(pNode.Tag is PPLSpan)
					{
						cFound = true;
					}
					else
					{
						cFound = HasChildSpan(pNode);
					}

				}

			}

			return cFound;
		}

		private void UpdateTolerenceControls()
		{

			// Converts the fraction to a whole percentage for the slider; for example 0.5 becomes
			// 50 and is shown as "50%".
			trackBarTolerance.Value = (int)(this.cPctTolerance * 100);
			textBoxTolerance.Text = (trackBarTolerance.Value).ToString() + "%";

			// Same range formula as DiameterFiltered. Measured 0.5 at 50% shows 0.2500 to 0.7500
			// in inches, or 6.35 to 19.05 in metric.
			double cMin = cMeasuredValue - (cPctTolerance * cMeasuredValue);
			double cMax = cMeasuredValue + (cPctTolerance * cMeasuredValue);

			string element_unit = PPLElement.LabelInOrMm;
			
            textBoxMin.Text = string.Format("{0:F4} {1}", cMin, element_unit);
			textBoxMax.Text = string.Format("{0:F4} {1}", cMax, element_unit);
			if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
			{
				textBoxMin.Text = string.Format("{0:F2} {1}", PPLGridModel.Attribute.InchesToMillimeters(cMin), element_unit);
				textBoxMax.Text = string.Format("{0:F2} {1}", PPLGridModel.Attribute.InchesToMillimeters(cMax), element_unit);
			}

		}

        /// <summary>
        /// Reads the tree window's horizontal and vertical scroll positions through the WinFuncs
        /// helpers. The pair is returned as X and Y.
        /// </summary>
        private System.Drawing.Point GetTreeViewScrollPos(TreeView treeView)
        {

            return new System.Drawing.Point(WinFuncs.GetScrollPos((int)treeView.Handle, WinFuncs.SB_IHORZ), WinFuncs.GetScrollPos((int)treeView.Handle, WinFuncs.SB_IVERT));

        }

        private void SetTreeViewScrollPos(TreeView treeView, System.Drawing.Point scrollPosition)
        {

            WinFuncs.SetScrollPos(treeView.Handle, WinFuncs.SB_IHORZ, scrollPosition.X, true);
            WinFuncs.SetScrollPos(treeView.Handle, WinFuncs.SB_IVERT, scrollPosition.Y, true);

        }
  
        /// <summary>
        /// The flags are stored on the element objects, not on the nodes, because the nodes are
        /// discarded by the next Clear.
        /// </summary>
        public void SaveExpansionState()
        {

            cScrollPosition = GetTreeViewScrollPos(pplTreeBase1);

            foreach (TreeNode pNode in pplTreeBase1.Nodes)
            {
                SaveExpansionState(pNode);
            }

        }

        public void SaveExpansionState(TreeNode pNode)
        {
            PPLElement pElem = null;

            // For a span leaf, the flag is stored on the wrapped span so the rebuilt leaf for the
            // same span finds it.
            if (pNode.Tag is SpanData)
            {
                pElem = (pNode.Tag as SpanData).Span;
            }
            else
            {
                pElem = pNode.Tag as PPLElement;
            }

            if (pElem != null)
            {
                pElem.TreeNodeExpanded = pNode.IsExpanded;
            }

            foreach (TreeNode child in pNode.Nodes)
            {
                SaveExpansionState(child);
            }

        }

        /// <summary>
        /// Expands or collapses each node from the flag saved on its element, then recurses into
        /// the children.
        /// </summary>
        public void RestoreExpansionState(TreeNode pNode)
        {

            PPLElement pElem = null;

            if (pNode.Tag is SpanData)
            {
                pElem = (pNode.Tag as SpanData).Span;
            }
            else
            {
                pElem = pNode.Tag as PPLElement;
            }

            PPLMain.DebugAssert(pElem != null);

            if (pElem.TreeNodeExpanded)
            {
                pNode.Expand();
            }
            else
            {
                pNode.Collapse();
            }

            foreach (TreeNode pChild in pNode.Nodes)
            {
                RestoreExpansionState(pChild);
            }

        }

        public void RestoreExpansionState()
        {

            foreach (TreeNode pNode in pplTreeBase1.Nodes)
            {
                RestoreExpansionState(pNode);
            }

            // Scroll is re-applied after every node has been expanded or collapsed, so it applies
            // to the final layout.
            SetTreeViewScrollPos(pplTreeBase1, cScrollPosition);

            UpdateButtons();

        }

        private void buttonCancel_Click(object sender, System.EventArgs pEventArgs)
		{
			// Cancel does not save form values, because FormClosed saves only on OK.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs pEventArgs)
		{
            DialogResult = DialogResult.OK;
            Close();
		}

		/// <summary>
		/// The slider runs from 0 to 100, so a value of 35 gives a tolerance of 0.35. The range
		/// text and the tree are then refreshed.
		/// </summary>
		private void trackBarTolerance_Scroll(object sender, System.EventArgs e)
		{
			this.cPctTolerance = (double)trackBarTolerance.Value / 100.0;
			UpdateTolerenceControls();
			RebuildSpanData(pplTreeBase1.Nodes);
		}

		private void filter_CheckChanged(object sender, EventArgs e)
		{
			// The rebuild discards the selected node, so OK is disabled until a span leaf is
			// chosen again.
			buttonOk.Enabled = false;
			RebuildSpanData(pplTreeBase1.Nodes);
		}

		/// <summary>
		/// A single tree control is moved into whichever tab page is now selected, docked to fill
		/// it, and rebuilt from that tab's source.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			buttonOk.Enabled = false;

            if (tabControl1.SelectedTab == tabPage1)
            {
                if (!tabPage1.Controls.Contains(pplTreeBase1))
                {
                    tabPage1.Controls.Add(pplTreeBase1);
                }
                pplTreeBase1.Parent = tabPage1;
            }
            else if (tabControl1.SelectedTab == tabPage2)
            {
                if (!tabPage3.Controls.Contains(pplTreeBase1))
                {
                    tabPage2.Controls.Add(pplTreeBase1);
                }
                pplTreeBase1.Parent = tabPage2;
            }
            else if (tabControl1.SelectedTab == tabPage3)
            {
                if (!tabPage3.Controls.Contains(pplTreeBase1))
                {
                    tabPage3.Controls.Add(pplTreeBase1);
                }
                pplTreeBase1.Parent = tabPage3;
            }

            pplTreeBase1.Dock = DockStyle.Fill;

            RebuildSpanData(pplTreeBase1.Nodes);

            if (pplTreeBase1.Nodes.Count > 0)
			{
				// Selecting the first root raises AfterSelect, which sets the OK state for that
				// node.
				pplTreeBase1.SelectedNode = pplTreeBase1.Nodes[0];
			}

		}

        /// <summary>
        /// Reduces the multi-selection to the newly selected node only.
        /// </summary>
        private void pplTreeBase1_AfterSelect(object sender, TreeViewEventArgs e)
        {

         	List<TreeNode> list = new List<TreeNode>();
            list.Add(pplTreeBase1.SelectedNode);
            pplTreeBase1.SelectedNodes = list;

		    bool	cEnabled = false;

            // treenode selection has changed
            if (e.Node.Tag != null)
            {
			
                SpanData cSpanData = e.Node.Tag as SpanData;

				if(cSpanData != null)
				{
					// Copies the chosen span's values into the existing SelectedSpan object.
					// Folder nodes leave OK disabled, and SelectedSpan keeps whatever was last
					// copied into it.
					cSelectedSpan.ShallowFillFromElement(cSpanData.Span);

                    cEnabled = true;
				}

			}

			buttonOk.Enabled = cEnabled;

        }

        /// <summary>
        /// Saves the selected tab's name and the slider's integer percentage. Errors are logged and
        /// not rethrown.
        /// </summary>
        public void SaveFormValues()
        {
            try
            {

                PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(spansubkey);

                key.SetValue(tabkey, tabControl1.SelectedTab.Name);
                key.SetValue(tolkey, trackBarTolerance.Value);

            }   
            catch (Exception excep)
            {
                PPLMain.LogException(excep);
            }

        }

        /// <summary>
        /// Restores the tab by name, which rebuilds the tree when the tab changes. If the tolerance
        /// does not parse, cTol stays 0, giving zero tolerance. Any exception is logged, and values
        /// set before it are kept.
        /// </summary>
        public void LoadFormValues()
        {
            try
            {

                PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(spansubkey, false);

                tabControl1.SelectTab((string)key.GetValue(tabkey));
                object cValue = key.GetValue(tolkey);

                decimal cTol = 0;
                Decimal.TryParse(cValue.ToString(), out cTol);

                cPctTolerance = (double)cTol / 100.0;

            }   
            catch (Exception excep)
            {
                PPLMain.LogException(excep);
            }

        }

        /// <summary>
        /// Tolerance as a fraction of the measured diameter; 0.5 means ±50% until the registry
        /// value replaces it.
        /// </summary>
        double cPctTolerance = 0.5;

        /// <summary>
        /// Shows the info tip only when tips are enabled in the main window and the cursor is over
        /// a node's icon. The tip is hidden when the cursor moves elsewhere.
        /// </summary>
        private void pplTreeBase1_MouseMove(object sender, MouseEventArgs e)
        {

            if (sender == null)
            {
                return;
            }

            if (this.cPPLMain.catalogInfoTipsEnabledToolStripMenuItem.Checked)
            {

                TreeNode hitNode = ((TreeView)sender).GetNodeAt(e.Location);

                if (hitNode != null)
                {

                    // The icon area is taken as a square, as wide as the node is tall, just left
                    // of the node's text bounds. Example: bounds X=40 and height 15 give X 25 to
                    // 40.
                    Rectangle cIconRect = hitNode.Bounds;
                    cIconRect.Width = cIconRect.Height;

                    cIconRect.X = cIconRect.X - cIconRect.Width;

                    if (!cIconRect.Contains(e.Location))
                    {
                        hitNode = null;
                        if (cInfoTip.DisplayedElement != null)
                        {
                            cInfoTipPopup.Close();
                            cInfoTip.DisplayedElement = null;
                        }
                    }

                }
                else
                {
                    if (cInfoTip.DisplayedElement != null)
                    {
                        cInfoTipPopup.Close();
                        cInfoTip.DisplayedElement = null;
                    }
                }

                if (hitNode != null)
                {

                    if (hitNode.Tag == null)
                    {
                        if (cInfoTip.DisplayedElement != null)
                        {
                            cInfoTipPopup.Close();
                            cInfoTip.DisplayedElement = null;
                        }
                        return;
                    }

                    PPLElement cElem = null;

                    // either an element or spandata
                    if (hitNode.Tag is PPLElement)
                        cElem = hitNode.Tag as PPLElement;
                    else if (hitNode.Tag is SpanData)
                        cElem = (hitNode.Tag as SpanData).Span;

                    if (cElem == null)
                    {
                        return;
                    }

                    // Catalog folders get no tip; an open tip is closed.
                    if (cElem is PPLCatalogFolder)
                    {
                        if (cInfoTip.DisplayedElement != null)
                        {
                            cInfoTipPopup.Close();
                        }
                        return;
                    }

                    // if element has changed, hide balloon tooltip
                    if (cElem != cInfoTip.DisplayedElement)
                    {

                        if (cInfoTip.DisplayedElement != null)
                        {
                            cInfoTipPopup.Close();
                        }

                        cInfoTip.cBuryDepth = 0;
                        cInfoTip.DisplayedElement = cElem;

                        // The popup is sized to its content before it is placed, because the
                        // placement below depends on its size.
                        cInfoTipPopup.Size = cInfoTip.CalculateSize();

                        // The tip normally sits 8 px right of and 10 px below the cursor. It flips
                        // to the left or above when the main window's cursor tests return false.
                        // Example: e.X=100 with a 200 px wide tip gives x=−108.
                        int x = e.X + 8;
                        int y = e.Y + 10;

                        if (!cPPLMain.CursorOnLeft())
                        {
                            x = e.X - (cInfoTipPopup.Size.Width + 8);
                        }

                        if (!cPPLMain.CursorOnTop())
                        {
                            y = e.Y - (cInfoTipPopup.Size.Height + 10);
                        }

                        cInfoTipPopup.Show(this.pplTreeBase1, x, y);

                    }
                }
            }

        }

        /// <summary>
        /// Closes any open tip when the mouse leaves the tree.
        /// </summary>
        private void pplTreeBase1_MouseLeave(object sender, System.EventArgs pEventArgs)
        {

            if (cInfoTip.DisplayedElement != null)
            {
                cInfoTipPopup.Close();
                cInfoTip.DisplayedElement = null;
            }

        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private PPLTreeBase pplTreeBase1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem primaryFilterMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem secondaryFilterMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem telcoFilterMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem catvFilterMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem serviceFilterMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem unknownFilterMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox measurementTextBox;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TrackBar trackBarTolerance;
        private System.Windows.Forms.TextBox textBoxTolerance;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxMin;
        private System.Windows.Forms.TextBox textBoxMax;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem neutralToolStripMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem otherToolStripMenuItem;
        private PPLFilteredSpanDialog.CustomCheckedMenuItem subTransmissionFilterMenuItem;
        public System.Windows.Forms.CheckBox checkBoxApplyOther;

        /// <summary>
        /// Order matters: the saved tolerance is loaded, the slider and range text are updated, and
        /// only then is the tree filtered with it.
        /// </summary>
        private void PPLFilteredSpanDialog_Load(object sender, System.EventArgs e)
        {
            this.LoadFormValues();

            UpdateTolerenceControls();

            RebuildSpanData(pplTreeBase1.Nodes);

            if (pplTreeBase1.Nodes.Count > 0)
            {
                pplTreeBase1.SelectedNode = pplTreeBase1.Nodes[0];
            }


        }

        /// <summary>
        /// Settings are written only when the dialog closes with OK.
        /// </summary>
        private void PPLFilteredSpanDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                this.SaveFormValues();
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPLFilteredSpanDialog));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.primaryFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.secondaryFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.neutralToolStripMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.telcoFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.catvFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.serviceFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.subTransmissionFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.otherToolStripMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.unknownFilterMenuItem = new LanlaNex.PPLFilteredSpanDialog.CustomCheckedMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.measurementTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pplTreeBase1 = new LanlaNex.PPLTreeBase();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.trackBarTolerance = new System.Windows.Forms.TrackBar();
            this.textBoxTolerance = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxMin = new System.Windows.Forms.TextBox();
            this.textBoxMax = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxApplyOther = new System.Windows.Forms.CheckBox();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTolerance)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(385, 380);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 40);
            this.buttonCancel.TabIndex = 21;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(290, 380);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 40);
            this.buttonOk.TabIndex = 20;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.measurementTextBox});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(484, 25);
            this.toolStrip1.TabIndex = 25;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.primaryFilterMenuItem,
            this.secondaryFilterMenuItem,
            this.neutralToolStripMenuItem,
            this.telcoFilterMenuItem,
            this.catvFilterMenuItem,
            this.serviceFilterMenuItem,
            this.subTransmissionFilterMenuItem,
            this.otherToolStripMenuItem,
            this.unknownFilterMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(67, 22);
            this.toolStripDropDownButton1.Text = "Filters";
            this.toolStripDropDownButton1.ToolTipText = "Filter available spans by Span Type";
            // 
            // primaryFilterMenuItem
            // 
            this.primaryFilterMenuItem.CheckOnClick = true;
            this.primaryFilterMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("primaryFilterMenuItem.Image")));
            this.primaryFilterMenuItem.Name = "primaryFilterMenuItem";
            this.primaryFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.primaryFilterMenuItem.Text = "Primary";
            this.primaryFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // secondaryFilterMenuItem
            // 
            this.secondaryFilterMenuItem.CheckOnClick = true;
            this.secondaryFilterMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("secondaryFilterMenuItem.Image")));
            this.secondaryFilterMenuItem.Name = "secondaryFilterMenuItem";
            this.secondaryFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.secondaryFilterMenuItem.Text = "Secondary";
            this.secondaryFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // neutralToolStripMenuItem
            // 
            this.neutralToolStripMenuItem.CheckOnClick = true;
            this.neutralToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("neutralToolStripMenuItem.Image")));
            this.neutralToolStripMenuItem.Name = "neutralToolStripMenuItem";
            this.neutralToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.neutralToolStripMenuItem.Text = "Neutral";
            this.neutralToolStripMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // telcoFilterMenuItem
            // 
            this.telcoFilterMenuItem.CheckOnClick = true;
            this.telcoFilterMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("telcoFilterMenuItem.Image")));
            this.telcoFilterMenuItem.Name = "telcoFilterMenuItem";
            this.telcoFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.telcoFilterMenuItem.Text = "Telco";
            this.telcoFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // catvFilterMenuItem
            // 
            this.catvFilterMenuItem.CheckOnClick = true;
            this.catvFilterMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("catvFilterMenuItem.Image")));
            this.catvFilterMenuItem.Name = "catvFilterMenuItem";
            this.catvFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.catvFilterMenuItem.Text = "CATV";
            this.catvFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // serviceFilterMenuItem
            // 
            this.serviceFilterMenuItem.CheckOnClick = true;
            this.serviceFilterMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("serviceFilterMenuItem.Image")));
            this.serviceFilterMenuItem.Name = "serviceFilterMenuItem";
            this.serviceFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.serviceFilterMenuItem.Text = "Service";
            this.serviceFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // subTransmissionFilterMenuItem
            // 
            this.subTransmissionFilterMenuItem.CheckOnClick = true;
            this.subTransmissionFilterMenuItem.Image = global::LanlaNex.Properties.Resources.Span;
            this.subTransmissionFilterMenuItem.Name = "subTransmissionFilterMenuItem";
            this.subTransmissionFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.subTransmissionFilterMenuItem.Text = "Sub-Transmission";
            this.subTransmissionFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // otherToolStripMenuItem
            // 
            this.otherToolStripMenuItem.CheckOnClick = true;
            this.otherToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("otherToolStripMenuItem.Image")));
            this.otherToolStripMenuItem.Name = "otherToolStripMenuItem";
            this.otherToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.otherToolStripMenuItem.Text = "Other";
            this.otherToolStripMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // unknownFilterMenuItem
            // 
            this.unknownFilterMenuItem.CheckOnClick = true;
            this.unknownFilterMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("unknownFilterMenuItem.Image")));
            this.unknownFilterMenuItem.Name = "unknownFilterMenuItem";
            this.unknownFilterMenuItem.Size = new System.Drawing.Size(168, 22);
            this.unknownFilterMenuItem.Text = "Unknown";
            this.unknownFilterMenuItem.CheckedChanged += new System.EventHandler(this.filter_CheckChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(113, 22);
            this.toolStripLabel1.Text = "Measured Diameter:";
            // 
            // measurementTextBox
            // 
            this.measurementTextBox.Enabled = false;
            this.measurementTextBox.Name = "measurementTextBox";
            this.measurementTextBox.Size = new System.Drawing.Size(60, 25);
            this.measurementTextBox.ToolTipText = "Measured Diameter";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(0, 105);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(484, 269);
            this.tabControl1.TabIndex = 26;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pplTreeBase1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(476, 243);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Master Catalog";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pplTreeBase1
            // 
            this.pplTreeBase1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pplTreeBase1.Location = new System.Drawing.Point(3, 3);
            this.pplTreeBase1.Name = "pplTreeBase1";
            this.pplTreeBase1.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("pplTreeBase1.SelectedNodes")));
            this.pplTreeBase1.Size = new System.Drawing.Size(470, 237);
            this.pplTreeBase1.TabIndex = 23;
            this.pplTreeBase1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.pplTreeBase1_AfterSelect);
            this.pplTreeBase1.MouseLeave += new System.EventHandler(this.pplTreeBase1_MouseLeave);
            this.pplTreeBase1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pplTreeBase1_MouseMove);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(476, 243);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "User Catalog";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(476, 243);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Inventory";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Diameter Tolerance:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(203, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Display spans with diameters ranging from";
            // 
            // trackBarTolerance
            // 
            this.trackBarTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarTolerance.Location = new System.Drawing.Point(165, 28);
            this.trackBarTolerance.Maximum = 100;
            this.trackBarTolerance.Name = "trackBarTolerance";
            this.trackBarTolerance.Size = new System.Drawing.Size(307, 45);
            this.trackBarTolerance.TabIndex = 29;
            this.trackBarTolerance.TickFrequency = 10;
            this.trackBarTolerance.Scroll += new System.EventHandler(this.trackBarTolerance_Scroll);
            // 
            // textBoxTolerance
            // 
            this.textBoxTolerance.Enabled = false;
            this.textBoxTolerance.Location = new System.Drawing.Point(120, 34);
            this.textBoxTolerance.Name = "textBoxTolerance";
            this.textBoxTolerance.ReadOnly = true;
            this.textBoxTolerance.Size = new System.Drawing.Size(39, 20);
            this.textBoxTolerance.TabIndex = 30;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(291, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 13);
            this.label3.TabIndex = 31;
            this.label3.Text = "to";
            // 
            // textBoxMin
            // 
            this.textBoxMin.Enabled = false;
            this.textBoxMin.Location = new System.Drawing.Point(221, 76);
            this.textBoxMin.Name = "textBoxMin";
            this.textBoxMin.ReadOnly = true;
            this.textBoxMin.Size = new System.Drawing.Size(64, 20);
            this.textBoxMin.TabIndex = 32;
            // 
            // textBoxMax
            // 
            this.textBoxMax.Enabled = false;
            this.textBoxMax.Location = new System.Drawing.Point(313, 76);
            this.textBoxMax.Name = "textBoxMax";
            this.textBoxMax.ReadOnly = true;
            this.textBoxMax.Size = new System.Drawing.Size(64, 20);
            this.textBoxMax.TabIndex = 33;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label4.Location = new System.Drawing.Point(171, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 13);
            this.label4.TabIndex = 34;
            this.label4.Text = "0%";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label5.Location = new System.Drawing.Point(444, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = "100%";
            // 
            // checkBoxApplyOther
            // 
            this.checkBoxApplyOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxApplyOther.AutoSize = true;
            this.checkBoxApplyOther.Location = new System.Drawing.Point(9, 392);
            this.checkBoxApplyOther.Name = "checkBoxApplyOther";
            this.checkBoxApplyOther.Size = new System.Drawing.Size(122, 17);
            this.checkBoxApplyOther.TabIndex = 36;
            this.checkBoxApplyOther.Text = "Apply to other spans";
            this.checkBoxApplyOther.UseVisualStyleBackColor = true;
            // 
            // PPLFilteredSpanDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 426);
            this.Controls.Add(this.checkBoxApplyOther);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxMax);
            this.Controls.Add(this.textBoxMin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.trackBarTolerance);
            this.Controls.Add(this.textBoxTolerance);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "PPLFilteredSpanDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Select Span";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PPLFilteredSpanDialog_FormClosed);
            this.Load += new System.EventHandler(this.PPLFilteredSpanDialog_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTolerance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
        #endregion
	}
}
