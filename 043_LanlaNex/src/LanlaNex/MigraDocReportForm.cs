using System;
using System.Drawing;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;

namespace LanlaNex
{
    /// <summary>
    /// A window previewing one report (tool reports, schema and force summaries).
    /// </summary>
    public class MigraDocReportForm : Form
    {
        private MigraDocReportControl migraDocReportControl1;

        public MigraDocReportForm(Document pDocument, string pTitle, PPLMain pPPLMain, PPLWorkingDialog pWorking)
        {
            InitializeComponent();
            Text = pTitle;
            // InitializeComponent has to run first, because it creates migraDocReportControl1 and
            // the field is null until then.
            migraDocReportControl1.SetReport(pDocument, pPPLMain, pWorking);
        }

        private void InitializeComponent()
        {
            this.migraDocReportControl1 = new MigraDocReportControl();
            this.SuspendLayout();
            // 
            // migraDocReportControl1
            // 
            this.migraDocReportControl1.Dock = DockStyle.Fill;
            this.migraDocReportControl1.Name = "migraDocReportControl1";
            this.migraDocReportControl1.TabIndex = 0;
            // 
            // MigraDocReportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 700);
            this.Controls.Add(this.migraDocReportControl1);
            this.Name = "MigraDocReportForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
