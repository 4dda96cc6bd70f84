/*
 * Collects the chainages, length and two per-direction speeds for one new straight element, and
 * writes it into an alignment's current and parallel element lists. The constructor preloads the
 * speeds and the chainage that joins the neighbouring element, shows the metric panel, the
 * imperial panel or both according to the alignment's measurement mode, and binds the boxes to a
 * scratch Element and to the form's speed properties. On OK, flags for user-edited values are set
 * first, then the entries are validated, and only then are two mirrored elements built, placed and
 * both directions recalculated. Cancel or Esc closes the dialog without touching the alignment.
 */
using Dalrinex.NorreRio.OSRoadLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Dalrinex.NorreRio.OSRoad
{
    public class FormNewStraightElement : Form
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label1;
        private NumericTextBox textBoxDesiredSpeedBA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Panel panelMetric;
        private NumericTextBox textBoxEndChainage;
        private System.Windows.Forms.Label label28;
        private NumericTextBox textBoxStartChainage;
        private NumericTextBox textBoxLength;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Panel panelImperial;
        private System.Windows.Forms.Label label30;
        private NumericTextBox textBoxEndChainageImperial;
        private System.Windows.Forms.Label label24;
        private NumericTextBox textBoxStartChainageImperial;
        private NumericTextBox textBoxLengthImperial;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label16;
        private NumericTextBox textBoxDesiredSpeedAB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button has no DialogResult, so the dialog stays open until buttonOK_Click decides
        /// to close it; Cancel carries DialogResult.Cancel and is the CancelButton, so Esc also
        /// dismisses the dialog. Speed boxes reject decimals and signs and take at most three
        /// characters, and length boxes reject a sign. Both unit panels place their three boxes at
        /// the same inner positions, so the imperial panel can take the metric panel's place.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.panelMetric = new System.Windows.Forms.Panel();
            this.textBoxEndChainage = new NumericTextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.textBoxStartChainage = new NumericTextBox();
            this.textBoxLength = new NumericTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.panelImperial = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.textBoxEndChainageImperial = new NumericTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBoxStartChainageImperial = new NumericTextBox();
            this.textBoxLengthImperial = new NumericTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDesiredSpeedAB = new NumericTextBox();
            this.textBoxDesiredSpeedBA = new NumericTextBox();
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
            this.panel1.Location = new System.Drawing.Point(0, 138);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(357, 41);
            this.panel1.TabIndex = 4;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(189, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(165, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 99;
            this.label1.Text = "km/h";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 120);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 13);
            this.label6.TabIndex = 98;
            this.label6.Text = "Desired Speed BA:";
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
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(165, 94);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(32, 13);
            this.label16.TabIndex = 94;
            this.label16.Text = "km/h";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 94);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 13);
            this.label5.TabIndex = 92;
            this.label5.Text = "Desired Speed AB:";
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
            // textBoxDesiredSpeedAB
            // 
            this.textBoxDesiredSpeedAB.AcceptsDecimal = false;
            this.textBoxDesiredSpeedAB.AcceptsSign = false;
            this.textBoxDesiredSpeedAB.Format = "F0";
            this.textBoxDesiredSpeedAB.Location = new System.Drawing.Point(112, 91);
            this.textBoxDesiredSpeedAB.MaxLength = 3;
            this.textBoxDesiredSpeedAB.Name = "textBoxDesiredSpeedAB";
            this.textBoxDesiredSpeedAB.Size = new System.Drawing.Size(50, 20);
            this.textBoxDesiredSpeedAB.TabIndex = 2;
            // 
            // textBoxDesiredSpeedBA
            // 
            this.textBoxDesiredSpeedBA.AcceptsDecimal = false;
            this.textBoxDesiredSpeedBA.AcceptsSign = false;
            this.textBoxDesiredSpeedBA.Format = "F0";
            this.textBoxDesiredSpeedBA.Location = new System.Drawing.Point(112, 117);
            this.textBoxDesiredSpeedBA.MaxLength = 3;
            this.textBoxDesiredSpeedBA.Name = "textBoxDesiredSpeedBA";
            this.textBoxDesiredSpeedBA.Size = new System.Drawing.Size(50, 20);
            this.textBoxDesiredSpeedBA.TabIndex = 3;
            // 
            // FormNewStraightElement
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(357, 179);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxDesiredSpeedAB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxDesiredSpeedBA);
            this.Controls.Add(this.panelMetric);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.panelImperial);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewStraightElement";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Straight";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.HelpButton_Click);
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

        public FormNewStraightElement( Alignment alignment, AddElementMode addElementMode)
        {
            InitializeComponent();

            Alignment = alignment;
            WorkElement = new Element();
            WorkElement.ElementType = ElementType.Straight;
            AddElementMode = addElementMode;
            // Prefixes the mode name to the title, so Append mode gives "Append New Straight".
            this.Text = string.Format("{0} {1}", AddElementMode.ToString(), this.Text);

            // Must run before BindControls so the bound boxes show the preloaded chainage and
            // speeds when binding first reads them.
            PreloadDefaultValues();

            ErrorProvider = new ErrorProvider(this);

            switch (Alignment.MeasurementMode)
            {
                case MeasurementMode.Metric:
                    panelMetric.Visible = true;
                    panelImperial.Visible = false;
                    break;
                case MeasurementMode.Imperial:
                    panelMetric.Visible = false;
                    panelImperial.Visible = true;
                    // With only imperial shown, the imperial panel is moved into the left column
                    // so no gap is left where the hidden metric panel sits.
                    panelImperial.Left = panelMetric.Left;
                    break;
                // Both keeps both panels side by side; both bind to the same WorkElement, so
                // metric and imperial values describe one element.
                case MeasurementMode.Both:
                    panelMetric.Visible = true;
                    panelImperial.Visible = true;
                    break;
            }

            BindControls();
        }

        #region Public Members

        /// <summary>
        /// Bound to the speed boxes and filled by PreloadDefaultValues; CommitEdits reads them as
        /// each direction's speed, and HasValidEntries requires 50 to 120 km/h.
        /// </summary>
        public double DesiredSpeedAB { get; set; }
        public double DesiredSpeedBA { get; set; }

        #endregion

        #region Private Properties

        private Alignment Alignment { get; set; }
        /// <summary>
        /// Scratch element that only the dialog edits; it is never added to the alignment itself,
        /// because CommitEdits builds two fresh elements from its values.
        /// </summary>
        private Element WorkElement { get; set; }
        private AddElementMode AddElementMode { get; set; }
        private ErrorProvider ErrorProvider { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills in the joining chainage and default speeds for the current direction. In AB the
        /// new element starts where its predecessor ends: at the last element's end when appending,
        /// or at the selected row's end when inserting after it. In BA the new element ends where
        /// the neighbour starts: at the first element's start, or at the selected row's start. An
        /// empty list falls back to the alignment's start chainage.
        /// </summary>
        private void PreloadDefaultValues()
        {
            if (Alignment.CurrentDirection == Direction.AB)
            {
                // Without a current row (an empty grid has none) the indexed lookup in the else
                // branch cannot be used and the unindexed defaults are taken, as CommitEdits then
                // appends.
                if (AddElementMode == AddElementMode.Append || Alignment.GridView.CurrentRow == null)
                {
                    this.DesiredSpeedAB = Alignment.CurrentElements.GetDefaultDesiredSpeed();
                    this.DesiredSpeedBA = Alignment.ParallelElements.GetDefaultDesiredSpeed();
                }
                else
                {
                    this.DesiredSpeedAB = Alignment.CurrentElements.GetDefaultDesiredSpeed(Alignment.GridView.CurrentRow.Index);
                    // The parallel list is indexed from the other end: with 5 rows and row 1
                    // selected, the parallel lookup uses 5 - 1 - 1 = 3.
                    this.DesiredSpeedBA = Alignment.ParallelElements.GetDefaultDesiredSpeed(Alignment.GridView.RowCount - 1 - Alignment.GridView.CurrentRow.Index);
                }                

                if (Alignment.CurrentElements.Count > 0)
                {
                    if (AddElementMode == AddElementMode.Append || Alignment.GridView.CurrentRow == null)
                    {
                        WorkElement.StartChainage = Alignment.CurrentElements.LastElement.EndChainage;
                    }
                    else
                    {
                        WorkElement.StartChainage = Alignment.CurrentElements[Alignment.GridView.CurrentRow.Index].EndChainage;
                    }
                }
                else
                {
                    WorkElement.StartChainage = Alignment.StartChainage;
                }
            }
            else
            {
                if (AddElementMode == AddElementMode.Append || Alignment.GridView.CurrentRow == null)
                {
                    this.DesiredSpeedBA = Alignment.CurrentElements.GetDefaultDesiredSpeed();
                    this.DesiredSpeedAB = Alignment.ParallelElements.GetDefaultDesiredSpeed();
                }
                else
                {
                    this.DesiredSpeedBA = Alignment.CurrentElements.GetDefaultDesiredSpeed(Alignment.GridView.CurrentRow.Index);
                    this.DesiredSpeedAB = Alignment.ParallelElements.GetDefaultDesiredSpeed(Alignment.GridView.RowCount - 1 - Alignment.GridView.CurrentRow.Index);
                }                

                if (Alignment.CurrentElements.Count > 0)
                {
                    if (AddElementMode == AddElementMode.Append || Alignment.GridView.CurrentRow == null)
                    {
                        WorkElement.EndChainage = Alignment.CurrentElements.FirstElement.StartChainage;
                    }
                    else
                    {
                        WorkElement.EndChainage = Alignment.CurrentElements[Alignment.GridView.CurrentRow.Index].StartChainage;
                    }
                }
                else
                {
                    WorkElement.EndChainage = Alignment.StartChainage;
                }
            }
        }

        /// <summary>
        /// Binds the Value of each NumericTextBox by property name, so a renamed property on
        /// Element or on this form only fails at run time.
        /// </summary>
        private void BindControls()
        {
            this.textBoxStartChainage.DataBindings.Add("Value", WorkElement, "StartChainage");
            this.textBoxStartChainageImperial.DataBindings.Add("Value", WorkElement, "StartChainageImperial");
            this.textBoxEndChainage.DataBindings.Add("Value", WorkElement, "EndChainage");
            this.textBoxEndChainageImperial.DataBindings.Add("Value", WorkElement, "EndChainageImperial");
            this.textBoxLength.DataBindings.Add("Value", WorkElement, "Length");
            this.textBoxLengthImperial.DataBindings.Add("Value", WorkElement, "LengthImperial");
            this.textBoxDesiredSpeedAB.DataBindings.Add("Value", this, "DesiredSpeedAB");
            this.textBoxDesiredSpeedBA.DataBindings.Add("Value", this, "DesiredSpeedBA");
        }        
        
        /// <summary>
        /// Builds one element per direction from WorkElement: the current direction's copy keeps
        /// the entered start and end, and the parallel copy swaps them, so both describe the same
        /// stretch from opposite ends. Each copy gets its own direction's speed.
        /// </summary>
        private void CommitEdits()
        {
            Element newElement = null;

            if (Alignment.CurrentDirection == Direction.AB)
            {
                Element elementAB = new Element(WorkElement.ElementType, 0,
                    WorkElement.Length,
                    WorkElement.StartChainage,
                    WorkElement.EndChainage,
                    DesiredSpeedAB, 0,
                    WorkElement.Remarks);

                Element elementBA = new Element(WorkElement.ElementType, 0,
                    WorkElement.Length,
                    WorkElement.EndChainage,
                    WorkElement.StartChainage,
                    DesiredSpeedBA, 0,
                    WorkElement.Remarks);

                // Insert needs a selected row; without one, the element falls through to the
                // append branch.
                if (AddElementMode == AddElementMode.Insert && Alignment.GridView.CurrentRow != null && Alignment.GridView.CurrentRow.Index >= 0)
                {
                    // AB inserts after the selected row; the parallel position mirrors it, so with
                    // 5 rows and row 1 selected the AB element goes to index 2 and the BA element
                    // to 5 - 1 - 1 = 3.
                    Alignment.CurrentElements.Insert(Alignment.GridView.CurrentRow.Index + 1, elementAB);
                    Alignment.ParallelElements.Insert(Alignment.GridView.RowCount - 1 - Alignment.GridView.CurrentRow.Index, elementBA);
                    newElement = elementAB;
                }
                else
                {
                    Alignment.CurrentElements.Add(elementAB);
                    Alignment.ParallelElements.Add(elementBA);
                }
            }
            else // Direction is BA
            {                
                Element elementAB = new Element(WorkElement.ElementType, 0,
                    WorkElement.Length,
                    WorkElement.EndChainage,
                    WorkElement.StartChainage,
                    DesiredSpeedAB, 0,
                    WorkElement.Remarks);

                Element elementBA = new Element(WorkElement.ElementType, 0,
                    WorkElement.Length,
                    WorkElement.StartChainage,
                    WorkElement.EndChainage,
                    DesiredSpeedBA, 0,
                    WorkElement.Remarks);

                if (AddElementMode == AddElementMode.Insert && Alignment.GridView.CurrentRow != null && Alignment.GridView.CurrentRow.Index >= 0)
                {
                    // BA inserts before the selected row, and the parallel index is taken from the
                    // end: with 5 rows and row 1 selected, BA goes to index 1 and AB to 5 - 1 = 4.
                    Alignment.CurrentElements.Insert(Alignment.GridView.CurrentRow.Index, elementBA);
                    Alignment.ParallelElements.Insert(Alignment.GridView.RowCount - Alignment.GridView.CurrentRow.Index, elementAB);
                    newElement = elementBA;
                }
                else
                {
                    Alignment.CurrentElements.Add(elementBA);
                    Alignment.ParallelElements.Add(elementAB);   
                }
            }

            // Recalculation runs only after both lists have been changed, so the two directions
            // are updated together.
            Alignment.RecalculateBothDirections();
            Alignment.IsModified = true;

            // newElement is set only on insert; an append leaves it null and the grid selection
            // goes through SelectRowAtPointB instead.
            if (newElement != null)
            {
                Alignment.GridView.SelectElement(newElement);
            }
            else
            {
                Alignment.GridView.SelectRowAtPointB();
            }
        }

        /// <summary>
        /// A flag is set only when the user touched its metric or imperial box; otherwise it keeps
        /// whatever value WorkElement already holds. A touched box whose bound value is NaN sets
        /// the flag to false.
        /// </summary>
        private void SetExplicitFlags()
        {
            if (this.textBoxStartChainage.IsUserModified || this.textBoxStartChainageImperial.IsUserModified)
            {
                WorkElement.HasExplicitStartChainage = !double.IsNaN(WorkElement.StartChainage);
            }

            if (this.textBoxEndChainage.IsUserModified || this.textBoxEndChainageImperial.IsUserModified)
            {
                WorkElement.HasExplicitEndChainage = !double.IsNaN(WorkElement.EndChainage);
            }

            if (this.textBoxLength.IsUserModified || this.textBoxLengthImperial.IsUserModified)
            {
                WorkElement.HasExplicitLength = !double.IsNaN(WorkElement.Length);
            }            
        }

        /// <summary>
        /// Clears old error marks, then checks every rule without stopping at the first failure, so
        /// all bad fields are marked at once. A chainage or length counts only if its explicit flag
        /// is set, which is why SetExplicitFlags must run first.
        /// </summary>
        private bool HasValidEntries()
        {
            bool isValid = true;
            ErrorProvider.Clear();

            if (Alignment.CurrentDirection == Direction.AB)
            {
                // In AB the start is preloaded from the previous element, so the user must also
                // supply an end chainage or a length.
                if (WorkElement.HasExplicitEndChainage == false && WorkElement.HasExplicitLength == false)
                {
                    isValid = false;

                    StringBuilder errorMessage = new StringBuilder();
                    errorMessage.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                    errorMessage.AppendLine();
                    errorMessage.AppendLine("Please enter a value for End Chainage or Length.");
                    if (WorkElement.HasExplicitStartChainage == false)
                    {
                        errorMessage.AppendLine("Start Chainage has defaulted to the End Chainage value of the");
                        errorMessage.AppendLine("previous element but you can overwrite it.");
                    }
                    // The same message goes on both length boxes, so it shows whichever unit panel
                    // is visible.
                    ErrorProvider.SetError(this.textBoxLength, errorMessage.ToString());
                    ErrorProvider.SetError(this.textBoxLengthImperial, errorMessage.ToString());
                }
            }
            else
            {
                // Mirrors the AB rule: in BA the end is preloaded, so a start chainage or a length
                // is required.
                if (WorkElement.HasExplicitStartChainage == false && WorkElement.HasExplicitLength == false)
                {
                    isValid = false;

                    StringBuilder errorMessage = new StringBuilder();
                    errorMessage.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                    errorMessage.AppendLine();
                    errorMessage.AppendLine("Please enter a value for Start Chainage or Length.");
                    if (WorkElement.HasExplicitEndChainage== false)
                    {
                        errorMessage.AppendLine("End Chainage has defaulted to the Start Chainage value of the");
                        errorMessage.AppendLine("previous element but you can overwrite it.");
                    }
                    ErrorProvider.SetError(this.textBoxLength, errorMessage.ToString());
                    ErrorProvider.SetError(this.textBoxLengthImperial, errorMessage.ToString());                    
                }
            }

            // NaN must be tested separately, because NaN < 50 and NaN > 120 are both false; a
            // blank speed therefore gets only the "less than 50" message.
            if (double.IsNaN(DesiredSpeedAB) || DesiredSpeedAB < 50)
            {
                isValid = false;
                ErrorProvider.SetError(this.textBoxDesiredSpeedAB, "Cannot be less than 50.");
            }

            if (double.IsNaN(DesiredSpeedBA) || DesiredSpeedBA < 50)
            {
                isValid = false;
                ErrorProvider.SetError(this.textBoxDesiredSpeedBA, "Cannot be less than 50.");
            }

            // A speed cannot fail both bounds, so the two SetError calls on one box never compete;
            // for example, 130 passes the lower check and is marked here.
            if (DesiredSpeedAB > 120)
            {
                isValid = false;
                ErrorProvider.SetError(this.textBoxDesiredSpeedAB, "Cannot be more than 120.");
            }

            if (DesiredSpeedBA > 120)
            {
                isValid = false;
                ErrorProvider.SetError(this.textBoxDesiredSpeedBA, "Cannot be more than 120.");
            }

            return isValid;
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Intercepts F1 before the focused control sees it and returns true, so the key is not
        /// handled again.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "FormNewStraightElement.htm");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        #endregion

        #region GUI Events.
        
        /// <summary>
        /// Focus goes to the chainage that was not preloaded: the end chainage in AB and the start
        /// chainage in BA. Imperial mode uses the imperial box, while Metric and Both use the
        /// metric one.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {            
            if (Alignment.CurrentDirection == Direction.AB)
            {
                if (Alignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    this.textBoxEndChainageImperial.Focus();
                }
                else
                {
                    this.textBoxEndChainage.Focus();
                }                
            }
            else // Direction is BA
            {
                if (Alignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    this.textBoxStartChainageImperial.Focus();
                }
                else
                {                    
                    this.textBoxStartChainage.Focus();
                }
            }
        }

        /// <summary>
        /// SetExplicitFlags must come before validation, because HasValidEntries reads those flags.
        /// On failure the dialog stays open with the error marks shown; only valid entries are
        /// committed before Close.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SetExplicitFlags();
            if (HasValidEntries())
            {
                CommitEdits();
                Close();
            }
        }

        /// <summary>
        /// Opens the same help topic that F1 opens in ProcessCmdKey.
        /// </summary>
        private void HelpButton_Click(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "FormNewStraightElement.htm");
        }

        #endregion
    }    
}
