/*
 * Shows a finite element model in the embedded 3D view and lets the user toggle what is drawn and
 * tune the marker sizes and the displacement exaggeration. Each checkbox or trackbar change runs
 * through OptionChanged, which stores that control's state under a per-user registry key, copies
 * all control states into the view with SetOptions, and redraws. The constructor restores the
 * saved states after wiring the handlers, and the restoring flag keeps those restores from being
 * written back. Mouse wheel events from the form, the trackbars and the WPF viewport all go to the
 * view's MouseWheel. Menu items export a text report or an XML model and move the camera.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PriteNex
{
    public class MeshViewer : Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Model that is displayed, reported and serialized; it is supplied by the caller and never
        /// replaced.
        /// </summary>
        private FiniteElementBase cFEM;
        /// <summary>
        /// True only while RestoreState runs, so the change events its assignments raise do not
        /// write the same values straight back to the registry.
        /// </summary>
        private Boolean restoring;

        public MeshViewer(FiniteElementBase pFEM)
        {
            cFEM = pFEM;

            InitializeComponent();

            // Wheel input on the form itself is routed to the 3D view.
            this.MouseWheel += new MouseEventHandler(onMouseWheel);

            displayOriginal.CheckedChanged += new EventHandler(OptionChanged);
            displayNodes.CheckedChanged += new EventHandler(OptionChanged);
            displayDisplacement.CheckedChanged += new EventHandler(OptionChanged);
            displayLoads.CheckedChanged += new EventHandler(OptionChanged);
            displayUniformLoads.CheckedChanged += new EventHandler(OptionChanged);
            displayNodeMoments.CheckedChanged += new EventHandler(OptionChanged);

            // Ranges are set before restoring so stored values fall inside them, because the
            // TrackBar's Value setter throws for a value outside Minimum to Maximum.
            exageration.Minimum = 0;
            exageration.Maximum = 10;
            // Zero gives 2^0 = 1X exaggeration in SetOptions.
            exageration.Value = 0;
            exageration.ValueChanged += new EventHandler(OptionChanged);
            exageration.MouseWheel += new MouseEventHandler(onMouseWheel);

            nodeSize.Minimum = 2;
            nodeSize.Maximum = 16;
            nodeSize.Value = 8;
            nodeSize.ValueChanged += new EventHandler(OptionChanged);
            nodeSize.MouseWheel += new MouseEventHandler(onMouseWheel);

            originalDiam.Minimum = 2;
            originalDiam.Maximum = 16;
            originalDiam.Value = 4;
            originalDiam.ValueChanged += new EventHandler(OptionChanged);
            originalDiam.MouseWheel += new MouseEventHandler(onMouseWheel);

            displacedDiam.Minimum = 2;
            displacedDiam.Maximum = 16;
            displacedDiam.Value = 4;
            displacedDiam.ValueChanged += new EventHandler(OptionChanged);
            displacedDiam.MouseWheel += new MouseEventHandler(onMouseWheel);

            // The viewport is a WPF element, so its wheel events use a different delegate type and
            // are adapted in cViewport3D_MouseWheel.
            fem3Dview1.cViewport3D.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(cViewport3D_MouseWheel);

            // Restoring happens after the handlers are attached, so each value that actually
            // changes raises OptionChanged and redraws the model even before Load. A missing key
            // or value leaves the default set above or in the designer.
            RestoreState(displacedDiam);
            RestoreState(originalDiam);
            RestoreState(nodeSize);
            RestoreState(exageration);
            RestoreState(displayNodeMoments);
            RestoreState(displayUniformLoads);
            RestoreState(displayLoads);
            RestoreState(displayDisplacement);
            RestoreState(displayNodes);
            RestoreState(displayOriginal);
        }
        /// <summary>
        /// Stores a checkbox as "&lt;Name&gt;_checked" and a trackbar as "&lt;Name&gt;_value";
        /// CreateSubKey opens the key or creates it. Other control types are ignored.
        /// </summary>
        private void SaveState(Control c)
        {
            if (restoring) return;

            if (c is CheckBox)
            {
                String sRegTestsKey = "Software\\OBRAVO\\FEM";
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(sRegTestsKey);
                if (rk != null)
                {
                    String sValName = c.Name + "_checked";
                    rk.SetValue(sValName, ((CheckBox)c).Checked);
                }
            }
            else if (c is TrackBar)
            {
                String sRegTestsKey = "Software\\OBRAVO\\FEM";
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(sRegTestsKey);
                if (rk != null)
                {
                    String sValName = c.Name + "_value";
                    rk.SetValue(sValName, ((TrackBar)c).Value);
                }
            }
        }
        /// <summary>
        /// Reads through OpenSubKey, which returns null if the key was never created, and in that
        /// case the control keeps its current value.
        /// </summary>
        private void RestoreState(Control c)
        {
            restoring = true;

            if (c is CheckBox)
            {
                String sRegTestsKey = "Software\\OBRAVO\\FEM";
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(sRegTestsKey);
                if (rk != null)
                {
                    String sValName = c.Name + "_checked";
                    Object o;
                    o = rk.GetValue(sValName);
                    if (o != null)
                    {
                        ((CheckBox)c).Checked = Convert.ToBoolean(o);
                    }
                }
            }
            else if (c is TrackBar)
            {
                String sRegTestsKey = "Software\\OBRAVO\\FEM";
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(sRegTestsKey);
                if (rk != null)
                {
                    String sValName = c.Name + "_value";
                    Object o;
                    o = rk.GetValue(sValName);
                    if (o != null)
                    {
                        ((TrackBar)c).Value = Convert.ToInt32(o);
                    }
                }
            }

            restoring = false;
        }
        /// <summary>
        /// Only the control that raised the event is saved, but SetOptions then pushes every
        /// option, so the view gets a full, current set before it redraws.
        /// </summary>
        private void OptionChanged(Object sender, EventArgs e)
        {
            if (sender is Control)
            {
                SaveState((Control)sender);
            }

            SetOptions();

            fem3Dview1.DisplayModel(cFEM, false);
        }
        /// <summary>
        /// Only copies values into the view's fields and draws nothing, so callers call
        /// DisplayModel afterwards.
        /// </summary>
        private void SetOptions()
        {
            fem3Dview1.cDisplayOriginal = displayOriginal.Checked;
            fem3Dview1.cOriginalDiameter = originalDiam.Value;

            Boolean nodesChecked = displayNodes.Checked;
            fem3Dview1.cDisplayNodes = nodesChecked;
            fem3Dview1.cNodeDiameter = nodeSize.Value;

            fem3Dview1.cDisplayDisplaced = displayDisplacement.Checked;
            fem3Dview1.cDisplacedDiameter = displacedDiam.Value;

            fem3Dview1.cDisplayNodeLoads = displayLoads.Checked;
            fem3Dview1.cDisplayUniformLoads = displayUniformLoads.Checked;
            fem3Dview1.cDisplayNodeMoments = displayNodeMoments.Checked;
            // The trackbar value is a power-of-two exponent: 0 gives 1X, 3 gives 8X, and the
            // maximum of 10 gives 1024X.
            fem3Dview1.cExageration = Math.Pow(2.0, (Double)exageration.Value);

            labelExageration.Text = "Exageration: " + Math.Round(fem3Dview1.cExageration, 0) + "X";
        }
        /// <summary>
        /// The first draw passes true to DisplayModel, while later option changes pass false.
        /// </summary>
        private void MeshViewer_Load(Object sender, EventArgs e)
        {
            SetOptions();
            fem3Dview1.DisplayModel(cFEM, true);
        }
        /// <summary>
        /// Rebuilds the WPF wheel event as a WinForms MouseEventArgs that carries only the wheel
        /// delta, with no button, clicks or position, so one handler serves both sources.
        /// </summary>
        private void cViewport3D_MouseWheel(Object sender, System.Windows.Input.MouseWheelEventArgs args)
        {
            MouseEventArgs eventArgs;

            eventArgs = new MouseEventArgs(MouseButtons.None, 0, 0, 0, args.Delta);
            onMouseWheel(this, eventArgs);
        }
        private void onMouseWheel(Object sender, MouseEventArgs e)
        {
            // Marking the event handled stops the sending control, such as a trackbar, from also
            // applying the wheel to its own value.
            if (e is HandledMouseEventArgs)
            {
                HandledMouseEventArgs h = (HandledMouseEventArgs)e;
                h.Handled = true;
            }
            fem3Dview1.MouseWheel(e);
        }
        /// <summary>
        /// Writes the model report to Mesh.txt in the temp folder, overwriting any earlier one,
        /// then opens it with the shell's default program. Any failure is swallowed and nothing is
        /// shown.
        /// </summary>
        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                String path = System.IO.Path.GetTempPath() + "Mesh.txt";
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path))
                {
                    cFEM.WriteReport(writer);
                    writer.Flush();
                    writer.Close();
                }

                System.Diagnostics.Process.Start(path);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Starts in the folder remembered under the "Export" value, or the temp path if none is
        /// stored, and after a confirmed save it records the chosen file's folder for next time.
        /// The model is written as indented UTF-8 XML by cFEM.Serialize, and any exception is shown
        /// in a message box.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog openFileDialog = new System.Windows.Forms.SaveFileDialog();
                openFileDialog.Filter = "O-Calc® Pro FEM model (.FEXML)|*.FEXML";
                openFileDialog.Title = "Save FEM model";
                String sRegTestsKey = "Software\\OBRAVO\\FEM";
                String sValName = "Export";
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(sRegTestsKey);
                // OpenSubKey returns null when the key does not exist yet, so the key is created
                // to have something to read the default from.
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey(sRegTestsKey);
                }
                openFileDialog.InitialDirectory = rk.GetValue(sValName, System.IO.Path.GetTempPath()).ToString();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Reopened with CreateSubKey because a key from OpenSubKey is read-only and
                    // cannot take SetValue.
                    rk = Registry.CurrentUser.CreateSubKey(sRegTestsKey);
                    rk.SetValue(sValName, System.IO.Path.GetDirectoryName(openFileDialog.FileName));

                    System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(openFileDialog.FileName, Encoding.UTF8);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.WriteStartDocument();

                    cFEM.Serialize(writer);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error exporting file:" + ex.Message);
            }
        }
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void resetCameraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fem3Dview1.ResetCameraPosition();
        }
        /// <summary>
        /// Puts the camera in a neutral pose before giving the viewport to the modal flight dialog,
        /// and resets it once the dialog closes, so free flight leaves no lasting camera change.
        /// </summary>
        private void freeFlightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fem3Dview1.NeutralCameraPosition();
            using (FlightControls f = new FlightControls(fem3Dview1.cViewport3D))
            {
                f.ResetCamera();
                f.ShowDialog();
            }

            fem3Dview1.ResetCameraPosition();
        }
        /// <summary>
        /// These controls are created and laid out by InitializeComponent, and the constructor then
        /// sets the trackbar ranges and wires their events.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label labelExageration;
        private System.Windows.Forms.TrackBar exageration;
        private System.Windows.Forms.CheckBox displayDisplacement;
        private System.Windows.Forms.CheckBox displayNodes;
        private System.Windows.Forms.CheckBox displayOriginal;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private Fem3Dview fem3Dview1;
        private System.Windows.Forms.CheckBox displayLoads;
        private System.Windows.Forms.CheckBox displayUniformLoads;
        private System.Windows.Forms.CheckBox displayNodeMoments;
        private System.Windows.Forms.TrackBar originalDiam;
        private System.Windows.Forms.TrackBar displacedDiam;
        private System.Windows.Forms.TrackBar nodeSize;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freeFlightToolStripMenuItem;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeshViewer));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.originalDiam = new System.Windows.Forms.TrackBar();
            this.displacedDiam = new System.Windows.Forms.TrackBar();
            this.displayNodeMoments = new System.Windows.Forms.CheckBox();
            this.displayUniformLoads = new System.Windows.Forms.CheckBox();
            this.displayLoads = new System.Windows.Forms.CheckBox();
            this.labelExageration = new System.Windows.Forms.Label();
            this.exageration = new System.Windows.Forms.TrackBar();
            this.displayDisplacement = new System.Windows.Forms.CheckBox();
            this.nodeSize = new System.Windows.Forms.TrackBar();
            this.displayNodes = new System.Windows.Forms.CheckBox();
            this.displayOriginal = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fem3Dview1 = new Fem3Dview();
            this.viewToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.freeFlightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.originalDiam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.displacedDiam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exageration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeSize)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.originalDiam);
            this.splitContainer1.Panel1.Controls.Add(this.displacedDiam);
            this.splitContainer1.Panel1.Controls.Add(this.displayNodeMoments);
            this.splitContainer1.Panel1.Controls.Add(this.displayUniformLoads);
            this.splitContainer1.Panel1.Controls.Add(this.displayLoads);
            this.splitContainer1.Panel1.Controls.Add(this.labelExageration);
            this.splitContainer1.Panel1.Controls.Add(this.exageration);
            this.splitContainer1.Panel1.Controls.Add(this.displayDisplacement);
            this.splitContainer1.Panel1.Controls.Add(this.nodeSize);
            this.splitContainer1.Panel1.Controls.Add(this.displayNodes);
            this.splitContainer1.Panel1.Controls.Add(this.displayOriginal);
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip1);
            this.splitContainer1.Panel1MinSize = 225;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.fem3Dview1);
            this.splitContainer1.Size = new System.Drawing.Size(902, 594);
            this.splitContainer1.SplitterDistance = 225;
            this.splitContainer1.TabIndex = 0;
            // 
            // originalDiam
            // 
            this.originalDiam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.originalDiam.AutoSize = false;
            this.originalDiam.Location = new System.Drawing.Point(12, 62);
            this.originalDiam.Name = "originalDiam";
            this.originalDiam.Size = new System.Drawing.Size(202, 34);
            this.originalDiam.TabIndex = 11;
            // 
            // displacedDiam
            // 
            this.displacedDiam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.displacedDiam.AutoSize = false;
            this.displacedDiam.Location = new System.Drawing.Point(12, 206);
            this.displacedDiam.Name = "displacedDiam";
            this.displacedDiam.Size = new System.Drawing.Size(202, 34);
            this.displacedDiam.TabIndex = 10;
            // 
            // displayNodeMoments
            // 
            this.displayNodeMoments.AutoSize = true;
            this.displayNodeMoments.Checked = true;
            this.displayNodeMoments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayNodeMoments.Location = new System.Drawing.Point(18, 353);
            this.displayNodeMoments.Name = "displayNodeMoments";
            this.displayNodeMoments.Size = new System.Drawing.Size(135, 17);
            this.displayNodeMoments.TabIndex = 9;
            this.displayNodeMoments.Text = "Display Node Moments";
            this.displayNodeMoments.UseVisualStyleBackColor = true;
            // 
            // displayUniformLoads
            // 
            this.displayUniformLoads.AutoSize = true;
            this.displayUniformLoads.Location = new System.Drawing.Point(18, 376);
            this.displayUniformLoads.Name = "displayUniformLoads";
            this.displayUniformLoads.Size = new System.Drawing.Size(131, 17);
            this.displayUniformLoads.TabIndex = 8;
            this.displayUniformLoads.Text = "Display Uniform Loads";
            this.displayUniformLoads.UseVisualStyleBackColor = true;
            // 
            // displayLoads
            // 
            this.displayLoads.AutoSize = true;
            this.displayLoads.Checked = true;
            this.displayLoads.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayLoads.Location = new System.Drawing.Point(18, 330);
            this.displayLoads.Name = "displayLoads";
            this.displayLoads.Size = new System.Drawing.Size(121, 17);
            this.displayLoads.TabIndex = 7;
            this.displayLoads.Text = "Display Node Loads";
            this.displayLoads.UseVisualStyleBackColor = true;
            // 
            // labelExageration
            // 
            this.labelExageration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelExageration.Location = new System.Drawing.Point(17, 254);
            this.labelExageration.Name = "labelExageration";
            this.labelExageration.Size = new System.Drawing.Size(199, 21);
            this.labelExageration.TabIndex = 6;
            this.labelExageration.Text = "Exageration: 1X";
            // 
            // exageration
            // 
            this.exageration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exageration.AutoSize = false;
            this.exageration.Location = new System.Drawing.Point(12, 278);
            this.exageration.Name = "exageration";
            this.exageration.Size = new System.Drawing.Size(202, 34);
            this.exageration.TabIndex = 5;
            // 
            // displayDisplacement
            // 
            this.displayDisplacement.AutoSize = true;
            this.displayDisplacement.Checked = true;
            this.displayDisplacement.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayDisplacement.Location = new System.Drawing.Point(18, 183);
            this.displayDisplacement.Name = "displayDisplacement";
            this.displayDisplacement.Size = new System.Drawing.Size(127, 17);
            this.displayDisplacement.TabIndex = 4;
            this.displayDisplacement.Text = "Display Displacement";
            this.displayDisplacement.UseVisualStyleBackColor = true;
            // 
            // nodeSize
            // 
            this.nodeSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nodeSize.AutoSize = false;
            this.nodeSize.Location = new System.Drawing.Point(12, 132);
            this.nodeSize.Name = "nodeSize";
            this.nodeSize.Size = new System.Drawing.Size(202, 34);
            this.nodeSize.TabIndex = 3;
            // 
            // displayNodes
            // 
            this.displayNodes.AutoSize = true;
            this.displayNodes.Checked = true;
            this.displayNodes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayNodes.Location = new System.Drawing.Point(18, 109);
            this.displayNodes.Name = "displayNodes";
            this.displayNodes.Size = new System.Drawing.Size(94, 17);
            this.displayNodes.TabIndex = 2;
            this.displayNodes.Text = "Display Nodes";
            this.displayNodes.UseVisualStyleBackColor = true;
            // 
            // displayOriginal
            // 
            this.displayOriginal.AutoSize = true;
            this.displayOriginal.Checked = true;
            this.displayOriginal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayOriginal.Location = new System.Drawing.Point(18, 39);
            this.displayOriginal.Name = "displayOriginal";
            this.displayOriginal.Size = new System.Drawing.Size(98, 17);
            this.displayOriginal.TabIndex = 1;
            this.displayOriginal.Text = "Display Original";
            this.displayOriginal.UseVisualStyleBackColor = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(225, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolStripMenuItem1,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.saveToolStripMenuItem.Text = "&Save Model";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.viewToolStripMenuItem.Text = "&View Results";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(163, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // fem3Dview1
            // 
            this.fem3Dview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fem3Dview1.Location = new System.Drawing.Point(0, 0);
            this.fem3Dview1.Name = "fem3Dview1";
            this.fem3Dview1.Size = new System.Drawing.Size(673, 594);
            this.fem3Dview1.TabIndex = 0;
            // 
            // viewToolStripMenuItem1
            // 
            this.viewToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetCameraToolStripMenuItem,
            this.freeFlightToolStripMenuItem});
            this.viewToolStripMenuItem1.Name = "viewToolStripMenuItem1";
            this.viewToolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem1.Text = "View";
            // 
            // resetCameraToolStripMenuItem
            // 
            this.resetCameraToolStripMenuItem.Name = "resetCameraToolStripMenuItem";
            this.resetCameraToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.resetCameraToolStripMenuItem.Text = "Reset Camera";
            this.resetCameraToolStripMenuItem.Click += new System.EventHandler(this.resetCameraToolStripMenuItem_Click);
            // 
            // freeFlightToolStripMenuItem
            // 
            this.freeFlightToolStripMenuItem.Name = "freeFlightToolStripMenuItem";
            this.freeFlightToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.freeFlightToolStripMenuItem.Text = "Free Flight";
            this.freeFlightToolStripMenuItem.Click += new System.EventHandler(this.freeFlightToolStripMenuItem_Click);
            // 
            // MeshViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(902, 594);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "MeshViewer";
            this.Text = "MeshViewer";
            this.Load += new System.EventHandler(this.MeshViewer_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.originalDiam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.displacedDiam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exageration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeSize)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Lets the designer offer this item only on ToolStrip containers.
    /// </summary>
    [System.Windows.Forms.Design.ToolStripItemDesignerAvailabilityAttribute(
        System.Windows.Forms.Design.ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripTrackBarItem : ToolStripControlHost
    {
        /// <summary>
        /// Same TrackBar instance the base class hosts, kept as a typed public field for direct
        /// access.
        /// </summary>
        public TrackBar trackBar;

        public ToolStripTrackBarItem()
            : base(new TrackBar())
        {
            // Copy a reference to the hosted control.
            trackBar = (TrackBar)this.Control;

            // Configure the TrackBar control.
            trackBar.Maximum = 10;
            // AutoSize is turned off so the explicit size below is kept.
            trackBar.AutoSize = false;
            trackBar.Size = new Size(150, 31);
            // One tick per step across the default minimum of 0 up to the maximum of 10.
            trackBar.TickFrequency = 1;
        }
    }

}
