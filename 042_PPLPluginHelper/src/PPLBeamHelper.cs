/*
 * Wraps a single PPLBeam and exposes its values as typed properties, each of which reads or writes
 * the element by a fixed string key at the moment it is used. The helper keeps no copy of any
 * value. String, bool and double values pass straight through. Mode and BeamType are stored on the
 * element as text and are converted to and from nested enums by paired switch methods. The
 * System.ComponentModel Category and Description attributes let consumers such as a PropertyGrid
 * group and label the properties.
 */
using System;
using LanlaNex;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    public class PPLBeamHelper
    {
        /// <summary>
        /// Set once by the constructor and never replaced, so a helper always speaks for the same
        /// beam; every property dereferences it, so it must be non-null before any property is
        /// touched.
        /// </summary>
        private PPLBeam cElement;

        public PPLBeamHelper(PPLBeam pElement)
        {
            this.cElement = pElement;
        }
        /// <summary>
        /// Returns the same instance given to the constructor, so edits made through this helper
        /// show on the element and edits made on the element show through the helper.
        /// </summary>
        public PPLBeam Element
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


        [Category("Standard"),
        Description("Node1")]
        public string Node1
        {
            get
            {
                return this.cElement.GetValueString("Node1");
            }
            set
            {
                this.cElement.SetValue("Node1", value);
            }
        }


        [Category("Standard"),
        Description("Node2")]
        public string Node2
        {
            get
            {
                return this.cElement.GetValueString("Node2");
            }
            set
            {
                this.cElement.SetValue("Node2", value);
            }
        }


        [Category("Standard"),
        Description("Material")]
        public string Material
        {
            get
            {
                return this.cElement.GetValueString("Material");
            }
            set
            {
                this.cElement.SetValue("Material", value);
            }
        }


        /// <summary>
        /// The element holds the mode as text. Setting Mode_val.Compression_Only stores
        /// "Compression Only", with a space rather than the underscore of the member name, and
        /// reading that text back returns Compression_Only.
        /// </summary>
        [Category("Standard"),
        Description("Mode")]
        public Mode_val Mode
        {
            get
            {
                // Throws if the stored text is anything other than the three exact strings, a null
                // value included, so reading Mode on an unset or unknown mode fails instead of
                // falling back to a default.
                return String_to_Mode_val(this.cElement.GetValueString("Mode"));
            }
            set
            {
                this.cElement.SetValue("Mode", Mode_val_to_String(value));
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "tension only" falls to the default branch and
        /// throws.
        /// </summary>
        private Mode_val String_to_Mode_val(string pKey)
        {
            switch (pKey)
            {
                case ("Standard"):
                    return Mode_val.Standard;
                case ("Compression Only"):
                    return Mode_val.Compression_Only;
                case ("Tension Only"):
                    return Mode_val.Tension_Only;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Inverse of String_to_Mode_val. The two switches must list the same strings, or a value
        /// written by the setter could not be read back; the enum's Description attributes are not
        /// read here.
        /// </summary>
        private string Mode_val_to_String(Mode_val pKey)
        {
            switch (pKey)
            {
                case (Mode_val.Standard):
                    return "Standard";
                case (Mode_val.Compression_Only):
                    return "Compression Only";
                case (Mode_val.Tension_Only):
                    return "Tension Only";
                default:
                    // Reached only for a value outside the declared members, such as (Mode_val)5
                    // produced by a cast.
                    throw new System.Exception("enum value unexpected");
            }
        }

        /// <summary>
        /// Members are numbered 0 to 2 in declaration order. The element stores the text, not these
        /// numbers.
        /// </summary>
        public enum Mode_val
        {
            [Description("Standard")]
            Standard,
            [Description("Compression Only")]
            Compression_Only,
            [Description("Tension Only")]
            Tension_Only,
        }



        /// <summary>
        /// Same text-to-enum round trip as Mode, accepting only "Frame" and "Truss"; any other
        /// stored text makes the getter throw.
        /// </summary>
        [Category("Standard"),
        Description("BeamType")]
        public BeamType_val BeamType
        {
            get
            {
                return String_to_BeamType_val(this.cElement.GetValueString("BeamType"));
            }
            set
            {
                this.cElement.SetValue("BeamType", BeamType_val_to_String(value));
            }
        }

        private BeamType_val String_to_BeamType_val(string pKey)
        {
            switch (pKey)
            {
                case ("Frame"):
                    return BeamType_val.Frame;
                case ("Truss"):
                    return BeamType_val.Truss;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        private string BeamType_val_to_String(BeamType_val pKey)
        {
            switch (pKey)
            {
                case (BeamType_val.Frame):
                    return "Frame";
                case (BeamType_val.Truss):
                    return "Truss";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        public enum BeamType_val
        {
            [Description("Frame")]
            Frame,
            [Description("Truss")]
            Truss,
        }



        [Category("Rendering"),
        Description("OverrideRendering")]
        public bool OverrideRendering
        {
            get
            {
                return this.cElement.GetValueBoolean("OverrideRendering");
            }
            set
            {
                this.cElement.SetValue("OverrideRendering", value);
            }
        }


        /// <summary>
        /// Passed through as a double unchanged, with no range check here, so a zero or negative
        /// value reaches the element as given.
        /// </summary>
        [Category("Rendering"),
        Description("BeamRenderDiam")]
        public double BeamRenderDiam
        {
            get
            {
                return this.cElement.GetValueDouble("BeamRenderDiam");
            }
            set
            {
                this.cElement.SetValue("BeamRenderDiam", value);
            }
        }
    }
}
