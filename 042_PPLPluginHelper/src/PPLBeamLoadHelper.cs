/*
 * Wraps one PPLBeamLoad and exposes its values as typed properties that read and write the element
 * by key on every access. The load kind is held on the element as the text "Uniform" or "Point"
 * and is mapped to the nested Type_val enum in both directions. The three load components and the
 * offset pass through as doubles.
 */
using System;
using LanlaNex;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    public class PPLBeamLoadHelper
    {
        /// <summary>
        /// Fixed at construction and exposed without a setter, so a helper cannot be repointed at
        /// another load; it must be non-null before any property is used.
        /// </summary>
        private PPLBeamLoad cElement;

        public PPLBeamLoadHelper(PPLBeamLoad pElement)
        {
            this.cElement = pElement;
        }
        public PPLBeamLoad Element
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
        /// Setting Type_val.Point writes "Point", and reading "Point" returns Type_val.Point; any
        /// other stored text, null included, makes the getter throw.
        /// </summary>
        [Category("Standard"),
        Description("Type")]
        public Type_val Type
        {
            get
            {
                return String_to_Type_val(this.cElement.GetValueString("Type"));
            }
            set
            {
                this.cElement.SetValue("Type", Type_val_to_String(value));
            }
        }

        /// <summary>
        /// Exact, case-sensitive match, so "point" or "Point " with a trailing space is rejected.
        /// </summary>
        private Type_val String_to_Type_val(string pKey)
        {
            switch (pKey)
            {
                case ("Uniform"):
                    return Type_val.Uniform;
                case ("Point"):
                    return Type_val.Point;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        private string Type_val_to_String(Type_val pKey)
        {
            switch (pKey)
            {
                case (Type_val.Uniform):
                    return "Uniform";
                case (Type_val.Point):
                    return "Point";
                default:
                    // Reached only for an out-of-range cast value such as (Type_val)2.
                    throw new System.Exception("enum value unexpected");
            }
        }

        public enum Type_val
        {
            [Description("Uniform")]
            Uniform,
            [Description("Point")]
            Point,
        }



        /// <summary>
        /// LoadX, LoadY and LoadZ are three independent doubles; this class neither combines them
        /// nor checks their sign or size.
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
        /// Stored unchanged; nothing here bounds the offset, so whatever the caller sets is what
        /// the element holds.
        /// </summary>
        [Category("Standard"),
        Description("Offset")]
        public double Offset
        {
            get
            {
                return this.cElement.GetValueDouble("Offset");
            }
            set
            {
                this.cElement.SetValue("Offset", value);
            }
        }
    }
}
