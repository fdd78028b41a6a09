/*
 * A FiniteElementBase wrapper that declares which load types it supports but cannot solve. The
 * constructor passes the key to the base class and builds the capability set once, and
 * GetCapabilities returns that same instance on each call.
 */
using System;

namespace PriteNex
{
    public class Generic : FiniteElementBase
    {
        private Capabilities cCapabilities;

        public override Boolean SolveCycle(Algorithm pAlgorithm)
        {
            // Every call throws, so callers must not run a solve through this type.
            throw new System.NotImplementedException("Generic wrapper does not have a solver.");
        }

        public Generic(String pAuthorizationKey)
            : base(pAuthorizationKey)
        {
            cCapabilities = new Capabilities();
            cCapabilities.PointLoadAtNode = true;
            cCapabilities.HeavingRackingAtNode = true;
            cCapabilities.PointLoadOnBeam = true;
            cCapabilities.DistributedLoadOnBeam = true;
            cCapabilities.TrapezoidalLoadOnBeam = true;
            cCapabilities.TrapezoidalLoadOnBeam = true;
            cCapabilities.InherentGravityOnElements = true;
        }
        public override Capabilities GetCapabilities()
        {
            return cCapabilities;
        }
    }

}
