/*
 * Wraps one lattice-group element and exposes its named values as typed properties. Each property
 * forwards to the element's string, double or boolean getter, or to SetValue, under a key equal to
 * the property's name. Nothing is cached in the helper, so every read and write reaches the
 * element at the time of the call. The Category attributes split the properties into a "Standard"
 * group for name and size values and a "Rendering" group for display settings.
 */
namespace PPL_Plugin_Helper
{
    /// <summary>
    /// PPLLatticeGroup helper class.
    /// </summary>
    public  class PPLLatticeGroupHelper
    {
        /// <summary>
        /// Element.
        /// </summary>
        private LanlaNex.PPLLatticeGroup cElement;

        /// <summary>
        /// To initialize with an element.
        /// </summary>
        /// <param name="pElement">element</param>
        public PPLLatticeGroupHelper(LanlaNex.PPLLatticeGroup pElement)
        {
            // No null check is made. A null element fails with a NullReferenceException on the
            // first property access.
            cElement = pElement;
        }

        /// <summary>
        /// Element.
        /// </summary>
        public LanlaNex.PPLLatticeGroup Element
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
                // Description and Name are passed through as strings. A null value is handed to
                // SetValue as is, because the setter does no check.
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
                return cElement.GetValueString("Name");
            }
            set
            {
                cElement.SetValue("Name", value);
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
                // Width, Depth and Height are stored as separate doubles. Nothing checks that they
                // are positive or related to each other.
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
                // Boolean values use GetValueBoolean. OverrideRendering is read and written apart
                // from the two diameters and RenderLoads, and the helper enforces no link between
                // them.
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
                // BeamRenderDiam uses its own key, so it is a separate value from NodeRenderDiam.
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
                return cElement.GetValueBoolean("RenderLoads");
            }
            set
            {
                // Setting RenderLoads, like every setter here, triggers no other change in the
                // helper.
                cElement.SetValue("RenderLoads", value);
            }
        }
    }
}
