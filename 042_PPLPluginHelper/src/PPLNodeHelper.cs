/*
 * Wraps one node element and exposes its values as typed properties. Every read and write is
 * forwarded to the element under a key equal to the property name, and nothing is held in the
 * helper itself. Strings cover Name and Description, booleans cover MergeNode and
 * OverrideRendering, and doubles cover the coordinates and the size, strength, tolerance and
 * diameter values. Category attributes place the properties in Standard, Parameters, Merge Nodes
 * and Rendering groups.
 */
namespace PPL_Plugin_Helper
{
    /// <summary>
    /// PPLNode helper class.
    /// </summary>
    public  class PPLNodeHelper
    {
        /// <summary>
        /// Element.
        /// </summary>
        private LanlaNex.PPLNode cElement;
        
        /// <summary>
        /// To initialize with an element.
        /// </summary>
        /// <param name="pElement">element</param>
        public PPLNodeHelper(LanlaNex.PPLNode pElement)
        {
            // No null check is made. A null element fails with a NullReferenceException on the
            // first property access.
            cElement = pElement;
        }
        
        /// <summary>
        /// Element.
        /// </summary>
        public LanlaNex.PPLNode Element
        {
            get
            {
                // Returns the wrapped element for calls the typed properties do not cover.
                return cElement;
            }
        }


        /// <summary>
        /// Description
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            get
            {
                return cElement.GetValueString("Description");
            }
            set
            {
                cElement.SetValue("Description", value);
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Name")]
        [System.ComponentModel.Category("Standard")]
        public string Name
        {
            get
            {
                // Name and Description are strings, and a null value reaches SetValue without a
                // check.
                return cElement.GetValueString("Name");
            }
            set
            {
                cElement.SetValue("Name", value);
            }
        }

        /// <summary>
        /// CoordinateX
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("CoordinateX")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateX
        {
            get
            {
                // CoordinateX, CoordinateY and CoordinateZ are three independent doubles. The
                // junction-node helper has X, Z and A, whereas this class covers all three axes.
                return cElement.GetValueDouble("CoordinateX");
            }
            set
            {
                cElement.SetValue("CoordinateX", value);
            }
        }

        /// <summary>
        /// CoordinateY
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("CoordinateY")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateY
        {
            get
            {
                return cElement.GetValueDouble("CoordinateY");
            }
            set
            {
                cElement.SetValue("CoordinateY", value);
            }
        }

        /// <summary>
        /// CoordinateZ
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("CoordinateZ")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateZ
        {
            get
            {
                return cElement.GetValueDouble("CoordinateZ");
            }
            set
            {
                cElement.SetValue("CoordinateZ", value);
            }
        }

        /// <summary>
        /// NodeRadius
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("NodeRadius")]
        [System.ComponentModel.Category("Parameters")]
        public double NodeRadius
        {
            get
            {
                // NodeRadius and NodeRenderDiam use separate keys and neither is derived from the
                // other. Setting a radius of 2 does not set a diameter of 4.
                return cElement.GetValueDouble("NodeRadius");
            }
            set
            {
                cElement.SetValue("NodeRadius", value);
            }
        }

        /// <summary>
        /// ShearStrength
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ShearStrength")]
        [System.ComponentModel.Category("Parameters")]
        public double ShearStrength
        {
            get
            {
                // ShearStrength is a single double here, unlike the material helper's separate Y
                // and Z strengths.
                return cElement.GetValueDouble("ShearStrength");
            }
            set
            {
                cElement.SetValue("ShearStrength", value);
            }
        }

        /// <summary>
        /// MergeNode
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("MergeNode")]
        [System.ComponentModel.Category("Merge Nodes")]
        public bool MergeNode
        {
            get
            {
                // MergeNode is a boolean and MergeTollerance a separate double. The helper keeps
                // no link between them, so the tolerance can be set while MergeNode is false.
                return cElement.GetValueBoolean("MergeNode");
            }
            set
            {
                cElement.SetValue("MergeNode", value);
            }
        }

        /// <summary>
        /// MergeTollerance
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("MergeTollerance")]
        [System.ComponentModel.Category("Merge Nodes")]
        public double MergeTollerance
        {
            get
            {
                // MergeTollerance has the same spelling in the property name and in the key.
                return cElement.GetValueDouble("MergeTollerance");
            }
            set
            {
                cElement.SetValue("MergeTollerance", value);
            }
        }

        /// <summary>
        /// OverrideRendering
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("OverrideRendering")]
        [System.ComponentModel.Category("Rendering")]
        public bool OverrideRendering
        {
            get
            {
                // OverrideRendering and NodeRenderDiam are independent. Setting the diameter does
                // not switch OverrideRendering on.
                return cElement.GetValueBoolean("OverrideRendering");
            }
            set
            {
                cElement.SetValue("OverrideRendering", value);
            }
        }

        /// <summary>
        /// NodeRenderDiam
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("NodeRenderDiam")]
        [System.ComponentModel.Category("Rendering")]
        public double NodeRenderDiam
        {
            get
            {
                return cElement.GetValueDouble("NodeRenderDiam");
            }
            set
            {
                // NodeRenderDiam is the last property. Any double, negatives included, is handed
                // to SetValue unchanged.
                cElement.SetValue("NodeRenderDiam", value);
            }
        }
    }
}
