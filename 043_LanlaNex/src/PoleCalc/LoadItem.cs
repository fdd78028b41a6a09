using System;

namespace PoleCalc
{
    /// <summary>
    /// Base for every item that catches wind. The surface type chosen by a subclass decides the
    /// shape factor.
    /// </summary>
    public abstract class LoadItem
    {
        // Provide a location to store the definition of the load item's shape.
        internal SurfaceTypes cSurfaceType;

        public LoadItem()
        {
            // This is here to force us to deal with specifying a surface type for each subclass
            cSurfaceType = SurfaceTypes.Unset;
        }

        public LoadItem(SurfaceTypes pSurfaceType)
        {
            // Use this constructor when handling subclasses.
            cSurfaceType = pSurfaceType;
        }

        public SurfaceTypes SurfaceType
        {
            get { return cSurfaceType; }
        }

        /// <summary>
        /// Flat returns 1.6 and Round returns 1. Unset and any other value throw, so a subclass
        /// must set a surface type before this is read.
        /// </summary>
        public double ShapeFactor
        {
            get
            {
                if (cSurfaceType == SurfaceTypes.Flat)
                {
                    return 1.6;
                }
                else if (cSurfaceType == SurfaceTypes.Round)
                {
                    return 1;
                }
                else
                {
                    throw new Exception("Unknown or unset surface type encountered");
                }
            }
        }
    }
}
