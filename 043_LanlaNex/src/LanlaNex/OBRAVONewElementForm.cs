/*
 * Lets the user pick an existing catalog or inventory element whose runtime type exactly matches a
 * given element, copies the picked element's values into it, and shows its attributes in a grid
 * for editing. The constructor sets the title, attaches the element to the grid panel and fills
 * the shared tree from the master catalog. The tree is filtered by BuildTreeData, BuildElementData
 * and HasChildElement. On Load, tabs whose source trees hold no node of the element's type are
 * removed, and switching tabs rebuilds the single tree control under the new tab. The static
 * grid-panel user level is raised on Load and restored on close.
 */
using System;
using System.Collections.Generic;
using PriteNex;

namespace LanlaNex
{
	public partial class PPLNewElementForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplies the schema, the catalog manager's master and user trees, and the inventory tree
		/// that the tabs read from.
		/// </summary>
		private OBRAVOMain cOBRAVOMain;
		/// <summary>
		/// The element being created or substituted; it is also stored in Tag, and a matching tree
		/// selection is shallow-copied into it.
		/// </summary>
		private OBRAVOElement cCreateElement;
		/// <summary>
		/// Tip content shown inside cInfoTipPopup; its DisplayedElement is non-null exactly while a
		/// tip is meant to be showing.
		/// </summary>
		private InfoTipControl cInfoTip;
		private Popup cInfoTipPopup;

		/// <summary>
		/// Holds the grid panel's static user level from before Load so FormClosed can put it back;
		/// 50 stays only if the form closes without Load running.
		/// </summary>
		private int cCacheUserLevelCurrent = 50;

		public PPLNewElementForm(OBRAVOMain pOBRAVOMain, OBRAVOElement pElement, bool pCreate)
		{
			this.cOBRAVOMain = pOBRAVOMain;
			this.cCreateElement = pElement;
			// Both fields must be set before this call, because it reads cOBRAVOMain.cSchema and
			// cCreateElement.
			ConstructOBRAVONewElementForm(pElement, pCreate);
			// The popup neither closes itself nor takes focus, so the mouse handlers below must
			// open and close it explicitly.
			this.cInfoTip = new InfoTipControl();
			this.cInfoTipPopup = new Popup(this.cInfoTip);
			this.cInfoTipPopup.AutoClose = false;
			this.cInfoTipPopup.FocusOnOpen = false;
			this.cInfoTipPopup.ShowingAnimation = PopupAnimations.Blend;
			this.cInfoTipPopup.HidingAnimation = PopupAnimations.Blend;

			// Set up the icons for treeview nodes
			this.obravoTreeBase1.ImageList = pOBRAVOMain.cCatalogManager.ImageList;

			// Add some top level nodes to the tree
			List<System.Windows.Forms.TreeNode> lSourceNodes = pOBRAVOMain.cCatalogManager.MasterNodes;

			// Receives the filtered copies; the source catalog nodes are not added to this tree.
			List<System.Windows.Forms.TreeNode> lTargetNodes = new List<System.Windows.Forms.TreeNode>();

			// Only master-catalog nodes are shown at first; tab changes repeat this filtering for
			// the other sources.
			BuildTreeData(lSourceNodes, pElement, lTargetNodes);

			obravoTreeBase1.Nodes.AddRange(lTargetNodes.ToArray());
			obravoTreeBase1.ExpandAllFolders(-1);

			if (obravoTreeBase1.Nodes.Count > 0)
			{
				obravoTreeBase1.Nodes[0].EnsureVisible();
				obravoTreeBase1.SelectedNode = obravoTreeBase1.Nodes[0];
			}
		}

		/// <summary>
		/// Tag is set before anything else because the unit-conversion methods read the element
		/// from Tag. DialogResult is preset to Cancel so closing the window without OK reports
		/// Cancel.
		/// </summary>
		private void ConstructOBRAVONewElementForm(OBRAVOElement pElement, bool pCreate)
		{
			this.Tag = pElement;

			InitializeComponent();

			this.SuspendLayout();

			if (pCreate)
			{
				// A schema key such as "SteelPole" gives the title "Create New Steel Pole".
				this.Text = "Create New " + this.FormatSchemaKey(pElement.GetSchemaKey());
			}
			else
			{
				this.Text = "Substitute " + this.FormatSchemaKey(pElement.GetSchemaKey()) +
							" - " + pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
			}

			this.SuspendLayout();
			this.corvusGridPanel1.SuspendLayout();

			this.corvusGridPanel1.cModel = this.cOBRAVOMain.cSchema.Model;
			this.corvusGridPanel1.cOBRAVOMain = this.cOBRAVOMain;

			// The conversion methods start their pole search from this parent, so the element gets
			// a folder parent here when it has none.
			if (this.cCreateElement.Parent == null)
			{
				// Put it in a dummy folder so that it has a parent.
				OBRAVOCatalogFolder lParentFolder = new OBRAVOCatalogFolder(this.cOBRAVOMain.cSchema);
				lParentFolder.AddChild(this.cCreateElement);
			}

			// The next line indexes cGrids[0], so at least one grid must exist once AddToDEP
			// returns.
			this.cCreateElement.AddToDEP(corvusGridPanel1, false);
			this.corvusGridPanel1.cGrids[0].Dock = System.Windows.Forms.DockStyle.Fill;
			this.corvusGridPanel1.Invalidate();
			foreach (OBRAVOGridControl lGridControl in this.corvusGridPanel1.cGrids)
			{
				// Every grid is flagged complete before SetScrollBars sizes the scroll area.
				lGridControl.LayoutComplete = true;
			}
			this.corvusGridPanel1.SetScrollBars();
			this.corvusGridPanel1.ResumeLayout();

			this.ResumeLayout(false);
			this.ResumeLayout();
			this.PerformLayout();
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Inserts a space before each ASCII capital A to Z except at index 0, so "ABC" becomes "A
		/// B C"; other characters are copied unchanged.
		/// </summary>
		private string FormatSchemaKey(string pKey)
		{
			System.Text.StringBuilder lSB = new System.Text.StringBuilder();

			for (int i = 0; i < pKey.Length; i++)
			{
				char lChar = pKey[i];

				if (i > 0  &&  lChar >= 'A'  &&  lChar <= 'Z')
				{
					lSB.Append(' ');
				}

				lSB.Append(lChar);
			}

			string lRetval = lSB.ToString();
			return lRetval;
		}


		/// <summary>
		/// Applies the single-root filter to each source root in order, appending any survivors to
		/// pTarget.
		/// </summary>
		public static void BuildTreeData(List<System.Windows.Forms.TreeNode> pSourceNodes,
			OBRAVOElement pElement, List<System.Windows.Forms.TreeNode> pTarget)
		{
			foreach (System.Windows.Forms.TreeNode lSourceNode in pSourceNodes)
			{
				BuildTreeData(lSourceNode, pElement, pTarget);
			}
		}

		/// <summary>
		/// A node with a null Tag is dropped with its whole subtree. If a matching descendant
		/// exists, the root is copied and its children are filtered recursively; otherwise the root
		/// alone is kept only if its Tag's type equals pElement's exactly and it passes the catalog
		/// test. Copies take Text, Tag and ImageIndex, with the selected image set to the same
		/// index.
		/// </summary>
		public static void BuildTreeData(System.Windows.Forms.TreeNode pSourceNode,
			OBRAVOElement pElement, List<System.Windows.Forms.TreeNode> pTarget)
		{
			if (pSourceNode.Tag == null)
			{
				return;
			}

			// Computed once from the root and passed unchanged to every descendant check; it is
			// false for any Tag that is not an element.
			bool lInCatalog = pSourceNode.Tag is OBRAVOElement  &&  ((OBRAVOElement)pSourceNode.Tag).IsInCatalog();

			if (HasChildElement(pSourceNode, pElement, lInCatalog))
			{
				System.Windows.Forms.TreeNode lChild = new System.Windows.Forms.TreeNode(pSourceNode.Text);
				pTarget.Add(lChild);
				lChild.Tag = pSourceNode.Tag;
				lChild.ImageIndex = pSourceNode.ImageIndex;
				lChild.SelectedImageIndex = pSourceNode.ImageIndex;

				// Each child gets its own list, and an empty list means that child's subtree had
				// nothing to keep.
				foreach (System.Windows.Forms.TreeNode lNode in pSourceNode.Nodes)
				{
					List<System.Windows.Forms.TreeNode> lTargetNodes = new List<System.Windows.Forms.TreeNode>();
					BuildElementData(lNode, pElement, lTargetNodes, lInCatalog);
					if (lTargetNodes.Count > 0)
					{
						lChild.Nodes.AddRange(lTargetNodes.ToArray());
					}
				}
			}
			else
			{
				Type lType1 = pSourceNode.Tag.GetType();
				Type lType2 = pElement.GetType();

				if (lType1 == lType2)
				{
					if (OBRAVOMain.gAssembliesShownInNewAndSubstToolStrip)
					{
						System.Windows.Forms.TreeNode lNode = new System.Windows.Forms.TreeNode(pSourceNode.Text);
						pTarget.Add(lNode);
						lNode.Tag = pSourceNode.Tag;
						lNode.ImageIndex = pSourceNode.ImageIndex;
						lNode.SelectedImageIndex = pSourceNode.ImageIndex;
					}
					else if (!lInCatalog  ||  ((OBRAVOElement)pSourceNode.Tag).Parent is OBRAVOCatalogFolder)
					{
						System.Windows.Forms.TreeNode lNode = new System.Windows.Forms.TreeNode(pSourceNode.Text);
						pTarget.Add(lNode);
						lNode.Tag = pSourceNode.Tag;
						lNode.ImageIndex = pSourceNode.ImageIndex;
						lNode.SelectedImageIndex = pSourceNode.ImageIndex;
					}
				}
			}
		}

		/// <summary>
		/// Same rule as the root overload but for inner nodes: a node whose Tag is null or not an
		/// element is not rejected up front, and it survives only through a matching descendant.
		/// </summary>
		public static void BuildElementData(System.Windows.Forms.TreeNode pParentNode,
			OBRAVOElement pElement, List<System.Windows.Forms.TreeNode> pTarget, bool pInCatalog)
		{
			if (HasChildElement(pParentNode, pElement, pInCatalog))
			{
				System.Windows.Forms.TreeNode lChild = new System.Windows.Forms.TreeNode(pParentNode.Text);
				pTarget.Add(lChild);
				lChild.Tag = pParentNode.Tag;
				lChild.ImageIndex = pParentNode.ImageIndex;
				lChild.SelectedImageIndex = pParentNode.ImageIndex;

				foreach (System.Windows.Forms.TreeNode lNode in pParentNode.Nodes)
				{
					List<System.Windows.Forms.TreeNode> lTargetNodes = new List<System.Windows.Forms.TreeNode>();
					BuildElementData(lNode, pElement, lTargetNodes, pInCatalog);
					if (lTargetNodes.Count > 0)
					{
						lChild.Nodes.AddRange(lTargetNodes.ToArray());
					}
				}
			}
			else
			{
				OBRAVOElement lParentElement = pParentNode.Tag as OBRAVOElement;

				if (lParentElement != null  &&  lParentElement.GetType() == pElement.GetType())
				{
					if (OBRAVOMain.gAssembliesShownInNewAndSubstToolStrip)
					{
						System.Windows.Forms.TreeNode lNode = new System.Windows.Forms.TreeNode(pParentNode.Text);
						pTarget.Add(lNode);
						lNode.Tag = pParentNode.Tag;
						lNode.ImageIndex = pParentNode.ImageIndex;
						lNode.SelectedImageIndex = pParentNode.ImageIndex;
					}
					else if (!pInCatalog  ||  lParentElement.Parent is OBRAVOCatalogFolder)
					{
						System.Windows.Forms.TreeNode lNode = new System.Windows.Forms.TreeNode(pParentNode.Text);
						pTarget.Add(lNode);
						lNode.Tag = pParentNode.Tag;
						lNode.ImageIndex = pParentNode.ImageIndex;
						lNode.SelectedImageIndex = pParentNode.ImageIndex;
					}
				}
			}
		}

		/// <summary>
		/// Depth-first search of descendants for a node whose Tag type equals pElement's exactly.
		/// Once a match is found the remaining siblings are skipped. A node of the matching type is
		/// never searched deeper, even when it fails the catalog test, which needs its parent to be
		/// a catalog folder unless the global flag is set.
		/// </summary>
		public static bool HasChildElement(System.Windows.Forms.TreeNode pParentNode,
			OBRAVOElement pElement, bool pInCatalog)
		{
			bool lRetval = false;

			foreach (System.Windows.Forms.TreeNode lNode in pParentNode.Nodes)
			{
				if (!lRetval)
				{
					if (lNode.Tag.GetType() == pElement.GetType())
					{
						if (OBRAVOMain.gAssembliesShownInNewAndSubstToolStrip)
						{
							lRetval = true;
						}
						else if (pInCatalog)
						{
							if (lNode.Tag is OBRAVOElement  &&  ((OBRAVOElement)lNode.Tag).Parent is OBRAVOCatalogFolder)
							{
								lRetval = true;
							}
						}
						else
						{
							lRetval = true;
						}
					}
					else
					{
						// This overwrites lRetval, which is only reached while it is still false.
						lRetval = HasChildElement(lNode, pElement, pInCatalog);
					}
				}
			}

			return lRetval;
		}

		/// <summary>
		/// Uses the element held in Tag as context for the conversion.
		/// </summary>
		public string ConvertToDisplayUnitString(double pStoredValue, OBRAVOGridModel.Attribute.DISPLAY_UNITS pDisplayUnits, string pFormatString)
		{
			return PoleLoadInfo.ConvertToDisplayUnitString(this.Tag as OBRAVOElement, pStoredValue, pDisplayUnits, pFormatString);
		}

		/// <summary>
		/// Walks up from the element's parent to the nearest OBRAVOPole ancestor; lPole stays null
		/// when the chain ends without one, and that null is passed to the conversion.
		/// </summary>
		public double ConvertDisplayToStoredValue(double pDisplayValue, OBRAVOGridModel.Attribute.DISPLAY_UNITS pDisplayUnits)
		{
			// explicitly get the "depth for formula" for the pDisplayValue
			OBRAVOElement lSettingElement = (this.Tag as OBRAVOElement).Parent;
			OBRAVOPole lPole = lSettingElement as OBRAVOPole;
			while (lPole == null)
			{
				if (lSettingElement == null)
				{
					break;
				}
				lSettingElement = lSettingElement.Parent;
				lPole = lSettingElement as OBRAVOPole;
			}
			if (lPole != null)
			{
				double lDepth = lPole.SettingDepth;
			}

			return OBRAVOGridModel.Attribute.DisplayedToStored(pDisplayUnits, lPole, pDisplayValue);
		}

		/// <summary>
		/// Mirror of ConvertDisplayToStoredValue, using the same pole search but converting from
		/// stored units to displayed units.
		/// </summary>
		public double ConvertStoredValueToDisplay(double pStoredValue, OBRAVOGridModel.Attribute.DISPLAY_UNITS pDisplayUnits)
		{
			// explicitly get the "depth for formula" for the pDisplayValue
			OBRAVOElement lSettingElement = (this.Tag as OBRAVOElement).Parent;
			OBRAVOPole lPole = lSettingElement as OBRAVOPole;
			while (lPole == null)
			{
				if (lSettingElement == null)
				{
					break;
				}
				lSettingElement = lSettingElement.Parent;
				lPole = lSettingElement as OBRAVOPole;
			}
			if (lPole != null)
			{
				double lDepth = lPole.SettingDepth;
			}

			return OBRAVOGridModel.Attribute.StoredToDisplayed(pDisplayUnits, lPole, pStoredValue);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// For a steel pole without populated capacity tables the user must confirm; the default
		/// button is No, and any answer but Yes keeps the dialog open.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			if ((this.cCreateElement is OBRAVOSteelPole) == true)
			{
				if (((OBRAVOSteelPole)this.cCreateElement).IsCapacityPopulated == false)
				{
					if (OBRAVOMessageBox.Show("Capacity tables are not populated!  Create pole anyway?",
						"Capacity Not Set!", System.Windows.Forms.MessageBoxButtons.YesNo,
						System.Windows.Forms.MessageBoxIcon.Exclamation,
						System.Windows.Forms.MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}
				}
			}

			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Depth-first search for an exact type match, skipping null tags; children are searched
		/// through the collection overload.
		/// </summary>
		private bool ContainsType(List<System.Windows.Forms.TreeNode> pNodes, Type pType)
		{
			foreach (System.Windows.Forms.TreeNode lNode in pNodes)
			{
				if (lNode.Tag != null  &&  lNode.Tag.GetType() == pType)
				{
					return true;
				}
				if (ContainsType(lNode.Nodes, pType))
				{
					return true;
				}
			}
			return false;
		}

		private bool ContainsType(System.Windows.Forms.TreeNodeCollection pNodes, Type pType)
		{
			foreach (System.Windows.Forms.TreeNode lNode in pNodes)
			{
				if (lNode.Tag != null  &&  lNode.Tag.GetType() == pType)
				{
					return true;
				}
				if (ContainsType(lNode.Nodes, pType))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The level is raised to 100 here and restored in FormClosed, so the two must stay paired.
		/// </summary>
		private void OBRAVONewElementForm_Load(object sender, EventArgs e)
		{
			this.buttonOk.Enabled = true;
			this.cCacheUserLevelCurrent = OBRAVOGridPanel.cUserLevelCurrent;
			OBRAVOGridPanel.cUserLevelCurrent = 100;

			if (this.cCreateElement is OBRAVONode  ||
				this.cCreateElement is OBRAVOBeam)
			{
				// Node and Beam are not catalogued or inventory-managed
				this.tabControl1.TabPages.Remove(this.tabPageMaster);
				this.tabControl1.TabPages.Remove(this.tabPageUser);
				this.tabControl1.TabPages.Remove(this.tabPageInventory);
			}
			else
			{
				if (this.ContainsType(this.cOBRAVOMain.cCatalogManager.MasterNodes, this.cCreateElement.GetType()) == false)
				{
					this.tabControl1.TabPages.Remove(this.tabPageMaster);
				}

				if (this.ContainsType(this.cOBRAVOMain.cCatalogManager.UserNodes, this.cCreateElement.GetType()) == false)
				{
					this.tabControl1.TabPages.Remove(this.tabPageUser);
				}

				if (this.ContainsType(this.cOBRAVOMain.cInventory.obravoTreeBase1.Nodes, this.cCreateElement.GetType()) == false)
				{
					this.tabControl1.TabPages.Remove(this.tabPageInventory);
				}

				// With Attribute Values plus at least one source tab left, OK waits for a matching
				// selection; when only Attribute Values remains, OK stays enabled.
				if (this.tabControl1.TabPages.Count > 1)
				{
					this.buttonOk.Enabled = false;
				}
			}
		}

		/// <summary>
		/// The selection is kept as a single node in SelectedNodes. Folders, nodes of another type
		/// and the null-tagged "&lt;No items available&gt;" placeholder all leave OK disabled.
		/// </summary>
		private void obravoTreeBase1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			List<System.Windows.Forms.TreeNode> list = new List<System.Windows.Forms.TreeNode>();
			list.Add(this.obravoTreeBase1.SelectedNode);
			this.obravoTreeBase1.SelectedNodes = list;

			bool lEnableOk = false;

			Type lElementType = this.cCreateElement.GetType();

			if (e.Node.Tag != null  &&  e.Node.Tag is OBRAVOCatalogFolder == false  &&
				e.Node.Tag.GetType() == lElementType)
			{
				this.cCreateElement.ShallowFillFromElement(e.Node.Tag as OBRAVOElement);
				lEnableOk = true;
			}

			this.buttonOk.Enabled = lEnableOk;
		}

		/// <summary>
		/// One tree control is moved between tabs and refilled on every change. Each source tab
		/// disables OK until a matching node is picked, and the Attribute Values tab re-enables it.
		/// An empty result gets a placeholder node with a null Tag.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.obravoTreeBase1.Nodes.Clear();

			if (this.tabControl1.SelectedTab == this.tabPageMaster)
			{
				this.buttonOk.Enabled = false;

				if (this.tabPageMaster.Controls.Contains(this.obravoTreeBase1) == false)
				{
					this.tabPageMaster.Controls.Add(this.obravoTreeBase1);
				}

				// BeginUpdate suspends redrawing while the nodes are rebuilt, and the matching
				// EndUpdate resumes it.
				this.obravoTreeBase1.BeginUpdate();
				this.obravoTreeBase1.Parent = this.tabPageMaster;

				if (this.cOBRAVOMain.cCatalogManager.MasterNodes.Count > 0)
				{
					List<System.Windows.Forms.TreeNode> lNodeList = new List<System.Windows.Forms.TreeNode>();
					BuildTreeData(this.cOBRAVOMain.cCatalogManager.MasterNodes, this.cCreateElement, lNodeList);
					this.obravoTreeBase1.Nodes.AddRange(lNodeList.ToArray());
					if (this.obravoTreeBase1.Nodes.Count == 0)
					{
						this.obravoTreeBase1.Nodes.Add("<No items available>");
					}
				}
				else
				{
					this.obravoTreeBase1.Nodes.Add("<No items available>");
				}

				this.obravoTreeBase1.EndUpdate();
			}
			else if (this.tabControl1.SelectedTab == this.tabPageUser)
			{
				this.buttonOk.Enabled = false;

				if (this.tabPageUser.Controls.Contains(this.obravoTreeBase1) == false)
				{
					this.tabPageUser.Controls.Add(this.obravoTreeBase1);
				}

				this.obravoTreeBase1.BeginUpdate();
				this.obravoTreeBase1.Parent = this.tabPageUser;

				if (this.cOBRAVOMain.cCatalogManager.UserNodes.Count > 0)
				{
					List<System.Windows.Forms.TreeNode> lNodeList = new List<System.Windows.Forms.TreeNode>();
					BuildTreeData(this.cOBRAVOMain.cCatalogManager.UserNodes, this.cCreateElement, lNodeList);
					this.obravoTreeBase1.Nodes.AddRange(lNodeList.ToArray());
					if (this.obravoTreeBase1.Nodes.Count == 0)
					{
						this.obravoTreeBase1.Nodes.Add("<No items available>");
					}
				}
				else
				{
					this.obravoTreeBase1.Nodes.Add("<No items available>");
				}

				this.obravoTreeBase1.EndUpdate();
			}
			else if (this.tabControl1.SelectedTab == this.tabPageInventory)
			{
				this.buttonOk.Enabled = false;

				if (this.tabPageInventory.Controls.Contains(this.obravoTreeBase1) == false)
				{
					this.tabPageInventory.Controls.Add(this.obravoTreeBase1);
				}

				this.obravoTreeBase1.BeginUpdate();
				this.obravoTreeBase1.Parent = this.tabPageInventory;

				if (this.cOBRAVOMain.cInventory.obravoTreeBase1.Nodes.Count > 0)
				{
					List<System.Windows.Forms.TreeNode> lNodeList = new List<System.Windows.Forms.TreeNode>();
					// Only the inventory tree's first root is filtered, through the single-node
					// overload.
					BuildTreeData(this.cOBRAVOMain.cInventory.obravoTreeBase1.Nodes[0], this.cCreateElement, lNodeList);
					this.obravoTreeBase1.Nodes.AddRange(lNodeList.ToArray());
					if (this.obravoTreeBase1.Nodes.Count == 0)
					{
						this.obravoTreeBase1.Nodes.Add("<No items available>");
					}
				}
				else
				{
					this.obravoTreeBase1.Nodes.Add("<No items available>");
				}

				this.obravoTreeBase1.EndUpdate();
			}
			else
			{
				this.buttonOk.Enabled = true;
			}

			this.obravoTreeBase1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.obravoTreeBase1.ExpandAllFolders(-1);
		}

		private void obravoTreeBase1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (sender == null)
			{
				return;
			}

			// Catalog tips govern tab indices 0 to 2, and general info tips govern index 3 and
			// above.
			if ((this.cOBRAVOMain.catalogInfoTipsEnabledToolStripMenuItem.Checked == true  &&  this.tabControl1.SelectedIndex < 3) ||
				(this.cOBRAVOMain.infoTipsEnabledToolStripMenuItem.Checked == true  &&  this.tabControl1.SelectedIndex > 2))
			{
				System.Windows.Forms.TreeNode lNode = ((System.Windows.Forms.TreeView)sender).GetNodeAt(e.Location);
				if (lNode != null)
				{
					// The hover area is a square as tall as the node, placed just left of its
					// Bounds; for Bounds.X 40 and Height 16 it covers x from 24 up to but not
					// including 40. Outside that square the tip is hidden.
					System.Drawing.Rectangle lNrect = lNode.Bounds;
					lNrect.Width = lNrect.Height;
					lNrect.X -= lNrect.Width;
					if (lNrect.Contains(e.Location) == false)
					{
						lNode = null;
						if (this.cInfoTip.DisplayedElement != null)
						{
							this.cInfoTipPopup.Close();
							this.cInfoTip.DisplayedElement = null;
						}
					}
				}
				else
				{
					if (this.cInfoTip.DisplayedElement != null)
					{
						this.cInfoTipPopup.Close();
						this.cInfoTip.DisplayedElement = null;
					}
				}

				if (lNode != null)
				{
					if (lNode.Tag == null)
					{
						if (this.cInfoTip.DisplayedElement != null)
						{
							this.cInfoTipPopup.Close();
							this.cInfoTip.DisplayedElement = null;
						}
					}
					else
					{
						OBRAVOElement lNodeElement = null;

						if (lNode.Tag is OBRAVOElement)
						{
							lNodeElement = lNode.Tag as OBRAVOElement;
						}
						else if (lNode.Tag is SpanData)
						{
							// Span data nodes show the tip for their Span element.
							lNodeElement = (lNode.Tag as SpanData).Span;
						}

						if (lNodeElement != null)
						{
							// Hovering a folder closes the popup without showing a tip for the
							// folder.
							if (lNodeElement is OBRAVOCatalogFolder)
							{
								if (this.cInfoTip.DisplayedElement != null)
								{
									this.cInfoTipPopup.Close();
									return;
								}
							}
							else if (lNodeElement != this.cInfoTip.DisplayedElement)
							{
								if (this.cInfoTip.DisplayedElement != null)
								{
									this.cInfoTipPopup.Close();
								}
								this.cInfoTip.cBuryDepth = 0;
								this.cInfoTip.DisplayedElement = lNodeElement;

								this.cInfoTipPopup.Size = this.cInfoTip.CalculateSize();
								// The popup opens 8 px right of and 10 px below the cursor, and
								// moves to the left or above it when CursorOnLeft or CursorOnTop
								// returns false; with width 200 and e.X 300, lX becomes 92.
								int lX = e.X + 8;
								int lY = e.Y + 10;
								if (cOBRAVOMain.CursorOnLeft() == false)
									lX = e.X - (cInfoTipPopup.Size.Width + 8);
								if (cOBRAVOMain.CursorOnTop() == false)
									lY = e.Y - (cInfoTipPopup.Size.Height + 10);

								this.cInfoTipPopup.Show(this.obravoTreeBase1, lX, lY);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Leaving the tree hides any tip and clears the displayed element.
		/// </summary>
		private void obravoTreeBase1_MouseLeave(object sender, EventArgs e)
		{
			if (this.cInfoTip.DisplayedElement != null)
			{
				this.cInfoTipPopup.Close();
				this.cInfoTip.DisplayedElement = null;
			}
		}

		/// <summary>
		/// Restores the user level cached in Load.
		/// </summary>
		private void OBRAVONewElementForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			OBRAVOGridPanel.cUserLevelCurrent = this.cCacheUserLevelCurrent;
		}
	}
}
