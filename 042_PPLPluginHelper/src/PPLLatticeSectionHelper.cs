/*
 * Wraps one lattice-section element with typed properties that read from and write to the element
 * under keys equal to the property names. The helper holds no values of its own. It offers the
 * same properties as PPLLatticeGroupHelper plus CoordinateZ. The two classes share no code, so a
 * change to a key or a category has to be made in both by hand. Standard holds the name, position
 * and size values, and Rendering holds the display settings.
 */
namespace PPL_Plugin_Helper
{
    /// <summary>
    /// PPLLatticeSection helper class.
    /// </summary>
    public  class PPLLatticeSectionHelper
    {
        /// <summary>
        /// Element.
        /// </summary>
        private LanlaNex.PPLLatticeSection cElement;
        
        /// <summary>
        /// To initialize with an element.
        /// </summary>
        /// <param name="pElement">element</param>
        public PPLLatticeSectionHelper(LanlaNex.PPLLatticeSection pElement)
        {
            // No null check is made. A null element fails with a NullReferenceException on the
            // first property access.
            cElement = pElement;
        }
        
        /// <summary>
        /// Element.
        /// </summary>
        public LanlaNex.PPLLatticeSection Element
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
                // Name and Description are passed through as strings. A null value is handed to
                // SetValue unchanged, because the setter does no check.
                return cElement.GetValueString("Name");
            }
            set
            {
                cElement.SetValue("Name", value);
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
                // CoordinateZ is the only coordinate on a section. It is a double read through
                // GetValueDouble, and this class has no X or Y counterpart.
                return cElement.GetValueDouble("CoordinateZ");
            }
            set
            {
                cElement.SetValue("CoordinateZ", value);
            }
        }

        /// <summary>
        /// Width
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Width")]
        [System.ComponentModel.Category("Standard")]
        public double Width
        {
            get
            {
                // Width, Depth and Height are independent doubles. Nothing keeps them positive or
                // consistent with each other.
                return cElement.GetValueDouble("Width");
            }
            set
            {
                cElement.SetValue("Width", value);
            }
        }

        /// <summary>
        /// Depth
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Depth")]
        [System.ComponentModel.Category("Standard")]
        public double Depth
        {
            get
            {
                return cElement.GetValueDouble("Depth");
            }
            set
            {
                cElement.SetValue("Depth", value);
            }
        }

        /// <summary>
        /// Height
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Height")]
        [System.ComponentModel.Category("Standard")]
        public double Height
        {
            get
            {
                return cElement.GetValueDouble("Height");
            }
            set
            {
                cElement.SetValue("Height", value);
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
                // OverrideRendering is a boolean kept apart from the diameters and RenderLoads.
                // The helper does not tie them together.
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
                cElement.SetValue("NodeRenderDiam", value);
            }
        }

        /// <summary>
        /// BeamRenderDiam
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("BeamRenderDiam")]
        [System.ComponentModel.Category("Rendering")]
        public double BeamRenderDiam
        {
            get
            {
                // BeamRenderDiam uses its own key, so it is separate from NodeRenderDiam.
                return cElement.GetValueDouble("BeamRenderDiam");
            }
            set
            {
                cElement.SetValue("BeamRenderDiam", value);
            }
        }

        /// <summary>
        /// RenderLoads
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("RenderLoads")]
        [System.ComponentModel.Category("Rendering")]
        public bool RenderLoads
        {
            get
            {
                // RenderLoads is read with GetValueBoolean and written with a bool. Setting it
                // changes nothing else in the helper.
                return cElement.GetValueBoolean("RenderLoads");
            }
            set
            {
                cElement.SetValue("RenderLoads", value);
            }
        }
    }
}
