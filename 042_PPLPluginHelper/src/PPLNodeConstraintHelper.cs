/*
 * Wraps one PPLNodeConstraint and exposes its values as typed properties that read or write the
 * element by key each time they are used. LateralConstraints, RotationConstraints and
 * RotationHinges are kept on the element as comma-separated axis lists and are converted to nested
 * enums by paired switch methods. Each of these enums has eight members: no axis, every single
 * axis, every pair, and all three. Settle or heave per axis and racking per rotational axis pass
 * through as doubles with no conversion.
 */
using System;
using LanlaNex;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    public class PPLNodeConstraintHelper
    {
        /// <summary>
        /// Set once by the constructor; every property dereferences it, so it must refer to a live
        /// element before any property is read or written.
        /// </summary>
        private PPLNodeConstraint cElement;

        public PPLNodeConstraintHelper(PPLNodeConstraint pElement)
        {
            this.cElement = pElement;
        }
        /// <summary>
        /// Same instance the properties read and write, so changes through either route are seen by
        /// both.
        /// </summary>
        public PPLNodeConstraint Element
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
        /// Reading maps text such as "X,Z" to LateralConstraints_val.X_Z, and writing does the
        /// reverse. The stored text is the member name with commas in place of underscores and no
        /// spaces.
        /// </summary>
        [Category("Standard"),
        Description("LateralConstraints")]
        public LateralConstraints_val LateralConstraints
        {
            get
            {
                // Throws when the stored text is not one of the eight exact forms, so an unset
                // value or a list written in another order fails here.
                return String_to_LateralConstraints_val(this.cElement.GetValueString("LateralConstraints"));
            }
            set
            {
                this.cElement.SetValue("LateralConstraints", LateralConstraints_val_to_String(value));
            }
        }

        /// <summary>
        /// Axis order in the text is fixed. "X,Y" matches, but "Y,X", "X, Y" with a space, or
        /// lowercase "x" all reach the default branch and throw.
        /// </summary>
        private LateralConstraints_val String_to_LateralConstraints_val(string pKey)
        {
            switch (pKey)
            {
                case ("None"):
                    return LateralConstraints_val.None;
                case ("X,Y,Z"):
                    return LateralConstraints_val.X_Y_Z;
                case ("X"):
                    return LateralConstraints_val.X;
                case ("Y"):
                    return LateralConstraints_val.Y;
                case ("Z"):
                    return LateralConstraints_val.Z;
                case ("X,Y"):
                    return LateralConstraints_val.X_Y;
                case ("X,Z"):
                    return LateralConstraints_val.X_Z;
                case ("Y,Z"):
                    return LateralConstraints_val.Y_Z;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Inverse of String_to_LateralConstraints_val. For every member the two switches must
        /// agree exactly, or a value written by the setter could not be read back by the getter.
        /// </summary>
        private string LateralConstraints_val_to_String(LateralConstraints_val pKey)
        {
            switch (pKey)
            {
                case (LateralConstraints_val.None):
                    return "None";
                case (LateralConstraints_val.X_Y_Z):
                    return "X,Y,Z";
                case (LateralConstraints_val.X):
                    return "X";
                case (LateralConstraints_val.Y):
                    return "Y";
                case (LateralConstraints_val.Z):
                    return "Z";
                case (LateralConstraints_val.X_Y):
                    return "X,Y";
                case (LateralConstraints_val.X_Z):
                    return "X,Z";
                case (LateralConstraints_val.Y_Z):
                    return "Y,Z";
                default:
                    // Reached only for a value outside the eight members, for example
                    // (LateralConstraints_val)8 from a cast.
                    throw new System.Exception("enum value unexpected");
            }
        }

        /// <summary>
        /// These are not flags and cannot be combined with |. Each pair or triple has its own
        /// member, numbered by declaration order from None = 0 to Y_Z = 7. The Description
        /// attributes repeat the stored text, but the conversions do not read them.
        /// </summary>
        public enum LateralConstraints_val
        {
            [Description("None")]
            None,
            [Description("X,Y,Z")]
            X_Y_Z,
            [Description("X")]
            X,
            [Description("Y")]
            Y,
            [Description("Z")]
            Z,
            [Description("X,Y")]
            X_Y,
            [Description("X,Z")]
            X_Z,
            [Description("Y,Z")]
            Y_Z,
        }



        /// <summary>
        /// Same scheme as LateralConstraints with doubled axis letters; for example, "XX,ZZ" reads
        /// as RotationConstraints_val.XX_ZZ and is written back as the same text.
        /// </summary>
        [Category("Standard"),
        Description("RotationConstraints")]
        public RotationConstraints_val RotationConstraints
        {
            get
            {
                // Throws on any text outside the eight accepted forms, including single-letter
                // lateral forms such as "X".
                return String_to_RotationConstraints_val(this.cElement.GetValueString("RotationConstraints"));
            }
            set
            {
                this.cElement.SetValue("RotationConstraints", RotationConstraints_val_to_String(value));
            }
        }

        /// <summary>
        /// Exact, case-sensitive matching in fixed axis order, so "ZZ,XX" is rejected even though
        /// it names the same pair as "XX,ZZ".
        /// </summary>
        private RotationConstraints_val String_to_RotationConstraints_val(string pKey)
        {
            switch (pKey)
            {
                case ("None"):
                    return RotationConstraints_val.None;
                case ("XX,YY,ZZ"):
                    return RotationConstraints_val.XX_YY_ZZ;
                case ("XX"):
                    return RotationConstraints_val.XX;
                case ("YY"):
                    return RotationConstraints_val.YY;
                case ("ZZ"):
                    return RotationConstraints_val.ZZ;
                case ("XX,YY"):
                    return RotationConstraints_val.XX_YY;
                case ("XX,ZZ"):
                    return RotationConstraints_val.XX_ZZ;
                case ("YY,ZZ"):
                    return RotationConstraints_val.YY_ZZ;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Must stay the exact inverse of the method above so that a written value reads back as
        /// the same member.
        /// </summary>
        private string RotationConstraints_val_to_String(RotationConstraints_val pKey)
        {
            switch (pKey)
            {
                case (RotationConstraints_val.None):
                    return "None";
                case (RotationConstraints_val.XX_YY_ZZ):
                    return "XX,YY,ZZ";
                case (RotationConstraints_val.XX):
                    return "XX";
                case (RotationConstraints_val.YY):
                    return "YY";
                case (RotationConstraints_val.ZZ):
                    return "ZZ";
                case (RotationConstraints_val.XX_YY):
                    return "XX,YY";
                case (RotationConstraints_val.XX_ZZ):
                    return "XX,ZZ";
                case (RotationConstraints_val.YY_ZZ):
                    return "YY,ZZ";
                default:
                    // Reached only by casting an integer outside 0 to 7 to the enum.
                    throw new System.Exception("enum value unexpected");
            }
        }

        /// <summary>
        /// Not flags; each combination is its own member, numbered None = 0 through YY_ZZ = 7.
        /// </summary>
        public enum RotationConstraints_val
        {
            [Description("None")]
            None,
            [Description("XX,YY,ZZ")]
            XX_YY_ZZ,
            [Description("XX")]
            XX,
            [Description("YY")]
            YY,
            [Description("ZZ")]
            ZZ,
            [Description("XX,YY")]
            XX_YY,
            [Description("XX,ZZ")]
            XX_ZZ,
            [Description("YY,ZZ")]
            YY_ZZ,
        }



        /// <summary>
        /// Uses the same eight strings as RotationConstraints but a separate enum type, so values
        /// cannot move between the two properties without an explicit cast. For example,
        /// RotationHinges_val.XX writes "XX".
        /// </summary>
        [Category("Standard"),
        Description("RotationHinges")]
        public RotationHinges_val RotationHinges
        {
            get
            {
                // Fails for any stored text outside the eight forms, as the other enum getters do.
                return String_to_RotationHinges_val(this.cElement.GetValueString("RotationHinges"));
            }
            set
            {
                this.cElement.SetValue("RotationHinges", RotationHinges_val_to_String(value));
            }
        }

        /// <summary>
        /// Accepts exactly the same labels as String_to_RotationConstraints_val, with the same
        /// fixed axis order.
        /// </summary>
        private RotationHinges_val String_to_RotationHinges_val(string pKey)
        {
            switch (pKey)
            {
                case ("None"):
                    return RotationHinges_val.None;
                case ("XX,YY,ZZ"):
                    return RotationHinges_val.XX_YY_ZZ;
                case ("XX"):
                    return RotationHinges_val.XX;
                case ("YY"):
                    return RotationHinges_val.YY;
                case ("ZZ"):
                    return RotationHinges_val.ZZ;
                case ("XX,YY"):
                    return RotationHinges_val.XX_YY;
                case ("XX,ZZ"):
                    return RotationHinges_val.XX_ZZ;
                case ("YY,ZZ"):
                    return RotationHinges_val.YY_ZZ;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Inverse of the parse above; both switches must be changed together.
        /// </summary>
        private string RotationHinges_val_to_String(RotationHinges_val pKey)
        {
            switch (pKey)
            {
                case (RotationHinges_val.None):
                    return "None";
                case (RotationHinges_val.XX_YY_ZZ):
                    return "XX,YY,ZZ";
                case (RotationHinges_val.XX):
                    return "XX";
                case (RotationHinges_val.YY):
                    return "YY";
                case (RotationHinges_val.ZZ):
                    return "ZZ";
                case (RotationHinges_val.XX_YY):
                    return "XX,YY";
                case (RotationHinges_val.XX_ZZ):
                    return "XX,ZZ";
                case (RotationHinges_val.YY_ZZ):
                    return "YY,ZZ";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        /// <summary>
        /// Declared in the same order as RotationConstraints_val, so an integer cast between the
        /// two enums keeps the same axes; XX_ZZ is 6 in both.
        /// </summary>
        public enum RotationHinges_val
        {
            [Description("None")]
            None,
            [Description("XX,YY,ZZ")]
            XX_YY_ZZ,
            [Description("XX")]
            XX,
            [Description("YY")]
            YY,
            [Description("ZZ")]
            ZZ,
            [Description("XX,YY")]
            XX_YY,
            [Description("XX,ZZ")]
            XX_ZZ,
            [Description("YY,ZZ")]
            YY_ZZ,
        }



        /// <summary>
        /// SettleHeaveX, SettleHeaveY and SettleHeaveZ are separate doubles written to the element
        /// unchanged; this class applies no sign convention or range.
        /// </summary>
        [Category("Standard"),
        Description("SettleHeaveX")]
        public double SettleHeaveX
        {
            get
            {
                return this.cElement.GetValueDouble("SettleHeaveX");
            }
            set
            {
                this.cElement.SetValue("SettleHeaveX", value);
            }
        }


        [Category("Standard"),
        Description("SettleHeaveY")]
        public double SettleHeaveY
        {
            get
            {
                return this.cElement.GetValueDouble("SettleHeaveY");
            }
            set
            {
                this.cElement.SetValue("SettleHeaveY", value);
            }
        }


        [Category("Standard"),
        Description("SettleHeaveZ")]
        public double SettleHeaveZ
        {
            get
            {
                return this.cElement.GetValueDouble("SettleHeaveZ");
            }
            set
            {
                this.cElement.SetValue("SettleHeaveZ", value);
            }
        }


        /// <summary>
        /// RackingXX, RackingYY and RackingZZ pass through as doubles in the same way; nothing here
        /// ties them to the RotationConstraints or RotationHinges settings.
        /// </summary>
        [Category("Standard"),
        Description("RackingXX")]
        public double RackingXX
        {
            get
            {
                return this.cElement.GetValueDouble("RackingXX");
            }
            set
            {
                this.cElement.SetValue("RackingXX", value);
            }
        }


        [Category("Standard"),
        Description("RackingYY")]
        public double RackingYY
        {
            get
            {
                return this.cElement.GetValueDouble("RackingYY");
            }
            set
            {
                this.cElement.SetValue("RackingYY", value);
            }
        }


        [Category("Standard"),
        Description("RackingZZ")]
        public double RackingZZ
        {
            get
            {
                return this.cElement.GetValueDouble("RackingZZ");
            }
            set
            {
                this.cElement.SetValue("RackingZZ", value);
            }
        }
    }
}
