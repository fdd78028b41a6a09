/*
 * Describes a non-wood pole's material, class name, length, depth, tip circumference and tip load,
 * all set once by the constructor. A Pole counts as non-wood exactly when it holds one of these.
 */
using System;

namespace PoleCalc
{
    public class NonWoodPoleSpecification
    {
        private MaterialTypes cMaterialType;
        private string cPoleClass;
        private int cPoleLength;
        private double cPoleDepth;
        private int cTipCircum;
        private int cTipLoad;

        public MaterialTypes MaterialType
        {
            get { return cMaterialType; }
        }

        public string PoleClass
        {
            get { return cPoleClass; }
        }

        public NonWoodPoleSpecification(MaterialTypes pMaterialType,
            string pPoleClassName, int pPoleLength, double pPoleDepth, int pTipCircum, int pTipLoad)
        {
            // Wood is rejected with a plain Exception before any field is set. Afterwards only
            // MaterialType and PoleClass are readable; length, depth, tip circumference and tip
            // load stay private.
            if (pMaterialType == MaterialTypes.Wood)
            {
                throw new Exception("NonWoodPoleClass cannot have a MaterialTypes.Wood value.");
            }

            this.cMaterialType = pMaterialType;
            this.cPoleClass = pPoleClassName;
            this.cPoleLength = pPoleLength;
            this.cPoleDepth = pPoleDepth;
            this.cTipCircum = pTipCircum;
            this.cTipLoad = pTipLoad;
        }
    }
}
