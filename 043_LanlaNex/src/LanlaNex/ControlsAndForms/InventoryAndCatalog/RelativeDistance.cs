using System.Linq;

namespace LanlaNex.ControlsAndForms.InventoryAndCatalog
{
    /// <summary>
    /// Denotes the vertical datum from which the mounting distances for a flytrack are measured.
    /// </summary>
    public enum RelativeDistance
    {
        /// <summary>
        /// Has not been selected by the user yet.
        /// </summary>
        Unset,

        /// <summary>
        /// Denotes that the vertical datum from which the mounting distances are measured is the pole tip.
        /// </summary>
        PoleTip,

        /// <summary>
        /// Denotes that the vertical datum from which the mounting distances are measured is the pole ground line.
        /// </summary>
        GroundLine
    }
}
