/*
 * Collects a transition element's start chainage, end chainage and length through metric and
 * imperial boxes that are all bound to one working Element, then writes that element into the
 * alignment's two direction lists. The constructor seeds one chainage from the existing elements,
 * shows the panels for the alignment's measurement mode, and binds the boxes. On OK the order is
 * fixed: explicit flags are set from the boxes the user touched, the entries are checked, and only
 * then are the edits committed. Committing changes the shared Alignment, recalculates both
 * directions, marks it modified and selects a grid row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;

using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    public class FormNewTransitionElement : Form
    {

        #region Constructor/Destructor

        /// <summary>
        /// Defaults are loaded before BindControls so the bound boxes open showing the seeded
        /// chainage. The caption is prefixed with the mode name, so Append mode with the designer text
        /// "New Transition" reads "Append New Transition".
        /// </summary>
        public FormNewTransitionElement(Alignment alignment, AddElementMode addElementMode)
        {
            InitializeComponent();
            this.Alignment = alignment;
            this.WorkElement = new Element();
            this.WorkElement.ElementType = ElementType.Transition;
            this.AddElementMode = addElementMode;

            this.Text = string.Format("{0} {1}", this.AddElementMode.ToString(), this.Text);

            // Initialize some default values.
            this.PreloadDefaultValues();

            this.ErrorProvider = new ErrorProvider(this);

            switch (this.Alignment.MeasurementMode)
            {
                case MeasurementMode.Metric:
                    this.panelMetric.Visible = true;
                    this.panelImperial.Visible = false;
                    break;
                case MeasurementMode.Imperial:
                    this.panelMetric.Visible = false;
                    this.panelImperial.Visible = true;
                    // In imperial-only mode the imperial panel moves to the metric panel's x
                    // position (108), so no blank column is left where the hidden metric panel
                    // sits.
                    this.panelImperial.Left = this.panelMetric.Left;
                    break;
                case MeasurementMode.Both:
                    this.panelMetric.Visible = true;
                    this.panelImperial.Visible = true;
                    break;
            }

            this.BindControls();
        }
        #endregion

        #region Properties

        /// <summary>
        /// The alignment being edited is shared with the caller, and CommitEdits changes its
        /// element lists, flags and grid selection directly.
        /// </summary>
        private Alignment Alignment
        {
            get;
            set;
        }

        /// <summary>
        /// Holds every value the bound boxes edit; CommitEdits copies from it, so the alignment
        /// never receives this instance itself.
        /// </summary>
        private Element WorkElement
        {
            get;
            set;
        }

        private AddElementMode AddElementMode
        {
            get;
            set;
        }

        private ErrorProvider ErrorProvider
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The chainage that joins the neighbouring element is seeded, so the user usually needs to
        /// enter only the other end or the length. Forward seeds the start from an end chainage;
        /// reverse seeds the end from a start chainage. With no elements, both fall back to the
        /// alignment's StartChainage.
        /// </summary>
        private void PreloadDefaultValues()
        {
            if (this.Alignment.CurrentDirection == Direction.AB)
            {
                if (this.Alignment.CurrentElements.Count > 0)
                {
                    if (this.AddElementMode == AddElementMode.Append || this.Alignment.GridView.CurrentRow == null)
                    {
                        this.WorkElement.StartChainage = this.Alignment.CurrentElements.LastElement.EndChainage;
                    }
                    else
                    {
                        // In Insert mode the selected grid row index is used directly as the index
                        // into CurrentElements; without a current row the new element is appended.
                        this.WorkElement.StartChainage = this.Alignment.CurrentElements[this.Alignment.GridView.CurrentRow.Index].EndChainage;
                    }
                }
                else
                {
                    this.WorkElement.StartChainage = this.Alignment.StartChainage;
                }
            }
            else
            {
                if (this.Alignment.CurrentElements.Count > 0)
                {
                    if (this.AddElementMode == AddElementMode.Append || this.Alignment.GridView.CurrentRow == null)
                    {
                        this.WorkElement.EndChainage = this.Alignment.CurrentElements.FirstElement.StartChainage;
                    }
                    else
                    {
                        this.WorkElement.EndChainage = this.Alignment.CurrentElements[this.Alignment.GridView.CurrentRow.Index].StartChainage;
                    }
                }
                else
                {
                    this.WorkElement.EndChainage = this.Alignment.StartChainage;
                }
            }
        }

        /// <summary>
        /// Each metric and imperial box binds its Value to its own property on the same
        /// WorkElement, so both panels read and write that one object.
        /// </summary>
        private void BindControls()
        {
            this.textBoxStartChainage.DataBindings.Add("Value", this.WorkElement, "StartChainage");
            this.textBoxStartChainageImperial.DataBindings.Add("Value", this.WorkElement, "StartChainageImperial");
            this.textBoxEndChainage.DataBindings.Add("Value", this.WorkElement, "EndChainage");
            this.textBoxEndChainageImperial.DataBindings.Add("Value", this.WorkElement, "EndChainageImperial");
            this.textBoxLength.DataBindings.Add("Value", this.WorkElement, "Length");
            this.textBoxLengthImperial.DataBindings.Add("Value", this.WorkElement, "LengthImperial");
        }

        /// <summary>
        /// Two elements are built from WorkElement. The current-direction list always gets the one
        /// built with StartChainage before EndChainage, and the parallel list gets the one with the
        /// two swapped.
        /// </summary>
        private void CommitEdits()
        {
            Element addedElement = null;

            if (this.Alignment.CurrentDirection == Direction.AB)
            {
                Element elementAB = new Element(this.WorkElement.ElementType, 0.0, this.WorkElement.Length, this.WorkElement.StartChainage, this.WorkElement.EndChainage, 0.0, 0.0, this.WorkElement.Remarks);
                Element elementBA = new Element(this.WorkElement.ElementType, 0.0, this.WorkElement.Length, this.WorkElement.EndChainage, this.WorkElement.StartChainage, 0.0, 0.0, this.WorkElement.Remarks);
                // The new element goes after the selected row, and the parallel copy goes at the
                // mirrored position. With RowCount 5 and row 1 selected, current gets index 2 and
                // parallel gets 5-1-1 = 3. With no selected row this falls back to appending.
                if (this.AddElementMode == AddElementMode.Insert && this.Alignment.GridView.CurrentRow != null && this.Alignment.GridView.CurrentRow.Index >= 0)
                {
                    this.Alignment.CurrentElements.Insert(this.Alignment.GridView.CurrentRow.Index + 1, elementAB);
                    this.Alignment.ParallelElements.Insert(this.Alignment.GridView.RowCount - 1 - this.Alignment.GridView.CurrentRow.Index, elementBA);
                    addedElement = elementAB;
                }
                else
                {
                    this.Alignment.CurrentElements.Add(elementAB);
                    this.Alignment.ParallelElements.Add(elementBA);
                }
            }
            else
            {
                Element elementAB = new Element(this.WorkElement.ElementType, 0.0, this.WorkElement.Length, this.WorkElement.EndChainage, this.WorkElement.StartChainage, 0.0, 0.0, this.WorkElement.Remarks);
                Element elementBA = new Element(this.WorkElement.ElementType, 0.0, this.WorkElement.Length, this.WorkElement.StartChainage, this.WorkElement.EndChainage, 0.0, 0.0, this.WorkElement.Remarks);
                // In reverse the new element goes before the selected row. With RowCount 5 and row
                // 1 selected, current gets index 1 and parallel gets 5-1 = 4.
                if (this.AddElementMode == AddElementMode.Insert && this.Alignment.GridView.CurrentRow != null && this.Alignment.GridView.CurrentRow.Index >= 0)
                {
                    this.Alignment.CurrentElements.Insert(this.Alignment.GridView.CurrentRow.Index, elementBA);
                    this.Alignment.ParallelElements.Insert(this.Alignment.GridView.RowCount - this.Alignment.GridView.CurrentRow.Index, elementAB);
                    addedElement = elementBA;
                }
                else
                {
                    this.Alignment.CurrentElements.Add(elementBA);
                    this.Alignment.ParallelElements.Add(elementAB);
                }
            }

            // Recalculation runs only after both lists have changed and before any row is
            // selected, so the selection sees the updated values.
            this.Alignment.RecalculateBothDirections();
            this.Alignment.IsModified = true;

            // addedElement is set only by the insert branches; appended elements are selected
            // through SelectRowAtPointB instead.
            if (addedElement != null)
            {
                this.Alignment.GridView.SelectElement(addedElement);
            }
            else
            {
                this.Alignment.GridView.SelectRowAtPointB();
            }
        }

        /// <summary>
        /// Only boxes the user edited, in either unit, update a flag, so a seeded chainage stays
        /// non-explicit. A box that was touched but left empty holds NaN, which sets the flag to
        /// false.
        /// </summary>
        private void SetExplicitFlags()
        {
            if (this.textBoxStartChainage.IsUserModified || this.textBoxStartChainageImperial.IsUserModified)
            {
                this.WorkElement.HasExplicitStartChainage = !double.IsNaN(this.WorkElement.StartChainage);
            }

            if (this.textBoxEndChainage.IsUserModified || this.textBoxEndChainageImperial.IsUserModified)
            {
                this.WorkElement.HasExplicitEndChainage = !double.IsNaN(this.WorkElement.EndChainage);
            }

            if (this.textBoxLength.IsUserModified || this.textBoxLengthImperial.IsUserModified)
            {
                this.WorkElement.HasExplicitLength = !double.IsNaN(this.WorkElement.Length);
            }
        }

        /// <summary>
        /// Errors are cleared first so icons from an earlier failed OK do not linger. Forward needs
        /// an explicit end chainage or length, because the start is only seeded. Reverse needs an
        /// explicit start chainage or length, for the same reason.
        /// </summary>
        private bool HasValidEntries()
        {
            bool hasValidEntries = true;

            this.ErrorProvider.Clear();

            if (this.Alignment.CurrentDirection == Direction.AB)
            {
                if (!this.WorkElement.HasExplicitEndChainage && !this.WorkElement.HasExplicitLength)
                {
                    hasValidEntries = false;

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                    sb.AppendLine();
                    sb.AppendLine("Please enter a value for End Chainage or Length.");
                    // This hint is added only when the start chainage still holds its seeded value
                    // rather than one the user typed.
                    if (!this.WorkElement.HasExplicitStartChainage)
                    {
                        sb.AppendLine("Start Chainage has defaulted to the End Chainage value of the");
                        sb.AppendLine("previous element but you can overwrite it.");
                    }

                    // The message is set on both length boxes so the error icon appears in
                    // whichever unit panel is visible.
                    this.ErrorProvider.SetError(this.textBoxLength, sb.ToString());
                    this.ErrorProvider.SetError(this.textBoxLengthImperial, sb.ToString());
                }
            }
            else
            {
                if (!this.WorkElement.HasExplicitStartChainage && !this.WorkElement.HasExplicitLength)
                {
                    hasValidEntries = false;

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                    sb.AppendLine();
                    sb.AppendLine("Please enter a value for Start Chainage or Length.");
                    if (!this.WorkElement.HasExplicitEndChainage)
                    {
                        sb.AppendLine("End Chainage has defaulted to the Start Chainage value of the");
                        sb.AppendLine("previous element but you can overwrite it.");
                    }

                    this.ErrorProvider.SetError(this.textBoxLength, sb.ToString());
                    this.ErrorProvider.SetError(this.textBoxLengthImperial, sb.ToString());
                }
            }

            return hasValidEntries;
        }

        /// <summary>
        /// F1 opens this dialog's topic in the help file. Returning true consumes the key; every
        /// other key goes to the base handling.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {

                Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "FormNewTransitionElement.htm");

                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Events

        /// <summary>
        /// The length box gets focus because length is one of the two values validation will
        /// accept. The imperial box is used only in imperial-only mode, since the metric panel is
        /// visible in both Metric and Both.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            if (this.Alignment.MeasurementMode == MeasurementMode.Imperial)
            {
                this.textBoxLengthImperial.Focus();
            }
            else
            {
                this.textBoxLength.Focus();
            }
        }

        /// <summary>
        /// The flags must be set before validation, which reads them. The OK button has no
        /// DialogResult, so the form stays open showing its error icons until the entries pass.
        /// Cancel closes the form without committing anything.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SetExplicitFlags();

            if (this.HasValidEntries())
            {
                this.CommitEdits();
                this.Close();
            }
        }
        #endregion

        #region Windows Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here only the base disposal does
            // any work.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Button buttonCancel;
        private Button buttonOK;
        private Label label29;
        private Panel panelMetric;
        private NumericTextBox textBoxEndChainage;
        private Label label28;
        private NumericTextBox textBoxStartChainage;
        private NumericTextBox textBoxLength;
        private Label label26;
        private Label label25;
        private Panel panelImperial;
        private Label label30;
        private NumericTextBox textBoxEndChainageImperial;
        private Label label24;
        private NumericTextBox textBoxStartChainageImperial;
        private NumericTextBox textBoxLengthImperial;
        private Label label23;
        private Label label3;
        private Label label2;


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label29 = new System.Windows.Forms.Label();
            this.panelMetric = new System.Windows.Forms.Panel();
            this.textBoxEndChainage = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.textBoxStartChainage = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxLength = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.panelImperial = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.textBoxEndChainageImperial = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxStartChainageImperial = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxLengthImperial = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panelMetric.SuspendLayout();
            this.panelImperial.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(357, 41);
            this.panel1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(270, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(189, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(10, 40);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(77, 13);
            this.label29.TabIndex = 95;
            this.label29.Text = "End Chainage:";
            // 
            // panelMetric
            // 
            this.panelMetric.Controls.Add(this.textBoxEndChainage);
            this.panelMetric.Controls.Add(this.label28);
            this.panelMetric.Controls.Add(this.textBoxStartChainage);
            this.panelMetric.Controls.Add(this.textBoxLength);
            this.panelMetric.Controls.Add(this.label26);
            this.panelMetric.Controls.Add(this.label25);
            this.panelMetric.Location = new System.Drawing.Point(108, 8);
            this.panelMetric.Name = "panelMetric";
            this.panelMetric.Size = new System.Drawing.Size(120, 78);
            this.panelMetric.TabIndex = 0;
            // 
            // textBoxEndChainage
            // 
            this.textBoxEndChainage.Format = "#######0.###";
            this.textBoxEndChainage.Location = new System.Drawing.Point(3, 29);
            this.textBoxEndChainage.MaxLength = 12;
            this.textBoxEndChainage.Name = "textBoxEndChainage";
            this.textBoxEndChainage.Size = new System.Drawing.Size(90, 20);
            this.textBoxEndChainage.TabIndex = 1;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(96, 32);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(15, 13);
            this.label28.TabIndex = 65;
            this.label28.Text = "m";
            // 
            // textBoxStartChainage
            // 
            this.textBoxStartChainage.Format = "#######0.###";
            this.textBoxStartChainage.Location = new System.Drawing.Point(3, 3);
            this.textBoxStartChainage.MaxLength = 12;
            this.textBoxStartChainage.Name = "textBoxStartChainage";
            this.textBoxStartChainage.Size = new System.Drawing.Size(90, 20);
            this.textBoxStartChainage.TabIndex = 0;
            // 
            // textBoxLength
            // 
            this.textBoxLength.AcceptsSign = false;
            this.textBoxLength.Format = "#######0.###";
            this.textBoxLength.Location = new System.Drawing.Point(3, 55);
            this.textBoxLength.MaxLength = 12;
            this.textBoxLength.Name = "textBoxLength";
            this.textBoxLength.Size = new System.Drawing.Size(90, 20);
            this.textBoxLength.TabIndex = 2;
            this.textBoxLength.WordWrap = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(96, 6);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(15, 13);
            this.label26.TabIndex = 58;
            this.label26.Text = "m";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(96, 58);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(15, 13);
            this.label25.TabIndex = 59;
            this.label25.Text = "m";
            // 
            // panelImperial
            // 
            this.panelImperial.Controls.Add(this.label30);
            this.panelImperial.Controls.Add(this.textBoxEndChainageImperial);
            this.panelImperial.Controls.Add(this.label24);
            this.panelImperial.Controls.Add(this.textBoxStartChainageImperial);
            this.panelImperial.Controls.Add(this.textBoxLengthImperial);
            this.panelImperial.Controls.Add(this.label23);
            this.panelImperial.Location = new System.Drawing.Point(231, 8);
            this.panelImperial.Name = "panelImperial";
            this.panelImperial.Size = new System.Drawing.Size(120, 78);
            this.panelImperial.TabIndex = 1;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(96, 32);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(13, 13);
            this.label30.TabIndex = 68;
            this.label30.Text = "ft";
            // 
            // textBoxEndChainageImperial
            // 
            this.textBoxEndChainageImperial.Format = "#######0.###";
            this.textBoxEndChainageImperial.Location = new System.Drawing.Point(3, 29);
            this.textBoxEndChainageImperial.MaxLength = 12;
            this.textBoxEndChainageImperial.Name = "textBoxEndChainageImperial";
            this.textBoxEndChainageImperial.Size = new System.Drawing.Size(90, 20);
            this.textBoxEndChainageImperial.TabIndex = 1;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(96, 6);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(13, 13);
            this.label24.TabIndex = 66;
            this.label24.Text = "ft";
            // 
            // textBoxStartChainageImperial
            // 
            this.textBoxStartChainageImperial.Format = "#######0.###";
            this.textBoxStartChainageImperial.Location = new System.Drawing.Point(3, 3);
            this.textBoxStartChainageImperial.MaxLength = 12;
            this.textBoxStartChainageImperial.Name = "textBoxStartChainageImperial";
            this.textBoxStartChainageImperial.Size = new System.Drawing.Size(90, 20);
            this.textBoxStartChainageImperial.TabIndex = 0;
            // 
            // textBoxLengthImperial
            // 
            this.textBoxLengthImperial.AcceptsSign = false;
            this.textBoxLengthImperial.Format = "#######0.###";
            this.textBoxLengthImperial.Location = new System.Drawing.Point(3, 55);
            this.textBoxLengthImperial.MaxLength = 12;
            this.textBoxLengthImperial.Name = "textBoxLengthImperial";
            this.textBoxLengthImperial.Size = new System.Drawing.Size(90, 20);
            this.textBoxLengthImperial.TabIndex = 2;
            this.textBoxLengthImperial.WordWrap = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(96, 58);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(13, 13);
            this.label23.TabIndex = 65;
            this.label23.Text = "ft";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 90;
            this.label3.Text = "Length:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 89;
            this.label2.Text = "Start Chainage:";
            // 
            // FormNewTransitionElement
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(357, 129);
            this.ControlBox = false;
            this.Controls.Add(this.label29);
            this.Controls.Add(this.panelMetric);
            this.Controls.Add(this.panelImperial);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewTransitionElement";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Transition";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.panel1.ResumeLayout(false);
            this.panelMetric.ResumeLayout(false);
            this.panelMetric.PerformLayout();
            this.panelImperial.ResumeLayout(false);
            this.panelImperial.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
