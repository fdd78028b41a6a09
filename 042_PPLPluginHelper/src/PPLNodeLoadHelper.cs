/*
 * Wraps one PPLNodeLoad and exposes its name, description, three load components and three moments
 * as properties that read or write the element by key on each access. It has no enum conversions,
 * so every property passes a string or double straight through.
 */
using LanlaNex;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    public class PPLNodeLoadHelper
    {
        /// <summary>
        /// Set only by the constructor and never replaced; it must be non-null before any property
        /// is used.
        /// </summary>
        private PPLNodeLoad cElement;

        public PPLNodeLoadHelper(PPLNodeLoad pElement)
        {
            this.cElement = pElement;
        }
        /// <summary>
        /// Gives callers the same instance that the properties read and write, so edits made
        /// through either route are seen by both.
        /// </summary>
        public PPLNodeLoad Element
        {
            get { return cElement; }
        }


        [Category("Standard"),
        Description("Description")]
        public string Description
        {
            get
            {
                return this.cElement.GetValueString("Description");
            }
            set
            {
                this.cElement.SetValue("Description", value);
            }
        }


        [Category("Standard"),
        Description("Name")]
        public string Name
        {
            get
            {
                return this.cElement.GetValueString("Name");
            }
            set
            {
                this.cElement.SetValue("Name", value);
            }
        }


        /// <summary>
        /// LoadX, LoadY and LoadZ are independent doubles; this class applies no unit, sign or
        /// range checks.
        /// </summary>
        [Category("Standard"),
        Description("LoadX")]
        public double LoadX
        {
            get
            {
                return this.cElement.GetValueDouble("LoadX");
            }
            set
            {
                this.cElement.SetValue("LoadX", value);
            }
        }


        [Category("Standard"),
        Description("LoadY")]
        public double LoadY
        {
            get
            {
                return this.cElement.GetValueDouble("LoadY");
            }
            set
            {
                this.cElement.SetValue("LoadY", value);
            }
        }


        [Category("Standard"),
        Description("LoadZ")]
        public double LoadZ
        {
            get
            {
                return this.cElement.GetValueDouble("LoadZ");
            }
            set
            {
                this.cElement.SetValue("LoadZ", value);
            }
        }


        /// <summary>
        /// MomentX, MomentY and MomentZ follow the same pass-through pattern under their own keys.
        /// Each getter and setter uses its key string verbatim, so the key must match the element's
        /// value name exactly.
        /// </summary>
        [Category("Standard"),
        Description("MomentX")]
        public double MomentX
        {
            get
            {
                return this.cElement.GetValueDouble("MomentX");
            }
            set
            {
                this.cElement.SetValue("MomentX", value);
            }
        }


        [Category("Standard"),
        Description("MomentY")]
        public double MomentY
        {
            get
            {
                return this.cElement.GetValueDouble("MomentY");
            }
            set
            {
                this.cElement.SetValue("MomentY", value);
            }
        }


        [Category("Standard"),
        Description("MomentZ")]
        public double MomentZ
        {
            get
            {
                return this.cElement.GetValueDouble("MomentZ");
            }
            set
            {
                this.cElement.SetValue("MomentZ", value);
            }
        }
    }
}
