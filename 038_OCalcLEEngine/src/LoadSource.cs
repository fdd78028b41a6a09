/*
 * Base for anything that loads a pole. It keeps the attached pole so heights can be converted
 * between groundline, butt and tip, and each subclass turns itself into a ForceSummary for a load
 * case.
 */
using System;

namespace OCalcLE_Engine
{
    public abstract class LoadSource
    {
        public enum ZONE { Distribution, Service, Communications, All }

        Pole cPoleAttachedTo;

        public abstract ForceSummary BuildForceSummary(LoadCase pLoadCase);

        public LoadSource(Pole pPoleAttachedTo)
        {
            cPoleAttachedTo = pPoleAttachedTo;
            // A null pole is replaced with a new Pole so the height conversions never dereference
            // null.
            if (cPoleAttachedTo == null) cPoleAttachedTo = new Pole();
        }

        public virtual void SetPole(Pole pPole) { cPoleAttachedTo = pPole; }

        public virtual string Name { get; set; }

        public virtual int Quantity { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public virtual double HeightFromButtInInches()
        {
            return HeightFromGroundlineInInches + cPoleAttachedTo.SettingDepthInInches;
        }

        public virtual double HeightFromGroundlineInInches { get; set; }

        /// <summary>
        /// The setter is the inverse of the getter: on a 480-inch pole set 72 inches deep, a height
        /// of 300 is 108 inches from the tip.
        /// </summary>
        public virtual double DistanceFromTipInInches
        {
            get { return cPoleAttachedTo.LengthInInches - cPoleAttachedTo.SettingDepthInInches - HeightFromGroundlineInInches; }
            set { HeightFromGroundlineInInches = cPoleAttachedTo.LengthInInches - cPoleAttachedTo.SettingDepthInInches - value; }
        }

        public virtual double WindDragCoefficient { get; set; }

        public virtual bool Selected { get; set; }

        public virtual ZONE Zone { get; set; }

        /// <summary>
        /// Rounds inches to whole feet and appends a double-quote character.
        /// </summary>
        protected string SFeet(double pInches)
        {
            return Math.Round(pInches / 12).ToString() + "\"";
        }

        /// <summary>
        /// Wraps the rounded angle into 0–359, for example −30 becomes 330°.
        /// </summary>
        protected string SAngle(double pDegrees)
        {
            int lAngle = (int)Math.Round(pDegrees);
            while (lAngle < 0) lAngle += 360;
            while (lAngle >= 360) lAngle -= 360;
            return lAngle + "°";
        }
    }
}
