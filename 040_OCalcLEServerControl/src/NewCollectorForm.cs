using System;
using System.Drawing;
using System.Windows.Forms;
using OCalcLE_ServerControl.OCalcLEService;

namespace OCalcLE_ServerControl
{
    /// <summary>
    /// Adds a collector to the current customer, updates the current collector's user name and
    /// telephone, or sets its password, as the mode says.
    /// </summary>
    public class NewCollectorForm : Form
    {
        public enum CollectorFormMode { AddNewCollector, UpdateCollector, ResetPassword }

        private ServerManagerUserControl cForm;
        private CollectorFormMode cMode;
        private Collector cCollector;
        private TextBox cUserName;
        private TextBox cTelephone;
        private TextBox cPassword;

        public NewCollectorForm(ServerManagerUserControl pForm, CollectorFormMode pMode)
        {
            cForm = pForm;
            cMode = pMode;
            // Update and reset edit the current collector's object in place. With no current
            // collector it is null, and OK then sends nothing, though the dialog still closes.
            cCollector = pMode == CollectorFormMode.AddNewCollector ? new Collector() : pForm.cCurrentCollector?.cCollector;
            this.InitializeComponent();
            if (cCollector != null)
            {
                cUserName.Text = cCollector.UserName;
                cTelephone.Text = cCollector.Telephone;
            }
            // In reset mode the name and telephone are still written back, but unchanged, because
            // the fields were filled from the collector.
            cUserName.Enabled = cTelephone.Enabled = pMode != CollectorFormMode.ResetPassword;
            cPassword.Enabled = pMode != CollectorFormMode.UpdateCollector;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (cCollector == null)
                return;

            cCollector.UserName = cUserName.Text;
            cCollector.Telephone = cTelephone.Text;
            // The password is sent only in add and reset modes; in update mode the object keeps
            // its Password value.
            if (cPassword.Enabled)
                cCollector.Password = cPassword.Text;

            if (cMode == CollectorFormMode.AddNewCollector)
                cForm.cServiceClient.AddCollectorToCustomer(cForm.cCurrentCustomer.cCustomerWrapper.cCustomer, cForm.cServiceClient.AddCollector(cCollector));
            else
                cForm.cServiceClient.UpdateCollector(cCollector);
            cForm.RebuildCollectorsList();
        }

        private void InitializeComponent()
        {
            Label lName = new Label() { Text = "User Name:", Location = new Point(8, 12), AutoSize = true };
            Label lPhone = new Label() { Text = "Telephone:", Location = new Point(8, 40), AutoSize = true };
            Label lPassword = new Label() { Text = "Password:", Location = new Point(8, 68), AutoSize = true };
            this.cUserName = new TextBox() { Location = new Point(110, 9), Size = new Size(210, 20) };
            this.cTelephone = new TextBox() { Location = new Point(110, 37), Size = new Size(210, 20) };
            this.cPassword = new TextBox() { Location = new Point(110, 65), Size = new Size(210, 20), UseSystemPasswordChar = true };
            Button lOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, 98) };
            Button lCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(245, 98) };
            lOK.Click += new EventHandler(this.ok_Click);
            this.AcceptButton = lOK;
            this.CancelButton = lCancel;
            this.ClientSize = new Size(330, 130);
            this.Controls.AddRange(new Control[] { lName, lPhone, lPassword, this.cUserName, this.cTelephone, this.cPassword, lOK, lCancel });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = cMode == CollectorFormMode.AddNewCollector ? "New Collector" : cMode == CollectorFormMode.UpdateCollector ? "Update Collector" : "Reset Password";
        }
    }
}
