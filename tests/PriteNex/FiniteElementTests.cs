/*
 * Builds small frame models on the PPLFEM_GEN2 engine (a cantilever pole, a beam fixed at both
 * ends, a two-bar truss), solves them and checks displacements, reactions and beam end forces
 * against closed-form beam formulas; other tests write a model to XML or a report and read or
 * solve it again, and one checks the winding of a sphere mesh. Section, At and Cantilever add a
 * material, nodes and a beam to the engine. Each test then puts loads on fem.cLoadCase and calls
 * SolveCycle. Results are read afterwards from each node's cDisplacement and cReaction and each
 * beam's cEndForces1 and cEndForces2.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using PriteNex;
using Xunit;

namespace Tests.PriteNex
{
    // The engine's key check stays in force ("UNKEYED" = inactive), so these begin behind it at
    // PPLFEM_GEN2.SolveCycle, in English units (inches, lbs, psi).
    public class FiniteElementTests
    {
        // Wood pole section: E 1.6e6 psi, G 1e5 psi, I 500 in^4, 40 ft = 480 in long.
        const double E = 1.6e6, G = 1e5, I = 500, L = 480;

        static Material Section(FiniteElementBase pFem, double pArea, double pShearArea, double pE)
        {
            Material m = pFem.AddMaterial();
            m.cCrossSectionArea = pArea;
            m.cShearAreaY = m.cShearAreaZ = pShearArea;
            m.cMomentOfInertiaAxial = 2 * I;
            m.cMomentOfInertiaY = m.cMomentOfInertiaZ = I;
            m.cModulusOfElasticity = pE;
            m.cShearModulus = G;
            return m;
        }

        /// <summary>
        /// Nodes lie in the XZ plane with Y always 0, so Z runs up the pole. All six degrees of
        /// freedom are either fixed together or all left free.
        /// </summary>
        static Node At(FiniteElementBase pFem, double pX, double pZ, bool pFixed)
        {
            Node n = pFem.AddNode();
            n.cCoordinateX = pX; n.cCoordinateY = 0; n.cCoordinateZ = pZ;
            n.cXconst = n.cYconst = n.cZconst = n.cXXconst = n.cYYconst = n.cZZconst = pFixed;
            return n;
        }

        // A pole fixed at the ground (z 0) with its top at z 480.
        static PPLFEM_GEN2 Cantilever(double pShearArea, out Node pBase, out Node pTop, out Beam pBeam)
        {
            PPLFEM_GEN2 fem = new PPLFEM_GEN2("UNKEYED");
            pBase = At(fem, 0, 0, true);
            pTop = At(fem, 0, L, false);
            // The base is passed first, so end 1 of the beam is the groundline end; the tests read
            // the base moment from cEndForces1.
            pBeam = fem.AddBeam(pBase, pTop, Section(fem, 80, pShearArea, E));
            return fem;
        }

        /// <summary>
        /// Worked number: 300·480³ = 3.31776e10 and 3·1.6e6·500 = 2.4e9, which gives 13.824 in at
        /// the tip.
        /// </summary>
        [Theory]
        [InlineData(0, 13.824, FiniteElementBase.Algorithm.CholeskyDecomposition)]   // no shear area: PL^3/3EI = 300*480^3/(3*1.6e6*500)
        [InlineData(72, 13.844, FiniteElementBase.Algorithm.CholeskyDecomposition)]  // plus shear PL/(G As) = 300*480/(1e5*72) = 0.02 in
        [InlineData(0, 13.824, FiniteElementBase.Algorithm.ConjugateGradient)]       // any other algorithm solves by LU
        public void CantileverPoleTipLoadMatchesClosedForm(double pShearArea, double pTip, FiniteElementBase.Algorithm pAlgorithm)
        {
            PPLFEM_GEN2 fem = Cantilever(pShearArea, out Node lBase, out Node lTop, out Beam lBeam);
            // FindOrAddNodeLoad returns the load entry for the top node, and a 300 lb force along
            // X is set on it.
            fem.cLoadCase.FindOrAddNodeLoad(lTop).cForceX = 300;

            // SolveCycle returns true on success; it goes past the key check, unlike Solve in
            // SolveOnAnUnkeyedEngineReturnsFalse.
            Assert.True(fem.SolveCycle(pAlgorithm));

            Assert.Equal(pTip, lTop.cDisplacement.cDeltaX, 6);
            // The fixed base pushes back against the load, so its reactions have the opposite
            // sign: -300 lb and -300·480 lb-in.
            Assert.Equal(-300, lBase.cReaction.cFx, 6);
            Assert.Equal(-144000, lBase.cReaction.cMyy, 3);     // -P L = -300*480 lb-in
            Assert.Null(lTop.cReaction);                         // a free node takes no reaction
            Assert.Equal(-144000, lBeam.cEndForces1.cMyy, 3);   // end 1 carries the base moment
            Assert.Equal(0, lBeam.cEndForces2.cMyy, 3);         // none at the free top
        }

        [Fact]
        public void CantileverUniformLoadGoesInAsEquivalentEndForces()
        {
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            LoadCase.BeamUniformLoad w = fem.cLoadCase.AddBeamUniformLoad();
            w.cBeam = lBeam;
            w.cCoordinateSpace = LoadCase.BeamUniformLoad.COORDINATE_SPACE.GLOBAL;
            // 2 lb/in over 480 in gives a total of 960 lb, which sets the base shear and a base
            // moment of 960·240 = 230400 lb-in.
            w.cBeamUniformLoadX = 2;   // lb/in

            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            Assert.Equal(16.5888, lTop.cDisplacement.cDeltaX, 6);   // wL^4/8EI = 2*480^4/(8*1.6e6*500)
            Assert.Equal(-960, lBase.cReaction.cFx, 6);             // -wL
            Assert.Equal(-230400, lBase.cReaction.cMyy, 3);         // -wL^2/2
            Assert.Equal(-230400, lBeam.cEndForces1.cMyy, 3);
            Assert.Equal(0, lBeam.cEndForces2.cMyy, 3);             // the span load leaves the top end free
        }

        [Fact]
        public void CantileverEndShearIsInPounds()
        {
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            fem.cLoadCase.FindOrAddNodeLoad(lTop).cForceX = 300;

            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            Assert.Equal(300, System.Math.Abs(lBeam.cEndForces1.cVy) + System.Math.Abs(lBeam.cEndForces1.cVz), 6);
        }

        [Fact]
        public void MetricSolveGivesTheSameInchAndPoundResults()
        {
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            // The model and its loads are still entered in inches and pounds. The results must
            // match the English-unit test, but to looser tolerances of 3, 2 and 0 decimals.
            fem.cUnitsConvention = PPLFEM_GEN2.UNITS_CONVENTION.METRIC;
            LoadCase.BeamUniformLoad w = fem.cLoadCase.AddBeamUniformLoad();
            w.cBeam = lBeam;
            w.cCoordinateSpace = LoadCase.BeamUniformLoad.COORDINATE_SPACE.GLOBAL;
            w.cBeamUniformLoadX = 2;   // lb/in

            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            Assert.Equal(16.5888, lTop.cDisplacement.cDeltaX, 3);
            Assert.Equal(-960, lBase.cReaction.cFx, 2);
            Assert.Equal(-230400, lBase.cReaction.cMyy, 0);
        }

        [Fact]
        public void GlobalUniformLoadKeepsItsDirectionThroughXml()
        {
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            LoadCase.BeamUniformLoad w = fem.cLoadCase.AddBeamUniformLoad();
            w.cBeam = lBeam;
            w.cCoordinateSpace = LoadCase.BeamUniformLoad.COORDINATE_SPACE.GLOBAL;
            w.cBeamUniformLoadX = 2;   // lb/in

            StringWriter xml = new StringWriter();
            // Serialize on an XmlWriter writes the model, and Serialize on an XmlReader fills a
            // fresh engine from it. cNodes[1] is the top node, because it was added second.
            using (XmlWriter xw = XmlWriter.Create(xml)) fem.Serialize(xw);
            PPLFEM_GEN2 back = new PPLFEM_GEN2("UNKEYED");
            using (XmlReader r = XmlReader.Create(new StringReader(xml.ToString()))) back.Serialize(r);
            back.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            Assert.Equal(16.5888, back.cNodes[1].cDisplacement.cDeltaX, 6);
        }

        // Horizontal beam along X, both ends fully fixed, end 2 moved. Per inch: 12EI/L^3 =
        // 12*1.6e6*500/480^3 = 86.806 lb, 6EI/L^2 = 20833.3 lb-in. Per radian: 6EI/L^2 = 20833.3 lb,
        // 4EI/L = 6.667e6 and 2EI/L = 3.333e6 lb-in.
        [Theory]
        [InlineData(-1.0, 0.0, 86.80556, -20833.333, -86.80556, -20833.333)]   // 1 in settlement
        [InlineData(0.0, 0.01, -208.33333, 33333.333, 208.33333, 66666.667)]    // 0.01 rad racking
        public void SettlementIsPrescribedMotionOfFixedEnd(double pDz, double pRy, double pFz1, double pMy1, double pFz2, double pMy2)
        {
            // Both ends are fully fixed, so the settlement of n2 is the only motion, and every
            // force comes from the prescribed displacement.
            PPLFEM_GEN2 fem = new PPLFEM_GEN2("UNKEYED");
            Node n1 = At(fem, 0, 0, true);
            Node n2 = At(fem, L, 0, true);
            fem.AddBeam(n1, n2, Section(fem, 80, 0, E));
            // cNodeSettlingZ is a displacement in inches along Z, and cNodeRackingY is a rotation
            // in radians about Y, both applied to n2.
            LoadCase.NodeSettling s = fem.cLoadCase.AddNodeSettling();
            s.cNode = n2;
            s.cNodeSettlingZ = pDz;
            s.cNodeRackingY = pRy;

            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            // The fixed node reports exactly the prescribed settlement as its displacement.
            // Example: 1 in down gives 86.806 lb and -20833 lb-in at n1.
            Assert.Equal(pDz, n2.cDisplacement.cDeltaZ, 9);
            Assert.Equal(pFz1, n1.cReaction.cFz, 3);
            Assert.Equal(pMy1, n1.cReaction.cMyy, 2);
            Assert.Equal(pFz2, n2.cReaction.cFz, 3);
            Assert.Equal(pMy2, n2.cReaction.cMyy, 2);
        }

        [Fact]
        public void TrussMembersCarryAxialForceOnly()
        {
            // Two bars from supports at x -30 and +30 to an apex 40 in up: bar length 50, sin 0.8.
            PPLFEM_GEN2 fem = new PPLFEM_GEN2("UNKEYED");
            // Each support is at 30 in from the apex line, and the apex is 40 in up, so every bar
            // is 50 in long with sin 0.8 and cos 0.6.
            Node a = At(fem, -30, 0, true);
            Node b = At(fem, 30, 0, true);
            Node c = At(fem, 0, 40, false);   // free: its rotations have no stiffness at all
            Material m = Section(fem, 1, 0, 30e6);
            Beam ac = fem.AddBeam(a, c, m);
            Beam bc = fem.AddBeam(b, c, m);
            // Truss members carry only axial force, so the free apex stays solvable even though
            // nothing stiffens its rotations.
            ac.cBeamType = bc.cBeamType = Beam.BEAM_TYPE.TRUSS;
            fem.cLoadCase.FindOrAddNodeLoad(c).cForceZ = -1600;

            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            // N = P/(2 sin) = 1000 lb compression; dz = -P L/(2 E A sin^2) = -1600*50/(2*30e6*0.64)
            Assert.Equal(-0.0020833333, c.cDisplacement.cDeltaZ, 9);
            // The two bars are symmetric about the load, so the apex moves straight down.
            Assert.Equal(0, c.cDisplacement.cDeltaX, 9);
            Assert.Equal(Beam.EndForces.MODE.COMPRESSION, ac.cEndForces2.cMode);
            Assert.Equal(-1000, ac.cEndForces2.cNx, 6);
            Assert.Equal(1000, ac.cEndForces1.cNx, 6);   // end 1 is written with the sign turned
            Assert.Equal(0, ac.cEndForces1.cMyy, 9);
            // The compression of 1000 lb in each bar splits at the support into 1000·0.6
            // horizontal and 1000·0.8 vertical.
            Assert.Equal(600, a.cReaction.cFx, 6);        // 1000 * 30/50
            Assert.Equal(800, a.cReaction.cFz, 6);        // 1000 * 40/50
            Assert.Equal(-600, b.cReaction.cFx, 6);
        }

        [Fact]
        public void SolveOnAnUnkeyedEngineReturnsFalse()
        {
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            fem.cLoadCase.FindOrAddNodeLoad(lTop).cForceX = 300;

            // Solve keeps the key check, so on an engine built with "UNKEYED" it returns false,
            // and no displacement object is created.
            Assert.False(fem.Solve(FiniteElementBase.Algorithm.CholeskyDecomposition));
            Assert.Null(lTop.cDisplacement);
        }

        [Fact]
        public void ModelWrittenAsReportAndXmlReadsBackToTheSameSolution()
        {
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            fem.cLoadCase.FindOrAddNodeLoad(lTop).cForceX = 300;
            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            StringWriter xml = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(xml)) fem.Serialize(w);
            PPLFEM_GEN2 back = new PPLFEM_GEN2("UNKEYED");
            using (XmlReader r = XmlReader.Create(new StringReader(xml.ToString()))) back.Serialize(r);
            back.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);
            // Reading the XML back and solving it again gives the same tip deflection as the
            // original cantilever.
            Assert.Equal(13.824, back.cNodes[1].cDisplacement.cDeltaX, 6);

            // The report goes through a StreamWriter into memory; Flush must come before ToArray
            // or the buffered text would be missing.
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            fem.WriteReport(sw);
            sw.Flush();
            string report = System.Text.Encoding.UTF8.GetString(ms.ToArray());
            Assert.Contains("Number of Nodes: 2", report);
            Assert.Contains("-144000", report);   // the base moment in the reaction table
        }

        // A .FEXML model saved where the decimal mark is a comma reads back the same where it is a point.
        [Theory]
        [InlineData(312.5, 480, 300, 0)]      // a material value
        [InlineData(500, 480, 300.5, 0)]      // a load
        [InlineData(500, 400.5, 300, 0)]      // a node coordinate
        [InlineData(500, 480, 300, 0.5)]      // a beam's roll
        public void ModelSavedUnderACommaCultureReadsBackTheSameElsewhere(double pI, double pTopZ, double pForce, double pRoll)
        {
            // Each InlineData sets one kind of value to a fraction, so that this value would be
            // written with a decimal mark.
            PPLFEM_GEN2 fem = Cantilever(0, out Node lBase, out Node lTop, out Beam lBeam);
            lBeam.cMaterial.cMomentOfInertiaY = lBeam.cMaterial.cMomentOfInertiaZ = pI;
            lTop.cCoordinateZ = pTopZ;
            lBeam.cRollInRadians = pRoll;
            fem.cLoadCase.FindOrAddNodeLoad(lTop).cForceX = pForce;
            LoadCase.BeamUniformLoad w = fem.cLoadCase.AddBeamUniformLoad();
            w.cBeam = lBeam;
            w.cBeamUniformLoadY = 2;   // lb/in across the beam in its own axes, which its roll turns

            StringWriter xml = new StringWriter();
            PPLFEM_GEN2 back = new PPLFEM_GEN2("UNKEYED");
            // The thread culture is saved and restored in finally, so the German and US cultures
            // don't carry over to other tests.
            CultureInfo lBefore = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                using (XmlWriter xw = XmlWriter.Create(xml)) fem.Serialize(xw);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                using (XmlReader r = XmlReader.Create(new StringReader(xml.ToString()))) back.Serialize(r);
            }
            finally { Thread.CurrentThread.CurrentCulture = lBefore; }
            // Both the original and the read-back model are solved. Their X and Y tip
            // displacements must agree to 9 decimals, and Y is checked because the roll turns the
            // uniform load toward Y.
            fem.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);
            back.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            Assert.Equal(lTop.cDisplacement.cDeltaX, back.cNodes[1].cDisplacement.cDeltaX, 9);
            Assert.Equal(lTop.cDisplacement.cDeltaY, back.cNodes[1].cDisplacement.cDeltaY, 9);
        }

        [Fact]
        public void SettlementAndBeamPointLoadAreSavedWithTheModel()
        {
            PPLFEM_GEN2 fem = new PPLFEM_GEN2("UNKEYED");
            Node n1 = At(fem, 0, 0, true);
            Node n2 = At(fem, L, 0, true);
            Beam b = fem.AddBeam(n1, n2, Section(fem, 80, 0, E));
            LoadCase.NodeSettling s = fem.cLoadCase.AddNodeSettling();
            s.cNode = n2;
            s.cNodeSettlingZ = -1;
            LoadCase.BeamPointLoad p = fem.cLoadCase.AddBeamPointLoad();
            p.cBeam = b;
            p.cBeamPointLoadZ = -100;
            // The point load sits 240 in along the beam, at midspan of the 480 in beam.
            p.cLocation = 240;

            StringWriter xml = new StringWriter();
            using (XmlWriter xw = XmlWriter.Create(xml)) fem.Serialize(xw);
            PPLFEM_GEN2 back = new PPLFEM_GEN2("UNKEYED");
            using (XmlReader r = XmlReader.Create(new StringReader(xml.ToString()))) back.Serialize(r);
            back.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);

            Assert.Equal(-1, back.cNodes[1].cDisplacement.cDeltaZ, 9);
            Assert.Equal(86.80556, back.cNodes[0].cReaction.cFz, 3);   // 12EI/L^3 per inch, as above
            // The beam point load must come back from the XML with its value of -100.
            Assert.Equal(-100, back.cLoadCase.cBeamPointLoads[0].cBeamPointLoadZ);
        }

        // Seen from outside, WPF shows only triangles wound counter-clockwise, so each must face away from the centre.
        [Theory]
        [InlineData(0)]
        [InlineData(5)]   // as the 3D view draws its nodes
        public void SphereTrianglesAllFaceOutward(int pSegments)
        {
            // The WPF types are reached through the method, as the view reaches them.
            System.Type lPoint = typeof(MeshHelper).GetMethod("Sphere").GetParameters()[0].ParameterType;
            // dynamic is used so that the WPF point and mesh types need no compile-time reference.
            // The sphere is centred at (1, 2, 3) with radius 0.5.
            dynamic lMesh = ((dynamic)new MeshHelper()).Sphere((dynamic)System.Activator.CreateInstance(lPoint, 1.0, 2.0, 3.0), 0.5, pSegments);

            // TriangleIndices holds three position indices for each triangle, so the loop steps by
            // 3.
            for (int k = 0; k < lMesh.TriangleIndices.Count; k += 3)
            {
                dynamic a = lMesh.Positions[lMesh.TriangleIndices[k]], b = lMesh.Positions[lMesh.TriangleIndices[k + 1]], c = lMesh.Positions[lMesh.TriangleIndices[k + 2]];
                double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z, vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
                // u×v is the face normal of a counter-clockwise triangle. It is dotted with the
                // sum of the corners minus (3, 6, 9), which is three times the vector from the
                // centre to the centroid; a positive result means the face points outward.
                double outward = (uy * vz - uz * vy) * (a.X + b.X + c.X - 3) + (uz * vx - ux * vz) * (a.Y + b.Y + c.Y - 6) + (ux * vy - uy * vx) * (a.Z + b.Z + c.Z - 9);
                Assert.True(outward > 0, "triangle " + k / 3 + " faces inward");
            }
        }
    }
}
