/*
 * Builds a lattice structure pole in the main view from a finite element model. CreateLattice
 * closes the current pole and creates a new lattice pole. It adds one section named "Main" with
 * Nodes, Beams and Materials groups. It then copies the nodes with their constraints and loads,
 * then the materials, then the beams with their uniform loads. Beams refer to their nodes and
 * material by the generated names "N<id>" and "M<id>", so these formats must stay in step.
 */
using System;
using PriteNex;

namespace LanlaNex.FemUtilities
{
    class FemToLattice
    {
        FiniteElementBase cFEM;
        OBRAVOEnvironment cEnvironment;

        OBRAVOMain cOBRAVOMain;

        public FemToLattice(FiniteElementBase pFEM, OBRAVOEnvironment pEnvironment)
        {
            cFEM = pFEM;
            // The environment is stored as a separate element obtained through CopyElement rather
            // than the caller's instance.
            cEnvironment = pEnvironment.CopyElement() as OBRAVOEnvironment;
        }

        public void CreateLattice(OBRAVOMain pOBRAVOMain)
        {
            try
            {
                cOBRAVOMain = pOBRAVOMain;
                // create the lattice...in the active view
                cOBRAVOMain.DoClosePole();
                cOBRAVOMain.CreateNewPole(OBRAVOMain.POLE_TYPE.LATTICE);
                // The lattice is taken back from the main object, because CreateNewPole makes it
                // the current pole.
                OBRAVOLatticeStructure lattice = cOBRAVOMain.GetPole() as OBRAVOLatticeStructure;
                OBRAVOLatticeSection section = new OBRAVOLatticeSection(cOBRAVOMain.cSchema);
                lattice.AddChild(section);
                section.SetValue("Name", "Main");
                OBRAVOLatticeGroup nodesNode = new OBRAVOLatticeGroup(cOBRAVOMain.cSchema);
                section.AddChild(nodesNode);
                nodesNode.SetValue("Name", "Nodes");
                OBRAVOLatticeGroup beamsNode = new OBRAVOLatticeGroup(cOBRAVOMain.cSchema);
                section.AddChild(beamsNode);
                beamsNode.SetValue("Name", "Beams");
                OBRAVOLatticeGroup materialsNode = new OBRAVOLatticeGroup(cOBRAVOMain.cSchema);
                section.AddChild(materialsNode);
                materialsNode.SetValue("Name", "Materials");
                // Node and beam loads are read only from this one load case.
                LoadCase loadcase = cFEM.cLoadCase; // should be the only loadcase

                // add the nodes...
                foreach (Node node in cFEM.cNodes)
                {
                    OBRAVONode n = new OBRAVONode(cOBRAVOMain.cSchema);
                    // For example, node id 12 becomes "N12". Beams refer to nodes by this exact
                    // name, so it must match the format used when beams are built.
                    n.Name = "N" + node.cNodeId.ToString();
                    if (node.cNodeName != null)
                        n.DescriptionString = node.cNodeName;
                    n.X = node.cCoordinateX;
                    // The Y axis is mirrored. Y coordinates, Y forces and X and Z moments are all
                    // negated together, so a load keeps its direction relative to the geometry.
                    n.Y = -node.cCoordinateY;
                    n.Z = node.cCoordinateZ;
                    nodesNode.AddChild(n);
                    // A constrained node gets a single child named "Constraint", with no
                    // per-direction settings.
                    if (node.IsConstrained)
                    {
                        OBRAVONodeConstraint nc = new OBRAVONodeConstraint(cOBRAVOMain.cSchema);
                        nc.SetValue("Name", "Constraint");
                        n.AddChild(nc);
                    }
                    // The whole load list is scanned for each node. A node with several loads gets
                    // one child for each, and a node with none gets no child.
                    foreach (LoadCase.NodeLoad load in loadcase.cNodeLoads)
                    {
                        if (load.cNode.cNodeId == node.cNodeId)
                        {
                            OBRAVONodeLoad nl = new OBRAVONodeLoad(cOBRAVOMain.cSchema);
                            if (load.cNodeLoadName != null)
                                nl.SetValue("Name", load.cNodeLoadName);
                            nl.SetValue("LoadX", load.cForceX);
                            nl.SetValue("LoadY", -load.cForceY);
                            nl.SetValue("LoadZ", load.cForceZ);
                            nl.SetValue("MomentX", -load.cMomentX);
                            nl.SetValue("MomentY", load.cMomentY);
                            nl.SetValue("MomentZ", -load.cMomentZ);
                            n.AddChild(nl);
                        }
                    }
                }

                // add the materials...
                foreach (Material material in cFEM.cMaterials)
                {
                    OBRAVOMaterial m = new OBRAVOMaterial(cOBRAVOMain.cSchema);
                    // Named "M<id>" to match the Material reference each beam sets.
                    m.SetValue("Name", "M" + material.cMaterialId.ToString());
                    if (material.cMaterialName != null)
                        m.DescriptionString = material.cMaterialName;
                    // Each material property is copied one to one into a schema value, with no
                    // unit conversion here.
                    m.SetValue("Jxx", material.cMomentOfInertiaAxial);
                    m.SetValue("Iyy", material.cMomentOfInertiaY);
                    m.SetValue("Izz", material.cMomentOfInertiaZ);
                    m.SetValue("Area", material.cCrossSectionArea);
                    m.SetValue("ShearAreaY", material.cShearAreaY);
                    m.SetValue("ShearAreaZ", material.cShearAreaZ);
                    m.SetValue("Density", material.cDensity);
                    m.SetValue("ThermalCoefficient", material.cThermCoef);
                    m.SetValue("YoungsModulus", material.cModulusOfElasticity);
                    m.SetValue("ShearModulus", material.cShearModulus);
                    m.SetValue("PoissonsRatio", material.cPoissonsRatio);
                    m.SetValue("ShearStrengthY", material.cCapShearY);
                    m.SetValue("ShearStrengthZ", material.cCapShearZ);
                    m.SetValue("BucklingStrength", material.cCapCompression);
                    m.SetValue("MomentCapacityY", material.cCapMomentY);
                    m.SetValue("MomentCapacityZ", material.cCapMomentZ);
                    m.SetValue("MomentCapacityX", material.cCapMomentX);
                    materialsNode.AddChild(m);
                }

                // add the beams...
                foreach (Beam beam in cFEM.cBeams)
                {
                    OBRAVOBeam b = new OBRAVOBeam(cOBRAVOMain.cSchema);
                    b.SetValue("Name", "B" + beam.cBeamId.ToString());
                    // These names only refer to nodes and materials; they do not check that such
                    // nodes or materials exist.
                    b.SetValue("Node1", "N" + beam.cNode1.cNodeId.ToString());
                    b.SetValue("Node2", "N" + beam.cNode2.cNodeId.ToString());
                    b.SetValue("Material", "M" + beam.cMaterial.cMaterialId.ToString());
                    if (beam.cBeamName != null)
                        b.DescriptionString = beam.cBeamName;
                    beamsNode.AddChild(b);
                    // As with nodes, every uniform load whose beam id matches is attached to this
                    // beam.
                    foreach (LoadCase.BeamUniformLoad load in loadcase.cBeamUniformLoads)
                    {
                        if (load.cBeam.cBeamId == beam.cBeamId)
                        {
                            OBRAVOBeamLoad bl = new OBRAVOBeamLoad(cOBRAVOMain.cSchema);
                            if (load.cBeamUniformLoadName != null)
                                bl.SetValue("Name", load.cBeamUniformLoadName);
                            bl.TypeString = "Uniform";
                            bl.SetValue("LoadX", load.cBeamUniformLoadX);
                            // Only the Y component is negated, in line with the mirrored Y axis
                            // used for node coordinates and forces.
                            bl.SetValue("LoadY", -load.cBeamUniformLoadY);
                            bl.SetValue("LoadZ", load.cBeamUniformLoadZ);
                            b.AddChild(bl);
                        }
                    }
                }

                // Runs only after the whole structure has been built.
                cOBRAVOMain.PoleCreatedOrVersioned();
                cOBRAVOMain.RebuildAllDisplays();
            }
            catch (Exception e)
            {
                // Any failure in the steps above ends the build here, with the exception's message
                // shown to the user.
                OBRAVOMessageBox.Show("Error creating lattice:" + e.Message);
            }
        }

    }
}
