using System;
using System.Drawing;
using System.Windows.Forms;
using OCalcLE_ServerControl.OCalcLEService;

namespace OCalcLE_ServerControl
{
    /// <summary>
    /// Adds a customer to the server, or with pEdit updates the current customer's name and phone.
    /// </summary>
    public class NewCustomerForm : Form
    {
        private ServerManagerUserControl cForm;
        private Customer cCustomer;
        private bool cEdit;
        private TextBox cCompanyName;
        private TextBox cCorporatePhone;

        public NewCustomerForm(ServerManagerUserControl pForm, bool pEdit)
        {
            cForm = pForm;
            cEdit = pEdit;
            // Editing changes the current customer's object in place. With none selected it is
            // null, and OK then only closes the dialog.
            cCustomer = pEdit ? pForm.cCurrentCustomer?.cCustomerWrapper.cCustomer : new Customer();
            this.InitializeComponent();
            if (cCustomer != null)
            {
                cCompanyName.Text = cCustomer.CompanyName;
                cCorporatePhone.Text = cCustomer.CorporatePhone;
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (cCustomer == null)
                return;

            cCustomer.CompanyName = cCompanyName.Text;
            cCustomer.CorporatePhone = cCorporatePhone.Text;
            if (cEdit)
                cForm.cServiceClient.UpdateCustomer(cCustomer);
            else
                cForm.cServiceClient.AddCustomer(cCustomer);
            // The list is rebuilt after both an add and an update.
            cForm.RebuildCustomerList();
        }

        private void InitializeComponent()
        {
            Label lName = new Label() { Text = "Company Name:", Location = new Point(8, 12), AutoSize = true };
            Label lPhone = new Label() { Text = "Corporate Phone:", Location = new Point(8, 40), AutoSize = true };
            this.cCompanyName = new TextBox() { Location = new Point(110, 9), Size = new Size(210, 20) };
            this.cCorporatePhone = new TextBox() { Location = new Point(110, 37), Size = new Size(210, 20) };
            Button lOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, 70) };
            Button lCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(245, 70) };
            lOK.Click += new EventHandler(this.ok_Click);
            this.AcceptButton = lOK;
            this.CancelButton = lCancel;
            this.ClientSize = new Size(330, 102);
            this.Controls.AddRange(new Control[] { lName, lPhone, this.cCompanyName, this.cCorporatePhone, lOK, lCancel });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = cEdit ? "Edit Customer" : "New Customer";
        }
    }
}
