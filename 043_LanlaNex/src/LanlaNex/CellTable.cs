/*
 * Shows and edits attributes whose value is a table of number pairs: span tension or sag against
 * length, and moment, vertical capacity or thickness against height. Draw shows only the part of
 * the stored string before its first semicolon, with an edit button when the attribute is
 * writable. Edit picks the dialog title, axis labels and unit settings from the attribute's table
 * type and the English or metric convention. It lets TableDataPairEdit parse the current value
 * and, on OK, stores the rebuilt token string back in CellValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    public class CellTable : Cell
    {
        private OBRAVOGridModel.Attribute.ATTR_TYPE cAttrType;
        
        public CellTable(bool pSimpleEdit, OBRAVOGridModel.Attribute.ATTR_TYPE pAttrType) :
        base(pSimpleEdit)
        {
            cAttrType = pAttrType;
        }

        public override bool UsesEditButton()
        {
            return true;
        }

        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            if (AttrIsReadOnly) 
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            using (Pen pen = new Pen(Brushes.Blue, 1))
            {
                if (AttrIsReadOnly) 
                { }
                else
                {
                    // Example: a 100x20 cell at 0,0 leaves text 80 wide and places a 17x17 button
                    // at 81,2, whose inner 7x7 circle is filled below.
                    Rectangle r = new Rectangle((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);

                    pRect.Width -= pRect.Height;

                    r.X = (int)pRect.Right;
                    r.Y++; r.Height--; r.Width = r.Height; r.X++; r.Y++; r.Width -= 2; r.Height -= 2;

                    Corvus3DButton.Draw3DButton(r, "",
                            pG, false,
                            Color.White, Color.Gray, Color.Blue,
                            5, false, false, false, false);

                    // just fill item
                    r.Inflate(-5, -5); 
                    pG.FillEllipse(Brushes.Turquoise, r); 
                }

                string cv = CellValue;
                int semi = 0;
                
                // Only a semicolon after the first character shortens the text, so Tension;...
                // shows as Tension. A value that starts with a semicolon or has none is shown
                // whole.
                if ((semi = cv.IndexOf(';')) > 0)
                {
                    try
                    {
                        cv = cv.Substring(0, semi);
       
                        if (cv == "Buckling") //Since we are changing the name of the "Buckling" Table to Vertical Cap, we need to make sure that we also change the name of the table dynamically
                        {
                            cv = "Vertical Cap";
                        }
                    }
                    catch(Exception e)
                    {
                        OBRAVOMain.LogException(e);
                    }
                }
                
                if (cSelectedPrimary || cSelectedSlave)
                {
                    pG.DrawString(cv, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                }
                else
                {
                    pG.DrawString(cv, pFont, Brushes.Black, pRect, DefaultStringFormat());
                }
            }
        }

        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, System.Windows.Forms.KeyEventArgs e)
        {
            // Catalog elements get no undo snapshot. The snapshot is taken before the dialog
            // opens, so it is recorded even if the dialog is then cancelled.
            if (cElement.IsInCatalog() == false)
            {
                cOBRAVOMain.SnapForUndo("Table Edit", cElement);
            }
            
            // Each branch runs the same steps in order: labels for the units convention, the
            // dialog, the shared unit settings, parsing the current value, positioning, then
            // showing. Only OK changes CellValue and returns true.
            if (cAttributeDefintion.cAttrType == OBRAVOGridModel.Attribute.ATTR_TYPE.TENSION_TABLE)
            {
                string labelX = "Length (ft)";
                string labelY = "Tension (lbs)";
                string fullLabelX = "Span Length in Feet";
                string fullLabelY = "Tension in Pounds";

                // The metric convention switches the labels to meters and newtons; any other
                // convention keeps the feet and pounds labels.
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    labelX = "Length (m)";
                    labelY = "Tension (N)";
                    fullLabelX = "Span Length in Meters";
                    fullLabelY = "Tension in Newtons";
                }

                using (TableDataPairEdit datapairEdit = new TableDataPairEdit("Span Tension vs Length",
                                                                              labelX,
                                                                              labelY,
                                                                              fullLabelX,
                                                                              fullLabelY,
                                                                              false,
                                                                              2,
                                                                              2))
                {
                    // gPositionUnits and gValueUnits are static fields on TableValuePair shared by
                    // every dialog, so they are set for this table type each time before
                    // ParseTokens and BuildTokens run.
                    TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                    TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;

                    // Loads the existing pairs from the stored token string so the dialog opens
                    // with them.
                    datapairEdit.cDataPairSet.ParseTokens(CellValue);
                    cOBRAVOMain.SetToolFormPosition(datapairEdit);

                    if (datapairEdit.ShowDialog() == DialogResult.OK)
                    {
                        // The rebuilt token string becomes the cell value, which ParseTokens reads
                        // again on the next edit.
                        CellValue = datapairEdit.cDataPairSet.BuildTokens();
                        return true;
                    }
                }
            }
            else if (cAttributeDefintion.cAttrType == OBRAVOGridModel.Attribute.ATTR_TYPE.SAG_TABLE)
            {
                string labelX = "Length (ft)";
                string labelY = "Sag (in)";
                string fullLabelX = "Span Length in Feet";
                string fullLabelY = "Sag in Inches";

                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    labelX = "Length (m)";
                    labelY = "Sag (cm)";
                    fullLabelX = "Span Length in Meters";
                    fullLabelY = "Sag in Centimeters";
                }

                using (TableDataPairEdit datapairEdit = new TableDataPairEdit("Span Sag vs Length",
                                                                              labelX,
                                                                              labelY,
                                                                              fullLabelX,
                                                                              fullLabelY,
                                                                              false,
                                                                              2,
                                                                              2))
                {
                    TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                    // Sag differs from tension only in its value units, which use the
                    // inches-or-centimeters setting.
                    TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

                    datapairEdit.cDataPairSet.ParseTokens(CellValue);
                    cOBRAVOMain.SetToolFormPosition(datapairEdit);

                    if (datapairEdit.ShowDialog() == DialogResult.OK)
                    {
                        CellValue = datapairEdit.cDataPairSet.BuildTokens();
                        return true;
                    }
                }
            }
            else if (cAttributeDefintion.cAttrType == OBRAVOGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE)
            {
                // Moment and vertical capacity tables are plotted against height, and their
                // dialogs get true as the sixth argument where the span tables get false.
                string labelX = "Height (ft)";
                string labelY = "Moment Cap (ft-lbs)";
                string fullLabelX = "Height in Feet";
                string fullLabelY = "Moment Capacity in Foot-Pounds";

                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    labelX = "Height (m)";
                    labelY = "Moment Cap (N-m)";
                    fullLabelX = "Height in Meters";
                    fullLabelY = "Moment Capacity in Newton-Meters";
                }

                using (TableDataPairEdit datapairEdit = new TableDataPairEdit("Moment Capacity vs Height",
                                                                              labelX,
                                                                              labelY,
                                                                              fullLabelX,
                                                                              fullLabelY,
                                                                              true,
                                                                              2,
                                                                              2))
                {
                    TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                    // Moment values use the foot-pounds-or-newton-meters setting.
                    TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;

                    datapairEdit.cDataPairSet.ParseTokens(CellValue);
                    cOBRAVOMain.SetToolFormPosition(datapairEdit);

                    if (datapairEdit.ShowDialog() == DialogResult.OK)
                    {
                        CellValue = datapairEdit.cDataPairSet.BuildTokens();
                        return true;
                    }
                }
            }
            else if (cAttributeDefintion.cAttrType == OBRAVOGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE)
            {
                string labelX = "Height (ft)";
                string labelY = "Tot Vert Cap (lbs)";
                string fullLabelX = "Height in Feet";
                string fullLabelY = "Vertical Capacity in Pounds";

                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    labelX = "Height (m)";
                    labelY = "Tot Vert Cap (N)";
                    fullLabelX = "Height in Meters";
                    fullLabelY = "Vertical Capacity in Newtons";
                }

                using (TableDataPairEdit datapairEdit = new TableDataPairEdit("Vertical Capacity vs Height",
                                                                              labelX,
                                                                              labelY,
                                                                              fullLabelX,
                                                                              fullLabelY,
                                                                              true,
                                                                              2,
                                                                              2))
                {
                    TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                    // Vertical capacity shares the pounds-or-newtons value setting with the
                    // tension table.
                    TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;

                    datapairEdit.cDataPairSet.ParseTokens(CellValue);
                    cOBRAVOMain.SetToolFormPosition(datapairEdit);

                    if (datapairEdit.ShowDialog() == DialogResult.OK)
                    {
                        CellValue = datapairEdit.cDataPairSet.BuildTokens();
                        return true;
                    }
                }
            }
            else if (cAttributeDefintion.cAttrType == OBRAVOGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE)
            {
                string labelX = "Height (ft)";
                string labelY = "Thickness (in)";
                string fullLabelX = "Height in Feet";
                string fullLabelY = "Thickness in Inches";
                // Thickness is the only table whose last dialog argument depends on units: 4 under
                // English and 2 under metric, while every other table passes 2.
                int prec = 4; 

                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    labelX = "Height (m)";
                    labelY = "Thickness (mm)";
                    fullLabelX = "Height in Meters";
                    fullLabelY = "Thickness in Millimeters";
                    prec = 2; 
                }

                using (TableDataPairEdit datapairEdit = new TableDataPairEdit("Material Thickness vs Height",
                                                                              labelX,
                                                                              labelY,
                                                                              fullLabelX,
                                                                              fullLabelY,
                                                                              true,
                                                                              2,
                                                                              prec))
                {
                    TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                    // Thickness values use the inches-or-millimeters setting.
                    TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS;

                    datapairEdit.cDataPairSet.ParseTokens(CellValue);
                    cOBRAVOMain.SetToolFormPosition(datapairEdit);

                    if (datapairEdit.ShowDialog() == DialogResult.OK)
                    {
                        CellValue = datapairEdit.cDataPairSet.BuildTokens();
                        return true;
                    }
                }
            }

            // Reached on a cancelled dialog or an attribute type not listed above; the value is
            // left as it was.
            return false;
        }
    }
}
