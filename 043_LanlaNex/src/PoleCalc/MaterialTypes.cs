namespace PoleCalc
{
    /// <summary>
    /// Denotes a set of possible materials that may be used in constructing a pole, for instance.
    /// </summary>
    public enum MaterialTypes
    {
        /// <summary>
        /// Material type has not yet been selected by the user.  This is the default.
        /// </summary>
        Unset,

        /// <summary>
        /// Denotes a wood pole.
        /// </summary>
        Wood,

        /// <summary>
        /// Denotes a concrete pole.
        /// </summary>
        Concrete,

        /// <summary>
        /// Denotes a steel pole.
        /// </summary>
        Steel,

        /// <summary>
        /// Denotes a fiberglass pole.
        /// </summary>
        FiberGlass,

        /// <summary>
        /// Denotes an aluminum pole.
        /// </summary>
        Aluminum
    }

    /// <summary>
    /// Defines valid wood species for the pole material, if the user has selected Wood.
    /// </summary>
    public enum WoodSpecies
    {
        /// <summary>
        /// No wood species has been selected yet.
        /// </summary>
        Unset,

        /// <summary>
        /// Southern pine wood species.
        /// </summary>
        SouthernPine,

        /// <summary>
        /// Jack pine wood species type.  Make sure you check to see if this type is allowable for the NESC Construction Grade of your structure.
        /// </summary>
        JackPine,

        /// <summary>
        /// Denotes that the wood species (white cedar) is neither southern pine or jack pine.  When selected the user must enter their own pole ratio by hand 
        /// and not use the calculation form to perform pole ratio calculations.
        /// </summary>
        NA

    }

}
