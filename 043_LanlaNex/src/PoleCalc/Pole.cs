/*
 * Represents a pole as a round load item that is either wood (class enum and species) or non-wood
 * (a NonWoodPoleSpecification). IsNonWoodPole decides between them by whether the specification is
 * set, and PoleClass, MaterialDescription and MinimumTipCircumference branch on it. Constructors
 * set length but never depth, so ResetToDefaultDepth or SetDepth must be called before PoleHeight
 * is meaningful. The default depth is length/10 + 2, so a 40 length gives 6 and a height of 34.
 */
using System;

namespace PoleCalc
{
    public class Pole : LoadItem
    {
        private NonWoodPoleSpecification cPoleClassNonWood;
        private WoodPoleClassNames cPoleClassWood;
        private WoodSpecies cWoodSpecies;
        private double cWoodSpeciesMOR; // We need this here even though it is only used by wood poles.  The reason is that
                                        // we are not using subclasses for NonWoodPole and WoodPole and use of this peroperty
                                        // does not really care if the Pole is a WoodPole or a NonWoodPole

        private double cOrigGlCircum; // We need this here even though it is only used by wood poles.  The reason is that
                                      // we are not using subclasses for NonWoodPole and WoodPole and use of this peroperty
                                      // does not really care if the Pole is a WoodPole or a NonWoodPole

        private double cPoleLength;
        /// <summary>
        /// Zero until SetDepth or ResetToDefaultDepth runs.
        /// </summary>
        private double cPoleDepth;

        /// <summary>
        /// Leaves length, depth and the non-wood specification unset, so the pole counts as wood.
        /// </summary>
        public Pole() : base(SurfaceTypes.Round)
        {
        }

        /// <summary>
        /// This is the only constructor that sets the non-wood specification, making IsNonWoodPole
        /// true. The species is forced to NA.
        /// </summary>
        public Pole(NonWoodPoleSpecification pNonWoodPoleSpecification, double pPoleLength) : base(SurfaceTypes.Round)
        {
            cPoleClassNonWood = pNonWoodPoleSpecification;
            cWoodSpecies = WoodSpecies.NA;
            cPoleLength = pPoleLength;
        }

        /// <summary>
        /// Length comes from the enum member's name: leading underscores are stripped and the rest
        /// is parsed, so a member named like _40 yields 40. A name that does not parse throws.
        /// </summary>
        public Pole(WoodPoleClassNames pWoodPoleClass, WoodPoleLengths pWoodPoleLength) : base(SurfaceTypes.Round)
        {
            cPoleClassWood = pWoodPoleClass;

            string sWoodPoleLength = pWoodPoleLength.ToString().TrimStart(new char[] { '_' });

            double dWoodPoleLength;
            bool bParseSuccessful = Double.TryParse(sWoodPoleLength, out dWoodPoleLength);
            if (bParseSuccessful)
            {
                cPoleLength = dWoodPoleLength;
            }
            else
            {
                throw new System.Exception("WoodPoleLengths " + pWoodPoleLength.ToString() + " could not be parsed.");
            }
        }

        /// <summary>
        /// An unknown class string silently becomes Unset through ParsePoleClass rather than
        /// throwing. The length is turned to text, stripped and parsed back in the same way as in
        /// the enum constructor.
        /// </summary>
        public Pole(string pWoodPoleClass, double pWoodPoleLength) : base(SurfaceTypes.Round)
        {
            cPoleClassWood = ParsePoleClass(pWoodPoleClass);


            string sWoodPoleLength = pWoodPoleLength.ToString().TrimStart(new char[] { '_' });

            double dWoodPoleLength;
            bool bParseSuccessful = Double.TryParse(sWoodPoleLength, out dWoodPoleLength);
            if (bParseSuccessful)
            {
                cPoleLength = dWoodPoleLength;
            }
            else
            {
                throw new System.Exception("WoodPoleLengths " + pWoodPoleLength.ToString() + " could not be parsed.");
            }
        }

        /// <summary>
        /// Any exception from Enum.Parse, including for null or an unknown name, is caught and
        /// becomes Unset. A numeric string is accepted even when it matches no member.
        /// </summary>
        private WoodPoleClassNames ParsePoleClass(string pWoodPoleClass)
        {
            WoodPoleClassNames loadedClass = WoodPoleClassNames.Unset;

            try
            {
                loadedClass = (WoodPoleClassNames)Enum.Parse(typeof(WoodPoleClassNames), pWoodPoleClass);
            }
            catch
            {
                loadedClass = WoodPoleClassNames.Unset;
            }

            return loadedClass;
        }

        public WoodSpecies Species
        {
            get { return cWoodSpecies; }
            set { cWoodSpecies = value; }
        }

        public double WoodSpeciesMOR
        {
            get { return cWoodSpeciesMOR; }
            set { cWoodSpeciesMOR = value; }
        }

        public double OrigGlCircum
        {
            get { return cOrigGlCircum; }
            set { cOrigGlCircum = value; }
        }

        public double PoleLength
        {
            get { return cPoleLength; }
        }

        public double PoleDepth
        {
            get { return cPoleDepth; }
        }

        /// <summary>
        /// Computed from the current length on each read and not stored. A length of 40 gives 40/10
        /// + 2 = 6.
        /// </summary>
        public double DefaultPoleDepth
        {
            get
            {
                double dCalcDepth = this.PoleLength / 10 + 2;

                return dCalcDepth;
            }
        }

        /// <summary>
        /// No constructor sets the depth, so until this or SetDepth runs, PoleHeight equals
        /// PoleLength.
        /// </summary>
        public void ResetToDefaultDepth()
        {
            this.cPoleDepth = this.DefaultPoleDepth;
        }

        public void SetDepth(double pNewDepth)
        {
            cPoleDepth = pNewDepth;
        }

        /// <summary>
        /// Length minus set depth, for example 40 − 6 = 34 after ResetToDefaultDepth.
        /// </summary>
        public double PoleHeight
        {
            get { return cPoleLength - cPoleDepth; }
        }

        public bool IsNonWoodPole
        {
            get { if (cPoleClassNonWood != null) { return true; } else { return false; } }
        }

        /// <summary>
        /// Wood classes return the enum name as-is, so class _1 is reported with its leading
        /// underscore.
        /// </summary>
        public string PoleClass
        {
            get
            {
                if (!this.IsNonWoodPole)
                {
                    return cPoleClassWood.ToString();
                }
                else
                {
                    return cPoleClassNonWood.PoleClass;
                }
            }
        }

        /// <summary>
        /// For a wood pole the species name is appended. After the parameterless constructor this
        /// is the WoodSpecies default value.
        /// </summary>
        public string MaterialDescription
        {
            get
            {
                if (!this.IsNonWoodPole)
                {
                    return MaterialTypes.Wood.ToString() + " - " + cWoodSpecies.ToString();
                }
                else
                {
                    return cPoleClassNonWood.MaterialType.ToString();
                }
            }
        }

        /// <summary>
        /// Non-wood poles and Unset give 0. Classes _1 to _7 step down by 2 from 27 to 15, _9 also
        /// gives 15, and H1 to H6 step up by 2 from 29 to 39. Any other member throws.
        /// </summary>
        public double MinimumTipCircumference
        {
            get
            {
                if (this.IsNonWoodPole)
                { return 0; }
                else
                {
                    switch (this.cPoleClassWood)
                    {
                        case WoodPoleClassNames._1:
                            return 27;
                        case WoodPoleClassNames._2:
                            return 25;
                        case WoodPoleClassNames._3:
                            return 23;
                        case WoodPoleClassNames._4:
                            return 21;
                        case WoodPoleClassNames._5:
                            return 19;
                        case WoodPoleClassNames._6:
                            return 17;
                        case WoodPoleClassNames._7:
                            return 15;
                        case WoodPoleClassNames._9:
                            return 15;
                        case WoodPoleClassNames.H1:
                            return 29;
                        case WoodPoleClassNames.H2:
                            return 31;
                        case WoodPoleClassNames.H3:
                            return 33;
                        case WoodPoleClassNames.H4:
                            return 35;
                        case WoodPoleClassNames.H5:
                            return 37;
                        case WoodPoleClassNames.H6:
                            return 39;
                        case WoodPoleClassNames.Unset:
                            return 0;
                        default:
                            throw new Exception(String.Format("Could not find a tip circumference value for wood pole class name {0}", this.cPoleClassWood));
                    }
                }
            }
        }
    }
}
