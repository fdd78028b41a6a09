/*
 * Lets the user move a customer's collectors between an available list and a project-assigned
 * list, then sends the differences to the service. The constructor fetches both collector lists
 * through the parent control's service client and fills the two list boxes with user names. The
 * arrow buttons only move names between the boxes. Nothing reaches the service until the confirm
 * button compares the boxes with the project list fetched at startup. All matching is by the
 * UserName string, and GetCollector turns a name back into a Collector object. The cancel button
 * closes the form without any service call.
 */
namespace OCalcLE_ServerControl
{
    using OCalcLE_ServerControl.OCalcLEService;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class AssignedCollectors : Form
    {
        /// <summary>
        /// The parent control supplies the service client and the current customer and project; the
        /// constructor dereferences both, so they must be set before this form is created.
        /// </summary>
        private ServerManagerUserControl cForm;
        private List<Collector> collectorsForCustomer;
        /// <summary>
        /// This snapshot is taken once at construction and never refreshed, so confirming compares
        /// against the project as it was when the form opened.
        /// </summary>
        private List<Collector> collectorsForProject;
        private IContainer components;
        private ListBox availableCollectorsListBox;
        private Label label1;
        private Label label2;
        private ListBox collectorsAssignedToProjectListBox;
        private Button button1;
        private Button button2;
        private Button assign;
        private Button unassign;

        public AssignedCollectors(ServerManagerUserControl pForm)
        {
            this.cForm = pForm;
            this.InitializeComponent();
            this.collectorsForCustomer = this.cForm.cServiceClient.GetCollectorsForCustomer(this.cForm.cCurrentCustomer.cCustomerWrapper.cCustomer).ToList<Collector>();
            this.collectorsForProject = this.cForm.cServiceClient.GetCollectorsForProject(this.cForm.cCurrentProject.cProject).ToList<Collector>();
            // The assigned box is filled first because the available-box filter below checks
            // membership in it.
            using (List<Collector>.Enumerator enumerator = this.collectorsForProject.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Collector current = enumerator.Current;
                    this.collectorsAssignedToProjectListBox.Items.Add(current.UserName);
                }
            }
            // Customer collectors already shown as assigned are skipped. For example, customer
            // {a,b,c} with project {b} gives available {a,c} and assigned {b}.
            using (List<Collector>.Enumerator enumerator = this.collectorsForCustomer.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Collector current = enumerator.Current;
                    if (!this.collectorsAssignedToProjectListBox.Items.Contains(current.UserName))
                    {
                        this.availableCollectorsListBox.Items.Add(current.UserName);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the edits as a diff against the fetched project list. A name in the assigned box
        /// that was not on the project is added, and a name in the available box that was on it is
        /// removed. Unmoved names make no call. For example, with project {b}, moving a right and b
        /// left calls Assign(a) and then Unassign(b).
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            foreach (object obj1 in this.collectorsAssignedToProjectListBox.Items)
            {
                string pUserName = obj1.ToString();
                if (!this.ListContains(this.collectorsForProject, pUserName))
                {
                    this.Assign(pUserName);
                }
            }
            foreach (object obj2 in this.availableCollectorsListBox.Items)
            {
                string pUserName = obj2.ToString();
                if (this.ListContains(this.collectorsForProject, pUserName))
                {
                    this.Unassign(pUserName);
                }
            }
            this.Close();
        }

        /// <summary>
        /// Does nothing if the name resolves to no collector; the role string sent with it is
        /// fixed.
        /// </summary>
        private void Assign(string pUserName)
        {
            Collector collector = this.GetCollector(pUserName);
            if (collector != null)
            {
                this.cForm.cServiceClient.AddCollectorToProject(this.cForm.cCurrentProject.cProject, collector, "Collector");
            }
        }

        private void Unassign(string pUserName)
        {
            Collector collector = this.GetCollector(pUserName);
            if (collector != null)
            {
                this.cForm.cServiceClient.RemoveCollectorFromProject(this.cForm.cCurrentProject.cProject, collector);
            }
        }

        /// <summary>
        /// Searches the customer list first, then the project list, so a project collector outside
        /// the customer list can still be found for removal. Returns the first match by UserName,
        /// or null.
        /// </summary>
        private Collector GetCollector(string pUserName)
        {
            Collector collector;
            List<Collector>.Enumerator enumerator = this.collectorsForCustomer.GetEnumerator();
            while (true)
            {
                if (enumerator.MoveNext())
                {
                    Collector current = enumerator.Current;
                    if (current.UserName != pUserName)
                    {
                        continue;
                    }
                    collector = current;
                }
                else
                {
                    enumerator = this.collectorsForProject.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Collector current = enumerator.Current;
                        if (current.UserName == pUserName)
                        {
                            collector = current;
                            return collector;
                        }
                    }
                    return null;
                }
                break;
            }
            return collector;
        }

        /// <summary>
        /// This is a linear search by UserName and returns false for an empty list.
        /// </summary>
        private bool ListContains(List<Collector> pList, string pUserName)
        {
            List<Collector>.Enumerator enumerator = pList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.UserName == pUserName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selected names are copied out first because removing items changes the selection indices
        /// while they are being enumerated. Remove drops the first item with equal text, and both
        /// boxes are sorted, so moved names land in alphabetical order.
        /// </summary>
        private void assign_Click(object sender, EventArgs e)
        {
            if (this.availableCollectorsListBox.SelectedIndices.Count > 0)
            {
                List<string> list = new List<string>();
                foreach (int num in this.availableCollectorsListBox.SelectedIndices)
                {
                    list.Add(this.availableCollectorsListBox.Items[num].ToString());
                }
                foreach (string str in list)
                {
                    this.availableCollectorsListBox.Items.Remove(str);
                    this.collectorsAssignedToProjectListBox.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// Mirrors assign_Click in the other direction; only the boxes change, not the service.
        /// </summary>
        private void unassign_Click(object sender, EventArgs e)
        {
            if (this.collectorsAssignedToProjectListBox.SelectedIndices.Count > 0)
            {
                List<string> list = new List<string>();
                foreach (int num in this.collectorsAssignedToProjectListBox.SelectedIndices)
                {
                    list.Add(this.collectorsAssignedToProjectListBox.Items[num].ToString());
                }
                foreach (string str in list)
                {
                    this.collectorsAssignedToProjectListBox.Items.Remove(str);
                    this.availableCollectorsListBox.Items.Add(str);
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both list boxes allow extended multi-selection and keep their items sorted; the confirm
        /// and cancel buttons are wired here to button1_Click and button2_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssignedCollectors));
            this.availableCollectorsListBox = new ListBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.collectorsAssignedToProjectListBox = new ListBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.assign = new Button();
            this.unassign = new Button();
            this.SuspendLayout();
            this.availableCollectorsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.availableCollectorsListBox.FormattingEnabled = true;
            this.availableCollectorsListBox.IntegralHeight = false;
            this.availableCollectorsListBox.Location = new Point(4, 33);
            this.availableCollectorsListBox.Name = "availableCollectorsListBox";
            this.availableCollectorsListBox.SelectionMode = SelectionMode.MultiExtended;
            this.availableCollectorsListBox.Size = new Size(285, 341);
            this.availableCollectorsListBox.Sorted = true;
            this.availableCollectorsListBox.TabIndex = 0;
            this.label1.BackColor = SystemColors.ControlLightLight;
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Location = new Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(285, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Available Collectors";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label2.BackColor = SystemColors.ControlLightLight;
            this.label2.BorderStyle = BorderStyle.FixedSingle;
            this.label2.Location = new Point(378, 7);
            this.label2.Name = "label2";
            this.label2.Size = new Size(285, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Collectors Assigned to Project";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            this.collectorsAssignedToProjectListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.collectorsAssignedToProjectListBox.FormattingEnabled = true;
            this.collectorsAssignedToProjectListBox.IntegralHeight = false;
            this.collectorsAssignedToProjectListBox.Location = new Point(378, 33);
            this.collectorsAssignedToProjectListBox.Name = "collectorsAssignedToProjectListBox";
            this.collectorsAssignedToProjectListBox.SelectionMode = SelectionMode.MultiExtended;
            this.collectorsAssignedToProjectListBox.Size = new Size(285, 289);
            this.collectorsAssignedToProjectListBox.Sorted = true;
            this.collectorsAssignedToProjectListBox.TabIndex = 2;
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(479, 328);
            this.button1.Name = "button1";
            this.button1.Size = new Size(182, 45);
            this.button1.TabIndex = 4;
            this.button1.Text = "Assign Collectors";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(378, 329);
            this.button2.Name = "button2";
            this.button2.Size = new Size(95, 45);
            this.button2.TabIndex = 5;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.assign.Location = new Point(295, 107);
            this.assign.Name = "assign";
            this.assign.Size = new Size(77, 45);
            this.assign.TabIndex = 6;
            this.assign.Text = "> > >";
            this.assign.UseVisualStyleBackColor = true;
            this.assign.Click += new EventHandler(this.assign_Click);
            this.unassign.Location = new Point(295, 158);
            this.unassign.Name = "unassign";
            this.unassign.Size = new Size(77, 45);
            this.unassign.TabIndex = 7;
            this.unassign.Text = "< < <";
            this.unassign.UseVisualStyleBackColor = true;
            this.unassign.Click += new EventHandler(this.unassign_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(675, 383);
            this.Controls.Add(this.unassign);
            this.Controls.Add(this.assign);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.collectorsAssignedToProjectListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.availableCollectorsListBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "AssignedCollectors";
            this.Text = "AssignedCollectors";
            this.ResumeLayout(false);
        }
    }
}
