/*
 * Stores a free-form note (rich text plus a small spreadsheet) as an element in the element tree,
 * and moves it between the editor dialog, the stored attributes and report output. Create and Edit
 * open the notes form and copy the form's encoded rich text, grid and split position back into the
 * attributes only when the form reports a change. While the form is open or the grid is
 * recalculated, a static external data source on the form is set to a nested TokenParser.
 * TokenParser offers the attributes of the note's ancestors as tokens and later resolves those
 * tokens to current values. Report output converts the stored rich text to plain text or document
 * paragraphs and renders the non-empty part of the grid as a table.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using OBRAVO_RTF_Support;

namespace LanlaNex
{
	public class PPLNotes : PPLElement
	{
		public static string        SchemaKey                                               = "Notes";

		/// <summary>
		/// Notes may hold nested notes and linked URIs as children.
		/// </summary>
		public PPLNotes(PPLSchema pSchema) : base(pSchema)
		{
			LegalChildren_Add(typeof(PPLNotes));
			LegalChildren_Add(typeof(PPLLinkedURI));
		}

		/// <summary>
		/// A note adds no wind area, weight or 3D geometry, so its load and mesh methods return
		/// zero or do nothing.
		/// </summary>
		public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			return 0;
		}

		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			return 0;
		}

		public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
		}

		public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
		}

		public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
		{
			// The form is disposed when the using block ends, after its edited values have been
			// read.
			using (OCalcNotesEditor.NotesForm lNotesForm = new OCalcNotesEditor.NotesForm())
			{
				DialogResult lResult = DialogResult.Cancel;

				try
				{
					lNotesForm.Text = "O-Calc® Pro Note";
					lNotesForm.StartPosition = FormStartPosition.Manual;
					pParentWindow.SetToolFormPosition(lNotesForm, false);

					// The date is taken before the dialog opens, so a note started before midnight
					// keeps that day's date.
					string lTimeLine = DateTime.Now.ToShortDateString();

					lNotesForm.notesControl1.toolStripTextBoxDescription.Text = "Note (" + Environment.UserName + ")";
					// Starting with empty rich text and an empty grid gives a blank note.
					lNotesForm.SetEncodedData("", "");

					try
					{
						// The data source is static on the form type, so it is cleared first to
						// drop any parser left from another note. A parser is only set for notes
						// outside the catalog, because token lookup walks the parent chain.
						OCalcNotesEditor.NotesForm.cExternalDataSource = null;

						if (IsInCatalog() == false)
						{
							OCalcNotesEditor.NotesForm.cExternalDataSource = new TokenParser(this);
						}

						lNotesForm.ShowDialog();

						OCalcNotesEditor.NotesForm.cExternalDataSource = null;
					}
					catch (Exception lException)
					{
						PPLMain.LogException(lException);
					}

					// Attributes are written only when the form reports a change; closing without
					// edits returns Cancel. Only creation stamps Author and Date with the current
					// user and short date.
					if (lNotesForm.cDataHasChanged == true)
					{
						this.DescriptionString = lNotesForm.notesControl1.toolStripTextBoxDescription.Text;

						this.SetValue("Author", Environment.UserName);
						this.SetValue("Date", lTimeLine);

						string lContents = lNotesForm.GetEncodedRtf();
						this.SetValue("Contents", lContents);

						string lGridContents = lNotesForm.GetEncodedSpreadSheet();
						this.SetValue("Grid", lGridContents);

						this.SetValue("SplitPercent", lNotesForm.cSplitPercent);
						lResult = DialogResult.OK;
					}
				}
				catch (Exception lException)
				{
					PPLMain.LogException(lException);
				}

				return lResult;
			}
		}

		
		public void WriteToDocument(MigraDocCore.DocumentObjectModel.Document pDocument)
		{
			// Writes Owner, Author and Date lines, then the contents as plain text. A RichTextBox
			// strips the formatting, and its Rtf setter throws ArgumentException when the stored
			// text is not valid RTF.
			pDocument.LastSection.AddParagraph("\n");

			var lText = "Owner:" + this.GetValueString("Owner");
			pDocument.LastSection.AddParagraph(lText);
			lText = "Author:" + this.GetValueString("Author");
			pDocument.LastSection.AddParagraph(lText);
			lText = "Date:" + this.GetValueString("Date");
			pDocument.LastSection.AddParagraph(lText);

			using (RichTextBox rtbox = new RichTextBox())
			{
				lText = "Contents:";
				pDocument.LastSection.AddParagraph(lText);
				rtbox.Rtf = this.GetValueString("Contents");
				pDocument.LastSection.AddParagraph(rtbox.Text);
			}
		}

		public DialogResult Edit(PPLMain pParentWindow)
		{
			// Unlike creation, editing leaves Author and Date as they were and only updates
			// description, contents, grid and split position.
			using (OCalcNotesEditor.NotesForm lNotesForm = new OCalcNotesEditor.NotesForm())
			{
				DialogResult lResult = DialogResult.Cancel;

				try
				{
					lNotesForm.StartPosition = FormStartPosition.Manual;
					pParentWindow.SetToolFormPosition(lNotesForm, false);

					// The split position is loaded before SetEncodedData, the same order in which
					// creation and editing save it.
					lNotesForm.cSplitPercent = this.GetValueDouble("SplitPercent");
					string lContents = this.GetValueString("Contents");
					string lGridContents = this.GetValueString("Grid");
					lNotesForm.SetEncodedData(lContents, lGridContents);
					lNotesForm.notesControl1.toolStripTextBoxDescription.Text = this.DescriptionString;
					lNotesForm.Text = "O-Calc® Pro Note";

					try
					{
						OCalcNotesEditor.NotesForm.cExternalDataSource = null;

						if (IsInCatalog() == false)
						{
							OCalcNotesEditor.NotesForm.cExternalDataSource = new TokenParser(this);
						}

						lNotesForm.ShowDialog();

						OCalcNotesEditor.NotesForm.cExternalDataSource = null;
					}
					catch (Exception lException)
					{
						PPLMain.LogException(lException);
					}

					if (lNotesForm.cDataHasChanged == true)
					{
						this.DescriptionString = lNotesForm.notesControl1.toolStripTextBoxDescription.Text;

						lContents = lNotesForm.GetEncodedRtf();
						this.SetValue("Contents", lContents);

						lGridContents = lNotesForm.GetEncodedSpreadSheet();
						this.SetValue("Grid", lGridContents);

						this.SetValue("SplitPercent", lNotesForm.cSplitPercent);
						lResult = DialogResult.OK;
					}
				}
				catch (Exception lException)
				{
					PPLMain.LogException(lException);
				}

				return lResult;
			}
		}


		/// <summary>
		/// The grid is stored as one string whose cells are split on backticks. A cell is a token
		/// when it is wrapped in angle brackets and has at least one character inside, so
		/// "&lt;&gt;" is skipped. Returns null rather than an empty collection when no token is
		/// found.
		/// </summary>
		public StringCollection GetSpreadsheetTokens()
		{
			StringCollection lTokens = null;

			foreach (string lCell in this.GetValueString("Grid").Split('`'))
			{
				if (lCell.StartsWith("<") == true &&
					lCell.EndsWith(">") == true &&
					lCell.Length > 2)
				{
					if (lTokens == null)
					{
						lTokens = new StringCollection();
					}

					lTokens.Add(lCell);
				}
			}

			return lTokens;
		}

		/// <summary>
		/// Replaces the cell right after every cell equal to pToken. For example "a`&lt;T&gt;`5`b"
		/// with token "&lt;T&gt;" and value "7" becomes "a`&lt;T&gt;`7`b". The loop stops one short
		/// of the end, so a token in the last cell has no follower and is left as is. An empty grid
		/// splits to one empty cell and is written back unchanged.
		/// </summary>
		public void SetSpreadsheetToken(string pToken, string pValue)
		{
			var lValues = this.GetValueString("Grid").Split('`');

			for (int i = 0; i < lValues.Length - 1; i++)
			{
				if (lValues[i] == pToken)
				{
					lValues[i + 1] = pValue;
				}
			}

			var lBuffer = new System.Text.StringBuilder();

			// Rejoins the cells with the same backtick separator so that the cell positions stay
			// aligned with what the grid loader reads.
			for (int i = 0; i < lValues.Length; i++)
			{
				if (i > 0)
				{
					lBuffer.Append('`');
				}

				lBuffer.Append(lValues[i]);
			}

			this.SetValue("Grid", lBuffer.ToString());
		}

		public override string GetSchemaKey()
		{
			return PPLNotes.SchemaKey;
		}

		/// <summary>
		/// The cases match the "Type" enum values defined in BuildSchema. "Info", "Normal" and any
		/// other text get the default index.
		/// </summary>
		public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
		{
			switch (this.TypeString)
			{
				case "High Priority":
					return 99;

				case "TBD Initial":
					return 100;

				case "TBD Complete":
					return 101;

				case "TBD Accepted":
					return 102;

				default:
					return 33;
			}
		}

		public override bool ConstrainCoordinates(string pPrimaryAttribute)
		{
			return false;
		}

		public override double GetRealWorldHeightFromButt()
		{
			return -2;
		}

		public void ToMigradoc(MigraDocCore.DocumentObjectModel.Paragraph pParagraph)
		{
			this.ToMigradocInner(pParagraph);
		}

		public void ToMigradoc(MigraDocCore.DocumentObjectModel.Tables.Table pTable)
		{
			this.ToMigradocInner(pTable);
		}

		/// <summary>
		/// Accepts only a MigraDoc paragraph or table, shared by the two public overloads. Empty
		/// contents skip the RTF conversion, but the grid is still rendered. Any exception is
		/// logged and ends output for this note.
		/// </summary>
		private void ToMigradocInner(object pTableOrParagraph)
		{
			PPLMain.DebugAssert(pTableOrParagraph is MigraDocCore.DocumentObjectModel.Paragraph || pTableOrParagraph is MigraDocCore.DocumentObjectModel.Tables.Table);

			try
			{
				string lRtf = this.GetValueString("Contents");

				if (lRtf != string.Empty)
				{
					if (pTableOrParagraph is MigraDocCore.DocumentObjectModel.Paragraph)
					{
						MigraDocCore.DocumentObjectModel.Paragraph lParagraph = pTableOrParagraph as MigraDocCore.DocumentObjectModel.Paragraph;
						RTF_to_MigraDoc lConverter = new RTF_to_MigraDoc();
						lConverter.Convert(lRtf, lParagraph);
					}
					else if (pTableOrParagraph is MigraDocCore.DocumentObjectModel.Tables.Table)
					{
						MigraDocCore.DocumentObjectModel.Tables.Table lTable = pTableOrParagraph as MigraDocCore.DocumentObjectModel.Tables.Table;
						RTF_to_MigraDoc lConverter = new RTF_to_MigraDoc();
						lConverter.Convert(lRtf, lTable);
					}
				}

				// The grid is loaded into an off-screen spreadsheet control so that its formulas
				// and tokens can be evaluated before their values are copied out.
				OCalcNotesEditor.MiniSpreadsheetControl lMiniSpreadSheet = new OCalcNotesEditor.MiniSpreadsheetControl();
				lMiniSpreadSheet.LoadData(this.GetValueString("Grid"));

				try
				{
					// Recalculate resolves tokens through the static data source. A catalog note
					// gets none, and a failed recalculation is logged while rendering goes on with
					// whatever values the control holds.
					if (!IsInCatalog())
					{
						OCalcNotesEditor.NotesForm.cExternalDataSource = new TokenParser(this);
					}
					else
					{
						OCalcNotesEditor.NotesForm.cExternalDataSource = null;
					}

					lMiniSpreadSheet.Recalculate();
				}
				catch (Exception lException)
				{
					PPLMain.LogException(lException);
				}

				if (lMiniSpreadSheet.ContainsData() == true)
				{
					MigraDocCore.DocumentObjectModel.Paragraph lContainer = null;

					// For a table, the grid table is anchored from a paragraph in the first cell
					// of a new row. The grid table itself is added to that paragraph's section,
					// not inside the cell.
					if (pTableOrParagraph is MigraDocCore.DocumentObjectModel.Paragraph)
					{
						lContainer = pTableOrParagraph as MigraDocCore.DocumentObjectModel.Paragraph;
					}
					else if (pTableOrParagraph is MigraDocCore.DocumentObjectModel.Tables.Table)
					{
						lContainer = (pTableOrParagraph as MigraDocCore.DocumentObjectModel.Tables.Table).AddRow().Cells[0].AddParagraph();
					}

					lContainer.AddText("\n");
					var lTable2 = lContainer.Section.AddTable();
					lTable2.Style = "Table";
					lTable2.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
					lTable2.Borders.Width = 0.25;
					lTable2.Borders.Left.Width = 0.25;
					lTable2.Borders.Right.Width = 0.25;

					// lNumCols and lNumRows end as the highest index holding data, not as counts.
					// With data only in columns 0 and 2, lNumCols is 2 and three columns are
					// added, so empty columns in between keep their place.
					int lNumCols = 0;

					for (int c = 0; c < lMiniSpreadSheet.dataGridView1.Columns.Count; c++)
					{
						if (lMiniSpreadSheet.ColumnContainsData(c) == true)
						{
							lNumCols = c;
						}
					}

					int lNumRows = 0;

					for (int r = 0; r < lMiniSpreadSheet.dataGridView1.Rows.Count; r++)
					{
						if (lMiniSpreadSheet.RowContainsData(r) == true)
						{
							lNumRows = r;
						}
					}

					for (int i = 0; i <= lNumCols; i++)
					{
						lTable2.AddColumn();
					}

					for (int i = 0; i <= lNumRows; i++)
					{
						var lRow = lTable2.AddRow();

						// Copies every cell in the used rectangle as black text, including empty
						// cells inside it.
						for (int c = 0; c <= lNumCols; c++)
						{
							lRow.Cells[c].AddParagraph().AddFormattedText(lMiniSpreadSheet.dataGridView1.Rows[i].Cells[c].Value.ToString()).Font.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
						}
					}
				}
			}
			catch (Exception pException)
            {
				PPLMain.LogException(pException);
			}
		}

		/// <summary>
		/// Registers the note's attribute definitions under SchemaKey. Every attribute except
		/// Description is left out when an element is substituted. Grid and SplitPercent are
		/// hidden, so they are also skipped by the token menu, which lists visible attributes only.
		/// </summary>
		public static void BuildSchema(PPLGridModel pModel)
		{
			// Create the "notes schema" object
			PPLGridModel.Object rtn_obj								= new PPLGridModel.Object();
			rtn_obj.cObjectName										= PPLNotes.SchemaKey;
			rtn_obj.cLabelColor										= System.Drawing.Color.Yellow;

			// Define attributes of the object
			rtn_obj.AddAttrDef("Description", "Description of the note",
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10).cDefaultValue = "Note";

			var lTypeAttr = rtn_obj.AddAttrDef("Type", "Note type",
				PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
			lTypeAttr.AddEnumValue("Info");
			lTypeAttr.AddEnumValue("Normal");
			lTypeAttr.AddEnumValue("High Priority");
			lTypeAttr.AddEnumValue("TBD Initial");
			lTypeAttr.AddEnumValue("TBD Complete");
			lTypeAttr.AddEnumValue("TBD Accepted");
			lTypeAttr.cDefaultValue									= "Normal";
            lTypeAttr.DisplayedName                                 = "Note Type";
			lTypeAttr.IncludeWhenSubstituting                       = false;

			PPLGridModel.Attribute ownerAttribute					= rtn_obj.AddAttrDef("Owner", "Owner",
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			ownerAttribute.cExtensibleEnumSet						= "Owners";
			ownerAttribute.cDefaultValue							= "<Undefined>";
			ownerAttribute.IncludeWhenSubstituting                  = false;

			PPLGridModel.Attribute authorAttribute					= rtn_obj.AddAttrDef("Author", "Author of the note", 
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			authorAttribute.cDefaultValue							= "";
			authorAttribute.IncludeWhenSubstituting                 = false;

			PPLGridModel.Attribute dateAttribute					= rtn_obj.AddAttrDef("Date", "Creation date of the note",
				PPLGridModel.Attribute.ATTR_TYPE.DATE, 10);
            dateAttribute.DisplayedName                             = "Date";
			dateAttribute.cDefaultValue								= "";
			dateAttribute.IncludeWhenSubstituting                   = false;

			PPLGridModel.Attribute rtfAttribute						= rtn_obj.AddAttrDef("Contents", "RTF Contents",
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			rtfAttribute.cRTF										= true;
			rtfAttribute.cDefaultValue								= "";
			rtfAttribute.IncludeWhenSubstituting                    = false;

			PPLGridModel.Attribute lGridAttr						= rtn_obj.AddAttrDef("Grid", "SpreadSheet Contents",
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			lGridAttr.cVisible										= false;
			lGridAttr.cDefaultValue									= "";
			lGridAttr.IncludeWhenSubstituting                       = false;

			PPLGridModel.Attribute lSplitPercentAttr				= rtn_obj.AddAttrDef("SplitPercent", "Split bar position",
				PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
			lSplitPercentAttr.cVisible								= false;
			lSplitPercentAttr.cDefaultValue							= "0.6";
			lSplitPercentAttr.IncludeWhenSubstituting               = false;

			pModel.cObjects.Add(PPLNotes.SchemaKey, rtn_obj);
		}

		/// <summary>
		/// The display name is the fixed prefix plus the description, for example "Note: Note" for
		/// the default description.
		/// </summary>
		public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
		{
			string rtn_name 										= "Note: ";

			rtn_name												+= this.DescriptionString;

			return rtn_name;
		}

		public override double GetRealWorldCoordinateA()
		{
			return 0;
		}

		/// <summary>
		/// Copies the key details elsewere.
		/// </summary>
		/// <param name="pElementInfo"></param>
		/// <returns>Return true if the information was copied, false otherwise.</returns>
		public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
		{
			// Both arguments are required, even though the load info is not read here.
			if (pElementInfo == null || pPoleLoadInfo == null)
			{
				return false;
			}

			pElementInfo.Description = this.DescriptionString;
			pElementInfo.Type = this.GetSchemaKey();
			// SubType carries the element's Guid so each note in a report can be told apart.
			pElementInfo.SubType = this.Guid.ToString();

			pElementInfo.Owner = this.GetValueString("Owner");
			pElementInfo.NoteAuthor = this.GetValueString("Author");
			pElementInfo.NoteDate = this.GetValueString("Date");

			try
			{
				// Contents that a RichTextBox cannot parse as RTF throw, and a fixed fallback
				// message is reported instead.
				using (RichTextBox rtbox = new RichTextBox())
				{
					rtbox.Rtf = this.GetValueString("Contents");
					pElementInfo.NoteContents = rtbox.Text;
				}
			}
			catch
			{
				pElementInfo.NoteContents = "Note does not contain plaintext content.";
			}

			return true;
		}

		#region Private Class TokenParser
		/// <summary>
		/// Connects the notes editor to the element tree. GetToken builds a menu of ancestor values
		/// and returns the chosen path. ParseToken walks the same parent chain to turn such a path
		/// into a formatted value.
		/// </summary>
		private class TokenParser : OCalcNotesEditor.NotesForm.ExternalDataSource
		{
			private PPLNotes cNotes;

			public TokenParser(PPLNotes pNotes)
			{
				this.cNotes = pNotes;
			}

			public override bool ExternalDataAvailable()
			{
				return true;
			}

			public override string GetToken(Form pForm)
			{
				try
				{
					if (cNotes.IsInCatalog())
						return null;

					PPLPopupMenu lPopupMenu = new PPLPopupMenu();
					// Menu ids start at 1000, so the Cancel item (id 0) and a dismissed menu do
					// not match any entry in lTokenDict, and null is returned.
					int lMenuIndex = 1000;
					PPLElement lElement = cNotes.Parent;
					string lPath = string.Empty;

					Dictionary<Int32, string> lTokenDict = new Dictionary<int, string>();

					while (lElement != null)
					{
						PPLPopupMenu lPopupSubmenu = new PPLPopupMenu();

						if (lPath != string.Empty)
						{
							lPath += ".";
						}

						// The path grows one schema key per level starting at the note's parent,
						// for example "PoleRestoration", then "PoleRestoration." plus the
						// grandparent's key. ParseToken expects this same order.
						lPath += lElement.GetSchemaKey();
						lPopupMenu.AppendPopupMenu(lPopupSubmenu, lPath);

						// The height label carries the units convention in force when the menu is
						// built. ParseToken matches only the "Height AGL " prefix and converts
						// with the convention in force at parse time.
						string lLabel = "Height AGL ";

						if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
						{
							lLabel += "M";
						}
						else
						{
							lLabel += "ft";
						}

						lTokenDict.Add(lMenuIndex, lPath + "." + lLabel);
						lPopupSubmenu.AppendString(lMenuIndex, lLabel);
						lMenuIndex++;

						lLabel = "Angle Degrees";
						lTokenDict.Add(lMenuIndex, lPath + "." + lLabel);
						lPopupSubmenu.AppendString(lMenuIndex, lLabel);
						lMenuIndex++;

						lPopupSubmenu.AppendSeparator();

						foreach (PPLGridModel.Attribute lAttribute in lElement.Object.cAttributes)
						{
							if (lAttribute.cVisible == true)
							{
								lLabel = lAttribute.DisplayedName;

								lTokenDict.Add(lMenuIndex, lPath + "." + lAttribute.cAttrName);
								lPopupSubmenu.AppendString(lMenuIndex, lLabel);

								lMenuIndex++;
							}
						}

						lElement = lElement.Parent;

						// The walk stops before a ground line or catalog folder, so neither they
						// nor anything above them is offered.
						if (lElement is PPLGroundLine ||
							lElement is PPLCatalogFolder)
						{
							break;
						}
					}

					lPopupMenu.AppendSeparator();
					lPopupMenu.AppendString(0, "&Cancel");

					Point lPoint = System.Windows.Forms.Cursor.Position;
					int lResult = lPopupMenu.TrackPopupMenu(lPoint, pForm);
					lPopupMenu.DestroyMenu();

					if (lTokenDict.ContainsKey(lResult) == true)
					{
						return lTokenDict[lResult];
					}
				}
				catch (Exception pException)
				{
                    PPLMain.LogException(pException);
				}

				return null;
			}

			public override string ParseToken(string pTokenToParse)
			{
				try
				{
					// A token needs at least one element key and an attribute name. Each key must
					// match the schema key of the next parent up from the note; the first mismatch
					// returns a "** not found" marker. For example "PoleRestoration.CoordinateZ"
					// checks that the note's parent is a restoration, then reads its CoordinateZ.
					var lParts = pTokenToParse.Split('.');
					if (lParts.Length < 2) return null;

					PPLElement lElement = cNotes;

					for (int i = 0; i < lParts.Length - 1; i++)
					{
						if (lElement.Parent.GetSchemaKey() != lParts[i]) return "**" + lParts[i] + " not found";
						lElement = lElement.Parent;
					}

					string lAttr = lParts[lParts.Length - 1];

					if (lAttr.StartsWith("Height AGL "))
					{
						// The height from ground line is converted from inches to meters or feet
						// and given with two decimals.
						double lHeight = lElement.GetRealWorldHeightFromGL();

						if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
						{
							lHeight = PPLGridModel.Attribute.InchesToMeters(lHeight);
						}
						else
						{
							lHeight = PPLGridModel.Attribute.InchesToFeet(lHeight);
						}

						return lHeight.ToString("0.00");
					}

					if (lAttr == "Angle Degrees")
					{
						// The stored angle is in radians, so π/2 gives "90.0".
						return (lElement.GetRealWorldCoordinateA() * 180.0 / Math.PI).ToString("0.0");
					}

					if (lElement.Data.ContainsKey(lAttr) == true)
					{
						try
						{
							var lAttrObject = lElement.Object.GetAttrByName(lAttr);
							var lType = lAttrObject.cAttrType;

							// Numeric and tracker types are converted from stored to display
							// units, which needs the owning pole. When GetPole returns null,
							// nothing is returned here and the method falls through to the "** not
							// found" marker. Other types use the element's own string conversion.
							if (lType == PPLGridModel.Attribute.ATTR_TYPE.FLOAT ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.INTEGER ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.TRACKERX ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.TRACKERY ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.TRACKERA ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.AREA ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE ||
								lType == PPLGridModel.Attribute.ATTR_TYPE.HVDistRatio)
							{
								PPLGridModel.Attribute.DISPLAY_UNITS lDisplayUnits = lAttrObject.cDisplayUnits;

								var lPole = lElement.GetPole();

								if (lPole != null)
								{
									var lValue = lElement.GetValueDouble(lAttr);

									return PPLGridModel.Attribute.StoredToDisplayed(lDisplayUnits, lPole, lValue).ToString("0.0000");
								}
							}
							else
							{
								return lElement.GetValueAndConvertToString(lAttr);
							}
						}
						catch (Exception pException)
						{
							PPLMain.LogException(pException);
						}
					}

					return "**" + lAttr + " not found";
				}
				catch (Exception pException)
				{
                    PPLMain.LogException(pException);
				}

				return null;
			}
		}
		#endregion
	}
}
