/*
 * Collects one pole's analysis results into report data and then turns that data into report
 * placeholders. The constructor reflects over the public properties of the row wrapper classes to
 * build the column schema of six tables. It takes a checksum of the property names, then fills
 * rows for anchors, guys, struts, load centroids, elements and images from the leg being
 * processed. BuildReportingTokens maps each ReportParameters property and each table cell to a
 * %token% string, BuildReportingTokensList writes the matching catalogue of token names, and Dump
 * writes the same data into a MigraDoc document. The wrapper classes inherit
 * ReportingUnitsConversion, whose helpers read the global units convention each time a getter
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Data;
using System.IO;

using MigraDocCore.DocumentObjectModel;

namespace LanlaNex
{
    public class ReportItems
    {
        /// <summary>
        /// Created in the constructor and never replaced. Its public properties become the %Name%
        /// tokens, and each getter runs only when the tokens are built or dumped, so those values
        /// reflect the model as it stands at that moment.
        /// </summary>
        public ReportParameters cReportParameters;
        /// <summary>
        /// Named "PPL". The constructor adds tables in this order: Anchor, Strut, Guy, Load,
        /// Element, Images. BuildReportingTokens, BuildReportingTokensList and Dump all follow this
        /// order.
        /// </summary>
        public DataSet cDataSet;
        /// <summary>
        /// A 16-bit checksum held in an int, so it ranges from 0 to 65535. It is taken over the
        /// concatenated names of ReportItems' public properties, every wrapper class property, and
        /// "ImagePath". Adding, removing or renaming a reporting property changes it.
        /// </summary>
        public int cCRC;

        /// <summary>
        /// A table-driven, bit-reflected CRC-16. The constructor precomputes one 16-bit entry for
        /// each possible low byte, and ComputeChecksum then consumes one char per step. The running
        /// value starts at 0 and no final XOR is applied.
        /// </summary>
        public class Crc16
        {
            const ushort polynomial = 0xA001; // reversed 0x8005
            /// <summary>
            /// Indexed by the low 8 bits of (running crc XOR next char). It is filled once per
            /// instance by the constructor.
            /// </summary>
            ushort[] table = new ushort[256];

            /// <summary>
            /// Returns 0 for an empty array. Because of the byte cast, only the low byte of each
            /// char reaches the index.
            /// </summary>
            public ushort ComputeChecksum(char[] bytes)
            {
                ushort crc = 0;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    // With crc = 0 and a first char of 'A' (65), the index is 65 and the new crc
                    // is table[65]. Shifting right by 8 drops the byte just consumed.
                    byte index = (byte)(crc ^ bytes[i]);
                    crc = (ushort)((crc >> 8) ^ table[index]);
                }
                return crc;
            }

            /// <summary>
            /// Each entry is what eight right-shift steps produce from the byte value i. When the
            /// low bit is set, the value is shifted and XORed with the polynomial. For i = 1 the
            /// steps give 0xA001, 0xF001, 0xD801, 0xCC01, 0xC601, 0xC301, 0xC181, 0xC0C1, so
            /// table[1] = 0xC0C1 and table[0] = 0.
            /// </summary>
            public Crc16()
            {
                for (ushort i = 0; i < table.Length; ++i)
                {
                    ushort value = 0;
                    ushort temp = i;
                    for (byte j = 0; j < 8; ++j)
                    {
                        if (((value ^ temp) & 0x0001) != 0)
                        {
                            value = (ushort)((value >> 1) ^ polynomial);
                        }
                        else
                        {
                            value >>= 1;
                        }
                        temp >>= 1;
                    }
                    table[i] = value;
                }
            }
        }

        /// <summary>
        /// pPoleLoadInfo may be null. In that case only the empty table schemas and the checksum
        /// are built, no rows are added, and cFileName stays empty. pPPLMain is stored in both
        /// cases because several parameter getters read the capacity report through it.
        /// </summary>
        public ReportItems(PoleLoadInfo pPoleLoadInfo, PPLMain pPPLMain, string pPplxFileName)
        {
			// Creating the parameter object does not evaluate any property. Getters run later,
			// from BuildReportingTokens or Dump.
			cReportParameters = new ReportParameters();
			cReportParameters.cPPLMain = pPPLMain;
            if (pPoleLoadInfo != null)
            {
                cReportParameters.cPoleLoadInfo = pPoleLoadInfo;
                cReportParameters.cFileName = pPplxFileName;
            }

            // These table names become token prefixes, as in "%Load_row_count%" or
            // "%Element_Type_3%". Renaming a table changes every token that refers to it.
            DataTable loadTable = new DataTable("Load");
            DataTable elementTable = new DataTable("Element");
            DataTable guyTable = new DataTable("Guy");
            DataTable strutTable = new DataTable("Strut");
            DataTable anchorTable = new DataTable("Anchor");
			DataTable imageTable = new DataTable("Images");
            PPLPole pole;
            StringBuilder crcSource = new StringBuilder();

            // Reflection here sees only properties. The public fields of ReportItems are not
            // included, so this loop adds just the names of any public instance properties.
            foreach (PropertyInfo info in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
                crcSource.Append(info.Name);

            cDataSet = new DataSet("PPL");

            // The Anchor wrapper is created with a null anchor only so each property can be read
            // for its runtime type, which becomes the column type. Owner yields String.Empty and
            // gives a string column, and RodDiameter yields 0 and gives a double column. A getter
            // that returned null here would make value.GetType() throw, so every wrapper property
            // needs a non-null fallback for a null element.
            Anchor ancPropsRow = new Anchor(null, pPoleLoadInfo);
            foreach (PropertyInfo info in ancPropsRow.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = info.Name;
                crcSource.Append(info.Name);
                object value = info.GetValue(ancPropsRow, null);
                // The column name equals the property name. The row-filling loops below depend on
                // this when they write row[name].
                anchorTable.Columns.Add(name, value.GetType());
            }
            cDataSet.Tables.Add(anchorTable);

            // With a null guy, every Strut getter returns 0 or String.Empty before it touches the
            // null summary, so the types can be read safely.
            Strut strPropsRow = new Strut(null, null, pPoleLoadInfo);
            foreach (PropertyInfo info in strPropsRow.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = info.Name;
                crcSource.Append(info.Name);
                object value = info.GetValue(strPropsRow, null);
                strutTable.Columns.Add(name, value.GetType());
            }
            cDataSet.Tables.Add(strutTable);

            // Guy getters check cGuy or cGuySummary first. With both null they return 0 or
            // String.Empty, and the column types follow from that.
            Guy guyPropsRow = new Guy(null, null, pPoleLoadInfo);
            foreach (PropertyInfo info in guyPropsRow.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = info.Name;
                crcSource.Append(info.Name);
                object value = info.GetValue(guyPropsRow, null);
                guyTable.Columns.Add(name, value.GetType());
            }
            cDataSet.Tables.Add(guyTable);

            // The LoadCentroid constructor replaces a null centroid with a new empty one, so its
            // getters have an object to read.
            LoadCentroid lc = new LoadCentroid(null, pPoleLoadInfo);
            foreach (PropertyInfo info in lc.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = info.Name;
                crcSource.Append(info.Name);
                object value = info.GetValue(lc, null);
                loadTable.Columns.Add(name, value.GetType());
            }
            cDataSet.Tables.Add(loadTable);

            // A fresh ElementInfo has "Unset" strings, 0 for numbers and false for Bundled, which
            // gives string, double, int and bool columns.
            ElementInfo elementPropsRow = new ElementInfo();
            foreach (PropertyInfo info in elementPropsRow.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = info.Name;
                crcSource.Append(info.Name);
                object value = info.GetValue(elementPropsRow, null);
                elementTable.Columns.Add(name, value.GetType());
            }
            cDataSet.Tables.Add(elementTable);

			// The Images table has a single column, so row[0] in the image loop below is
			// ImagePath.
			imageTable.Columns.Add("ImagePath", typeof(string));
			cDataSet.Tables.Add(imageTable);
			crcSource.Append("ImagePath");

            Crc16 crc = new Crc16();
            // The checksum must come after all names are appended. Any change in the property
            // names or in the order they are appended changes cCRC.
            cCRC = (int)crc.ComputeChecksum(crcSource.ToString().ToCharArray());

            pole = null;
            if (pPoleLoadInfo != null)
                {
                // Without load info, pole stays null and the image, anchor, guy and strut tables
                // remain empty.
                pole = pPoleLoadInfo.LegBeingProcessed;
                }

            if (pole != null)
            {
				// The counter is shared across all images and advances on every naming attempt, so
				// each image gets its own three-digit temp name.
				int imageCount = 0;
				foreach (PPLPole.PoleImageSet.PoleImage pi in pole.cImages.cImages)
				{
					// Images whose source file is missing get no row, and their reporting path is
					// left unchanged.
					if (System.IO.File.Exists(pi.cImagePath))
					{
						DataRow row = imageTable.NewRow();
						bool pathReady = false;
						int attempts = 0;
						// The loop picks a name such as PoleReportImage001.jpg in the temp folder.
						// If a file already has that name, it tries to delete it. If the delete
						// throws, it moves to the next number. After more than 10 failed attempts
						// it stops and keeps the last name tried. Example: if 001 exists and is
						// locked, attempt 2 uses 002.
						while (!pathReady)
						{
							attempts++;
							imageCount++;
							// Only the name is chosen and stored on the image here. This code
							// writes no image file to that path.
							pi.cReportingImagePath = Path.GetTempPath() + "PoleReportImage" + imageCount.ToString("000") + ".jpg";
							pathReady = true;
							if (System.IO.File.Exists(pi.cReportingImagePath))
							{
								try
								{
									PPLMain.FileDelete(pi.cReportingImagePath);
								}
								catch
								{
									pathReady = false;
									if (attempts > 10)
										break;
								}
							}
						}
						row[0] = "file:///" + pi.cReportingImagePath.Replace("\\", "/").Trim();
						imageTable.Rows.Add(row);
					}
				}

                // guySummaryList holds the guy summaries that already produced strut rows, so a
                // strut shared by merged guys is reported once. anchorSummaryList holds the
                // anchors already covered, including ones merged into another anchor's summary.
                List<PPLGuyBrace.GuyBraceReportingSummary> guySummaryList = new List<PPLGuyBrace.GuyBraceReportingSummary>();
                List<PPLAnchor> anchorSummaryList = new List<PPLAnchor>();

                // Only the pole's direct children are scanned, and only anchors among them trigger
                // the work below.
                foreach (PPLElement element in pole.Children)
                {                 
                    // An anchor that was merged into an earlier summary is skipped, so merged
                    // anchors produce a single Anchor row.
                    if (element is PPLAnchor && !anchorSummaryList.Contains(element as PPLAnchor))
					{
						List<PPLGuyBrace> guyBraceList = new List<PPLGuyBrace>();
						// A summary can merge several anchors. The guy braces of the summary's own
						// anchor and of every merged anchor are gathered into one list, which
						// gives their Guy rows right after the single Anchor row.
						PPLAnchor.AnchorReportingSummary ancSummary = pPoleLoadInfo.GetAnchorReportingSummary(element as PPLAnchor);
                        anchorSummaryList.Add(ancSummary.cAnchor);
                        foreach (PPLElement child in ancSummary.cAnchor.Children)
						{
							if (child is PPLGuyBrace)
							{
								PPLMain.DebugAssert(!guyBraceList.Contains(child as PPLGuyBrace));
								guyBraceList.Add(child as PPLGuyBrace);
							}
						}

						foreach (PPLAnchor mergedAnc in ancSummary.cAnchorsMerged)
						{
							foreach (PPLElement child in mergedAnc.Children)
							{
								if (child is PPLGuyBrace)
								{
									PPLMain.DebugAssert(!guyBraceList.Contains(child as PPLGuyBrace));
									guyBraceList.Add(child as PPLGuyBrace);
								}
							}
                            // Recording each merged anchor keeps the outer loop from emitting a
                            // second row when it reaches that anchor.
                            anchorSummaryList.Add(mergedAnc);
                        }

						// The Anchor row is built from the child being iterated. Its cells are
						// copied by property name into columns of the same name.
						Anchor ancProps = new Anchor(element as PPLAnchor, pPoleLoadInfo);
						DataRow ancRow = anchorTable.NewRow();
						foreach (PropertyInfo info in ancProps.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
						{
							String name = info.Name;
							object value = info.GetValue(ancProps, null);
							ancRow[name] = value;
						}
						anchorTable.Rows.Add(ancRow);


						foreach (PPLElement guyBrace in guyBraceList)
						{
							if (guyBrace is PPLGuyBrace)
							{
								PPLGuyBrace guy = guyBrace as PPLGuyBrace;
								// The summary for this guy is looked up from the load info. The
								// Guy wrapper takes both the guy and that summary, so the tension
								// and capacity columns come from the summary.
								PPLGuyBrace.GuyBraceReportingSummary guySummary = pPoleLoadInfo.GetGuyBraceReportingSummary(guy);
								PPLMain.DebugAssert(guySummary.cGuyBrace.Equals(guy));
								Guy props = new Guy(guyBrace as PPLGuyBrace, guySummary, pPoleLoadInfo);
								DataRow row = guyTable.NewRow();
								foreach (PropertyInfo info in props.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
								{
									String name = info.Name;
									object value = info.GetValue(props, null);
									row[name] = value;
								}
								guyTable.Rows.Add(row);

								// The guy's type string decides the Strut rows. "Sidewalk" adds
								// one row, "Truss" adds two, and any other type adds none.
								string type = guy.TypeString;
								switch (type)
								{
									case "Sidewalk":
										double totalLoad = guySummary.GetTotalAppliedStrutLoadLbs(pPoleLoadInfo);
										bool found = false;
										// If an already reported summary is merged with this guy,
										// the strut is treated as reported and no new row is
										// added.
										foreach (PPLGuyBrace.GuyBraceReportingSummary summary in guySummaryList)
											if (summary.MergedWithGuy(guy))
											{
												found = true;
												break;
											}

										if (!found)
										{
											guySummaryList.Add(guySummary);
											DataRow row1 = strutTable.NewRow();
											Strut props1 = new Strut(guy, guySummary, pPoleLoadInfo);
											foreach (PropertyInfo info in props1.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
											{
												String name = info.Name;
												object value = info.GetValue(props1, null);
												row1[name] = value;
											}
											strutTable.Rows.Add(row1);
										}
										break;

									case "Truss":
										double totalLoad1 = guySummary.GetTotalAppliedStrutLoadLbs(pPoleLoadInfo);
										bool found1 = false;
										foreach (PPLGuyBrace.GuyBraceReportingSummary summary in guySummaryList)
											if (summary.MergedWithGuy(guy))
											{
												found1 = true;
												break;
											}

										if (!found1)
										{
											guySummaryList.Add(guySummary);
											// A truss gets two rows copied from the same Strut
											// wrapper. The first keeps StrutHeight. The second has
											// StrutHeight overwritten with the LowerStrutHeight
											// value, so the two rows differ only in that height.
											DataRow fLSrow = strutTable.NewRow();
											DataRow uLSrow = strutTable.NewRow();
											Strut props1 = new Strut(guy, guySummary, pPoleLoadInfo);
											foreach (PropertyInfo info in props1.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
											{
												String name = info.Name;
												object value = info.GetValue(props1, null);
												fLSrow[name] = value;
												uLSrow[name] = value;
											}

											uLSrow["StrutHeight"]= fLSrow["LowerStrutHeight"];

											strutTable.Rows.Add(fLSrow);
											strutTable.Rows.Add(uLSrow);
										}
										break;
								}
							}
						}
					}
                }
            }

            if (pPoleLoadInfo != null)
            { 
                // One Load row is added per centroid, in the order of cLoadcentroids. The row
                // index in the token names follows that order.
                foreach (PoleLoadInfo.LoadCentroid load in pPoleLoadInfo.cLoadcentroids)
                {
                    LoadCentroid props = new LoadCentroid(load, pPoleLoadInfo);
                    DataRow row = loadTable.NewRow();
                    foreach (PropertyInfo info in props.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
                    {
                        String name = info.Name;
                        object value = info.GetValue(props, null);
                        row[name] = value;
                    }
                    loadTable.Rows.Add(row);
                }
            }

            if (pPoleLoadInfo != null)
            {
                // The Element table is filled in eight passes (order 0 to 7), so rows come out
                // grouped by category. The done list keeps any element from being emitted twice.
                // Environment elements are marked done and never produce a row.
                PPLElementCollection list = pPoleLoadInfo.LegBeingProcessed.GetElementList();
                List<PPLElement> done = new List<PPLElement>();

                for (int order = 0; order <= 7; ++order)
                {
                    foreach (PPLElement element in list)
                    {
                        if (done.Contains(element))
                            continue;

                        {
                            if (element is PPLEnvironment)
                            {
                                done.Add(element);
                                continue;
                            }
                                

                            // Passes 0 and 1 take only spans. Pass 1 also takes span bundles.
                            // Other spans are split by SpanType: power types go to pass 0, and
                            // Telco, Fiber and CATV go to pass 1.
                            if (order <= 1)
                            {
                                if (!(element is PPLSpan))                              
                                    continue;
                                else if (element is PPLSpanBundle)
                                {
                                    if (order != 1)
                                        continue;
                                }
                                else
                                {
                                    bool isPrimaryOrder = true;
                                    // An unrecognised SpanType leaves isPrimaryOrder true, so the
                                    // span lands in pass 0. A "Fiber" span is skipped in pass 0
                                    // and emitted in pass 1 with Priority 1.
                                    switch (element.GetValueString("SpanType"))
                                    {
                                        case "Primary":
                                        case "Secondary":
                                        case "Service":
                                        case "Sub-Transmission":
                                        case "Neutral":
                                            isPrimaryOrder = true;
                                            break;

                                        case "Telco":
                                        case "Fiber":
                                        case "CATV":
                                            isPrimaryOrder = false;
                                            break;
                                    }

                                    if ((order == 0 && !isPrimaryOrder) || (order == 1 && isPrimaryOrder))
                                        continue;
                                }
                            }

                            // Later passes take, in turn: guy braces (2), transformers and generic
                            // equipment (3), poles (4) and cross arms (5). Pass 6 takes everything
                            // left except insulators. Pass 7 takes whatever remains, in practice
                            // the insulators.
                            if (order == 2)
                            {
                                if (!(element is PPLGuyBrace))
                                    continue;
                            }

                            if (order == 3)
                            {
                                if (!(element is PPLTransformer || element is PPLGenericEquipment))
                                    continue;
                            }

                            if (order == 4)
                            {
                                if (!(element is PPLPole))
                                    continue;
                            }

                            if (order == 5)
                            {
                                if (!(element is PPLCrossArm))
                                    continue;
                            }

                            if (order == 6)
                            {
                                if (element is PPLInsulator)
                                    continue;
                            }

                            // The element is marked done before it is filled, so an element whose
                            // FillElementInfo returns false is not retried in a later pass and
                            // produces no row.
                            done.Add(element);
                            ElementInfo props = new ElementInfo();
                            // Priority records the pass number. For example, a cross arm gets 5
                            // and an insulator gets 7.
                            props.Priority = order;
                            if (!element.FillElementInfo(props, pPoleLoadInfo))
                            {
                                done.Add(element);
                                continue;
                            }
                            PPLMain.DebugAssert(props.Type != "Unset");

							// A non-empty description override on the element replaces the
							// description that FillElementInfo produced.
							if (element.cDescriptionOverride != string.Empty)
								props.Description = element.cDescriptionOverride;

							// Cells are copied by property name into the columns built from
							// ElementInfo's properties.
							DataRow row = elementTable.NewRow();
                            foreach (PropertyInfo info in props.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
                            {
                                String name = info.Name;
                                object value = info.GetValue(props, null);
                                row[name] = value;
                            }
                            elementTable.Rows.Add(row);
                        }

                    }
                }
            }
        }

        private void Seperator(StreamWriter pStreamWriter)
        {
            // A line of 80 dashes that frames each section of the token catalogue.
            pStreamWriter.WriteLine(new String('-',80));
        }

        /// <summary>
        /// Uses the DescriptionAttribute text only when exactly one such attribute is present.
        /// Otherwise it builds text from the token: "%Pole_Strength_Factor%" becomes "The pole's
        /// Strength_Factor value.", which the string overload then turns into "The pole's Strength
        /// Factor value."
        /// </summary>
        private string Format(string pValue, object[] pDes)
        {
            string des = null;
            if (pDes != null && pDes.Length == 1 && pDes[0] is System.ComponentModel.DescriptionAttribute)
            {
                des = (pDes[0] as System.ComponentModel.DescriptionAttribute).Description;
            }

            if (des == null)
                des = pValue.Replace("Pole_","The pole's ").Replace("Sum_","Summary ").Replace("%","") + " value.";

            return Format(pValue,des);
        }

        /// <summary>
        /// Appends two spaces to the token, pads it with spaces to 40 characters, then adds the
        /// description with underscores turned into spaces and trimmed. "%Pole_ID%" (9 characters)
        /// is padded to column 40 before "The pole number". A token already 38 or more characters
        /// long gets just the two spaces. A null description returns the bare token, and a
        /// description of 0 or 1 characters adds only the two spaces.
        /// </summary>
        private string Format(string pValue, string pDes)
        {
            string v = pValue;
            if (pDes != null) 
            {
                v += "  ";
                if (pDes.Length > 1)
                {
                    while (v.Length < 40)
                        v += " ";

                    v += pDes.Replace("_"," ").Trim();
                }
            }
            return v;
        }

        /**************************************************************************/

        /// <summary>
        /// Write out the list of %tokens for the report, with annotations, to a file.
        /// </summary>
        /// <param name="pStreamWriter"></param>
        public void BuildReportingTokensList(StreamWriter pStreamWriter)
        {
            // Writes the token catalogue as plain text. The parameter and table sections follow
            // the same properties and tables as BuildReportingTokens, so the two stay in step. The
            // block, image, image-file and chart tokens are only listed here; BuildReportingTokens
            // puts no entry for them in its dictionary.
            Seperator(pStreamWriter);
            pStreamWriter.WriteLine("|   Parameters");
            Seperator(pStreamWriter);

            foreach (PropertyInfo info in cReportParameters.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                // Each parameter token is the property name wrapped in percent signs, the same key
                // BuildReportingTokens uses.
                String name = "%"+info.Name+"%";
                object[] descriptionAttribute = info.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                pStreamWriter.WriteLine(Format(name,descriptionAttribute));
            }

            pStreamWriter.WriteLine(String.Empty);

            pStreamWriter.WriteLine(Format("%Block:AttachSum%", "Pole attachment summary block"));       
            pStreamWriter.WriteLine(string.Empty);

            pStreamWriter.WriteLine(Format("%Image:Side:<w>,<h>%", "Side (schamatic) view of pole. (W and H in pixels)"));
            pStreamWriter.WriteLine(Format("%Image:Top:<w>,<h>%", "Top down view of pole. (W and H in pixels)"));
            pStreamWriter.WriteLine(Format("%Image:3D:<w>,<h>%", "3D view of the pole. (W and H in pixels)"));
            pStreamWriter.WriteLine(Format("%Image:Meter:<w>,<h>%", "The capacity meter display. (W and H in pixels)"));
            pStreamWriter.WriteLine(Format("%Image:Image:<n>,<w>,<h>%", "Associated image <n>. (W and H in pixels)"));
            pStreamWriter.WriteLine(string.Empty);

            pStreamWriter.WriteLine(Format("%ImageFile:<image file path>,<w>,<h>%","External image file. (W and H in pixels)"));
            pStreamWriter.WriteLine(string.Empty);

            // One chart token is written per value of the chart type enum. Any spaces or commas in
            // the value's name become underscores, so the token is one unbroken word.
            foreach (var value in Enum.GetValues(typeof(PPLChartsForm.CHART_TYPE)))
            {
                string s = value.ToString().Trim().Replace(' ', '_').Replace(',', '_');
                pStreamWriter.WriteLine(Format("%Chart:"+s+":<w>,<h>%", "The "+s+ " chart. (W and H in pixels)"));
            }
            pStreamWriter.WriteLine(string.Empty);
            pStreamWriter.WriteLine(string.Empty);

            Seperator(pStreamWriter);
            pStreamWriter.WriteLine("|   Tables");
            Seperator(pStreamWriter);

            foreach (DataTable table in cDataSet.Tables)
            {
                pStreamWriter.WriteLine(String.Empty);
                Seperator(pStreamWriter);
                pStreamWriter.WriteLine("Table : " + table.TableName);
                Seperator(pStreamWriter);

                // The row count token for each table, for example "%Anchor_row_count%".
                String name = "%" + table.TableName + "_row_count%";
                String descrip = "Number of rows in the " + table.TableName + " table.";
                pStreamWriter.WriteLine(Format(name,descrip));
                pStreamWriter.WriteLine(String.Empty);

                foreach (DataColumn col in table.Columns)
                {
                    // The cell tokens are written with a literal "<n>" placeholder. At build time
                    // n is the 1-based row index, as in "%Guy_Height_1%".
                    name = "%" + table.TableName+"_"+col.ColumnName + "_<n>%";
                    descrip = "Value of " + col.ColumnName+" for row N";
                     pStreamWriter.WriteLine(Format(name,descrip)); 
                }
                pStreamWriter.WriteLine(string.Empty);
            }
        }

        /// <summary>
        /// Builds list of the named tokens that are place holders in the word report 
		/// 
		/// Important: Change the list and meanings in BuildReportingTokensList in this class
		/// to keep the editor's gui list the same as the code.  That list gets built frtom the magic below.
        /// </summary>
        /// <returns></returns>
        public Dictionary<String, String> BuildReportingTokens()
        {
            // Keys are tokens and values are ToString() results, so doubles follow the current
            // culture's formatting. Parameter getters run here, so their values reflect the units
            // convention and the capacity report text at call time, while table cells were
            // captured when the constructor ran.
            Dictionary<String, String> dict = new Dictionary<String, String>();


            foreach (PropertyInfo info in cReportParameters.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = "%" + info.Name + "%";
                object value = info.GetValue(cReportParameters, null);
                // Dictionary.Add throws on a duplicate key. The debug check flags that case first.
                PPLMain.DebugAssert(dict.ContainsKey(name) == false);
                // A parameter getter that returned null would throw at ToString().
                dict.Add(name, value.ToString());
            }

            foreach (DataTable table in cDataSet.Tables)
            {
                String name = "%" + table.TableName + "_row_count%";
                PPLMain.DebugAssert(dict.ContainsKey(name) == false);
                // Empty tables still get a row count token, with the value "0".
                dict.Add(name, table.Rows.Count.ToString());
                int index = 0;
                foreach (DataRow row in table.Rows)
                {
                    // Row numbering starts at 1 because index is incremented before use. The third
                    // Element row's Type becomes "%Element_Type_3%".
                    index++;
                    foreach (DataColumn col in table.Columns)
                    {
                        name = "%" + table.TableName + "_" + col.ColumnName + "_" + index.ToString() + "%";
                        object value = row[col];
                        PPLMain.DebugAssert(dict.ContainsKey(name) == false);
                        dict.Add(name, value.ToString());
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// pDoc is the MigraDoc document that holds teh results 
        /// </summary>
        /// <param name="pDoc"></param>
        public void Dump(Document pDoc)
        {
            // Writes one new section with two paragraphs: every parameter as "name = value", then
            // every table with 1-based record numbers and one "column = value" line per cell. It
            // reads the same state as BuildReportingTokens, so parameter getters run again here.
            Section documentSection = pDoc.AddSection();
            Paragraph para = null;
            para = documentSection.AddParagraph("Parameters\n");
            foreach (PropertyInfo info in cReportParameters.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                String name = info.Name;
                object value = info.GetValue(cReportParameters, null);
                para.AddText("\n\t" + name + " = " + value);
            }
            para.AddText("\n\n");

            para = documentSection.AddParagraph("Data Tables");
            foreach (DataTable table in cDataSet.Tables)
            {
                para.AddText("\n\tTableName = " + table.TableName);
                int index = 1;
                foreach (DataRow row in table.Rows)
                {
                    para.AddText("\n\t\tRecord Number " + index);
                    index++;
                    foreach (DataColumn col in table.Columns)
                    {
                        String name = col.ColumnName;
                        object value = row[col];
                        para.AddText("\n\t\t\t" + name + " = " + value);
                    }
                }
            }
        }

		public class ReportingUnitsConversion
		{
			/// <summary>
			/// Every helper in this class returns 0 for NaN input. When the convention is METRIC it
			/// converts; otherwise it returns the English value. This one changes unit in both
			/// cases: 120 inches gives 10 feet under English, and meters under metric.
			/// </summary>
			public static double InchesAsFeetOrMeters(double pInches)
			{
				if (double.IsNaN(pInches))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.InchesToMeters(pInches);

				return PPLGridModel.Attribute.InchesToFeet(pInches);
			}

			/// <summary>
			/// The input is already in feet, so English returns it unchanged.
			/// </summary>
			public static double FeetOrMeters(double pFeet)
			{
				if (double.IsNaN(pFeet))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.FeetToMeters(pFeet);

				return pFeet;
			}


			/// <summary>
			/// English keeps inches, and metric gives centimeters.
			/// </summary>
			public static double InchesOrCentimeters(double pInches)
			{
				if (double.IsNaN(pInches))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.InchesToCentimeters(pInches);

				return pInches;
			}

			/// <summary>
			/// Used for small sizes such as ice thickness and guy diameter. English keeps inches,
			/// and metric gives millimeters.
			/// </summary>
			public static double InchesOrMillimeters(double pInches)
			{
				if (double.IsNaN(pInches))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.InchesToMillimeters(pInches);

				return pInches;
			}

			public static double PsiOrKpa(double pPSI)
			{
				if (double.IsNaN(pPSI))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.PSItoKilopascal(pPSI);

				return pPSI;
			}

			/// <summary>
			/// Moments are assumed to be in foot-pounds. Only the metric path converts them.
			/// </summary>
			public static double FootLbsOrNewtonMeters(double pFtLb)
			{
				if (double.IsNaN(pFtLb))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.FootPoundsToNewtonMeters(pFtLb);

				return pFtLb;
			}

			public static double MphOrKph(double pMph)
			{
				if (double.IsNaN(pMph))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.MilesPerHourToKilometersPerHour(pMph);

				return pMph;
			}

			public static double PsfOrPascal(double pPSF)
			{
				if (double.IsNaN(pPSF))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.PoundsPerSquareFootToPascal(pPSF);

				return pPSF;
			}

			/// <summary>
			/// Used for forces: pounds stay pounds, and metric gives newtons. Weights use
			/// PoundsOrKilograms instead.
			/// </summary>
			public static double PoundsOrNewtons(double pLbs)
			{
				if (double.IsNaN(pLbs))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.PoundsToNewtons(pLbs);

				return pLbs;
			}

			public static double LbsPerFt3OrKgPerM3(double pPCF)
			{
				if (double.IsNaN(pPCF))
					return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.PoundsPerCubicFootToKgM3(pPCF);

				return pPCF;
			}

            public static double PoundsPerInchOrKilogramsPerCentimeter(double pLbsPerInch)
            {
                if (double.IsNaN(pLbsPerInch))
                    return 0;

				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return PPLGridModel.Attribute.PoundsPerInchToKilogramsPerCentimeter(pLbsPerInch);
				
                return pLbsPerInch;
            }

            /// <summary>
            /// Converts in both conventions. English goes from per-inch to per-foot, so 0.5 lb/in
            /// would be 6 lb/ft; metric gives kilograms per meter.
            /// </summary>
            public static double PoundsPerInchAsPoundsPerFootOrKilogramsPerMeter(double pLbsPerInch)
            {
                if (double.IsNaN(pLbsPerInch))
                    return 0;

                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    return PPLGridModel.Attribute.PoundsPerInchToKilogramsPerMeter(pLbsPerInch);

                return PPLGridModel.Attribute.PoundsPerInchToPoundsPerFoot(pLbsPerInch);
            }

            public static double PoundsPerFootOrKilogramsPerMeter(double pLbsPerFoot)
            {
                if (double.IsNaN(pLbsPerFoot))
                    return 0;

                // The metric path converts to pounds per inch first so it can reuse the per-inch
                // to kilograms-per-meter converter.
                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    return PPLGridModel.Attribute.PoundsPerInchToKilogramsPerMeter(PPLGridModel.Attribute.PoundsPerFootToPoundsPerInch(pLbsPerFoot));

                return pLbsPerFoot;
            }
            /**************************************************************************/

            public static double PoundsOrKilograms(double pLbs)
            {
                // Used for weights, which become kilograms under metric rather than newtons.
                if (double.IsNaN(pLbs))
                    return 0;

                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    return PPLGridModel.Attribute.PoundsToKilograms(pLbs);

                return pLbs;
            }

		}

		/// <summary>
		/// Holds the %'d things in the report
		/// </summary>
		public class ReportParameters:ReportingUnitsConversion
		{
			/// <summary>
			/// Set by the ReportItems constructor only when load info is supplied, so
			/// Pole_File_Name is empty otherwise.
			/// </summary>
			public String cFileName = String.Empty;
			public PoleLoadInfo cPoleLoadInfo;
			public PPLMain cPPLMain;
			/// <summary>
			/// Cache filled on the first ReportingMCU call and reused for the life of this object.
			/// </summary>
			private PoleLoadInfo.MCULoadSummary cMCU;

            /// <summary>
            /// Unit strings that Numeric strips from the capacity report text before parsing. The
            /// order matters: "N-m" and "ft-lb" come before "m" and "ft", so "350 N-m" becomes
            /// "350". If "m" were removed first, "N-" would remain, parsing would fail, and the
            /// getter would return 0.
            /// </summary>
            private string[] cRepItems = { "N-m", "ft-lb", "ft", ">", "m", "°" };

            /// <summary>
            /// Returns null when there is no load info or no analysis constants. Every getter that
            /// uses it checks for null before reading environment values.
            /// </summary>
            private PPLEnvironment GetEnvironment()
			{
				if (cPoleLoadInfo == null)
					return null;
				if (cPoleLoadInfo.cLAC == null)
					return null;
				return cPoleLoadInfo.cLAC.cEnvironment;
			}

			/// <summary>
			/// Returns null when there is no load info or no pole. Most pole getters then fall back
			/// to 0 or String.Empty.
			/// </summary>
			private PPLPole GetPole()
			{
				if (cPoleLoadInfo == null)
					return null;
				if (cPoleLoadInfo.cPole == null)
					return null;
				return cPoleLoadInfo.cPole;
			}

			#region Units
			/**************************************************************************/

			[System.ComponentModel.Description("Units of length (Feet or Meters)")]
			public string Units_Len_Large_Long
			{
				// Each units token resolves to the label for the current convention.
				// %Units_Len_Large_Long% gives "Feet" or "Meters", and the _Abrev forms give the
				// short labels.
				get { return Units("Feet", "Meters"); }
			}

			[System.ComponentModel.Description("Units of length Abreviated (ft or m)")]
			public string Units_Len_Large_Abrev
			{
				get { return Units("ft", "m"); }
			}

			[System.ComponentModel.Description("Units of length (Inches or Centimeters)")]
			public string Units_Len_Small_Long
			{
				get { return Units("Inches", "Centimeters"); }
			}

			[System.ComponentModel.Description("Units of length Abreviated (in or cm)")]
			public string Units_Len_Small_Abrev
			{
				get { return Units("in", "cm"); }
			}

			[System.ComponentModel.Description("Units of length (Inches or Millimeters)")]
			public string Units_Len_Tiny_Long
			{
				get { return Units("Inches", "Millimeters"); }
			}

			[System.ComponentModel.Description("Units of length Abreviated (in or mm)")]
			public string Units_Len_Tiny_Abrev
			{
				get { return Units("in", "mm"); }
			}

			[System.ComponentModel.Description("Units or Pressure (psf or Pa)")]
			public string Units_Press_Large
			{
				get { return Units("psf", "Pa"); }
			}

			[System.ComponentModel.Description("Units of Pressure (psi ro kPa)")]
			public string Units_Press_Small
			{
				get { return Units("psi", "kPa"); }
			}

			[System.ComponentModel.Description("Units of Load (Pounds or Newtons)")]
			public string Units_Load_Long
			{
				get { return Units("Pounds", "Newtons"); }
			}

			[System.ComponentModel.Description("Units of Load Abreviated (lbs or N)")]
			public string Units_Load_Abrev
			{
				get { return Units("lbs", "N"); }
			}
            /// <summary>
            /// weights are typically expressed in lbs but don't have same magintude of forces, and pounds are therefore standardized as kilograms in metric
            /// </summary>
            [System.ComponentModel.Description("Units of Weight (Pounds or Kilograms)")]
            public string Units_Weight_Long
            {
                get { return Units("Pounds", "Kilograms"); }
            }
            /// <summary>
            /// weights are typically expressed in lbs but don't have same magintude of forces, and pounds are therefore standardized as kilograms in metric
            /// </summary>
            [System.ComponentModel.Description("Units of Weight Abreviated (lbs or kg)")]
            public string Units_Weight_Abrev
            {
                get { return Units("lbs", "kg"); }
            }

            [System.ComponentModel.Description("Units of Moment (Foot-Pounds or Newton-Meters)")]
			public string Units_Moment_Long
			{
				get { return Units("Foot-Pounds", "Newton-Meters"); }
			}

			[System.ComponentModel.Description("Units of Moment Abreviated (ft-lb or N-m)")]
			public string Units_Moment_Abrev
			{
				get { return Units("ft-lb", "N-m"); }
			}

			[System.ComponentModel.Description("Units of Velocity (Miles Per Hour or Kilometers Per Hour)")]
			public string Units_Vel_Long
			{
				get { return Units("Miles Per Hour", "Kilometers Per Hour"); }
			}

			[System.ComponentModel.Description("Units of Velocity Abreviated (mph or kph)")]
			public string Units_Vel_Abrev
			{
				get { return Units("mph", "kph"); }
			}

			[System.ComponentModel.Description("Units of Temperature (Fahrenheit or Celsius)")]
			public string Units_Temp_Long
			{
				get { return Units("Fahrenheit", "Celsius"); }
			}

			[System.ComponentModel.Description("Units of Temperature Abreviated (f or c)")]
			public string Units_Temp_Abrev
			{
				get { return Units("f", "c"); }
			}

			[System.ComponentModel.Description("Units of Density (Pounds Per Cubic Foot or Kilograms Per Cubic Meter)")]
			public string Units_Density_Large_Long
			{
				get { return Units("Pounds Per Cubic Foot", "Kilograms Per Cubic Meter"); }
			}

			[System.ComponentModel.Description("Units of Density Abreviated (pcf or kgm3)")]
			public string Units_Density_Large_Abrev
			{
				get { return Units("pcf", "kg/m3"); }
			}



			/// <summary>
			/// Returns the metric label only for METRIC. Any other convention asserts ENGLISH in
			/// debug and returns the English label.
			/// </summary>
			private string Units(String pEnglish, String pMetric)
			{
				if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
					return pMetric;

				PPLMain.DebugAssert(PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH);

				return pEnglish;
			}



			#endregion

			[System.ComponentModel.Description("Version number of O-Calc Pro")]
			public String Software_Version
			{
				get { return PPLMain.VersionIdentifier; }
			}


			[System.ComponentModel.Description("The pole number")]
			public String Pole_ID
			{
				get
				{
					// Reads the "Pole Number" attribute. The result is empty when there is no
					// pole.
					PPLPole pole = GetPole();
					if (pole != null)
						return pole.GetValueString("Pole Number");
					else
						return String.Empty;
				}

			}

			[System.ComponentModel.Description("Latitude")]
			public double Pole_Latitude
			{
				get
				{
					PPLPole pole = GetPole();
					// Location comes from the ground line that parents the pole. Without such a
					// parent the result is 0, not NaN.
					if (pole != null && pole.Parent is PPLGroundLine)
						return (pole.Parent as PPLGroundLine).cPoleLocation.Latitude;

					return 0;
				}

			}

			[System.ComponentModel.Description("Longitude")]
			public double Pole_Longitude
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null && pole.Parent is PPLGroundLine)
						return (pole.Parent as PPLGroundLine).cPoleLocation.Longitude;

					return 0;
				}

			}

			[System.ComponentModel.Description("Elevation")]
			public double Pole_Elevation
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null && pole.Parent is PPLGroundLine)
						return (pole.Parent as PPLGroundLine).cPoleLocation.Elevation;

					return 0;
				}

			}

			[System.ComponentModel.Description("just the file name not the full path")]
			public String Pole_File_Name
			{
				get
				{
					return cFileName;
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_1
			{
				get
				{
					// The Aux Data getters give an empty string when there is no pole.
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 1");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_1_Label
			{
				get
				{
					// Returns the displayed label for the attribute rather than its value. That
					// label pairs with the matching Pole_Aux_Data_n token.
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 1");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_2
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 2");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_2_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 2");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_3
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 3");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_3_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 3");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_4
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 4");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_4_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 4");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_5
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 5");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_5_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 5");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_6
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 6");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_6_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 6");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_7
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 7");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_7_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 7");
				}
			}

			[System.ComponentModel.Description("Free-form string field for customer data")]
			public String Pole_Aux_Data_8
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetValueString("Aux Data 8");
				}
			}

			[System.ComponentModel.Description("Label assigned by customer")]
			public String Pole_Aux_Data_8_Label
			{
				get
				{
					return GetPole() == null ? String.Empty : GetPole().GetDisplayedLabel("Aux Data 8");
				}
			}


			[System.ComponentModel.Description("pole's manufactured length")]
			public double Pole_Mfg_Length
			{
				get
				{
					// Gives 0 when there is no pole.
					return GetPole() == null ? 0 : InchesAsFeetOrMeters(GetPole().GetValueDoubleIfApplicable("PoleMfgLength"));
				}
			}

			[System.ComponentModel.Description("pole's actual length")]
			public double Pole_Actual_length
			{
				get
				{
					// TotalLength is in inches. It is converted to feet or meters just like the
					// manufactured length.
					return GetPole() == null ? 0 : InchesAsFeetOrMeters(GetPole().TotalLength);
				}
			}

			[System.ComponentModel.Description("pole class designation")]
			public String Pole_Class
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return pole.GetValueStringIfApplicable("Class");
					else
						return String.Empty;
				}
			}

			[System.ComponentModel.Description("wood species or material")]
			public String Pole_Species
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return pole.GetValueStringIfApplicable("Species");
					else
						return String.Empty;
				}
			}

			[System.ComponentModel.Description("the setting depth")]
			public double Pole_SettingDepth
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

                    // A segmented pole reports its ButtDepth. Every other pole reports
                    // SettingDepth.
                    if (pole is PPLSegmentedPole)
                    {
                        PPLSegmentedPole piecePole = pole as PPLSegmentedPole;
                        return InchesAsFeetOrMeters(piecePole.ButtDepth);
                    }
					return InchesAsFeetOrMeters(pole.SettingDepth);
				}
			}

			[System.ComponentModel.Description("circumference at tip")]
			public double Pole_Circum_Tip
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return InchesOrCentimeters(pole.RadiusAtTipInInches) * 2 * Math.PI;
					else
						return 0;
				}
			}

			[System.ComponentModel.Description("circum at groundline as burried in in either by spec or measured")]
			public double Pole_Circum_GL_Applied
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return InchesOrCentimeters(pole.RadiusAtDistanceFromButt(pole.SettingDepth)) * 2 * Math.PI;
					else
						return 0;
				}
			}

			[System.ComponentModel.Description("value is either \"Calculated\" or \"Measured\"")]
			public String Pole_Circum_GL_Method
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return pole.GetValueStringIfApplicable("GLCircumMethod");
					else
						return String.Empty;
				}
			}

			[System.ComponentModel.Description("The effective groundline circumferece if pole is damaged")]
			public double Pole_Effective_GL_Circumference
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
					{
						// With ApplyEffectiveRadiusGL off, this equals Pole_Circum_GL_Applied.
						// With it on, the circumference is built from the EffectiveRadiusGL
						// radius.
						bool b = pole.GetValueBooleanIfApplicable("ApplyEffectiveRadiusGL");
						if (!b)
							return Pole_Circum_GL_Applied;
						else
							return InchesOrCentimeters(pole.GetValueDoubleIfApplicable("EffectiveRadiusGL")) * 2 * Math.PI;
					}
					else
						return 0;
				}
			}


			[System.ComponentModel.Description("pole groundline fiber stress")]
			public double Pole_GL_Fiber_Stress
			{
				get
				{
					if (GetPole() == null)
						return 0;

					// Bending stress is taken at height 0 (groundline) from the basic forces, then
					// shown as psi or kPa.
					return PsiOrKpa(cPoleLoadInfo.BendingStressPsiAtHeight(cPoleLoadInfo.cForces.cBasicForces, 0));
				}
			}

			[System.ComponentModel.Description("pole groundline fiber (MOR) stress PSI")]
			public double Pole_Fiber_MOR_At_GL
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					return PsiOrKpa(pole.GetValueDoubleIfApplicable("Modulus of Rupture"));
				}
			}

			[System.ComponentModel.Description("Pole Material Constant")]
			public double Pole_Material_Constant
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					// Returned as stored, with no unit conversion.
					return pole.GetValueDouble("Material Constant");
				}
			}

			[System.ComponentModel.Description("pole characteristic bending strength PSI")]
			public double Pole_Characteristic_Bending_Strength
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					// Reads the same "Modulus of Rupture" attribute as Pole_Fiber_MOR_At_GL, but
					// through GetValueDouble instead of the IfApplicable accessor.
					return PsiOrKpa(pole.GetValueDouble("Modulus of Rupture"));
				}
			}

			[System.ComponentModel.Description("pole characteristic shear strength PSI")]
			public double Pole_Characteristic_Shear_Strength
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					return PsiOrKpa(pole.GetValueDouble("Characteristic Shear Strength"));
				}
			}
			
			[System.ComponentModel.Description("pole characteristic compression strength PSI")]
			public double Pole_Characteristic_Compression_Strength
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					return PsiOrKpa(pole.GetValueDouble("Characteristic Compression Strength"));
				}
			}

			[System.ComponentModel.Description("pole effective length")]
			public double Pole_Effective_Length
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					// A positive stored effective length is used as is. Otherwise it is length
					// minus setting depth: 480 in minus 72 in gives 408 in, shown as 34 feet.
					double elen = pole.GetValueDouble("Effective Length");
					if (elen > 0)
						return InchesAsFeetOrMeters(elen);
					else
						return InchesAsFeetOrMeters(pole.GetValueDouble("LengthInInches") - pole.SettingDepth);
				}
			}

			[System.ComponentModel.Description("Yes or No")]
			public String Pole_ANSI_FSR_Applied
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
					{
						// "Yes" only when the pole and environment exist and Apply FSR is true.
						// Every other case gives "No".
						if (env.GetValueBoolean("Apply FSR") == false)
							return "No";
						else
							return "Yes";
					}
					else
						return "No";
				}
			}

			[System.ComponentModel.Description("the pole's allowable moment if applied")]
			public double Pole_Allowable_Moment_GL
			{
				get
				{
					PPLPole pole = GetPole();
					if (cPoleLoadInfo != null && pole != null)
						return FootLbsOrNewtonMeters(cPoleLoadInfo.BendingMomentCapacityAtHeight(0));
					else
						return 0;
				}
			}

			/// <summary>
			/// psi or kPa rounded to 0 decimal places
			/// </summary>
			[System.ComponentModel.Description("psi or kPa rounded to 0 decimal places")]
			public double Pole_Allowable_Stress_GL
			{
				get
				{
					PPLPole pole = GetPole();
					if (cPoleLoadInfo != null && pole != null)
						return PsiOrKpa(cPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));
					else
						return 0;
				}
			}

			[System.ComponentModel.Description("The allowable moment at MCU Height")]
			public double Pole_Allowable_Moment_At_MCU_Height
			{
				get
				{
					PPLPole pole = GetPole();
					// Sum_MCU_Height is read back from displayed feet or meters and turned into
					// inches for the capacity call. Under English, 20.5 ft becomes 246 in. Under
					// metric, meters are divided by meters-per-inch.
					if (cPoleLoadInfo != null && pole != null)
						return FootLbsOrNewtonMeters(cPoleLoadInfo.BendingMomentCapacityAtHeight(PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC ? Sum_MCU_Height / PPLGridModel.Attribute.InchesToMeters(1) : Sum_MCU_Height * 12));
					else
						return 0;
				}
			}

			

			[System.ComponentModel.Description("NESC, GO 95, etc.")]
			public String Pole_Code
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueString("Method");
					else
						return String.Empty;
				}
			}

			[System.ComponentModel.Description("the NESC rule applied")]
			public String Pole_NESC_Rule
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || env == null)
						return String.Empty;

					// The 250 rule is reported only when Method starts with "NESC". Other codes
					// give "-", and a missing pole or environment gives an empty string.
					if (env.GetValueString("Method").StartsWith("NESC"))
						return env.GetValueString("250 Rule");
					else
						return "-";
				}
			}

			[System.ComponentModel.Description("Heavy, Medium, Light")]
			public String Pole_Loading_District
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueString("District");
					else
						return String.Empty;
				}
			}
			
				[System.ComponentModel.Description("B, C, D")]
			public String Pole_Construction_Grade
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueString("Construction Grade");
					else
						return String.Empty;
				}
			}

			[System.ComponentModel.Description("ice thickness")]
			public double Pole_Ice_Thickness
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return InchesOrMillimeters(env.GetValueDouble("Radial Ice"));
					else
						return 0;
				}
			}

			[System.ComponentModel.Description("wind speed")]
			public double Pole_Wind_Speed_Applied
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return MphOrKph(env.GetValueDouble("Wind Speed"));
					else
						return 0;
				}
			}

            [System.ComponentModel.Description("Calculated max wind speed for the current load case")]
            public double Pole_Rule_250C_Max_Wind_Speed
            {
                get
                {
                    if (GetEnvironment() == null)
                        return 0;

                    PPLPole pole = GetPole();
                    if (pole == null)
                        return 0;

                    // The MCU height arrives in feet and is turned into inches. The radius lookup
                    // adds the bury depth because it measures from the butt. The modulus is π·r³/4
                    // of the value that RadiusAtDistanceFromButt returns.
                    double mcuHeight = cPoleLoadInfo.ReportMaxCapacityUtilization().cHeightInFeet * 12;
                    double bendingFiberStress = cPoleLoadInfo.AllowableBendingStressPsiAtHeight(mcuHeight);
                    double windPressurePsf = cPoleLoadInfo.cLAC.cWindPressure;

                    double maxWindLoadDiameter = pole.RadiusAtDistanceFromButt(mcuHeight + cPoleLoadInfo.cBuryDepthInInches);
                    double modulus = ((Math.PI * Math.Pow(maxWindLoadDiameter, 3)) / 4);

                    ForcesAtWindAngles forcesAtWindAngles = new ForcesAtWindAngles();
                    // Forces are rebuilt at the worst MCU wind angle using the current wind
                    // pressure. Each force then adds four terms in the loop below.
                    ForcesAtWindAngles.BasicForces forceList = forcesAtWindAngles.ForceListAtWindAngleAndPressure(pole, cPoleLoadInfo.cLAC, cPoleLoadInfo.worst_MCU_WithGuys, windPressurePsf, true);

                    double loadFactorCombined = 0;
                    double moment1 = 0;
                    double moment2 = 0;
                    double verticalStressTotal = 0;

                    foreach (ForceSummary info in forceList.cBasicForces)
                    {
                        double innOffsetLoadComp = cPoleLoadInfo.ResolveToReportingAngle(info.cOffsetBendingLoadComponent);
                        // The offset bending load is resolved to the reporting angle. The ×12
                        // turns foot units into inch units before dividing by the modulus.
                        double newMomentTerm = (innOffsetLoadComp * 12 / modulus);
                        loadFactorCombined += newMomentTerm;

                        // The lever arm is the force height above the MCU height, in feet. It
                        // multiplies the tension component (moment1) and the wind component
                        // (moment2).
                        double offsetHeight = ((info.cHeightOfActualForceAboveGLinInches-mcuHeight)/12);
                        double momentCalc =  offsetHeight * cPoleLoadInfo.ResolveToReportingAngle(info.cTensionLoadComponent);
                        double newMomentTerm1 = (momentCalc * 12 / modulus);
                        moment1 += newMomentTerm1;

                        double sigTerm1 = (offsetHeight * cPoleLoadInfo.ResolveToReportingAngle(info.cWindLoadComponent));
                        double sigTermc = (sigTerm1 * 12 / modulus);
                        moment2 += sigTermc;

                        // Vertical gravity force divided by π·r² is summed as a direct vertical
                        // stress.
                        double fraction = info.cGravityLoadComponent.cForceVertical / (Math.PI * Math.Pow(maxWindLoadDiameter, 2));
                        verticalStressTotal += fraction;
                    }

                    // The stress left for wind is the allowable stress minus the offset, tension
                    // and vertical terms, clamped at 0.
                    double outPressure2 = Math.Max(0, bendingFiberStress - loadFactorCombined - moment1 - verticalStressTotal);

                    // Current pressure times (left-over stress ÷ wind stress term) scales to the
                    // pressure that would use up the remaining stress. The speed is then
                    // sqrt(P/0.00256). A scaled pressure of 9 gives sqrt(3515.6), about 59.3.
                    double outWS2 = Math.Sqrt(Math.Abs(windPressurePsf * (outPressure2 / moment2)) / .00256);
                   
                    // If the wind term is 0, the ratio is NaN (0/0) or infinite, and either case
                    // reports 0.
                    if ( double.IsNaN(outWS2) )
                        return 0;
                    if ( double.IsInfinity(outWS2) )
                        return 0;

                    return outWS2;
                }
            }

			[System.ComponentModel.Description("Horiz Wind Pressude psf")]
			public double Pole_Wind_Pressure
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return PsfOrPascal(env.GetValueDouble("Horiz Wind Pres"));
					else
						return 0;
				}
			}

			[System.ComponentModel.Description("\"Manual\" or \"Automatic\"")]
			public String Pole_Wind_Angle_Method
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
					{
						// "Manual" when Override Wind is set, "Automatic" otherwise. The result is
						// empty without a pole or environment.
						if (env.GetValueBoolean("Override Wind"))
							return "Manual";
						else
							return "Automatic";
					}
					else
						return String.Empty;
				}
			}

			[System.ComponentModel.Description("deflection at tip in inches or centimeters")]
			public double Pole_Deflection_Amount
			{
				get
				{
					if (cPoleLoadInfo == null || cPoleLoadInfo.cForces == null)
						return 0;
					if (cPoleLoadInfo.GetBeamForDeflectionReporting() == null)
						return 0;
					// Deflection is read at the beam node at the pole's height above groundline. A
					// missing forces object, beam or node gives 0.
					EulerBeam.Node node = cPoleLoadInfo.GetBeamForDeflectionReporting().GetNode(cPoleLoadInfo.PoleHeightAboveGLinInches);
					if (node == null)
						return 0;
					return InchesOrCentimeters(node.MagnitudeOfDeflection);
				}
			}

			[System.ComponentModel.Description("deflection angle at tip in degrees")]
			public double Pole_Deflection_Angle
			{
				get
				{
					if (cPoleLoadInfo == null || cPoleLoadInfo.cForces == null)
						return 0;
					if (cPoleLoadInfo.GetBeamForDeflectionReporting() == null)
						return 0;
					EulerBeam.Node node = cPoleLoadInfo.GetBeamForDeflectionReporting().GetNode(cPoleLoadInfo.PoleHeightAboveGLinInches);
					if (node == null)
						return 0;
					// The tip angle in radians becomes degrees in [0, 360), rounded to one decimal
					// place.
					return RadiansToDegrees(node.AngleOfDeflection);
				}
			}

			public String Pole_Structure_Type
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return pole.StructureType.ToString().Replace('_',' ');
					else
						return String.Empty;
				}
			}

            [System.ComponentModel.Description("\"New\" or \"Existing\"")]
			public String Pole_New_Or_Existing
			{
				get
				{
					// Gives "Existing" whenever both the pole and environment are present, and an
					// empty string otherwise.
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return "Existing";
					else
						return String.Empty;
				}
			}

			public double Pole_Strength_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || env == null)
						return 0;

					// Steel and segmented poles take the manufactured pole strength factor. Other
					// poles take the general pole strength factor.
					if (pole is PPLSteelPole || pole is PPLSegmentedPole)
						return env.GetValueDouble("Manufactured Pole Strength Factor");
					else
                        return env.GetValueDouble("Pole Strength Factor");
                }
			}

			public double Pole_Guy_Strength_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Guy Strength Factor");
					else
						return 0;
				}
			}

			public double Pole_Anchor_Strength_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Anchor Strength Factor");
					else
						return 0;
				}
			}

			public double Pole_Transverse_Wind_Load_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("TransWind LF");
					else
						return 0;
				}
			}

			public double Pole_Wire_Tension_Load_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || env == null)
						return 0;

					// Guyed tangent, angle and junction poles use the transverse tension factor.
					// Unguyed tangent uses the general longitudinal factor, and deadend uses the
					// deadend longitudinal factor. Any other structure type fails a debug check
					// and returns 1.
					if (pole.StructureType == StructureTypes.Guyed_Tangent)
						return env.GetValueDouble("TransTension LF");

					else if (pole.StructureType == StructureTypes.Angle)
						return env.GetValueDouble("TransTension LF");

					else if (pole.StructureType == StructureTypes.Junction)
						return env.GetValueDouble("TransTension LF");

					else if (pole.StructureType == StructureTypes.Unguyed_Tangent)
						return env.GetValueDouble("GeneralLongitude LF");

					else if (pole.StructureType == StructureTypes.Deadend)
						return env.GetValueDouble("DeadendLongitude LF");

					PPLMain.DebugFail("Encountered an unexpected StructureType value");
					return 1;
				}
			}

			[System.ComponentModel.Description("psi or kpa to the nearest whole number")]
			public double Pole_Modulus_Of_Elasticity
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return PsiOrKpa(pole.ModulusOfElasticity);
					else
						return 0;
				}
			}

			public double Pole_Vertical_Load_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Vertical LF");
					else
						return 0;
				}
			}


			public double Pole_Factor_Of_Safety
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || cPoleLoadInfo == null || cPoleLoadInfo == null)
						return 0;

					// Delegates to the load info, passing the pole directly.
					return cPoleLoadInfo.PoleFactorOfSafety(pole);
				}
			}

			public double Pole_Bending_Factor_Of_Safety
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || cPoleLoadInfo == null || cPoleLoadInfo == null)
						return 0;

					return cPoleLoadInfo.PoleBendingFactorOfSafety(cPPLMain, pole);
				}
			}

			public double Pole_Vertical_Factor_Of_Safety
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || cPoleLoadInfo == null || cPoleLoadInfo == null)
						return 0;

					return cPoleLoadInfo.PoleVerticalFactorOfSafety(cPPLMain, pole);
				}
			}

			public String Pole_Installation_Or_Replacement
			{
				get
				{
					PPLEnvironment env = GetEnvironment();
					if (env == null)
						return "Unset";

					String v = env.GetValueString("Installation or Replacement");

					// The match ignores case and checks "INSTAL" first. "replacement" maps to "At
					// Replace (Existing)". Text matching neither is returned unchanged, and no
					// environment gives "Unset".
					if (v.ToUpper().Contains("INSTAL"))
						v = "At Installation (New)";
					else if (v.ToUpper().Contains("REPLA"))
						v = "At Replace (Existing)";

					return v;
				}
			}

			public double Pole_Density
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || cPoleLoadInfo == null)
						return 0;

					// The stored density is multiplied by 12³ = 1728 to go from per cubic inch to
					// per cubic foot. For example, 0.02 becomes 34.56 pcf before any metric
					// conversion.
					return LbsPerFt3OrKgPerM3(pole.GetValueDoubleIfApplicable("Density") * Math.Pow(12, 3));
				}
			}

			public double Pole_Ice_Density
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || cPoleLoadInfo == null)
						return 0;

					// Ice density gets the same ×1728 cubic-inch to cubic-foot step as
					// Pole_Density.
					return LbsPerFt3OrKgPerM3(env.GetValueDouble("Ice Density") * Math.Pow(12, 3));
				}

			}

			[System.ComponentModel.Description("amount of pole lean if any direction")]
			public double Pole_Tilt
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null)
						return 0;

					// LeanAmount in radians is reported in degrees, wrapped into [0, 360).
					return RadiansToDegrees(pole.GetValueDoubleIfApplicable("LeanAmount"));
				}
			}

			[System.ComponentModel.Description("AS/NZS 7000 Strength Reduction Factor")]
			public double ASNZS_Strength_Reduction_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Strength Reduction Factor");
					else
						return 0;
				}
			}
			
			[System.ComponentModel.Description("AS/NZS 7000 Stability Factor")]
			public double ASNZS_Stability_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					 if (pole != null && env != null)
						return pole.AS7000_StabilityFactor();
					else
						return 0;
				}
			}
			
			[System.ComponentModel.Description("AS/NZS 7000 Load Duration Factor")]
			public double ASNZS_Load_Duration_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Load Duration Factor");
					else
						return 0;
				}
			}
			
			[System.ComponentModel.Description("AS/NZS 7000 Immaturity Factor")]
			public double ASNZS_Immaturity_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Immaturity Factor");
					else
						return 0;
				}
			}
			[System.ComponentModel.Description("AS/NZS 7000 Shaving Factor")]
			public double ASNZS_Shaving_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Shaving Factor");
					else
						return 0;
				}
			}
			[System.ComponentModel.Description("AS/NZS 7000 Processing Factor")]
			public double ASNZS_Processing_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Processing Factor");
					else
						return 0;
				}
			}
			[System.ComponentModel.Description("AS/NZS 7000 Degradation Factor")]
			public double ASNZS_Degradation_Factor
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueDouble("Degradation Factor");
					else
						return 0;
				}
			}
			[System.ComponentModel.Description("AS/NZS 7000 Shear Area Mode")]
			public String ASNZS_Shear_Area_Mode
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return env.GetValueString("Shear Area");
					else
						return "";
				}
			}

			[System.ComponentModel.Description("AS/NZS 7000 Combined Bending and Compression")]
			public double ASNZS_Combined_Bending_and_Compression
			{
				get
				{
					try
					{
						// Both percentages are parsed from the capacity report's displayed text
						// and divided by 100, then summed. 62.5 and 10.0 give 0.725. Any missing
						// control or parse failure returns 0.
						double t = Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.PercentAtMCU.Text)) / 100.0;
						double c = Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.PercentVerticalLoad.Text)) / 100.0;
						return t + c;
					}
					catch
					{ return 0; }
				}
			}

			[System.ComponentModel.Description("AS/NZS 7000 Combined Shear and Torsion")]
			public double ASNZS_Combined_Shear_and_Torsion
			{
				get
				{
					try
					{
						// Adds the groundline percentage as a fraction to |torque| ÷ moment
						// capacity, both taken at height 0. Any exception returns 0.
						double p = Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.PercentAtGL.Text)) / 100.0;
						double torque = cPoleLoadInfo.TorqueAtHeight(0);
						double moment = cPoleLoadInfo.BendingMomentCapacityAtHeight(0);
						double v = Math.Abs(torque) / moment;
						return p + v;
					}
					catch
					{ return 0; }
				}
			}

			#region Pole.Sum_*
			private PoleLoadInfo.MCULoadSummary ReportingMCU()
			{
				// Computed once at the worst MCU wind angle with guys, with its load percent
				// replaced by the MCU capacity summary, then cached in cMCU.
				if (cMCU != null)
					return (cMCU);

				cMCU = cPoleLoadInfo.MaximumCapacityUtilizationAtWindAngle(cPoleLoadInfo.worstAngle_MCU_WithGuys);
				cMCU.cLoadPercent = cPoleLoadInfo.CapacitySummaryMCU();

				return cMCU;
			}

			[System.ComponentModel.Description("percent 0-100, 1 place after decimal")]
			public double Sum_MCU
			{
				get
				{
					try
					{
						// The Sum_ values come from the text the capacity report control shows,
						// after Numeric strips units. They therefore match the display, and
						// unparsable text gives 0.
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.PercentAtMCU.Text));
					}
					catch
					{ return 0; }
				}
			}


			[System.ComponentModel.Description("percent 0-100, 1 place after decimal")]
			public double Sum_GLCU
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.PercentAtGL.Text));
					}
					catch
					{ return 0; }
				}
			}


			[System.ComponentModel.Description("percent 0-100, 1 place after decimal")]
			public double Sum_Vertical_Buckling_CU
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.PercentVerticalLoad.Text));
					}
					catch
					{ return 0; }
				}
			}

			[System.ComponentModel.Description("feet or meters, 1 place after decimal")]
			public double Sum_MCU_Height
			{
				get
				{
					try
					{
						// The displayed height is already in feet or meters, so no conversion is
						// applied here.
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.HeightOfMCU.Text));
					}
					catch
					{ return 0; }
				}
			}

			[System.ComponentModel.Description("feet or meters, 1 place after decimal")]
			public double Sum_GLCU_Height
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.HeightOfMaxLoadAtGL.Text));
					}
					catch
					{ return 0; }
				}
			}

			public double Sum_Vertical_Buckling_Constant
			{
				get
				{
					if (cPoleLoadInfo == null)
						return 0;
					// Only load info is checked. The value comes from the analysis constants as
					// stored.
					return cPoleLoadInfo.cLAC.BucklingConstant;
				}
			}

			public double Sum_Vertical_Buckling_Column_Height
			{
				get
				{
					if (GetPole() == null || cPoleLoadInfo == null)
						return 0;
					return InchesAsFeetOrMeters(cPoleLoadInfo.BucklingColumnHeight());
				}
			}

			public double Sum_Vertical_Buckling_Section_Pct_Column_Height
			{
				get
				{
					if (GetPole() == null || cPoleLoadInfo == null)
						return 0;
					// Scales a fraction to a percent: 0.3 becomes 30.
					return cPoleLoadInfo.BucklingPercentColumnHeight() * 100.0;
				}
			}

			public double Sum_Vertical_Buckling_Section_Diameter
			{
				get
				{
					if (GetPole() == null || cPoleLoadInfo == null)
						return 0;
					// Diameter in inches, shown as inches or centimeters.
					double d = cPoleLoadInfo.BucklingSectionDiameter();
					return InchesOrCentimeters(d);
				}
			}

			public double Sum_Vertical_Buckling_Min_GL_Diameter
			{
				get
				{
					if (GetPole() == null || cPoleLoadInfo == null)
						return 0;
					return InchesOrCentimeters(cPoleLoadInfo.Min_Buckling_Diameter_GL());
				}
			}

			public double Sum_Vertical_Buckling_Margin_Of_Safety
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole == null || cPoleLoadInfo == null)
						return 0;

					// The vertical factor of safety multiplied by the pole strength factor from
					// the analysis constants.
					return cPoleLoadInfo.PoleVerticalFactorOfSafety(cPPLMain, pole) * cPoleLoadInfo.cLAC.GetPoleSF(pole);
				}
			}

			/// <summary>
			/// Converts radians to degrees and converts negative values to positive ones
			/// </summary>
			/// <param name="pRad"></param>
			/// <returns></returns>
			public static double RadiansToDegrees(double pRad)
			{
				// Wraps the radians into [0, 2π), converts to degrees rounded to one decimal
				// place, then wraps again, because rounding can turn 359.96 into 360.0, which
				// becomes 0. An input of −π/2 gives 270.0. A NaN input skips the loops and returns
				// 0.
				while (pRad < 0)
					pRad += 2 * Math.PI;


				while (pRad >= 2 * Math.PI)
					pRad -= 2 * Math.PI;

				double d = Math.Round(pRad * 180 / Math.PI, 1);

				while (d < 0)
					d += 360;

				while (d >= 360)
					d -= 360;

				if (double.IsNaN(d))
					return 0;

				return d;

			}

			public double Sum_MCU_Wind_Angle
			{
				get
				{
					try
					{
						// Parsed from the displayed wind angle text. A missing control or
						// unparsable text gives 0.
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.WindAngleOfMaxMCU.Text));
					}
					catch
					{ return 0; }
				}
			}

			public double Sum_GLCU_Wind_Angle
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.WindAngleOfMaxLoadAtGL.Text));
					}
					catch
					{ return 0; }
				}
			}

			public double Sum_Wind_Angle
			{
				get
				{
					// The wind angle from the analysis constants, in radians, normalised to
					// degrees.
					if (cPoleLoadInfo != null)
						return RadiansToDegrees(cPoleLoadInfo.cLAC.cWindAngle);
					else
						return 0;
				}
			}

			public double Sum_MCU_Load_Angle
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.LoadAngleAtMCU.Text));
					}
					catch
					{ return 0; }
				}
			}

			
			public double Sum_GLCU_Load_Angle
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.LoadAngleAtGL.Text));
					}
					catch
					{ return 0; }
				}
			}

            private String Numeric(string pInput)
            {
                // Removes every occurrence of each unit string in array order, then trims, so
                // "12.5 ft" becomes "12.5". Any "m" left anywhere in the text is removed too.
                for (int i = 0; i < cRepItems.Length; i++)
                {
                    pInput = pInput.Replace(cRepItems[i], "");
                }
                return pInput.Trim();
            }

            [System.ComponentModel.Description("reporting angle, determined by the deflection angle at the tip")]
			public double Sum_Reporting_Angle
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole == null || cPoleLoadInfo == null)
						return 0;

					// The reporting angle from the load info, normalised to degrees.
					return RadiansToDegrees(cPoleLoadInfo.ReportingAngle);
				}
			}

			public String Sum_Reporting_Angle_Type
			{
				get
				{
					PPLEnvironment env = GetEnvironment();
					// Returns "none" without an environment. Otherwise it returns the stored
					// ReportingAngleMode string.
					if (env == null)
						return "none";

					return env.GetValueString("ReportingAngleMode");
				}
			}

			public double Sum_Vertical_Buckling_Wind_Angle
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && cPoleLoadInfo != null)
						return RadiansToDegrees(cPoleLoadInfo.WorstWindAngleForVerticalLoad());
					else
						return 0;
				}
			}

			public double Sum_Bending_Moment_GL
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.MomentAtGL.Text));
					}
					catch
					{ return 0; }
				}
			}


			public double Pole_Overturn_Moment
			{
				get
				{
                    try
					{
						// A missing pole makes this call throw, and the catch returns 0. A zero
						// moment returns 0 before any conversion. Otherwise foot-pounds are
						// converted to newton-meters under metric.
						double v = GetPole().OverturnMoment();
						if (v == 0)
							return 0;

						if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
							return PPLGridModel.Attribute.FootPoundsToNewtonMeters(v);

						return v;
					}
					catch 
					{ return 0; }
                }
			}

			[System.ComponentModel.Description("soil class")]
			public String Pole_Soil_Class
			{
				get
				{
					PPLPole pole = GetPole();
					if (pole != null)
						return pole.GetValueString("SoilClass");
					else
						return "";
				}

			}

			public double Sum_Bending_Moment_Max
			{
				get
				{
					try
					{
						return Convert.ToDouble(Numeric(cPPLMain.cCapReport.poleCapacitySummary1.MomentAtMCU.Text));
					}
					catch
					{ return 0; }
				}
			}

			[System.ComponentModel.Description("lbs or newtons vertical load at buckling height")]
			public double Sum_Vertical_Buckling_Load
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return PoundsOrNewtons(cPoleLoadInfo.VerticalLoadAtHeight(cPoleLoadInfo.BucklingColumnHeight()).cForceVertical);
					else
						return 0;
				}
			}

			public double Sum_Vertical_Buckling_Capacity
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();
					if (pole != null && env != null)
						return PoundsOrNewtons(cPoleLoadInfo.VerticalCapacity());
					else
						return 0;
				}
			}

			[System.ComponentModel.Description("\"Adequate\", \"Near Capacity\", \"Fail\"")]
			public String Sum_Pole_Status
			{
				get
				{
					PPLPole pole = GetPole();
					PPLEnvironment env = GetEnvironment();

					LoadAnalysisConstants.GUY_STATUS status;
					// Starts as "N/A", which is kept when there are no analysis constants. An
					// unguyed pole gives "Unguyed". A guyed pole maps its guy status to text, and
					// statuses the switch does not list, such as ANCHORS_ADEQUATE, keep "N/A".
					String t = "N/A";

					if (cPoleLoadInfo != null && cPoleLoadInfo.cLAC != null)
					{
						if (cPoleLoadInfo.cLAC.PoleIsGuyed())
						{
							status = cPoleLoadInfo.cLAC.GetGuyStatus(cPoleLoadInfo);
							switch (status)
							{
								case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_ADEQUATE:
									t = "Guy Wires Adequate";
									break;
								case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_INADEQUATE:
									t = "Guy Wires Inadequate";
									break;
								case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_NEAR_CAPACITY:
									t = "Guy Wires Near Capacity";
									break;
								case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_AT_CAPACITY:
									t = "Guy Wires at Capacity";
									break;
								case LoadAnalysisConstants.GUY_STATUS.ANCHORS_INADEQUATE:
									t = "Anchors Inadequate";
									break;
								case LoadAnalysisConstants.GUY_STATUS.ANCHORS_NEAR_CAPACITY:
									t = "Anchors Near Capacity";
									break;
								case LoadAnalysisConstants.GUY_STATUS.ANCHORS_AT_CAPACITY:
									t = "Anchors at Capacity";
									break;
								case LoadAnalysisConstants.GUY_STATUS.STRUT_FAILURE:
									t = "Strut Failure";
									break;
								case LoadAnalysisConstants.GUY_STATUS.FAILED_TO_SOLVE:
									t = "Guys Not Solved";
									break;
							}
						}
						else
						{
							t = "Unguyed";
						}
					}
					return t;
				}
			}

			public String Sum_Anchor_Status
			{
				get
				{
					if (cPoleLoadInfo == null)
						return String.Empty;
					return cPoleLoadInfo.AnchorStatus(PoleLoadInfo.STATUS_TYPE.SHORT);
				}
			}

			public String Sum_Guy_Wire_Status
			{
				get
				{
					if (cPoleLoadInfo == null)
						return String.Empty;

					// No guys, proof test, adequate wires and adequate anchors all give
					// "Adequate". Any other status falls through to the short guy system status
					// text.
					LoadAnalysisConstants.GUY_STATUS gs = cPoleLoadInfo.cLAC.GetGuyStatus(cPoleLoadInfo);
					switch (gs)
					{
						case LoadAnalysisConstants.GUY_STATUS.PROOF_TEST:
						case LoadAnalysisConstants.GUY_STATUS.NO_GUYS:
						case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_ADEQUATE:
						case LoadAnalysisConstants.GUY_STATUS.ANCHORS_ADEQUATE:
							return "Adequate";
					}

					return cPoleLoadInfo.GuySystemStatus(PoleLoadInfo.STATUS_TYPE.SHORT);
				}
			}

			public String Sum_Guy_Strut_Status
			{
				get
				{
					if (cPoleLoadInfo == null)
						return String.Empty;

					LoadAnalysisConstants.GUY_STATUS gs = cPoleLoadInfo.cLAC.GetGuyStatus(cPoleLoadInfo);
					// Only a strut failure status gives "Strut Fail". Everything else is
					// "Adequate".
					if (gs == LoadAnalysisConstants.GUY_STATUS.STRUT_FAILURE)
						return "Strut Fail";
					else
						return "Adequate"; 
				}
			}

			public String Sum_Guy_Status
			{
				get
				{
					if (cPoleLoadInfo == null)
						return String.Empty;
					return cPoleLoadInfo.GuySystemStatus(PoleLoadInfo.STATUS_TYPE.SHORT);
				}
			}

			public String Sum_Guy_System_Status
			{
				get
				{
					if (cPoleLoadInfo == null)
						return String.Empty;
					return cPoleLoadInfo.GuySystemStatus(PoleLoadInfo.STATUS_TYPE.SHORT);
				}
			}

			[System.ComponentModel.Description("Yes or No")]
			public String Sum_Guy_Solved
			{
				get
				{
					if (cPoleLoadInfo == null)
						return "No";
					// "No" when there is no load info or when the short status text contains "Not
					// Solved". Otherwise "Yes".
					if (cPoleLoadInfo.GuySystemStatus(PoleLoadInfo.STATUS_TYPE.SHORT).Contains("Not Solved"))
						return "No";
					return "Yes";
				}
			}

			#endregion


		}

		/// <summary>
		/// Anchor Reporting Items
		/// </summary>
		public class Anchor:ReportingUnitsConversion
		{
			private PPLAnchor cAnchor;
			private PoleLoadInfo cPoleLoadInfo;

			/// <summary>
			/// A null anchor is allowed so the schema loop can read property types. With a null
			/// anchor, every getter below returns 0 or String.Empty.
			/// </summary>
			public Anchor(PPLAnchor pAnchor, PoleLoadInfo pPoleLoadInfo)
			{
				cAnchor = pAnchor;
				cPoleLoadInfo = pPoleLoadInfo;
			}

			public String Owner
			{
				get
				{
					if (cAnchor == null) return String.Empty;
					return cAnchor.GetValueString("Owner");
				}
			}

            public double RodLengthAGL
            {
                get
                {
                    if (cAnchor == null) return 0;
                    // Truss anchors have no rod above ground, so their rod length and diameter
                    // report 0.
                    if (cAnchor.IsTrussAnchor())
                        return 0;
                    return InchesOrCentimeters(cAnchor.GetValueDouble("RodLengthAboveGLInInches"));
                }
            }

            public double RodDiameter
			{
				get
				{
					if (cAnchor == null) return 0;
                    if (cAnchor.IsTrussAnchor())
                        return 0;
					return InchesOrCentimeters(cAnchor.GetValueDouble("RodDiameterInInches"));
				}
			}

			public double RodStrength
			{
				get
				{
					if (cAnchor == null) return 0;
					return PoundsOrNewtons(cAnchor.GetValueDouble("RodStrength"));
				}
						
			}

			public double HoldingStrength
			{
				get
				{
					if (cAnchor == null) return 0;
					return PoundsOrNewtons(cAnchor.GetValueDouble("HoldingStrength"));
				}

			}

			public String Description
			{
				get
				{
					if (cAnchor == null)
						return String.Empty;
					// Truss anchors report the fixed text "Guy Truss Assembly" instead of their
					// own description.
					if (cAnchor.IsTrussAnchor())
						return "Guy Truss Assembly";
					return cAnchor.DescriptionString;
				}

			}

			public double Capacity_Allowable
			{
				get
				{
					if (cPoleLoadInfo == null || cAnchor == null)
						return 0;
					PPLAnchor.AnchorReportingSummary summary = cPoleLoadInfo.GetAnchorReportingSummary(cAnchor);
					// A missing summary gives NaN, not 0, so the cell and its token read "NaN". A
					// missing anchor or load info gives 0.
					if (summary == null)
						return double.NaN;
					return PoundsOrNewtons(summary.cAllowableCapacity);
				}
			}

			public double Capacity_Rated
			{
				get
				{
					if (cAnchor == null) return 0;
					return PoundsOrNewtons(cAnchor.GetValueDouble("RodStrength"));
				}
			}

			public double Capacity_Consumed
			{
				get
				{
					if (cAnchor == null) return 0;
					PPLAnchor.AnchorReportingSummary summary = cPoleLoadInfo.GetAnchorReportingSummary(cAnchor);
					if (summary == null)
						return double.NaN;
					return PoundsOrNewtons(summary.cReportingCapacityUsed);
				}
			}

			public double Capacity_Consumed_Max
			{
				get
				{
					if (cAnchor == null) return 0;
					PPLAnchor.AnchorReportingSummary summary = cPoleLoadInfo.GetAnchorReportingSummary(cAnchor);
					if (summary == null)
						return double.NaN;
					// The overload factor defaults to 1 and is replaced by the applied guy tension
					// factor when the analysis constants exist. 1000 lbs with a factor of 1.5
					// reports 1500 lbs before any metric conversion.
					double overLoadFactor = 1;
					if (cPoleLoadInfo != null && cPoleLoadInfo.cLAC != null)
						overLoadFactor = cPoleLoadInfo.cLAC.GetAppliedGuyTensionOLF();
					return PoundsOrNewtons(summary.cReportingMaxCapacityUsed * overLoadFactor);
				}
			}

			public double Angle
			{
				get
				{
					if (cAnchor == null) return 0;
					// CoordinateA is in radians and is reported as degrees in [0, 360).
					return ReportParameters.RadiansToDegrees(cAnchor.CoordinateA);
				}
			}

			public double Offset
			{
				get
				{
					if (cAnchor == null) return 0;
					// CoordinateX is the anchor offset in inches, reported as feet or meters.
					return InchesAsFeetOrMeters(cAnchor.CoordinateX);
				}
			}

			public String Status
			{
				get
				{
					if (cAnchor == null)
						return String.Empty;

					PPLAnchor.AnchorReportingSummary summary = cPoleLoadInfo.GetAnchorReportingSummary(cAnchor);
					if (summary == null)
						return String.Empty;

					return summary.AnchorReportingStatusString;
				}
			}

			public double StrengthFactor
			{
				get
				{
					if (cPoleLoadInfo == null)
						return 0;
					// Read from the analysis constants and not converted.
					return cPoleLoadInfo.cLAC.AnchorSF;
				}
			}

			public string Guid
			{
				get
				{
					if (cAnchor == null)
						return string.Empty;
					// The anchor's Guid as text, which lets rows in the Guy table refer to it
					// through GuidOfAnchor.
					return cAnchor.Guid.ToString();
				}
			}
		}

		/// <summary>
		/// Strut Reporting Items
		/// </summary>
		private class Strut:ReportingUnitsConversion
		{
			private PPLGuyBrace cGuy;
			private PoleLoadInfo cPoleLoadInfo;
			private PPLGuyBrace.GuyBraceReportingSummary cGuySummary;

			/// <summary>
			/// The summary is only read by the applied-load getters. ReportItems passes it together
			/// with the guy, and with nulls only when building the schema.
			/// </summary>
			public Strut(PPLGuyBrace pGuy, PPLGuyBrace.GuyBraceReportingSummary pGuySummary, PoleLoadInfo pPoleLoadInfo)
			{
				cGuy = pGuy;
				cPoleLoadInfo = pPoleLoadInfo;
				cGuySummary = pGuySummary;
			}

			public double StrutLength
			{
				get
				{
					if (cGuy == null) return 0;
					// Inches are divided by 12 before FeetOrMeters. A 96 inch strut reports 8
					// feet.
					return FeetOrMeters(cGuy.GetValueDouble("StrutLengthInInches")/12);
				}
			}

			public double StrutDiameter
			{
				get
				{
					if (cGuy == null) return 0;
					return InchesOrCentimeters(cGuy.GetValueDouble("StrutDiameter"));
				}
			}

			public double StrutHeight
			{
				get
				{
					if (cGuy == null) return 0;
					// Stored heights are measured from the butt, so subtracting the setting depth
					// gives height above ground: 300 in minus 72 in is 228 in, or 19 ft. Any
					// exception, such as a guy without a pole, returns 0.
					try 
					{ return FeetOrMeters((cGuy.GetValueDouble("StrutHeightInInches")-cGuy.GetPole().SettingDepth) / 12); }
					catch
					{ return 0; }
				}
			}

            public double LowerStrutHeight
            {
                get
                {
                    if (cGuy == null) return 0;
                    try
                    { return FeetOrMeters((cGuy.GetValueDouble("LowerStrutHeightInInches") - cGuy.GetPole().SettingDepth) / 12); }
                    catch
                    { return 0; }
                }
            }

            public double Angle
			{
				get
				{
					if (cGuy == null) return 0;
					// The angle comes from the guy's parent anchor, not from the guy.
					return ReportParameters.RadiansToDegrees(cGuy.Parent.CoordinateA);
				}
			}

			public double StrutCapacity
			{
				get
				{
					if (cGuy == null) return 0;
					return PoundsOrNewtons(cGuy.GetValueDouble("StrutCapacity"));
				}

			}

			public double StrutTotalAppliedLoad
			{
				get
				{
					if (cGuy == null) return 0;
					// Uses the total applied load from the summary. StrutMaxAppliedLoad below uses
					// the maximum instead.
					return PoundsOrNewtons(cGuySummary.GetTotalAppliedStrutLoadLbs(cPoleLoadInfo));
				}
			}

			public double StrutMaxAppliedLoad
			{
				get
				{
					if (cGuy == null) return 0;
					return PoundsOrNewtons(cGuySummary.GetMaxAppliedStrutLoadLbs(cPoleLoadInfo));
				}
			}

			public double StrengthFactor
			{
				get
				{
					if (cPoleLoadInfo == null)
						return 0;
					// Reports the anchor strength factor from the analysis constants.
					return cPoleLoadInfo.cLAC.AnchorSF;
				}
			}

			public String GuidOfGuy
			{
				get
				{
					if (cGuy == null)
						return String.Empty;
					return cGuy.Guid.ToString();
				}
			}

		}


		/// <summary>
		/// Guy Brace Reporting Items
		/// </summary>
		private class Guy:ReportingUnitsConversion
		{
			private PPLGuyBrace cGuy;
			private PPLGuyBrace.GuyBraceReportingSummary cGuySummary;
			private PoleLoadInfo cPoleLoadInfo;

			/// <summary>
			/// Built once per guy in the constructor loop, with the summary looked up for that guy.
			/// </summary>
			public Guy(PPLGuyBrace pGuy, PPLGuyBrace.GuyBraceReportingSummary pGuySummary, PoleLoadInfo pPoleLoadInfo)
			{
				cGuy = pGuy;
				cGuySummary = pGuySummary;
				cPoleLoadInfo = pPoleLoadInfo;
			}

			public String Description
			{
				get
				{
					if (cGuy == null) return String.Empty;
					return cGuy.DescriptionString;
				}
			}

			public String Type
			{
				get
				{
					if (cGuy == null) return String.Empty;
					return cGuy.TypeString;
				}
			}

			public String Owner
			{
				get { if (cGuy == null) return String.Empty; return cGuy.GetValueString("Owner"); }
			}

			public double Capacity_Rated
			{
				get { if (cGuy == null) return 0; return PoundsOrNewtons(cGuy.GetValueDouble("RTS Strength")); }
			}

			public double Capacity_Allowable
			{
				get { 
					if (cGuySummary == null) return 0; 
					return PoundsOrNewtons(cGuySummary.cAllowableCapacityLbs);
				}
			}

			public double Capacity_Consumed
			{
				get
				{
					if (cGuySummary == null) return 0; 
					// Reports the summary's maximum applied tension. Capacity_Consumed_Max
					// multiplies the same value by the overload factor.
					return PoundsOrNewtons(cGuySummary.cMaxTensionApplied);
				}
			}

			public double Capacity_Consumed_Max
			{
				get
				{
					if (cGuySummary == null) return 0;
					double overLoadFactor = 1;
					if (cPoleLoadInfo != null && cPoleLoadInfo.cLAC != null)
						overLoadFactor = cPoleLoadInfo.cLAC.GetAppliedGuyTensionOLF();
					return PoundsOrNewtons(cGuySummary.cMaxTensionApplied * overLoadFactor);
				}
			}

			public double Diameter
			{
				get
				{
					if (cGuy == null) return 0;
					return InchesOrMillimeters(cGuy.GetValueDouble("Diameter"));
				}
			}

			public double Height
			{
				get
				{
					if (cGuy == null) return 0;
					if (cGuySummary == null) return 0;
					// Guying height in inches above groundline, reported as feet or meters.
					return InchesAsFeetOrMeters(cGuySummary.cGuyingHeightInches);
				}
			}

            public double HeightAtOtherEnd
            {
                get
                {
                    if (cGuy == null)
                        return 0;
                    if (cGuySummary == null)
                        return 0;

                    // By default the other end is at ground level, since the delta is minus the
                    // height. Only "Span/Head" guys use the stored delta instead: a height of 360
                    // in with a delta of −24 in gives 336 in, or 28 ft.
                    double heightAGL = cGuySummary.cGuyingHeightInches;
                    double deltaToOtherEnd = -heightAGL;
                    if ( cGuy.TypeString == "Span/Head" )
                        deltaToOtherEnd = cGuy.GetValueDouble("DeltaHeightInInches");
                    double deltaToOtherEndAGL = (heightAGL+deltaToOtherEnd);

                    return InchesAsFeetOrMeters(deltaToOtherEndAGL);
                }
            }

			public double InclineAngle
			{
				get
				{
					if (cGuy == null) return 0;
					// Casts the parent to an anchor and the anchor's parent to a pole. It calls
					// SetInclinationAngle on the guy with the pole's setting depth before reading
					// the angle, so reading this property calls a setter on the guy. Radians
					// become degrees with no wrapping.
					PPLAnchor anchor = (PPLAnchor)cGuy.Parent;
					if (anchor == null) return 0;
					PPLPole pole = (PPLPole)anchor.Parent;
					if (pole == null) return 0;
					cGuy.SetInclinationAngle(pole.SettingDepth);
					return cGuy.InclinationAngle()*180/Math.PI;
				}
			}

			public double PreTension
			{
				get
				{
					if (cGuy == null) return 0;
					return PoundsOrNewtons(cGuy.GetValueDouble("PreTension"));
				}
			}

			public double TensionAllowable
			{
				get
				{
					if (cGuySummary == null) return 0;
					return PoundsOrNewtons(cGuySummary.cAllowableCapacityLbs);
				}
			}

			public double TensionAppliedTotal
			{
				get
				{
					if (cGuySummary == null) return 0;
					return PoundsOrNewtons(cGuySummary.TensionAppliedTotal);
				}
			}

			public double TensionAppliedHorizontal
			{
				get
				{
					if (cGuySummary == null) return 0;
					return PoundsOrNewtons(cGuySummary.TensionAppliedHorizontal);
				}
			}

			public double TensionHorizontalResolved
			{
				get
				{
					if (cGuySummary == null) return 0;
					PPLMain.DebugAssert(cPoleLoadInfo != null);
					// Without load info, the raw horizontal force is returned with no resolving
					// and no unit conversion.
					if (cPoleLoadInfo == null)
						return cGuySummary.HorizontalForce();

					LoadComponent force = new LoadComponent();
					// Wraps the horizontal force at the guy's angle in a load component, so the
					// load info can project it onto the reporting angle.
					force.AddHorizontalForce(cGuySummary.cGuyAngle, cGuySummary.HorizontalForce(), 1);

					return PoundsOrNewtons(cPoleLoadInfo.ResolveToReportingAngle(force));
				}
			}

			public double TensionAppliedVertical
			{
				get
				{
					if (cGuySummary == null) return 0;
					return PoundsOrNewtons(cGuySummary.TensionAppliedVertical);
				}
			}

			public double LeadLength
			{
				get
				{
					if (cGuy == null) return 0;
					// The lead length is the parent anchor's X coordinate in inches.
					return InchesAsFeetOrMeters(((PPLAnchor)cGuy.Parent).CoordinateX);
				}
			}

			public double LeadAngle
			{
				get
				{
					if (cGuy == null) return 0;
					// Uses the anchor's real-world angle, not CoordinateA as the Anchor table
					// does.
					return ReportParameters.RadiansToDegrees(((PPLAnchor)cGuy.Parent).GetRealWorldCoordinateA());
				}
			}

			public double ModulusOfElasticity
			{
				get
				{
					if (cGuy == null || cGuySummary == null) return 0;
					return PsiOrKpa(cGuySummary.cModulusOfElasticity);
				}
			}

			public double RTSstrength
			{
				get
				{
					if (cGuy == null || cGuySummary == null) return 0;
					return PoundsOrNewtons(cGuySummary.cRatedTensileStrengthLbs);
				}
			}

			public double RestingLength
			{
				get
				{
					if (cGuy == null || cGuySummary == null) return 0;
					return InchesAsFeetOrMeters(cGuySummary.cLengthResting);
				}
			}

			public double StretchAtCurrentTension
			{
				get
				{
					if (cGuy == null || cGuySummary == null) return 0;
					return InchesOrCentimeters(cGuySummary.StretchAtCurrentTension);
				}
			}

            public double Weight
			{
				get
				{
					if (cGuy == null)
						return 0;

                    // Pounds per inch become pounds per foot or kilograms per meter.
                    return PoundsPerInchAsPoundsPerFootOrKilogramsPerMeter(cGuy.GetValueDouble("PoundsPerInch"));
				}
			}
			
			public double Wind_Angle
			{
				get
				{
					if (cGuySummary == null) return 0;
					// The summary's reporting wind angle, normalised to degrees.
					return ReportParameters.RadiansToDegrees(cGuySummary.ReportingWindAngle);
				}
			}

			public String Status
			{
				get
				{
					if (cGuySummary == null)
						return String.Empty;

					return cGuySummary.ReportingStatus;
				}
			}

			public double MomentFromLeaning
			{
				get
				{
					if (cGuy == null) return 0;
					// Each moment getter builds and fills its own ElementInfo, so filling one Guy
					// row calls FillElementInfo once for each of the five moment columns.
					ElementInfo ei = new ElementInfo();
					cGuy.FillElementInfo(ei, cPoleLoadInfo);
					PPLMain.DebugAssert(ei.Type != "Unset");
					if (ei == null)
						return 0;
					return ei.MomentFromLeaning;
				}
			}

			public double MomentFromTension
			{
				get
				{
					if (cGuy == null) return 0;
					// The ElementInfo is filled from the guy and its tension moment is returned.
					ElementInfo ei = new ElementInfo();
					cGuy.FillElementInfo(ei, cPoleLoadInfo);
					if (ei == null)
						return 0;
					// The override changes only the Description of this temporary ElementInfo. The
					// moment returned does not depend on it.
					if (cGuy.cDescriptionOverride != String.Empty)
						ei.Description = cGuy.cDescriptionOverride;
					return ei.MomentFromTension;
				}
			}

			public double MomentFromOffset
			{
				get
				{
					if (cGuy == null) return 0;
					ElementInfo ei = new ElementInfo();
					cGuy.FillElementInfo(ei, cPoleLoadInfo);
					PPLMain.DebugAssert(ei.Type != "Unset");
					if (ei == null)
						return 0;
					return ei.MomentFromOffset;
				}
			}

			public double MomentFromWind
			{
				get
				{
					if (cGuy == null) return 0;
					ElementInfo ei = new ElementInfo();
					cGuy.FillElementInfo(ei, cPoleLoadInfo);
					PPLMain.DebugAssert(ei.Type != "Unset");
					if (ei == null)
						return 0;
					return ei.MomentFromWind;
				}
			}

			public double MomentSumAtGL
			{
				get
				{
					if (cGuy == null) return 0;
					ElementInfo ei = new ElementInfo();
					cGuy.FillElementInfo(ei, cPoleLoadInfo);
					PPLMain.DebugAssert(ei.Type != "Unset");
					if (ei == null)
						return 0;
					return ei.MomentSumAtGL;
				}
			}


			public double StrengthFacor
			{
				get
				{
					if (cGuySummary == null) return 0;
					// Strength factor stored on the guy summary, not read from the analysis
					// constants.
					return cGuySummary.cGuyStrengthFactor;
				}
			}

			public double PercentSolid
			{
				get
				{
					if (cGuy == null)
						return 0;

					// Returned as stored, with no unit conversion.
					return cGuy.GetValueDouble("PercentSolid");
				}
			}
			public string Guid
			{
				get
				{
					if (cGuy == null)
						return string.Empty;
					return cGuy.Guid.ToString();
				}
			}

			public string GuidOfAnchor
			{
				get
				{
					if (cGuy == null || cGuy.Parent == null)
						return string.Empty;
					// The Guid of the parent anchor. It matches the Anchor table's Guid column for
					// the same anchor.
					return cGuy.Parent.Guid.ToString();
				}
			}
		}

		public class LoadCentroid:ReportingUnitsConversion
		{
			/// <summary>
			/// Never null after construction, because the constructor substitutes an empty
			/// centroid.
			/// </summary>
			private PoleLoadInfo.LoadCentroid cLc;
			private PoleLoadInfo cPoleLoadInfo;

			public LoadCentroid(PoleLoadInfo.LoadCentroid pLc, PoleLoadInfo pPoleLoadInfo)
			{
				cLc = pLc;
				
				if (cLc == null)
					cLc = new PoleLoadInfo.LoadCentroid(null, null);

				cPoleLoadInfo = pPoleLoadInfo;
			}

			public double Height
			{
				get
				{
					// Height above groundline in inches, shown as feet or meters.
					return InchesAsFeetOrMeters(cLc.cHeightAboveGLinInches);
				}
			}

			public String Type
			{
				get
				{
					return cLc.cType;
				}
			}

			public String Description
			{
				get
				{
					return cLc.cDescription;
				}
			}

			public double Percent_MCU
			{
				get
				{
					// Percentages are passed through unchanged, with no unit handling.
					return cLc.cPercentMaxCU;
				}
			}

			public double Percent_GLCU
			{
				get
				{
					return cLc.cPercentGLCU;
				}
			}

			public double Percent_VerticalCU
			{
				get
				{
					return cLc.cPercentVertCU;
				}
			}
		}

		/// <summary>
		/// The attributes associated with each element
		/// </summary>
		public class ElementInfo
		{
			/// <summary>
			/// The string fields start as "Unset". FillElementInfo is expected to overwrite Type,
			/// which ReportItems checks in debug. Priority holds the pass number from the ordering
			/// loop.
			/// </summary>
			private int cPriority;
			private double cLeadAngle;
			private String cType = "Unset";
			private String cSubType = "Unset";
			private String cDescription = "Unset";
			private String cOwner = "Unset";

			private String cNoteAuthor = "Unset";
			private String cNoteDate = "Unset";
			private String cNoteContents = "Unset";

			public String Description
			{
				get { return cDescription; }
				set { cDescription = value; }
			}

			public String Type
			{
				get { return cType; }
				set { cType = value; }
			}
			
			public String SubType
			{
				get { return cSubType; }
				set { cSubType = value; }
			}

			public String Owner
			{
				get { return cOwner; }
				set { cOwner = value; }
			}

			public int Priority
			{
				get { return cPriority; }
				set { cPriority = value; }
			}

			/// <summary>
			/// Numeric auto-properties stay 0 unless FillElementInfo sets them.
			/// </summary>
			public double AttachHeight { get; set; }

			public double OtherEndHeight { get; set; }

			public double Sag { get; set; }

			public double Offset { get; set; }

			public double GapToPole { get; set; }

			public double OffsetAngle { get; set; }

			public double RotateAngle { get; set; }

			public double InclineAngle { get; set; }

			public double CableDiameter { get; set; }

			public double CableModulusOfElasticity { get; set; }

			public double CableRTSstrength { get; set; }

			public double CableAllowableTension { get; set; }

			public double CableInitialTension { get; set; }

			public double CableRequiredTension { get; set; }

			public double CableAppliedTension { get; set; }
			       
			/// <summary>
			/// Like the other string fields, this starts as "Unset" and keeps that value if
			/// FillElementInfo never sets it.
			/// </summary>
			private String cSagTensionType = "Unset";
			public String SagTensionType
			{
				get { return cSagTensionType; }
				set { cSagTensionType = value; }
			}


			public double SagMinimum { get; set; }

			public double SagNominal { get; set; }

			public double SagMaximum { get; set; }

			public bool Bundled { get; set; }

			public double WindDragCoef { get; set; }

			public double LeadAngle 
			{
				get { return cLeadAngle; }
				set 
				{
					// Rounds to one decimal place, then wraps into [0, 360). −30.04 becomes 330.0,
					// and 725 becomes 5.
					cLeadAngle = Math.Round(value,1);

					while (cLeadAngle < 0)
						cLeadAngle += 360;

					while (cLeadAngle >= 360)
						cLeadAngle -= 360;
				} 
			}

            public double UnitWeight { get; set; }

			public double UnitHeight { get; set; }

			public double UnitWidth { get; set; }

			public double UnitDiameter { get; set; }

			public double UnitLength { get; set; }

			public double ShapeFactor { get; set; }

            public double CableWeightPerUnitLength { get; set; }

			public double CableLengthLead { get; set; }

			public double CableLengthTotal { get; set; }

			public double Tension { get; set; }

			public double GuyLengthAtMcu  { get; set; }

			public double MomentFromLeaning  { get; set; }

			public double MomentFromTension  { get; set; }

			public double MomentFromOffset  { get; set; }

			public double MomentFromWind  { get; set; }

			public double MomentSumAtGL  { get; set; }

			public double ShearLoad  { get; set; }

			public double PercentAppliedLoad  { get; set; }

			public double PercentAppliedMoment  { get; set; }

			public double PercentPoleMomentCapacity  { get; set; }
			
			public double BendingStress  { get; set; }

			public double VerticalLoad  { get; set; }

			public double VerticalStress  { get; set; }

			public double TotalStress  { get; set; }

			public double PercentPoleStressCapacity  { get; set; }


			public string NoteAuthor
			{
				get { return cNoteAuthor; }
				set { cNoteAuthor = value; }
			}

			public string NoteDate
			{
				get { return cNoteDate; }
				set { cNoteDate = value; }
			}

			public string NoteContents
			{
				get { return cNoteContents; }
				set { cNoteContents = value; }
			}

		}





	}
}
