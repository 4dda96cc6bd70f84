/*
 * Edits the selected element and its twin in the parallel direction, which lies at the mirrored
 * index. The boxes are bound to a scratch copy of the element and to the form's per-direction
 * speed and superelevation properties. On OK, flags for user-edited layout values are set first,
 * then the entries are validated as the New... dialogs validate them, and only when something
 * changed are both elements written, both directions recalculated and the alignment marked
 * modified. Within 12d, which owns the geometry, only the desired speeds and remarks can be edited.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    /// <summary>
    /// Usage order: construct with the alignment, then set Element, whose setter needs Alignment
    /// already stored. Edits are applied to the alignment's own elements in CommitEdits rather than
    /// returned to the caller.
    /// </summary>
    public class FormEditElement : Form
    {
        #region Windows Form Designer generated code

        private Panel panel1;
        private Button buttonCancel;
        private Button buttonOK;
        private Panel panelMetric;
        private Panel panelImperial;
        private Panel panelRadiusMetric;
        private Panel panelRadiusImperial;
        private NumericTextBox textBoxStartChainage;
        private NumericTextBox textBoxEndChainage;
        private NumericTextBox textBoxLength;
        private NumericTextBox textBoxStartChainageImperial;
        private NumericTextBox textBoxEndChainageImperial;
        private NumericTextBox textBoxLengthImperial;
        private NumericTextBox textBoxRadius;
        private NumericTextBox textBoxRadiusImperial;
        private NumericTextBox textBoxDesiredSpeedAB;
        private NumericTextBox textBoxDesiredSpeedBA;
        private NumericTextBox textBoxSuperelevationAB;
        private NumericTextBox textBoxSuperelevationBA;
        private TextBox textBoxRemarks;

        /// <summary>
        /// Rows sit 26 px apart, with captions at 14 + 26 × row, so row 4 (Desired Speed AB) is at
        /// 118 beside its box at 117. Panel boxes at tops 3, 29 and 55 inside panels at top 8 land
        /// at 11, 37 and 63 on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.panelMetric = new Panel();
            this.panelImperial = new Panel();
            this.panelRadiusMetric = new Panel();
            this.panelRadiusImperial = new Panel();
            this.textBoxRemarks = new TextBox();
            this.SuspendLayout();

            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(357, 41);
            this.panel1.TabIndex = 20;

            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(270, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(189, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            // Metric and imperial panels stand side by side, as in the New... dialogs.
            this.panelMetric.Location = new Point(108, 8);
            this.panelMetric.Size = new Size(120, 78);
            this.panelMetric.TabIndex = 0;
            this.panelImperial.Location = new Point(231, 8);
            this.panelImperial.Size = new Size(120, 78);
            this.panelImperial.TabIndex = 1;
            this.panelRadiusMetric.Location = new Point(108, 86);
            this.panelRadiusMetric.Size = new Size(120, 26);
            this.panelRadiusMetric.TabIndex = 2;
            this.panelRadiusImperial.Location = new Point(231, 86);
            this.panelRadiusImperial.Size = new Size(120, 26);
            this.panelRadiusImperial.TabIndex = 3;
            this.textBoxStartChainage = AddBox(this.panelMetric, "textBoxStartChainage", 3, "m", "#######0.###", 0);
            this.textBoxEndChainage = AddBox(this.panelMetric, "textBoxEndChainage", 29, "m", "#######0.###", 1);
            this.textBoxLength = AddBox(this.panelMetric, "textBoxLength", 55, "m", "#######0.###", 2);
            this.textBoxStartChainageImperial = AddBox(this.panelImperial, "textBoxStartChainageImperial", 3, "ft", "#######0.###", 0);
            this.textBoxEndChainageImperial = AddBox(this.panelImperial, "textBoxEndChainageImperial", 29, "ft", "#######0.###", 1);
            this.textBoxLengthImperial = AddBox(this.panelImperial, "textBoxLengthImperial", 55, "ft", "#######0.###", 2);
            this.textBoxRadius = AddBox(this.panelRadiusMetric, "textBoxRadius", 3, "m", "#######0.###", 0);
            this.textBoxRadiusImperial = AddBox(this.panelRadiusImperial, "textBoxRadiusImperial", 3, "ft", "#######0.###", 0);
            this.textBoxDesiredSpeedAB = AddBox(this, "textBoxDesiredSpeedAB", 117, "km/h", "F0", 4);
            this.textBoxDesiredSpeedBA = AddBox(this, "textBoxDesiredSpeedBA", 143, "km/h", "F0", 5);
            this.textBoxSuperelevationAB = AddBox(this, "textBoxSuperelevationAB", 169, "%", "F1", 6);
            this.textBoxSuperelevationBA = AddBox(this, "textBoxSuperelevationBA", 195, "%", "F1", 7);
            this.textBoxLength.AcceptsSign = false;
            this.textBoxLengthImperial.AcceptsSign = false;
            this.textBoxRadius.AcceptsSign = false;
            this.textBoxRadiusImperial.AcceptsSign = false;
            foreach (NumericTextBox box in new[] { this.textBoxDesiredSpeedAB, this.textBoxDesiredSpeedBA })
            {
                box.AcceptsDecimal = false;
                box.AcceptsSign = false;
                box.MaxLength = 3;
            }

            this.textBoxRemarks.Location = new Point(111, 221);
            this.textBoxRemarks.Name = "textBoxRemarks";
            this.textBoxRemarks.Size = new Size(234, 20);
            this.textBoxRemarks.TabIndex = 8;

            string[] captions = { "Start Chainage:", "End Chainage:", "Length:", "Radius:", "Desired Speed AB:", "Desired Speed BA:", "Superelevation AB:", "Superelevation BA:", "Remarks:" };
            for (int i = 0; i < captions.Length; i++)
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new Point(10, 14 + (26 * i)), Text = captions[i] });
            }

            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gainsboro;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(357, 290);
            this.ControlBox = false;
            this.Controls.Add(this.panelMetric);
            this.Controls.Add(this.panelImperial);
            this.Controls.Add(this.panelRadiusMetric);
            this.Controls.Add(this.panelRadiusImperial);
            this.Controls.Add(this.textBoxRemarks);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditElement";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Element";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adds a number box at the given top, with its unit label to the right, to the container;
        /// boxes on the form itself stand in the panels' column.
        /// </summary>
        private static NumericTextBox AddBox(Control parent, string name, int top, string unit, string format, int tabIndex)
        {
            // Panels stand at x 108, so a box at 3 inside one reaches 111 on the form: the same
            // column as boxes placed straight on the form.
            int left = parent is Form ? 111 : 3;
            var box = new NumericTextBox { Format = format, Location = new Point(left, top), MaxLength = 12, Name = name, Size = new Size(90, 20), TabIndex = tabIndex };
            parent.Controls.Add(box);
            // The unit label starts 3 px past the 90-px box and 3 px lower, to line up with the
            // box's text.
            parent.Controls.Add(new Label { AutoSize = true, Location = new Point(left + 93, top + 3), Text = unit });
            return box;
        }

        #endregion

        private Element element;

        public FormEditElement(Alignment alignment, bool in12D)
        {
            InitializeComponent();
            Alignment = alignment;
            In12D = in12D;
            WorkElement = new Element();
            ErrorProvider = new ErrorProvider(this);

            // Metric controls hide only in Imperial mode and imperial ones only in Metric mode;
            // any other mode shows both columns.
            panelMetric.Visible = Alignment.MeasurementMode != MeasurementMode.Imperial;
            panelRadiusMetric.Visible = Alignment.MeasurementMode != MeasurementMode.Imperial;
            panelImperial.Visible = Alignment.MeasurementMode != MeasurementMode.Metric;
            panelRadiusImperial.Visible = Alignment.MeasurementMode != MeasurementMode.Metric;
            if (Alignment.MeasurementMode == MeasurementMode.Imperial)
            {
                // With the metric column hidden, the imperial panels move from x 231 to 108 so no
                // gap is left.
                panelImperial.Left = panelMetric.Left;
                panelRadiusImperial.Left = panelRadiusMetric.Left;
            }
        }

        #region Public Members

        /// <summary>
        /// The element to edit, which must belong to the alignment's current direction. Setting it
        /// loads the dialog from the element and its twin.
        /// </summary>
        public Element Element
        {
            get
            {
                return element;
            }
            set
            {
                element = value;
                // The twin sits at the mirrored index: with 5 elements, current index 1 maps to
                // parallel index 3. The value must be in CurrentElements, since IndexOf's -1 would
                // give index Count, past the end.
                Twin = Alignment.ParallelElements[Alignment.ParallelElements.Count - 1 - Alignment.CurrentElements.IndexOf(value)];
                // Edits go to the scratch copy, so Cancel leaves the element itself untouched.
                value.CopyDataPropertiesTo(WorkElement);
                // In AB the selected element supplies the AB values and its twin the BA ones; in
                // BA the roles swap.
                Element elementAB = Alignment.CurrentDirection == Direction.AB ? value : Twin;
                Element elementBA = Alignment.CurrentDirection == Direction.AB ? Twin : value;
                DesiredSpeedAB = elementAB.DesiredSpeed;
                DesiredSpeedBA = elementBA.DesiredSpeed;
                SuperelevationAB = elementAB.Superelevation;
                SuperelevationBA = elementBA.Superelevation;
                Text = string.Format("Edit Element {0} ({1})", value.ElementID, value.Code);

                // 12d supplies the geometry; curves alone have a radius and superelevation, and
                // transitions have no desired speed.
                panelMetric.Enabled = !In12D;
                panelImperial.Enabled = !In12D;
                // The radius boxes and both superelevation boxes follow the same rule: they are
                // editable only for a curve outside 12d.
                panelRadiusMetric.Enabled = !In12D && value.IsCurve;
                panelRadiusImperial.Enabled = panelRadiusMetric.Enabled;
                textBoxSuperelevationAB.Enabled = panelRadiusMetric.Enabled;
                textBoxSuperelevationBA.Enabled = panelRadiusMetric.Enabled;
                textBoxDesiredSpeedAB.Enabled = !value.IsTransition;
                textBoxDesiredSpeedBA.Enabled = !value.IsTransition;

                // Bindings are made after the four speed and superelevation properties are set,
                // since those raise no change events and the boxes read them when bound. Adding a
                // second binding to the same control property throws, so Element is meant to be
                // set once per dialog.
                BindControls();
            }
        }

        /// <summary>
        /// Speeds in km/h for each direction, filled from the element pair and written back by the
        /// boxes' bindings. CommitEdits gives each element the value for its own direction.
        /// </summary>
        public double DesiredSpeedAB { get; set; }

        public double DesiredSpeedBA { get; set; }

        /// <summary>
        /// Superelevation in percent per direction, handled like the desired speeds.
        /// </summary>
        public double SuperelevationAB { get; set; }

        public double SuperelevationBA { get; set; }

        #endregion

        #region Private Properties

        private Alignment Alignment { get; set; }
        private bool In12D { get; set; }
        /// <summary>
        /// Element's counterpart in ParallelElements, found in the Element setter.
        /// </summary>
        private Element Twin { get; set; }
        /// <summary>
        /// Scratch element that the geometry and remarks boxes bind to. Its data is copied into
        /// Element and Twin only in CommitEdits.
        /// </summary>
        private Element WorkElement { get; set; }
        private ErrorProvider ErrorProvider { get; set; }

        #endregion

        #region Private Methods

        private void BindControls()
        {
            // Each box binds its Value. Chainage, length and radius bind both a metric and an
            // imperial property of the scratch element.
            textBoxStartChainage.DataBindings.Add("Value", WorkElement, "StartChainage");
            textBoxStartChainageImperial.DataBindings.Add("Value", WorkElement, "StartChainageImperial");
            textBoxEndChainage.DataBindings.Add("Value", WorkElement, "EndChainage");
            textBoxEndChainageImperial.DataBindings.Add("Value", WorkElement, "EndChainageImperial");
            textBoxLength.DataBindings.Add("Value", WorkElement, "Length");
            textBoxLengthImperial.DataBindings.Add("Value", WorkElement, "LengthImperial");
            textBoxRadius.DataBindings.Add("Value", WorkElement, "Radius");
            textBoxRadiusImperial.DataBindings.Add("Value", WorkElement, "RadiusImperial");
            textBoxDesiredSpeedAB.DataBindings.Add("Value", this, "DesiredSpeedAB");
            textBoxDesiredSpeedBA.DataBindings.Add("Value", this, "DesiredSpeedBA");
            textBoxSuperelevationAB.DataBindings.Add("Value", this, "SuperelevationAB");
            textBoxSuperelevationBA.DataBindings.Add("Value", this, "SuperelevationBA");
            textBoxRemarks.DataBindings.Add("Text", WorkElement, "Remarks");
        }

        /// <summary>
        /// Once the user has touched any chainage or length box, only the touched, non-empty values
        /// count as explicit, so the others are worked out again from them.
        /// </summary>
        private void SetExplicitFlags()
        {
            bool start = textBoxStartChainage.IsUserModified || textBoxStartChainageImperial.IsUserModified;
            bool end = textBoxEndChainage.IsUserModified || textBoxEndChainageImperial.IsUserModified;
            bool length = textBoxLength.IsUserModified || textBoxLengthImperial.IsUserModified;
            // When no chainage or length box was touched, the explicit flags copied from the
            // element stay as they were. Example: if the user types only a length,
            // HasExplicitLength becomes true and both chainage flags become false.
            if (start || end || length)
            {
                WorkElement.HasExplicitStartChainage = start && !double.IsNaN(WorkElement.StartChainage);
                WorkElement.HasExplicitEndChainage = end && !double.IsNaN(WorkElement.EndChainage);
                WorkElement.HasExplicitLength = length && !double.IsNaN(WorkElement.Length);
            }
        }

        private bool HasValidEntries()
        {
            bool isValid = true;
            // Clearing first removes icons left by an earlier OK attempt.
            ErrorProvider.Clear();

            // The chainage that joins the neighbour is worked out, so AB needs an end chainage or a
            // length and BA a start chainage or a length.
            bool ab = Alignment.CurrentDirection == Direction.AB;
            // Example in AB: if only a start chainage was touched, there is neither an explicit
            // length nor an explicit end chainage, so the entry fails.
            if (!WorkElement.HasExplicitLength && !(ab ? WorkElement.HasExplicitEndChainage : WorkElement.HasExplicitStartChainage))
            {
                isValid = false;
                StringBuilder errorMessage = new StringBuilder();
                errorMessage.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                errorMessage.AppendLine();
                errorMessage.AppendLine(ab ? "Please enter a value for End Chainage or Length." : "Please enter a value for Start Chainage or Length.");
                ErrorProvider.SetError(textBoxLength, errorMessage.ToString());
                ErrorProvider.SetError(textBoxLengthImperial, errorMessage.ToString());
            }

            // Only the metric Radius is tested; the imperial box shows the same limit in feet.
            if (WorkElement.IsCurve && (double.IsNaN(WorkElement.Radius) || WorkElement.Radius < 50))
            {
                isValid = false;
                ErrorProvider.SetError(textBoxRadius, "Cannot be less than 50m.");
                ErrorProvider.SetError(textBoxRadiusImperial, "Cannot be less than 165 feet.");
            }

            // Speeds are checked even within 12d, where they stay editable. Transitions skip the
            // check because their speed boxes are disabled.
            if (!WorkElement.IsTransition)
            {
                if (double.IsNaN(DesiredSpeedAB) || DesiredSpeedAB < 50 || DesiredSpeedAB > 120)
                {
                    isValid = false;
                    ErrorProvider.SetError(textBoxDesiredSpeedAB, "Must be from 50 to 120.");
                }

                if (double.IsNaN(DesiredSpeedBA) || DesiredSpeedBA < 50 || DesiredSpeedBA > 120)
                {
                    isValid = false;
                    ErrorProvider.SetError(textBoxDesiredSpeedBA, "Must be from 50 to 120.");
                }
            }

            return isValid;
        }

        /// <summary>
        /// Builds the edited element and its twin, whose chainages run the other way, and writes
        /// them only if either differs from what the alignment holds.
        /// </summary>
        private void CommitEdits()
        {
            bool ab = Alignment.CurrentDirection == Direction.AB;
            Element edited = new Element();
            // Both copies start from the scratch element, so radius and remarks are the same in
            // each.
            WorkElement.CopyDataPropertiesTo(edited);
            edited.DesiredSpeed = ab ? DesiredSpeedAB : DesiredSpeedBA;
            edited.Superelevation = ab ? SuperelevationAB : SuperelevationBA;

            Element twinEdited = new Element();
            WorkElement.CopyDataPropertiesTo(twinEdited);
            // The twin runs the other way: a 100-to-250 element gives a twin from 250 to 100, with
            // the explicit chainage flags swapped to match.
            twinEdited.StartChainage = WorkElement.EndChainage;
            twinEdited.EndChainage = WorkElement.StartChainage;
            twinEdited.HasExplicitStartChainage = WorkElement.HasExplicitEndChainage;
            twinEdited.HasExplicitEndChainage = WorkElement.HasExplicitStartChainage;
            twinEdited.DesiredSpeed = ab ? DesiredSpeedBA : DesiredSpeedAB;
            twinEdited.Superelevation = ab ? SuperelevationBA : SuperelevationAB;

            // When neither element changed, nothing is written, recalculated or marked modified.
            if (Element.DataPropertiesDifferFrom(edited) || Twin.DataPropertiesDifferFrom(twinEdited))
            {
                // Copying into the existing objects keeps the alignment's lists holding the same
                // element instances.
                edited.CopyDataPropertiesTo(Element);
                twinEdited.CopyDataPropertiesTo(Twin);
                // Recalculation waits until both elements are written, so neither direction is
                // worked out from a half-applied edit.
                Alignment.RecalculateBothDirections();
                Alignment.IsModified = true;
                Alignment.GridView.SelectElement(Element);
            }
        }

        /// <summary>
        /// Flags must be set before validation, which reads them. An invalid entry keeps the dialog
        /// open with its error icons.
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

        #endregion
    }
}
