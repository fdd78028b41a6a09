/*
 * Finds report templates in ".pplrpt" files in the configured report folders and lists those that
 * apply to the current pole. Dashboard reports are rendered inside the embedded MigraDoc viewer,
 * while other report types are asked to show themselves. The full template list is loaded only
 * once and kept in cAvailableReports. The shown list is rebuilt each time SetAvailableReports
 * supplies a new result. The last chosen report name is stored in the registry and chosen again
 * when Auto is checked. ShowErrors swaps the view for an error document and starts the timer that
 * blinks the tab caption.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using MigraDocCore.DocumentObjectModel;
using Section = MigraDocCore.DocumentObjectModel.Section;
using SectionOrientation = MigraDocCore.DocumentObjectModel.Orientation;

using WeifenLuo.WinFormsUI.Docking;
using PriteNex;

namespace LanlaNex
{
	public partial class PPLReportsForm : DockContent
	{
		/// <summary>
		/// Written by GetPersistString, so the docking layout can tell this pane apart from others.
		/// </summary>
		public Guid cGuid;

		protected override string GetPersistString()
		{
			return cGuid.ToString();
		}

		private PPLMain cPPLMain;

		/// <summary>
		/// Structure the reports are built for. While it is null, BuildApplicableReportsList leaves
		/// the combo box empty and SelectedIndexChanged does nothing.
		/// </summary>
		private PPLPole cPole;

		/// <summary>
		/// Null means the templates have not been loaded yet. BuildReportsList and
		/// BuildApplicableReportsList load them on first use.
		/// </summary>
		public List<ReportTemplate> cAvailableReports;
		/// <summary>
		/// Dashboard template that DoShowReport renders. It is assigned just before each ShowReport
		/// call.
		/// </summary>
		private ReportTemplate cReportTemplate;
		/// <summary>
		/// Ticks every 800 ms while an error is shown, to blink the caption. Enable stops it.
		/// </summary>
		private System.Windows.Forms.Timer cTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// ToString text of the last selected template. SelectPriorSelection compares the combo box
		/// items against it.
		/// </summary>
		private string cLastSelectedReport = string.Empty;

		public PPLReportsForm(PPLMain pPPLMain, PPLPole pPole)
		{
			cPPLMain = pPPLMain;
			cPole = pPole;

			InitializeComponent();

			// Stays hidden until ShowWorking shows it during report generation.
			this.working.Visible = false;

			migraDocReportControl1.HideFileExitMenuItem();

			// Wheel scrolling is swallowed, so it cannot change the selection and start generating
			// a report.
			reportsComboBox.ComboBox.MouseWheel += new MouseEventHandler(ComboBox_MouseWheel);

			cTimer.Interval = 800;
			cTimer.Enabled = false;
			cTimer.Tick += new EventHandler(cTimer_Tick);

			// Controls stay disabled until SetAvailableReports receives a non-null result.
			Enable(false);

			this.reportsComboBox.KeyDown += new KeyEventHandler(reportsComboBox_KeyDown);

			// The saved checked state must be restored first so that UpdateAutoButton sets the
			// matching label.
			cPPLMain.RestoreCheckedState(autoLoadReport);
			UpdateAutoButton();

			string reportKeyName = PPLMain.cRegistryBase + "Report";
			string selectedValueName = "Selected";
			PPLMain.PPLRegistry.RegistryKey reportKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(reportKeyName);
			if (reportKey != null)
			{
				cLastSelectedReport = reportKey.GetValue(selectedValueName).ToString();
			}
		}

		/// <summary>
		/// Any key pressed with Alt held opens the drop-down list.
		/// </summary>
		private void reportsComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Alt)
			{
				this.reportsComboBox.DroppedDown = true;
			}
		}

		public void SetFocusOnSelectReportCombo()
		{
			reportsComboBox.Focus();
		}

		/// <summary>
		/// Also stops the error blinking and resets the caption. customReports is enabled whatever
		/// pEnable is.
		/// </summary>
		public void Enable(bool pEnable)
		{
			cTimer.Stop();
			cTimer.Enabled = false;

			this.Text = TabText = "Reports";

			reportsComboBox.Enabled = pEnable;
			prevReportButton.Enabled = pEnable;
			nextReportButton.Enabled = pEnable;
			showReportButton.Enabled = pEnable;
			customReports.Enabled = true;
		}
		/// <summary>
		/// Shows a document built elsewhere and disables the report selection controls.
		/// </summary>
		public void ShowDocument(PPLMain pPPLMain, Document document)
		{
			cPPLMain = pPPLMain;
			Enable(false);
			this.migraDocReportControl1.Enabled = true;
			this.migraDocReportControl1.SetReport(document, cPPLMain, null);
			this.migraDocReportControl1.Invalidate();
			Show();
		}

		/// <summary>
		/// Changes the caller's collection in place. A non-empty list gets a heading inserted at
		/// index 0. An empty list gets three generic lines. Both cases then get the same "Common
		/// problems" hints.
		/// </summary>
		public void ShowErrors(PPLMain pPPLMain, StringCollection pErrors, bool pBringTabToFront)
		{
			cPPLMain = pPPLMain;
			Enable(false);
			this.migraDocReportControl1.Enabled = true;

			if (pErrors.Count > 0)
			{
				pErrors.Insert(0, "The current structure cannot be processed.");
			}
			else
			{
				pErrors.Add("The current structure is incomplete or illegal.");
			    pErrors.Add("Structures must be internally contiguous and must have at least one");
				pErrors.Add("node that is constrained in each translation and rotation axis.");
			}

			pErrors.Add(" ");
			pErrors.Add("Common problems:");
			pErrors.Add(new string('-', 80));
			pErrors.Add("(1) Ensure that the structure is contiguous.");
			pErrors.Add("(2) Ensure that the structure is constrained.");
			pErrors.Add("(3) Ensure that all materials are completely defined.");

			Document document = new Document();
			Section section = cPPLMain.BuildStandardReportHeader(document, "Model Errors", true);
			section.PageSetup.Orientation = SectionOrientation.Portrait;

			// The paragraph's blue top border separates the standard header from the error lines.
			Paragraph paragraph = section.AddParagraph("\n");
			paragraph.Format.Borders.Top.Color = Colors.Blue;
			paragraph.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);

			foreach (String error in pErrors)
			{
				section.AddParagraph(error);
			}

			// The viewer is updated even when the tab is not brought to the front.
			if (pBringTabToFront)
			{
				Show();
			}
			this.migraDocReportControl1.Enabled = true;
			this.migraDocReportControl1.SetReport(document, cPPLMain, null);
			this.migraDocReportControl1.Invalidate();

			cTimer.Enabled = true;
			cTimer.Start();

			this.Text = TabText = "* ERROR *";
		}

		/// <summary>
		/// Switches between two captions by checking the first character. "* ERROR *" becomes "
		/// *ERROR* ", which starts with a space, and the next tick switches it back.
		/// </summary>
		private void cTimer_Tick(object sender, EventArgs e)
		{
			if (this.TabText[0] == '*')
			{
				this.Text = this.TabText = " *ERROR* ";
			}
			else
			{
				this.Text = this.TabText = "* ERROR *";
			}
		}

		private void ComboBox_MouseWheel(object sender, MouseEventArgs e)
		{
			((HandledMouseEventArgs)(e)).Handled = true;
		}

		/// <summary>
		/// The empty list is assigned first, so a failure or headless mode still leaves a non-null
		/// list and loading is not tried again. With UsePaths set, the "Paths" value is split on
		/// ';' and empty parts are skipped. For example, "C:\A;;C:\B" gives two folders. Each
		/// folder has its own try block, so one bad folder does not stop the rest.
		/// </summary>
		private void LoadReports()
		{
			cAvailableReports = new List<ReportTemplate>();
			if (PPLMain.Headless)
				return;

			StringCollection reportFolders = new StringCollection();
			if (cPPLMain.GetRegistryValueBool("Reporting", "UsePaths", false))
			{
				try
				{
					foreach (string folder in cPPLMain.GetRegistryValueString("Reporting", "Paths", GetReportsFolderPath()).Split(new char[] { ';' }))
					{
						if (!String.IsNullOrEmpty(folder))
							reportFolders.Add(folder);
					}
				}
				catch (Exception e)
				{
					PPLMain.LogException(e);
				}
			}
			else
			{
				reportFolders.Add(GetReportsFolderPath());
			}

			foreach (string reportFolder in reportFolders)
			{
				try
				{
					if (!String.IsNullOrEmpty(reportFolder) && Directory.Exists(reportFolder))
					{
						foreach (string reportFile in Directory.GetFiles(reportFolder, "*.pplrpt"))
						{
							LoadReport(reportFile);
						}
					}
				}
				catch (Exception e)
				{
					PPLMain.LogException(e);
				}
			}
		}

		/// <summary>
		/// The "Reports" folder next to the entry assembly's executable.
		/// </summary>
		public string GetReportsFolderPath()
		{
			return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Reports";
		}

		/// <summary>
		/// Creates the named type from the file and calls IsApplicable with a null pole before
		/// reading SubtypesCount. A negative count skips the file. A count of n adds the base
		/// instance plus n more with SubtypeIndex 1..n. For example, a count of 2 gives three
		/// entries. Errors are shown only if the Reporting "ReportLoadingErrors" value is true, and
		/// registry failures in that check are ignored.
		/// </summary>
		private void LoadReport(string pPath)
		{
			try
			{
				ReportTemplate rt = Activator.CreateInstanceFrom(pPath, "MisaNia.Report").Unwrap() as ReportTemplate;

				rt.IsApplicable(cPPLMain, null);

				PPLMain.DebugAssert(rt.SubtypeIndex == 0, "Assert Fails", "LoadReport", 221);

				if (rt.SubtypesCount >= 0)
				{
					cAvailableReports.Add(rt);

					if (rt.SubtypesCount > 0)
					{
						for (int i = 1; i <= rt.SubtypesCount; i++)
						{
							ReportTemplate srt = Activator.CreateInstanceFrom(pPath, "MisaNia.Report").Unwrap() as ReportTemplate;

							srt.SubtypeIndex = i;

							cAvailableReports.Add(srt);
						}
					}
				}
			}
			catch (Exception e)
			{
				try
				{
					string reportingKeyName = PPLMain.cRegistryBase + "Reporting";
					string errorsValueName = "ReportLoadingErrors";
					PPLMain.PPLRegistry.RegistryKey reportingKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(reportingKeyName);
					if (reportingKey != null && Convert.ToBoolean(reportingKey.GetValue(errorsValueName, false)))
					{
						PPLMessageBox.Show("Error loading " + pPath + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace, "Error loading Report");
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The viewer's file button and separator move into this form's toolbar. The separator is
		/// inserted at 0 first, so the file button ends up leftmost with the separator after it.
		/// </summary>
		private void ReportsForm_Load(object sender, EventArgs e)
		{
			BuildApplicableReportsList();

			this.migraDocReportControl1.toolStrip1.Items.Remove(this.migraDocReportControl1.fileButton);
			this.migraDocReportControl1.toolStrip1.Items.Remove(this.migraDocReportControl1.toolStripSeparator1);

			this.toolStrip1.Items.Insert(0, this.migraDocReportControl1.toolStripSeparator1);
			this.toolStrip1.Items.Insert(0, this.migraDocReportControl1.fileButton);
		}

		/// <summary>
		/// Loads the cache if needed but does not fill the combo box.
		/// </summary>
		public void BuildReportsList()
		{
			migraDocReportControl1.Clear();

			if (cAvailableReports == null)
				LoadReports();
		}

		/// <summary>
		/// Adds only DASHBOARD and STANDALONE templates whose IsApplicable returns true for cPole.
		/// Each template is checked inside its own try block, so one that throws is logged and
		/// skipped.
		/// </summary>
		private void BuildApplicableReportsList()
		{
			migraDocReportControl1.Clear();

			if (cAvailableReports == null)
				LoadReports();

			reportsComboBox.Items.Clear();

			if (cPole != null)
			{
				foreach (ReportTemplate rt in cAvailableReports)
				{
					try
					{
						if (rt.Type == ReportTemplate.REPORT_TYPE.DASHBOARD ||
							rt.Type == ReportTemplate.REPORT_TYPE.STANDALONE)
						{
							if (rt.IsApplicable(cPPLMain, cPole))
								reportsComboBox.Items.Add(rt);
						}
					}
					catch (Exception e)
					{
                        PPLMain.LogException(e);
					}
                }
			}
		}

		/// <summary>
		/// A null result clears both the list and the viewer. Otherwise the pole is replaced, the
		/// list rebuilt, and the prior choice reselected, with any failure in that step ignored.
		/// </summary>
		public void SetAvailableReports(PoleLoadInfo pPoleLoadInfo)
		{
			// The list and its buttons can be used while there is a result.
			Enable(pPoleLoadInfo != null);

			if (pPoleLoadInfo == null)
			{
				reportsComboBox.Items.Clear();
				migraDocReportControl1.Clear();
				return;
			}

			cPole = pPoleLoadInfo.cStructure;

			BuildApplicableReportsList();

			try
			{
				SelectPriorSelection();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs only when Auto is checked and the pane is not hidden. It also returns early when
		/// the pane is the active document pane docked as a document and its caption differs from
		/// this form's Text. The first item whose ToString matches is selected, and setting
		/// SelectedIndex raises SelectedIndexChanged, which produces the report.
		/// </summary>
		private void SelectPriorSelection()
		{
			if (!autoLoadReport.Checked)
				return;

			if (Pane.IsHidden)
				return;

			if (Pane.IsActiveDocumentPane && Pane.DockState == DockState.Document && Pane.CaptionText != this.Text)
				return;

			if (cLastSelectedReport != string.Empty)
			{
				int index = 0;
				foreach (object item in reportsComboBox.Items)
				{
					if (item.ToString() == cLastSelectedReport)
					{
						reportsComboBox.SelectedIndex = index;
						return;
					}
					index++;
				}
			}
		}

		private void ShowReport()
		{
			DoShowReport();
		}

		/// <summary>
		/// The template is driven through CreateReport, AddPole and GetReport, then Reset once the
		/// viewer holds the document. On an exception, the viewer instead shows the message and
		/// stack trace, with backslashes padded by spaces, and the cursor is set to Default rather
		/// than the previous one.
		/// </summary>
		private void DoShowReport()
		{
			try
			{
				ShowWorking(true);

				Cursor previousCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				ReportTemplate rt = cReportTemplate;
				rt.CreateReport(cPPLMain, null);
				rt.AddPole(cPole, null);
				migraDocReportControl1.SetReport(rt.GetReport(), cPPLMain, null);
				rt.Reset();

				Cursor.Current = previousCursor;
				ShowWorking(false);
			}
			catch (Exception e)
			{
				ShowWorking(false);
				Cursor.Current = Cursors.Default;

				migraDocReportControl1.Enabled = true;

				Document document = new Document();
				Section section = document.AddSection();
				section.AddParagraph("There was an error creating the report");
				section.AddParagraph("\n\n");
				section.AddParagraph(e.Message);
				section.AddParagraph("\n\n");
				section.AddParagraph(e.StackTrace.Replace("\\", " \\ "));

				migraDocReportControl1.SetReport(document, cPPLMain, null);
				migraDocReportControl1.Invalidate();
			}
		}

		/// <summary>
		/// Clears the viewer first. A dashboard is rendered here, while any other type shows its
		/// own report and is then Reset.
		/// </summary>
		private void showReportButton_Click(object sender, EventArgs e)
		{
			cReportTemplate = null;
			migraDocReportControl1.Clear();

			if (reportsComboBox.SelectedItem is ReportTemplate)
			{
				ReportTemplate rt = reportsComboBox.SelectedItem as ReportTemplate;

				if (rt.Type == ReportTemplate.REPORT_TYPE.DASHBOARD)
				{
					cReportTemplate = rt;

					ShowReport();
				}
				else
				{
					rt.ShowReport(cPPLMain, cPole);
					rt.Reset();
				}
			}
		}

		/// <summary>
		/// The registry write is logged on failure and does not block showing the report.
		/// Non-dashboard reports are opened only when the event comes from the combo box. Calls
		/// from the prev and next buttons pass this, so that explicit call never opens them.
		/// </summary>
		private void reportsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (cPPLMain != null && cPole != null && reportsComboBox.SelectedItem is ReportTemplate)
				{
					ReportTemplate rt = reportsComboBox.SelectedItem as ReportTemplate;

					cLastSelectedReport = rt.ToString();

					try
					{
						string reportKeyName = PPLMain.cRegistryBase + "Report";
						string selectedValueName = "Selected";
						PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(reportKeyName).SetValue(selectedValueName, cLastSelectedReport);
					}
					catch (Exception ex)
					{
						PPLMain.LogException(ex);
					}

					if (rt.Type == ReportTemplate.REPORT_TYPE.DASHBOARD)
					{
						cReportTemplate = rt;

						ShowReport();
					}
					else if (sender == reportsComboBox)
					{
						rt.ShowReport(cPPLMain, cPole);
						rt.Reset();
					}
				}
			}
			catch (Exception ex)
			{
				PPLMain.LogException(ex);
			}
		}

		private void batchReportButton_Click(object sender, EventArgs e)
		{
			cPPLMain.BatchReport();
		}

		private void customReports_Click(object sender, EventArgs e)
		{
			cPPLMain.DoCustomReports();
		}

		/// <summary>
		/// Wraps around backwards. From index 0 it goes to Count-1. With nothing selected (-1), it
		/// goes to -2 and so also wraps to the last item.
		/// </summary>
		private void prevReportButton_Click(object sender, EventArgs e)
		{
			int reportIndex = reportsComboBox.SelectedIndex;
			reportIndex--;
			if (reportIndex < 0)
				reportIndex = reportsComboBox.Items.Count - 1;
			reportsComboBox.SelectedIndex = reportIndex;

			reportsComboBox_SelectedIndexChanged(this, new EventArgs());
		}

		/// <summary>
		/// Wraps around forwards: from the last index, Count-1, it goes back to 0.
		/// </summary>
		private void nextReportButton_Click(object sender, EventArgs e)
		{
			int reportIndex = reportsComboBox.SelectedIndex;
			reportIndex++;
			if (reportIndex > reportsComboBox.Items.Count - 1)
				reportIndex = 0;
			reportsComboBox.SelectedIndex = reportIndex;

			reportsComboBox_SelectedIndexChanged(this, new EventArgs());
		}

		/// <summary>
		/// The new state is saved through cPPLMain, and the constructor restores it on the next
		/// start.
		/// </summary>
		private void autoLoadReport_Click(object sender, EventArgs e)
		{
			autoLoadReport.Checked = !autoLoadReport.Checked;
			cPPLMain.SaveCheckedState(autoLoadReport);
			UpdateAutoButton();
		}

		private void UpdateAutoButton()
		{
			if (autoLoadReport.Checked)
				autoLoadReport.Text = "✓ Auto";
			else
				autoLoadReport.Text = "Auto";
		}

		/// <summary>
		/// The dialog is modal and is disposed when it closes.
		/// </summary>
		private void toolStripButtonFilterReports_Click(object sender, EventArgs e)
		{
			using (FilterReports filterReports = new FilterReports(cPPLMain))
			{
				cPPLMain.SetToolFormPosition(filterReports);
				filterReports.ShowDialog();
			}
		}

		/// <summary>
		/// Places the indicator 20 px left of and 20 px below the centre. For example, with Width
		/// 931 and an icon 64 wide, Left = 465 - 52 = 413. DoEvents lets it paint before report
		/// generation blocks the UI thread.
		/// </summary>
		private void ShowWorking(bool pShow)
		{
			if (pShow)
			{
				working.Left = Width / 2 - (working.Width / 2 + 20);
				working.Top = Height / 2 - (working.Height / 2 - 20);
				working.BringToFront();
			}
			working.Visible = pShow;
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Widens the list to fit the longest item: measured text width plus 4, plus the scrollbar
		/// width when there are more items than MaxDropDownItems. The width only grows, so it never
		/// drops below the current DropDownWidth.
		/// </summary>
		private void reportsComboBox_DropDown(object sender, EventArgs e)
		{
			try
			{
				System.Windows.Forms.ToolStripComboBox senderComboBox = reportsComboBox;
				int width = senderComboBox.DropDownWidth;
				using (Graphics g = CreateGraphics())
				{
					System.Drawing.Font font = senderComboBox.Font;
					int extraWidth = 4;
					if (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
						extraWidth += SystemInformation.VerticalScrollBarWidth;

					int newWidth;
					foreach (var s in senderComboBox.Items)
					{
						newWidth = (int)g.MeasureString(s.ToString(), font).Width
							+ extraWidth;
						if (width < newWidth)
						{
							width = newWidth;
						}
					}
					senderComboBox.DropDownWidth = width;
				}
			}
			catch (Exception ex)
			{
				PPLMain.LogException(ex);
			}
		}
	}
}
