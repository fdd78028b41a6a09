/*
 * Wraps a catalog folder so Helper.GetHelper can return a typed handle that exposes it through
 * Element.
 */
using LanlaNex;

namespace PPL_Plugin_Helper
{
    public class PPLCatalogFolderHelper
    {
        /// <summary>
        /// Holds the constructor argument unchecked, so a null folder comes back as null from
        /// Element.
        /// </summary>
        PPLCatalogFolder cElement;
        public PPLCatalogFolderHelper(PPLCatalogFolder pElement) { cElement = pElement; }

        /// <summary>
        /// Gets the catalog folder element
        /// </summary>
        public PPLCatalogFolder Element { get { return (PPLCatalogFolder)cElement; } }
    }
}
