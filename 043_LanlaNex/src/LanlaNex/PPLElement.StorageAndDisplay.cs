using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    public abstract partial class PPLElement
    {
        /// <summary>
        /// Storing and loading both match the child group on this name, so changing it stops
        /// children in existing stored data from loading.
        /// </summary>
        public const string kChildElementsGroup = "PPLChildElements";

        #region Storage

        /// <summary>
        /// An element is stored as its Guid, its tree state, its schema attributes and a
        /// PPLChildElements group holding one serializer per child, named by the child's schema
        /// key. Loading creates each child through ClassFactory and hangs it below this element.
        /// </summary>
        public virtual void Serialize(PPLSerializer pSerializer)
        {
            // The Guid travels as a string because Exchange takes a local by ref. On loading it is
            // parsed back below.
            string lGuid = Guid.ToString();
            pSerializer.Exchange("Guid", ref lGuid);
            pSerializer.Exchange("TreeNodeExpanded", ref cTreeNodeExpanded);

            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
            {
                if (cDescriptionOverride != string.Empty)
                    pSerializer.Exchange("DescriptionOverride", ref cDescriptionOverride);
                if (Object != null)
                {
                    // Only attributes of the schema object are stored. cData entries it does not
                    // list are dropped, and with no Object no attribute values are written at all.
                    foreach (PPLGridModel.Attribute lAttr in Object.cAttributes)
                    {
                        object lValue;
                        // A name already in the serializer is skipped, so each name is written
                        // once and an earlier exchange under it is kept.
                        if (cData.TryGetValue(lAttr.cAttrName, out lValue) && !pSerializer.ContainsValue(lAttr.cAttrName))
                            ExchangeValue(pSerializer, lAttr.cAttrName, lValue);
                    }
                }
                if (cChildren.Count > 0)
                {
                    PPLSerializerGroup lGroup = pSerializer.AddChildGroup(kChildElementsGroup);
                    foreach (PPLElement lChild in cChildren)
                    {
                        // The serializer's name is the child's schema key, which loading hands to
                        // ClassFactory to pick the child's kind.
                        PPLSerializer lChildSerializer = new PPLSerializer(lChild.GetSchemaKey());
                        lGroup.cSubItems.Add(lChildSerializer);
                        lChild.Serialize(lChildSerializer);
                    }
                }
            }
            else
            {
                Guid lLoaded;
                // If the stored Guid does not parse, the element keeps its current Guid.
                if (Guid.TryParse(lGuid, out lLoaded))
                    Guid = lLoaded;
                pSerializer.Exchange("DescriptionOverride", ref cDescriptionOverride);
                // Every other item goes into cData. It is typed by the schema attribute when there
                // is one, otherwise by the type recorded with the item, so values without an
                // attribute still load.
                foreach (KeyValuePair<string, PPLSerializer.SerializedItem> lItem in pSerializer.Items)
                {
                    if (lItem.Key == "Guid" || lItem.Key == "TreeNodeExpanded" || lItem.Key == "DescriptionOverride")
                        continue;
                    PPLGridModel.Attribute lAttr = Object != null ? Object.GetAttrByName(lItem.Key) : null;
                    cData[lItem.Key] = LoadValue(pSerializer, lItem.Key, lAttr != null ? lAttr.GetAttrType() : lItem.Value.cType);
                }
                // Children are cleared only when the group is present. Storing writes no group for
                // an element without children, so loading such an element keeps the children it
                // already has.
                foreach (PPLSerializerGroup lGroup in pSerializer.SubItems)
                {
                    if (lGroup.cName != kChildElementsGroup)
                        continue;
                    cChildren.Clear();
                    foreach (PPLSerializer lChildSerializer in lGroup.cSubItems)
                    {
                        PPLElement lChild = ClassFactory(lChildSerializer.Name, cSchema);
                        // A kind ClassFactory cannot build is skipped together with everything
                        // stored below it.
                        if (lChild == null)
                            continue;
                        AddChild(lChild);
                        lChild.Serialize(lChildSerializer);
                    }
                }
            }
        }

        private static void ExchangeValue(PPLSerializer pSerializer, string pName, object pValue)
        {
            // Only double, int and bool keep their type. Anything else is stored as its string
            // form.
            if (pValue is double)
            {
                double lValue = (double)pValue;
                pSerializer.Exchange(pName, ref lValue);
            }
            else if (pValue is int)
            {
                int lValue = (int)pValue;
                pSerializer.Exchange(pName, ref lValue);
            }
            else if (pValue is bool)
            {
                bool lValue = (bool)pValue;
                pSerializer.Exchange(pName, ref lValue);
            }
            else
            {
                string lValue = Convert.ToString(pValue);
                pSerializer.Exchange(pName, ref lValue);
            }
        }

        /// <summary>
        /// Any type other than double, int and bool loads back as a string, even if it was stored
        /// from another type.
        /// </summary>
        private static object LoadValue(PPLSerializer pSerializer, string pName, Type pType)
        {
            if (pType == typeof(double))
            {
                double lValue = 0;
                pSerializer.Exchange(pName, ref lValue);
                return lValue;
            }
            if (pType == typeof(int))
            {
                int lValue = 0;
                pSerializer.Exchange(pName, ref lValue);
                return lValue;
            }
            if (pType == typeof(bool))
            {
                bool lValue = false;
                pSerializer.Exchange(pName, ref lValue);
                return lValue;
            }
            string lText = string.Empty;
            pSerializer.Exchange(pName, ref lText);
            return lText;
        }

        /// <summary>
        /// A checksum of the element's attribute values (and its children's), to tell whether
        /// anything changed since it was taken.
        /// </summary>
        public int GetCRC(bool pIncludeChildren)
        {
            // Values are compared through their string form, so an int 1 and a string "1" give the
            // same text and the same checksum.
            StringBuilder lBuilder = new StringBuilder();
            AppendForCRC(lBuilder, pIncludeChildren);
            return new PPLSchema.Crc16().ComputeChecksum(lBuilder.ToString().ToCharArray());
        }

        private void AppendForCRC(StringBuilder pBuilder, bool pIncludeChildren)
        {
            pBuilder.Append(GetSchemaKey()).Append(cDescriptionOverride);
            foreach (KeyValuePair<string, object> lPair in cData)
                pBuilder.Append(lPair.Key).Append('=').Append(Convert.ToString(lPair.Value)).Append(';');
            if (pIncludeChildren)
                foreach (PPLElement lChild in cChildren)
                    lChild.AppendForCRC(pBuilder, true);
        }

        #endregion

        #region Copies and substitution

        /// <summary>
        /// A new element of the same kind with the same values and no children.
        /// </summary>
        public virtual PPLElement ShallowCopyElement()
        {
            // Every subclass needs a public constructor taking the schema alone, or CreateInstance
            // throws.
            PPLElement lCopy = (PPLElement)Activator.CreateInstance(GetType(), cSchema);
            lCopy.ShallowFillFromElement(this);
            return lCopy;
        }

        /// <summary>
        /// A copy of this element and everything below it, with new Guids.
        /// </summary>
        public virtual PPLElement CopyElement()
        {
            PPLElement lCopy = ShallowCopyElement();
            foreach (PPLElement lChild in cChildren)
                lCopy.AddChild(lChild.CopyElement());
            return lCopy;
        }

        /// <summary>
        /// The Guid and the children are not copied. Keys missing from pSource are kept, not
        /// removed.
        /// </summary>
        public void ShallowFillFromElement(PPLElement pSource)
        {
            foreach (KeyValuePair<string, object> lPair in pSource.cData)
                cData[lPair.Key] = lPair.Value;
            cDescriptionOverride = pSource.cDescriptionOverride;
        }

        /// <summary>
        /// Takes the values of pElementToSubstituteForThisElement that the schema marks for
        /// substitution; this element keeps its place, coordinates, owner and children.
        /// </summary>
        public virtual void Substitute(PPLElement pElementToSubstituteForThisElement, PPLMain pPPLMain)
        {
            // With no schema object nothing is marked for substitution, so the element is left
            // unchanged.
            if (Object == null)
                return;
            foreach (PPLGridModel.Attribute lAttr in Object.cAttributes)
            {
                object lValue;
                if (lAttr.IncludeWhenSubstituting && pElementToSubstituteForThisElement.cData.TryGetValue(lAttr.cAttrName, out lValue))
                    cData[lAttr.cAttrName] = lValue;
            }
        }

        public virtual DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            return DialogResult.OK;
        }

        public virtual void PostCreateFromOriginal(PPLMain pParentWindow)
        {
        }

        #endregion

        #region Filters

        public virtual bool FilterableByHeightOrAngle()
        {
            return false;
        }

        public bool FilterAppliedToThisElement(FILTER_TYPE pType)
        {
            return cHeightFilterApplied || cAngleFilterApplied;
        }

        public void FilterAppliedToThisElementReset()
        {
            cHeightFilterApplied = false;
            cAngleFilterApplied = false;
        }

        #endregion

        #region Tree view and data entry

        public bool TreeNodeExpanded
        {
            get { return cTreeNodeExpanded; }
            set { cTreeNodeExpanded = value; }
        }

        /// <summary>
        /// Adds a node for this element (and, below it, its children) to pNodes.
        /// </summary>
        public TreeNode BuildTreeView(TreeNodeCollection pNodes, DISPLAY_NAME_MODE pMode, PPLMain pPPLMain)
        {
            TreeNode lNode = new TreeNode(DisplayedName(pMode));
            lNode.Tag = this;
            lNode.ImageIndex = ImageIndex(pPPLMain, pMode);
            lNode.SelectedImageIndex = lNode.ImageIndex;
            pNodes.Add(lNode);
            foreach (PPLElement lChild in cChildren)
                lChild.BuildTreeView(lNode.Nodes, pMode, pPPLMain);
            // The node is expanded after its children are added, because a node without children
            // has nothing to show.
            if (cTreeNodeExpanded)
                lNode.Expand();
            return lNode;
        }

        public void SaveTreeState(ref List<Guid> pExpandedIDs)
        {
            if (cTreeNodeExpanded)
                pExpandedIDs.Add(Guid);
            foreach (PPLElement lChild in cChildren)
                lChild.SaveTreeState(ref pExpandedIDs);
        }

        public void RestoreTreeState(ref List<Guid> pExpandedIDs)
        {
            // Every element is reset from the list, so one whose Guid is missing ends up
            // collapsed.
            cTreeNodeExpanded = pExpandedIDs.Contains(Guid);
            foreach (PPLElement lChild in cChildren)
                lChild.RestoreTreeState(ref pExpandedIDs);
        }

        public void CollapseTreeState()
        {
            cTreeNodeExpanded = false;
            foreach (PPLElement lChild in cChildren)
                lChild.CollapseTreeState();
        }

        /// <summary>
        /// Puts this element (and, if asked, everything below it) into the data entry panel's grids.
        /// </summary>
        public void AddToDEP(PPLGridPanel pPanel, bool pIncludeChildren)
        {
            pPanel.AddObjectToGrids(this);
            if (pIncludeChildren)
                foreach (PPLElement lChild in cChildren)
                    lChild.AddToDEP(pPanel, true);
        }

        #endregion

        #region 3D rendering

        public virtual void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            foreach (PPLElement lChild in cChildren)
                lChild.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        public virtual void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            foreach (PPLElement lChild in cChildren)
                lChild.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        public virtual void AddTransparentMesh3D(LoadAnalysisConstants pLAC, Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            foreach (PPLElement lChild in cChildren)
                lChild.AddTransparentMesh3D(pLAC, pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        /// <summary>
        /// Forgets the geometry and materials recorded by the last AddMesh3D, here and below.
        /// </summary>
        public void ClearMesh3D()
        {
            DisplayedGeometries.Clear();
            DisplayedMaterials.Clear();
            foreach (PPLElement lChild in cChildren)
                lChild.ClearMesh3D();
        }

        public void HighlightElement(bool pHighlight, bool pIncludeChildren)
        {
            Highlighted = pHighlight;
            if (pIncludeChildren)
                foreach (PPLElement lChild in cChildren)
                    lChild.HighlightElement(pHighlight, true);
        }

        /// <summary>
        /// The material of selected elements: yellow, flashing to red when AnimateHilightMaterial is on.
        /// </summary>
        public static Material GetHighlightMaterial()
        {
            SolidColorBrush lBrush = new SolidColorBrush(Colors.Yellow);
            if (AnimateHilightMaterial)
            {
                // Each call makes a new brush and animation. The color takes 0.5 s to reach red
                // and 0.5 s to come back, so one flash lasts 1 s and it repeats.
                ColorAnimation lFlash = new ColorAnimation(Colors.Yellow, Colors.Red, new System.Windows.Duration(TimeSpan.FromSeconds(0.5)));
                lFlash.AutoReverse = true;
                lFlash.RepeatBehavior = RepeatBehavior.Forever;
                lBrush.BeginAnimation(SolidColorBrush.ColorProperty, lFlash);
            }
            return new DiffuseMaterial(lBrush);
        }

        #endregion
    }
}
