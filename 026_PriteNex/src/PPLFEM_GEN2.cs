/*
 * Turns the structure's nodes, beams and load case into a finite element model, solves it and
 * writes the results back onto the same nodes and beams. SolveCycle converts each input from
 * inches, pounds and psi into the units chosen by cUnitsConvention and builds a fresh solver model
 * on every call. It then maps the results back through the inverse conversions, so the convention
 * must stay the same for the whole call. DumpStiffness reruns SolveCycle and prints each element's
 * global stiffness matrix in fixed-width columns through FormatOutput and WriteOutput.
 */
using System;
using System.Collections.Generic;
using OBRAVOFiniteElementSolver;
using System.IO;

namespace PriteNex
{
    public class PPLFEM_GEN2 : FiniteElementBase
    {
        public enum UNITS_CONVENTION
        {
            ENGLISH=0,
            METRIC=1
        };

        /// <summary>
        /// Width in characters of each printed column; WriteOutput shortens numbers until their
        /// text is shorter than this.
        /// </summary>
        const int cFormatColumnWidth = 11;

        /// <summary>
        /// Holds the model from the most recent SolveCycle; it is replaced on each call and is null
        /// before the first.
        /// </summary>
        private OBRAVOFiniteElementSolver.OBRAVOFiniteElementModel cSolver;

        private Capabilities cCapabilities;

        /// <summary>
        /// ENGLISH keeps inches but scales pounds and psi by 1/1000 (kips, ksi); METRIC converts to
        /// millimetres, newtons and MPa. Every conversion helper below reads this field.
        /// </summary>
        public UNITS_CONVENTION cUnitsConvention = UNITS_CONVENTION.ENGLISH;

        /// <summary>
        /// True maps to a fixed degree of freedom, false to a released one.
        /// </summary>
        private OBRAVOFiniteElementSolver.CONSTRAINT BoolToConstraint(bool pBool)
        {
          if(pBool) return   OBRAVOFiniteElementSolver.CONSTRAINT.FIXED;
          return OBRAVOFiniteElementSolver.CONSTRAINT.RELEASED;
        }

        public void DumpStiffness(StreamWriter pStreamWriter)
        {
          try {

            // Rebuilds and solves the model so that cSolver holds current elements. Any exception
            // here or while writing is caught and dropped, so the output stops wherever it had
            // reached.
            SolveCycle(Algorithm.CholeskyDecomposition);

            foreach(var lBeam in cSolver.Elements) {
              pStreamWriter.WriteLine(new String('-',132));

              var lGlobalStif = lBeam.GetGlobalStifnessMatrix();
              // Each matrix row becomes one text line, with values spaced cFormatColumnWidth
              // apart.
              for(int i=0;i<lGlobalStif.RowCount;++i) {
                List<double> lLocalList = new List<double>();
                for (int j = 0; j < lGlobalStif.ColumnCount; ++j)
                {
                  lLocalList.Add(lGlobalStif[i,j]);
                }

                FormatOutput(pStreamWriter,lLocalList);
              }

              pStreamWriter.WriteLine();
            }

            pStreamWriter.WriteLine(new String('-',132));

          }
          catch
          {}
        }

        /// <summary>
        /// Value k is aimed at column 1 + 11k. lCurrentCol counts the characters already written on
        /// the line, so WriteOutput knows how much padding to add.
        /// </summary>
        void FormatOutput(StreamWriter pStreamWriter, List<double> pParams)
        {
          int lCurrentCol = 1;
          int lTargetCol = 1;

          foreach(double lO in pParams)
          {
            double lObj = (double)lO;
            WriteOutput(pStreamWriter,lObj,lTargetCol,ref lCurrentCol);
            lTargetCol += cFormatColumnWidth;
          }
          pStreamWriter.WriteLine();
        }

        void WriteOutput(StreamWriter pStreamWriter, double pObject, int pTargetCol, ref int pCurrentCol)
        {
          // Pads with no-break spaces up to the target column; if the previous value ran past its
          // column, no padding is added and this value starts later.
          while(pCurrentCol < pTargetCol)
          {
            pStreamWriter.Write(hardSpace);
            ++pCurrentCol;
          }
          
          string lStr = string.Empty;
          
          {
            double lObject = (double)pObject;
            int lDigits = 10;
            int lLength = cFormatColumnWidth;
            int lAttempt = 0;
            // Tries G9, G8 and so on until the text is under 11 characters. For example,
            // -1234567.891234 gives '-1234567.89' (11 characters) at G9, then '-1234567.9' (10) at
            // G8.
            while((lLength >= cFormatColumnWidth)&&(lAttempt < 5))
            {
              --lDigits;
              string lFormat = "G"+lDigits;
              lStr = lObject.ToString(lFormat);
              lLength = lStr.Length;
            }
            // Each value is followed by one no-break space, and the column counter moves on by the
            // text length plus one.
            pStreamWriter.Write(lStr);
            pCurrentCol += lStr.Length;
            pStreamWriter.Write(hardSpace);
            ++pCurrentCol;
          }
        }

        public OBRAVOFiniteElementSolver.OBRAVOFiniteElementModel Solver
        {
            get
            {
                return cSolver;
            }
        }
        public override bool SolveCycle(Algorithm pAlgorithm)
        {
            // Every call starts from an empty model, so nothing from an earlier call carries over.
            cSolver = new OBRAVOFiniteElementSolver.OBRAVOFiniteElementModel(1893382);

            Dictionary<PriteNex.Node, OBRAVOFiniteElementSolver.Node> lNodeMap
               = new Dictionary<PriteNex.Node, OBRAVOFiniteElementSolver.Node>();
            // Coordinates go in converted. Each application node is kept in lNodeMap so that
            // beams, loads and settlements can find its solver node; a node that appears twice
            // makes Add throw.
            foreach (Node lNode in cNodes)
            {
              OBRAVOFiniteElementSolver.Node lSolverNode = new OBRAVOFiniteElementSolver.Node(
                InchesToLengthUnits( lNode.cCoordinateX),
                InchesToLengthUnits(lNode.cCoordinateY),
                InchesToLengthUnits(lNode.cCoordinateZ)
                  );
              lSolverNode.Label = "node" + lNode.cNodeId;
              
              // A constrained node gets one fixed-or-released flag from each of its six booleans;
              // an unconstrained node is fully released.
              if(lNode.IsConstrained)
                lSolverNode.Constraints = new Constraint(
                  BoolToConstraint(lNode.cXconst),
                  BoolToConstraint(lNode.cYconst),
                  BoolToConstraint(lNode.cZconst),
                  BoolToConstraint(lNode.cXXconst),
                  BoolToConstraint(lNode.cYYconst),
                  BoolToConstraint(lNode.cZZconst));
              else
                lSolverNode.Constraints = Constraint.Released;

              lNodeMap.Add(lNode,lSolverNode);
              cSolver.Nodes.Add(lSolverNode);
            }
            Dictionary<PriteNex.Beam, OBRAVOFiniteElementSolver.Beam1D> lMembMap
                 = new Dictionary<Beam, Beam1D>();
            foreach (Beam lBeam in cBeams)
            {
              // Both end nodes must be among cNodes, or the dictionary lookup throws
              // KeyNotFoundException.
              OBRAVOFiniteElementSolver.Node lHead = lNodeMap[lBeam.cNode1];
              OBRAVOFiniteElementSolver.Node lTail = lNodeMap[lBeam.cNode2];

              OBRAVOFiniteElementSolver.Beam1D lMemb;
              
              // Only FRAME gets a full frame element with shear areas, torsion, bending inertias
              // and mass. Every other beam type becomes a truss, which uses only area, E and G.
              if (lBeam.cBeamType == Beam.BEAM_TYPE.FRAME)
              {
                FrameElement2Node lFrame = new FrameElement2Node(lHead, lTail);

                lFrame.A = In2toAreaUnits(lBeam.cMaterial.cCrossSectionArea);
                lFrame.Ay = In2toAreaUnits(lBeam.cMaterial.cShearAreaY);
                lFrame.Az = In2toAreaUnits(lBeam.cMaterial.cShearAreaZ);
                lFrame.J = In4toSecondMomentUnits(lBeam.cMaterial.cMomentOfInertiaAxial);
                lFrame.Iy = In4toSecondMomentUnits(lBeam.cMaterial.cMomentOfInertiaY);
                lFrame.Iz = In4toSecondMomentUnits(lBeam.cMaterial.cMomentOfInertiaZ);

                lFrame.E = Psi2units(lBeam.cMaterial.cModulusOfElasticity);
                lFrame.G = Psi2units(lBeam.cMaterial.cShearModulus);
                // Density is passed as stored, without the unit conversion applied to the other
                // properties.
                lFrame.MassDensity = lBeam.cMaterial.cDensity;

                lFrame.MassFormulationType = MassFormulation.CONSISTENT_MASS_2;

                lMemb = lFrame;
              }
              else
              {
                TrussElement2Node lTruss = new TrussElement2Node(lHead,lTail);
                lTruss.A = In2toAreaUnits(lBeam.cMaterial.cCrossSectionArea);
                lTruss.E = Psi2units(lBeam.cMaterial.cModulusOfElasticity);
                lTruss.G = Psi2units(lBeam.cMaterial.cShearModulus);
                lMemb = lTruss;
              }

              
              lMemb.Label = "beam" + lBeam.cBeamId;
              cSolver.Elements.Add(lMemb);
              lMembMap.Add(lBeam,lMemb);
            }
            foreach (LoadCase.NodeLoad lLoad in cLoadCase.cNodeLoads)
            {
              // The last three arguments take the negated Y moment first, then the X moment, then
              // Z, so their order and sign differ from the input field names.
              AppliedLoad lPointLoad=new AppliedLoad(
                LbsToForceUnits(lLoad.cForceX),
                LbsToForceUnits(lLoad.cForceY),
                LbsToForceUnits(lLoad.cForceZ),
                InLbsToMomentUnits(-lLoad.cMomentY),
                InLbsToMomentUnits(lLoad.cMomentX),
                InLbsToMomentUnits(lLoad.cMomentZ));

              OBRAVOFiniteElementSolver.Node lNode=lNodeMap[lLoad.cNode];

                lNode.Loads.Add(new NodalLoad(lPointLoad));

            }
            // Each beam load adds three global-axis uniform loads, one per axis, even when a
            // component is zero.
            foreach (LoadCase.BeamUniformLoad lLoad in cLoadCase.cBeamUniformLoads)
            {
              OBRAVOFiniteElementSolver.Beam1D lBeam=lMembMap[lLoad.cBeam];

              double lLoadX = LbsPerInToForcePerUnitLen(lLoad.cBeamUniformLoad_GlobalX);
              double lLoadY = LbsPerInToForcePerUnitLen(lLoad.cBeamUniformLoad_GlobalY);
              double lLoadZ = LbsPerInToForcePerUnitLen(lLoad.cBeamUniformLoad_GlobalZ);

              OBRAVOFiniteElementSolver.UniformLoad1D lUnifLoadX=new UniformLoad1D(lLoadX,Axis.X,COORD_SYSTEM.GLOBAL);
                    lBeam.Loads.Add(lUnifLoadX);
              
              OBRAVOFiniteElementSolver.UniformLoad1D lUnifLoadY=new UniformLoad1D(lLoadY,Axis.Y,COORD_SYSTEM.GLOBAL);
                    lBeam.Loads.Add(lUnifLoadY);
              
              OBRAVOFiniteElementSolver.UniformLoad1D lUnifLoadZ=new UniformLoad1D(lLoadZ,Axis.Z,COORD_SYSTEM.GLOBAL);
                    lBeam.Loads.Add(lUnifLoadZ);
              
            }
            foreach (LoadCase.BeamPointLoad lLoad in cLoadCase.cBeamPointLoads)
            {}
            foreach (LoadCase.BeamTrapezoidalLoad lLoad in cLoadCase.cBeamTrapezoidalLoads)
            {}
            foreach (LoadCase.BeamTriangularLoad lLoad in cLoadCase.cBeamTriangularLoads)
            {}
            foreach (LoadCase.BeamThermalLoad lLoad in cLoadCase.cBeamThermalLoads)
            {}
            foreach (LoadCase.NodeSettling lSettle in cLoadCase.cNodeSettlings)
            {
              OBRAVOFiniteElementSolver.Node lNode = lNodeMap[lSettle.cNode];
              OBRAVOFiniteElementSolver.Displacement lDisplacement=new OBRAVOFiniteElementSolver.Displacement();
              // Settlement values are converted to solver length units; racking values are passed
              // through without unit conversion.
              lDisplacement.DX = InchesToLengthUnits(lSettle.cNodeSettlingX);
              lDisplacement.DY = InchesToLengthUnits(lSettle.cNodeSettlingY);
              lDisplacement.DZ= InchesToLengthUnits(lSettle.cNodeSettlingZ);
              lDisplacement.RX= lSettle.cNodeRackingX;
              lDisplacement.RY= lSettle.cNodeRackingY;
              lDisplacement.RZ= lSettle.cNodeRackingZ;

              lNode.Settlements = lDisplacement;
            }
            // Any algorithm other than Cholesky decomposition uses LU decomposition.
            if (pAlgorithm == Algorithm.CholeskyDecomposition)
                cSolver.Solve(OBRAVOFiniteElementSolver.SolverType.CHOLESKY_DECOMPOSITION);
            else
                cSolver.Solve(OBRAVOFiniteElementSolver.SolverType.LU_DECOMPOSITION);
            
            foreach (Node lNode in cNodes)
            {
              OBRAVOFiniteElementSolver.Node lSolverNode = lNodeMap[lNode];

              OBRAVOFiniteElementSolver.AppliedLoad lAppliedLoad =
                lSolverNode.GetSupportReaction();

              // This is the sum of the absolute components in solver units; a sum at or below 1e-9
              // counts as no load, and the field is set to null. In ENGLISH units that is 1e-9
              // kip, i.e. 1e-6 lb.
              double lTemp
                = Math.Abs(lAppliedLoad.Fx)
                  + Math.Abs(lAppliedLoad.Fy)
                    + Math.Abs(lAppliedLoad.Fz)
                  + Math.Abs(lAppliedLoad.Mx)
                     + Math.Abs(lAppliedLoad.My)
                      + Math.Abs(lAppliedLoad.Mz);

              if(lTemp > 1.0e-9)
              {
                lNode.cEquivalentLoad = new Node.EquivalentLoad();
                
                lNode.cEquivalentLoad.cFx = ForceToLbs(lAppliedLoad.Fx);
                lNode.cEquivalentLoad.cFy = ForceToLbs(lAppliedLoad.Fy);
                lNode.cEquivalentLoad.cFz = ForceToLbs(lAppliedLoad.Fz);
                lNode.cEquivalentLoad.cMxx = MomentToInLbs(lAppliedLoad.Mx);
                lNode.cEquivalentLoad.cMyy = MomentToInLbs(lAppliedLoad.My);
                lNode.cEquivalentLoad.cMzz = MomentToInLbs(lAppliedLoad.Mz);
              }
              else
              {
                lNode.cEquivalentLoad = null;
              }

              Displacement lTempD = lSolverNode.GetNodalDisplacement();

              lTemp
                = Math.Abs(lTempD.DX)
                  + Math.Abs(lTempD.DY)
                    + Math.Abs(lTempD.DZ)
                  + Math.Abs(lTempD.RX)
                     + Math.Abs(lTempD.RY)
                      + Math.Abs(lTempD.RZ);

              if (lTemp > 1.0e-9)
              {
                // Translations are converted back to inches; rotations are stored as solved.
                lNode.cDisplacement = new Node.Displacement();

                lNode.cDisplacement.cDeltaX = UnitsToInches(lTempD.DX);
                lNode.cDisplacement.cDeltaY = UnitsToInches(lTempD.DY);
                lNode.cDisplacement.cDeltaZ = UnitsToInches(lTempD.DZ);
                lNode.cDisplacement.cXX = lTempD.RX;
                lNode.cDisplacement.cYY = lTempD.RY;
                lNode.cDisplacement.cZZ = lTempD.RZ;
              }
              else
              {
                lNode.cDisplacement = null;
              }

              // This calls the same method as the equivalent load above, so cReaction is filled
              // from the same support reaction.
              lAppliedLoad = lSolverNode.GetSupportReaction();

              lTemp
                = Math.Abs(lAppliedLoad.Fx)
                  + Math.Abs(lAppliedLoad.Fy)
                    + Math.Abs(lAppliedLoad.Fz)
                  + Math.Abs(lAppliedLoad.Mx)
                     + Math.Abs(lAppliedLoad.My)
                      + Math.Abs(lAppliedLoad.Mz);

              if (lTemp > 1.0e-9)
              {
                lNode.cReaction = new Node.Reaction();

                lNode.cReaction.cFx = ForceToLbs(lAppliedLoad.Fx);
                lNode.cReaction.cFy = ForceToLbs(lAppliedLoad.Fy);
                lNode.cReaction.cFz = ForceToLbs(lAppliedLoad.Fz);
                lNode.cReaction.cMxx = MomentToInLbs(lAppliedLoad.Mx);
                lNode.cReaction.cMyy = MomentToInLbs(lAppliedLoad.My);
                lNode.cReaction.cMzz = MomentToInLbs(lAppliedLoad.Mz);
              }
              else
              {
                lNode.cReaction = null;
              }

            }

            foreach (Beam lBeam in cBeams)
            {              
              Beam1D lMemb=lMembMap[lBeam];

              // End 1 (i = 0) is read at distance 0 and end 2 at the element length, both in
              // solver length units like the coordinates.
              for (int i = 0; i < 2; ++i)
              {
                AppliedLoad lAppliedLoad;
                if (i == 0)
                {
                  lAppliedLoad = lMemb.GetInternalForceAt(0);
                }
                else
                {
                  lAppliedLoad = lMemb.GetInternalForceAt(Length(lMemb));
                }

                double lTemp
                  = Math.Abs(lAppliedLoad.Fx)
                    + Math.Abs(lAppliedLoad.Fy)
                      + Math.Abs(lAppliedLoad.Fz)
                    + Math.Abs(lAppliedLoad.Mx)
                       + Math.Abs(lAppliedLoad.My)
                        + Math.Abs(lAppliedLoad.Mz);

                if (lTemp > 1.0e-9)
                {
                  Beam.EndForces lEndForces = new Beam.EndForces();

                  lEndForces.cNx = ForceToLbs(lAppliedLoad.Fx);
                  // All forces and moments are converted back to pounds and inch-pounds.
                  lEndForces.cVy = ForceToLbs(lAppliedLoad.Fy);
                  lEndForces.cVz = ForceToLbs(lAppliedLoad.Fz);

                  // The sign of the axial force picks the mode: negative is compression, positive
                  // is tension and exactly zero is neutral.
                  if (lAppliedLoad.Fx == 0)
                    lEndForces.cMode = Beam.EndForces.MODE.NEUTRAL;
                  else if (lAppliedLoad.Fx < 0)
                    lEndForces.cMode = Beam.EndForces.MODE.COMPRESSION;
                  else
                    lEndForces.cMode = Beam.EndForces.MODE.TENSION;

                  lEndForces.cTxx = MomentToInLbs(lAppliedLoad.Mx);
                  lEndForces.cMyy = MomentToInLbs(lAppliedLoad.My);
                  lEndForces.cMzz = MomentToInLbs(lAppliedLoad.Mz);

                  if (i == 0) lBeam.cEndForces1 = lEndForces;
                  else lBeam.cEndForces2 = lEndForces;
                }
                else
                {
                  // Negligible end forces still produce an object marked NEUTRAL, with its force
                  // values left at their defaults.
                  Beam.EndForces lEndForces = new Beam.EndForces();
                  lEndForces.cMode = Beam.EndForces.MODE.NEUTRAL;

                  if (i == 0) lBeam.cEndForces1 = lEndForces;
                  else lBeam.cEndForces2 = lEndForces;
                }
              }

              // Negates all six values at end 1 after the mode was set, so cMode there shows the
              // sign from before negation.
              Invert(ref lBeam.cEndForces1);
            }

            return true;
        }

        /// <summary>
        /// Works through the double overload on each of the six force and moment fields; cMode is
        /// left unchanged.
        /// </summary>
        private void Invert(ref Beam.EndForces pEndForces)
        {
          /*
           * Inverts the sign of all the values
           */
          Invert(ref pEndForces.cNx);
          Invert(ref pEndForces.cVy);
          Invert(ref pEndForces.cVz);
          Invert(ref pEndForces.cTxx);
          Invert(ref pEndForces.cMyy);
          Invert(ref pEndForces.cMzz);
          
        }
        private void Invert(ref double pValue)
        {
        
          pValue = - pValue;
        }

        /// <summary>
        /// Straight-line distance between the element's first two nodes, in the solver's length
        /// units.
        /// </summary>
        private double Length(OBRAVOFiniteElementSolver.Beam1D fbeam)
        {
        
          double dX = fbeam.Nodes[0].Location.X
                      - fbeam.Nodes[1].Location.X;

          double dY = fbeam.Nodes[0].Location.Y
                      - fbeam.Nodes[1].Location.Y;

          double dZ = fbeam.Nodes[0].Location.Z
                      - fbeam.Nodes[1].Location.Z;

          return  Math.Sqrt(dX * dX + dY * dY + dZ * dZ);
        }

        /// <summary>
        /// No-break space (U+00A0), used for column padding and separators in the stiffness dump.
        /// </summary>
        string hardSpace = new string((char)0xa0, 1);

        public string cName = "Name not set";
        public string cDescription = "Description not set";
          
        /// <summary>
        /// The key is handed to the base constructor; the capabilities set here are what
        /// GetCapabilities returns.
        /// </summary>
        public PPLFEM_GEN2(String pAuthorizationKey)
          : base(pAuthorizationKey)
        {


          cCapabilities = new Capabilities();
          cCapabilities.PointLoadAtNode = true;
          cCapabilities.HeavingRackingAtNode = true;
          cCapabilities.PointLoadOnBeam = false;
          cCapabilities.DistributedLoadOnBeam = false;
          cCapabilities.TrapezoidalLoadOnBeam = false;
          cCapabilities.TriangularLoadOnBeam = false;
          cCapabilities.InherentGravityOnElements = false;

        }

        public override Capabilities GetCapabilities()
        {
          return cCapabilities;
        }

        /// <summary>
        /// Example: 10 in stays 10 in ENGLISH and becomes 254 mm in METRIC.
        /// </summary>
        double InchesToLengthUnits(double pInches)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInches;
          return pInches * (25.4);
        }
        double UnitsToInches(double pUnits)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pUnits;
          return pUnits / (25.4);
        }

        /// <summary>
        /// Converts radians to degrees rounded to two decimals; e.g. 0.01 rad gives 0.57.
        /// </summary>
        double RadiansToRotationUnits(double pRadians)
        {
          return Math.Round(pRadians * 180.0 / Math.PI, 2);
        }

        double In2toAreaUnits(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput;
          return pInput * (645.16);
        }
        double In4toSecondMomentUnits(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput;
          // The factor is 25.4 to the fourth power, so in^4 becomes mm^4.
          return pInput * (416231.426);
        }
        double Psi2units(double pInput)
        {
          // Example: 29,000,000 psi gives 29,000 ksi in ENGLISH and about 199,948 MPa in METRIC.
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput / 1000.0;
          return pInput * (6.894759086775369e-3);
        }

        double LbsPerIn3toDensityUnits(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput / (1000.0);

          // The METRIC result is in tonnes per cubic millimetre, the mass unit that goes with
          // newtons and millimetres.
          return pInput * (2.76799047e-8);
        }
        double LbsToForceUnits(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput / 1000.0;
          return pInput * (4.44822162825);
        }
        /// <summary>
        /// Inverse of LbsToForceUnits; SolveCycle uses it to bring solver forces back to pounds.
        /// </summary>
        double ForceToLbs(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput * 1000.0;
          return pInput / (4.44822162825);
        }

        double InLbsToMomentUnits(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput / 1000.0;

          // Newtons per pound times millimetres per inch, so in-lb becomes N·mm.
          return pInput * (4.448221609 * 25.4);
        }

        double MomentToInLbs(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput * 1000.0;

          return pInput / (4.448221609 * 25.4);
        }

        double LbsPerInToForcePerUnitLen(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput / 1000.0;
          // The factor is 4.448 N per lb over 25.4 mm per in, so 100 lb/in gives about 17.51 N/mm.
          return (pInput * 0.175126835);
        }

        double ThermExpInInFtoExpUnits(double pInput)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pInput;
          return (pInput / 1.8);
        }
        double DegFarenToTempUnits(double pFahrenheit)
        {
          if (cUnitsConvention == UNITS_CONVENTION.ENGLISH) return pFahrenheit;
          // Converts Fahrenheit to Celsius in METRIC; e.g. 212 gives 100.
          return ((pFahrenheit - 32.0) / 1.8);
        }
      }
}
