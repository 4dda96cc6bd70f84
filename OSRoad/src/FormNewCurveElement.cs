/*
 * Implements a modal dialog that adds or inserts one left or right circular curve into both travel
 * directions of an alignment. The constructor seeds a scratch element and the form's speed
 * properties from the neighbouring elements, shows the metric or imperial panels, and binds the
 * input boxes to them. On OK, SetExplicitFlags records which layout values the user typed,
 * HasValidEntries checks those flags and the numeric limits, and only then does CommitEdits build
 * the two direction elements. CommitEdits places both elements in the current and parallel lists,
 * recalculates, and reselects a grid row. The grid's current row index is the shared position that
 * ties the two lists together throughout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;

using Dalrinex.NorreRio.OSRoadLibrary;

using Element = Dalrinex.NorreRio.OSRoadLibrary.Element;

namespace Dalrinex.NorreRio.OSRoad
{
    /// <summary>
    /// Represents the dialog for editing curve elements.
    /// </summary>
    public class FormNewCurveElement : System.Windows.Forms.Form
    {
        #region Components

        /// <summary>
        /// Holds designer-created components and is disposed in Dispose; the controls themselves
        /// are owned by the form's Controls collection.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label7;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxSuperelevationBA;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxDesiredSpeedBA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Panel panelRadiusImperial;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxRadiusImperial;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panelRadiusMetric;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxRadius;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Panel panelMetric;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxEndChainage;
        private System.Windows.Forms.Label label28;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxStartChainage;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxLength;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Panel panelImperial;
        private System.Windows.Forms.Label label30;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxEndChainageImperial;
        private System.Windows.Forms.Label label24;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxStartChainageImperial;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxLengthImperial;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxSuperelevationAB;
        private System.Windows.Forms.Label label4;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxDesiredSpeedAB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the desired speed in the AB direction.
        /// </summary>
        public double DesiredSpeedAB { get; set; }

        /// <summary>
        /// Gets or sets the desired speed in the BA direction.
        /// </summary>
        public double DesiredSpeedBA { get; set; }

        /// <summary>
        /// Gets or sets the superelevation in the AB direction.
        /// </summary>
        public double SuperelevationAB { get; set; }

        /// <summary>
        /// Gets or sets the superelevation in the BA direction.
        /// </summary>
        public double SuperelevationBA { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// The alignment whose current and parallel element lists receive the new curve; never null
        /// after construction.
        /// </summary>
        private Alignment Alignment { get; set; }
        /// <summary>
        /// Scratch element that the chainage, length and radius boxes bind to; CommitEdits copies
        /// its values into the two real elements and never adds it to a list itself.
        /// </summary>
        private Element WorkElement { get; set; }
        /// <summary>
        /// Selects between appending and inserting at the grid's current row, and also prefixes the
        /// window title.
        /// </summary>
        private AddElementMode AddElementMode { get; set; }
        /// <summary>
        /// Created after PreloadDefaultValues and cleared at the start of every validation pass.
        /// </summary>
        private ErrorProvider ErrorProvider { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="FormNewCurveElement"/> class.
        /// </summary>
        /// <param name="alignment">
        /// The alignment to which the new curve element will be added.
        /// </param>
        /// <param name="elementType">
        /// The <see cref="ElementType"/> of the new element to be added.
        /// </param>
        /// <param name="addElementMode">
        /// Indicates whether the new curve is to be added to the end or inserted.
        /// </param>
        public FormNewCurveElement(Alignment alignment,
            ElementType elementType,
            AddElementMode addElementMode)
        {
            // Checked before InitializeComponent, so a null alignment fails before any control is
            // built.
            if (alignment == null)
            {
                throw new ArgumentNullException("alignment");
            }

            // Must run before anything below touches a control or the Text property.
            InitializeComponent();

            Alignment = alignment;

            // The element type is set here before the switch, so an unsupported type still leaves
            // a typed WorkElement behind when the constructor throws.
            WorkElement = new Element();
            WorkElement.ElementType = elementType;

            AddElementMode = addElementMode;

            // Only the two circular curve types are accepted; any other ElementType throws
            // ArgumentOutOfRangeException.
            switch (elementType)
            {
                case ElementType.CurveLeft:
                    Text = "New Curve Left";
                    break;

                case ElementType.CurveRight:
                    Text = "New Curve Right";
                    break;

                default:
                    throw new ArgumentOutOfRangeException("elementType");
            }

            // The enum name is prefixed to the type-specific title, e.g. Insert with
            // CurveRight gives "Insert New Curve Right".
            Text = string.Format("{0} {1}", AddElementMode.ToString(), Text);


            // Must come before BindControls, because adding a binding pushes the current property
            // values into the boxes; seeding afterwards would leave the boxes showing the old
            // values.
            PreloadDefaultValues();

            ErrorProvider = new ErrorProvider(this);

            #region Configure Controls

            // Metric mode hides the imperial columns and leaves the metric radius panel visible as
            // designed; imperial mode hides the metric columns and slides the imperial panels into
            // the metric column's position. Any other mode shows both columns side by side.
            if (alignment.MeasurementMode == MeasurementMode.Metric)
            {
                panelMetric.Visible = true;
                panelImperial.Visible = false;

                panelRadiusImperial.Visible = false;
            }
            else if (alignment.MeasurementMode == MeasurementMode.Imperial)
            {
                panelMetric.Visible = false;
                panelImperial.Visible = true;

                panelImperial.Left = panelMetric.Left;

                panelRadiusMetric.Visible = false;

                panelRadiusImperial.Visible = true;
                panelRadiusImperial.Left = panelRadiusMetric.Left;
            }
            else
            {
                panelMetric.Visible = true;
                panelImperial.Visible = true;

                panelRadiusMetric.Visible = true;
                panelRadiusImperial.Visible = true;
            }

            #endregion

            BindControls();

        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Seeds the two desired speeds and one chainage of WorkElement from the element next to
        /// where the curve will go. In the primary direction the start chainage is fixed, and in
        /// the reverse direction the end chainage is fixed, which is why validation and initial
        /// focus later ask for the other end.
        /// </summary>
        private void PreloadDefaultValues()
        {
            if (Alignment.CurrentDirection == Direction.AB)
            {
                // An empty list, or a grid with no current row, falls into this branch even in
                // Insert mode, as CommitEdits then appends, so the row-indexed lookups below are
                // never reached without a row.
                if (AddElementMode == AddElementMode.Append
                    || Alignment.CurrentElements.Count == 0
                    || Alignment.GridView.CurrentRow == null)
                {
                    DesiredSpeedAB = Alignment.CurrentElements.GetDefaultDesiredSpeed();
                    DesiredSpeedBA = Alignment.ParallelElements.GetDefaultDesiredSpeed();
                }
                else
                {
                    // The parallel list is indexed from the other end: with RowCount 5 and current
                    // row 1, the current list uses index 1 and the parallel list uses 5 - 1 - 1 =
                    // 3.
                    DesiredSpeedAB = Alignment.CurrentElements.GetDefaultDesiredSpeed(
                        Alignment.GridView.CurrentRow.Index);

                    DesiredSpeedBA = Alignment.ParallelElements.GetDefaultDesiredSpeed(
                        Alignment.GridView.RowCount - 1 - Alignment.GridView.CurrentRow.Index);

                }

                if (Alignment.CurrentElements.Count > 0)
                {
                    if (AddElementMode == AddElementMode.Append || Alignment.GridView.CurrentRow == null)
                    {
                        // Appending continues from the last element's end chainage; inserting
                        // continues from the selected row's end chainage, because the new curve is
                        // placed after that row.
                        WorkElement.StartChainage = Alignment.CurrentElements.LastElement.EndChainage;
                    }
                    else
                    {
                        WorkElement.StartChainage =
                            Alignment.CurrentElements[Alignment.GridView.CurrentRow.Index].EndChainage;
                    }
                }
                else
                {
                    // With no elements yet, the curve starts at the alignment's own start
                    // chainage.
                    WorkElement.StartChainage = Alignment.StartChainage;
                }
            }
            else
            {

                if (AddElementMode == AddElementMode.Append
                    || Alignment.CurrentElements.Count == 0
                    || Alignment.GridView.CurrentRow == null)
                {
                    // The roles are swapped here: the current list supplies the BA speed and the
                    // parallel list supplies the AB speed.
                    DesiredSpeedBA = Alignment.CurrentElements.GetDefaultDesiredSpeed();
                    DesiredSpeedAB = Alignment.ParallelElements.GetDefaultDesiredSpeed();
                }
                else
                {
                    DesiredSpeedBA = Alignment.CurrentElements.GetDefaultDesiredSpeed(
                        Alignment.GridView.CurrentRow.Index);

                    DesiredSpeedAB = Alignment.ParallelElements.GetDefaultDesiredSpeed(
                        Alignment.GridView.RowCount - 1 - Alignment.GridView.CurrentRow.Index);

                }

                if (Alignment.CurrentElements.Count > 0)
                {
                    if (AddElementMode == AddElementMode.Append || Alignment.GridView.CurrentRow == null)
                    {
                        // In this direction the new curve's end is pinned instead: Add uses the
                        // first element's start chainage and Insert uses the selected row's start
                        // chainage.
                        WorkElement.EndChainage = Alignment.CurrentElements.FirstElement.StartChainage;
                    }
                    else
                    {
                        WorkElement.EndChainage =
                            Alignment.CurrentElements[Alignment.GridView.CurrentRow.Index].StartChainage;
                    }
                }
                else
                {
                    WorkElement.EndChainage = Alignment.StartChainage;
                }

            }
        }

        /// <summary>
        /// Each metric box and its imperial twin bind to two different properties of the same
        /// WorkElement. Speed and superelevation bind to this form's public properties, because
        /// they differ per direction while the geometry is shared.
        /// </summary>
        private void BindControls()
        {

            #region Layout

            textBoxStartChainage.DataBindings.Add("Value", WorkElement, "StartChainage");
            textBoxStartChainageImperial.DataBindings.Add("Value", WorkElement, "StartChainageImperial");

            textBoxEndChainage.DataBindings.Add("Value", WorkElement, "EndChainage");
            textBoxEndChainageImperial.DataBindings.Add("Value", WorkElement, "EndChainageImperial");

            textBoxLength.DataBindings.Add("Value", WorkElement, "Length");
            textBoxLengthImperial.DataBindings.Add("Value", WorkElement, "LengthImperial");

            textBoxRadius.DataBindings.Add("Value", WorkElement, "Radius");
            textBoxRadiusImperial.DataBindings.Add("Value", WorkElement, "RadiusImperial");

            #endregion

            #region Speed

            // Binding to the form itself means the public DesiredSpeed and Superelevation
            // properties always hold what the boxes show, and callers can read them after the
            // dialog closes.
            textBoxDesiredSpeedAB.DataBindings.Add("Value", this, "DesiredSpeedAB");
            textBoxDesiredSpeedBA.DataBindings.Add("Value", this, "DesiredSpeedBA");

            #endregion

            #region Superelevation

            textBoxSuperelevationAB.DataBindings.Add("Value", this, "SuperelevationAB");
            textBoxSuperelevationBA.DataBindings.Add("Value", this, "SuperelevationBA");

            #endregion
        }

        /// <summary>
        /// Builds one element per direction from WorkElement and adds or inserts them so that both
        /// lists stay mirror images. It then recalculates both directions, marks the alignment
        /// modified and moves the grid selection.
        /// </summary>
        private void CommitEdits()
        {

            Element element = null;

            #region Superelevation

            // If the user never edited the BA superelevation, it takes AB's text and value, so a
            // single entry applies to both directions.
            if (!textBoxSuperelevationBA.IsUserModified)
            {
                textBoxSuperelevationBA.Text = textBoxSuperelevationAB.Text;
                SuperelevationBA = textBoxSuperelevationAB.Value;
            }

            #endregion

            if (Alignment.CurrentDirection == Direction.AB)
            {
                // The AB element takes the chainages in WorkElement's order, and the BA element
                // below receives them swapped, so each direction runs from its own start to its
                // own end.
                Element elementAB = new Element(
                    WorkElement.ElementType,
                    WorkElement.Radius,
                    WorkElement.Length,
                    WorkElement.StartChainage,
                    WorkElement.EndChainage,
                    DesiredSpeedAB,
                    SuperelevationAB, 
                    WorkElement.Remarks);

                Element elementBA = new Element(
                    WorkElement.ElementType,
                    WorkElement.Radius,
                    WorkElement.Length,
                    WorkElement.EndChainage,
                    WorkElement.StartChainage,
                    DesiredSpeedBA,
                    SuperelevationBA,
                    WorkElement.Remarks);

                // Insert needs a real current row; if none is selected, Insert mode falls back to
                // appending to both lists.
                if (AddElementMode == AddElementMode.Insert
                    && Alignment.GridView.CurrentRow != null
                    && Alignment.GridView.CurrentRow.Index >= 0)
                {
                    // The new curve goes after the selected row in the current list and at the
                    // mirrored slot in the parallel list; with RowCount 5 and row 1, that is index
                    // 2 and index 5 - 1 - 1 = 3.
                    Alignment.CurrentElements.Insert(Alignment.GridView.CurrentRow.Index + 1, elementAB);
                    Alignment.ParallelElements.Insert(Alignment.GridView.RowCount - 1 - Alignment.GridView.CurrentRow.Index, elementBA);
                    // Remembered only when inserting, so the grid can reselect the new curve; the
                    // append path leaves element null.
                    element = elementAB;
                }
                else
                {
                    Alignment.CurrentElements.Add(elementAB);
                    Alignment.ParallelElements.Add(elementBA);
                }
            }
            else
            {
                // In the reverse direction the AB element is the one that gets the swapped
                // chainages, and the BA element keeps WorkElement's order and goes into the
                // current list.
                Element elementAB = new Element(
                    WorkElement.ElementType,
                    WorkElement.Radius,
                    WorkElement.Length,
                    WorkElement.EndChainage,
                    WorkElement.StartChainage,
                    DesiredSpeedAB,
                    SuperelevationAB,
                    WorkElement.Remarks);

                Element elementBA = new Element(
                    WorkElement.ElementType,
                    WorkElement.Radius,
                    WorkElement.Length,
                    WorkElement.StartChainage,
                    WorkElement.EndChainage,
                    DesiredSpeedBA,
                    SuperelevationBA,
                    WorkElement.Remarks);

                if (AddElementMode == AddElementMode.Insert
                    && Alignment.GridView.CurrentRow != null
                    && Alignment.GridView.CurrentRow.Index >= 0)
                {
                    // Here the curve goes before the selected row rather than after it; with
                    // RowCount 5 and row 1, the current index is 1 and the parallel index is 5 - 1
                    // = 4.
                    Alignment.CurrentElements.Insert(Alignment.GridView.CurrentRow.Index, elementBA);
                    Alignment.ParallelElements.Insert(Alignment.GridView.RowCount - Alignment.GridView.CurrentRow.Index, elementAB);
                    element = elementBA;
                }
                else
                {
                    Alignment.CurrentElements.Add(elementBA);
                    Alignment.ParallelElements.Add(elementAB);
                }

            }

            // Runs only after both lists have changed, so the recalculation sees the pair
            // together; the modified flag is set only after that.
            Alignment.RecalculateBothDirections();
            Alignment.IsModified = true;

            // Inserted curves are selected directly; appended ones are selected through
            // SelectRowAtPointB.
            if (element != null)
            {
                Alignment.GridView.SelectElement(element);
            }
            else
            {
                Alignment.GridView.SelectRowAtPointB();
            }
        }

        /// <summary>
        /// Sets the explicit value flags for the fields the user has modified.
        /// </summary>
        private void SetExplicitFlags()
        {
            // Chainages

            if (textBoxStartChainage.IsUserModified
                || textBoxStartChainageImperial.IsUserModified)
            {
                // The flag is touched only when one of the pair was edited; a NaN value clears it,
                // and an untouched pair leaves it unchanged.
                WorkElement.HasExplicitStartChainage = !double.IsNaN(WorkElement.StartChainage);
            }

            if (textBoxEndChainage.IsUserModified
                || textBoxEndChainageImperial.IsUserModified)
            {
                WorkElement.HasExplicitEndChainage = !double.IsNaN(WorkElement.EndChainage);
            }

            if (textBoxLength.IsUserModified
                || textBoxLengthImperial.IsUserModified)
            {
                WorkElement.HasExplicitLength = !double.IsNaN(WorkElement.Length);
            }
        }

        /// <summary>
        /// Clears old error icons and then runs every check without returning early, so all failing
        /// fields are marked in one pass. Returns false if any check failed.
        /// </summary>
        private bool HasValidEntries()
        {
            bool hasValidEntries = true;

            // Without this, icons from a previous failed OK would stay visible after the user
            // corrected the field.
            ErrorProvider.Clear();

            if (Alignment.CurrentDirection == Direction.AB)
            {
                // The End Chainage of the current element is calculated from the
                // StartChainage, Length & radius of the next element.  We need
                // to ensure that one of these value is valid.
                if (!WorkElement.HasExplicitEndChainage
                    && !WorkElement.HasExplicitLength)
                {
                    // The same message goes on both length boxes because only one of them may be
                    // visible, depending on the measurement mode.
                    hasValidEntries = false;

                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                    sb.AppendLine();
                    sb.AppendLine("Please enter a value for End Chainage or Length.");

                    // The extra note appears only when the preloaded start chainage was left
                    // untouched.
                    if (!WorkElement.HasExplicitStartChainage)
                    {
                        sb.AppendLine("Start Chainage has defaulted to the End Chainage value of the");
                        sb.AppendLine("previous element but you can overwrite it.");
                    }
                    
                    ErrorProvider.SetError(textBoxLength, sb.ToString());
                    ErrorProvider.SetError(textBoxLengthImperial, sb.ToString());
                }
            }
            else
            {
                // The Start Chainage of the current element is calculated from the
                // EndChainage, Length & radius of the next element.  We need
                // to ensure that one of these value is valid.
                if (!WorkElement.HasExplicitStartChainage
                    && !WorkElement.HasExplicitLength)
                {
                    hasValidEntries = false;

                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("Length/Chainages cannot be determined from the supplied values.");
                    sb.AppendLine();
                    sb.AppendLine("Please enter a value for Start Chainage or Length.");

                    if (!WorkElement.HasExplicitEndChainage)
                    {
                        sb.AppendLine("End Chainage has defaulted to the Start Chainage value of the");
                        sb.AppendLine("previous element but you can overwrite it.");
                    }
                    
                    ErrorProvider.SetError(textBoxLength, sb.ToString());
                    ErrorProvider.SetError(textBoxLengthImperial, sb.ToString());
                }
            }

            // Radius

            if (double.IsNaN(WorkElement.Radius)
                || WorkElement.Radius < 50.0)
            {
                // The check reads the metric Radius even in imperial mode, so both boxes get a
                // message worded in their own unit.
                hasValidEntries = false;
                ErrorProvider.SetError(textBoxRadius, "Cannot be less than 50m.");
                ErrorProvider.SetError(textBoxRadiusImperial, "Cannot be less than 165 feet.");
            }

            // Desired Speed

            if (double.IsNaN(DesiredSpeedAB)
                || DesiredSpeedAB < 50.0)
            {
                // A NaN speed fails this lower bound, and NaN > 120 is false, so an empty speed
                // gets exactly one message.
                hasValidEntries = false;
                ErrorProvider.SetError(textBoxDesiredSpeedAB, "Cannot be less than 50");
            }

            if (double.IsNaN(DesiredSpeedBA)
                || DesiredSpeedBA < 50.0)
            {
                hasValidEntries = false;
                ErrorProvider.SetError(textBoxDesiredSpeedBA, "Cannot be less than 50");
            }

            // A speed cannot be both below 50 and above 120, so this SetError never overwrites the
            // lower-bound message on the same box.
            if (DesiredSpeedAB > 120.0)
            {
                hasValidEntries = false;
                ErrorProvider.SetError(textBoxDesiredSpeedAB, "Cannot be more than 120.");
            }

            if (DesiredSpeedBA > 120.0)
            {
                hasValidEntries = false;
                ErrorProvider.SetError(textBoxDesiredSpeedBA, "Cannot be more than 120.");
            }

            return hasValidEntries;

        }

        #endregion
        
        #region Event Handlers

        /// <summary>
        /// Shows the help topic for this dialog when F1 is pressed.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 opens the dialog's topic in the help file, and returning true consumes the key so
            // the base handler does not see it.
            if (keyData == (Keys.F1))
            {
                Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "FormNewCurveElement.htm");
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Form_Load(object sender, System.EventArgs e)
        {
            // Both superelevation boxes share one tooltip instance with a 5 s display time, 0.5 s
            // initial delay and 0.1 s reshow delay.
            ToolTip toolTip = new ToolTip();

            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 100;

            string superelevationTooltip = "A negative value denotes adverse superelevation.";
            toolTip.SetToolTip(textBoxSuperelevationAB, superelevationTooltip);
            toolTip.SetToolTip(textBoxSuperelevationBA, superelevationTooltip);
        }

        /// <summary>
        /// Focus goes to the chainage that PreloadDefaultValues left open: end chainage in the
        /// primary direction and start chainage in the reverse direction, in whichever unit column
        /// is shown.
        /// </summary>
        private void Form_Shown(object sender, System.EventArgs e)
        {
            if (Alignment.CurrentDirection == Direction.AB)
            {
                if (Alignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    textBoxEndChainageImperial.Focus();
                }
                else
                {
                    textBoxEndChainage.Focus();
                }
            }
            else
            {
                if (Alignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    textBoxStartChainageImperial.Focus();
                }
                else
                {
                    textBoxStartChainage.Focus();
                }
            }
        }

        /// <summary>
        /// Mirrors AB into BA while typing, until the user edits BA; after that, BA keeps its own
        /// value.
        /// </summary>
        private void textBoxSuperelevationAB_TextChanged(object sender, EventArgs e)
        {
            if (!textBoxSuperelevationBA.IsUserModified)
            {
                textBoxSuperelevationBA.Text = textBoxSuperelevationAB.Text;
            }
        }

        /// <summary>
        /// Repeats the mirror when AB passes validation, so BA holds AB's text as it stands when
        /// focus leaves AB.
        /// </summary>
        private void textBoxSuperelevationAB_Validated(object sender, EventArgs e)
        {
            if (!textBoxSuperelevationBA.IsUserModified)
            {
                textBoxSuperelevationBA.Text = textBoxSuperelevationAB.Text;
            }
        }
        
        /// <summary>
        /// SetExplicitFlags must run first because HasValidEntries reads the explicit flags. On
        /// failure the dialog stays open with error icons, and nothing is committed.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Change State

            SetExplicitFlags();

            if (HasValidEntries())
            {
                CommitEdits();
                Close();
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Release the unmanaged resources used by the control and
        /// optionally release the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources;
        /// otherwise, false to release unmanaged resources only.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
        
        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.panelRadiusImperial = new System.Windows.Forms.Panel();
            this.textBoxRadiusImperial = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.panelRadiusMetric = new System.Windows.Forms.Panel();
            this.textBoxRadius = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.label27 = new System.Windows.Forms.Label();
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
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSuperelevationBA = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxDesiredSpeedBA = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxSuperelevationAB = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxDesiredSpeedAB = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.panel1.SuspendLayout();
            this.panelRadiusImperial.SuspendLayout();
            this.panelRadiusMetric.SuspendLayout();
            this.panelMetric.SuspendLayout();
            this.panelImperial.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 218);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(355, 41);
            this.panel1.TabIndex = 8;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(268, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(187, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(158, 147);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(15, 13);
            this.label7.TabIndex = 102;
            this.label7.Text = "%";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 147);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(98, 13);
            this.label8.TabIndex = 101;
            this.label8.Text = "Superelevation BA:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(158, 199);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 99;
            this.label1.Text = "km/h";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 199);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 13);
            this.label6.TabIndex = 98;
            this.label6.Text = "Desired Speed BA:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(4, 93);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(43, 13);
            this.label21.TabIndex = 96;
            this.label21.Text = "Radius:";
            // 
            // panelRadiusImperial
            // 
            this.panelRadiusImperial.Controls.Add(this.textBoxRadiusImperial);
            this.panelRadiusImperial.Controls.Add(this.label13);
            this.panelRadiusImperial.Location = new System.Drawing.Point(226, 88);
            this.panelRadiusImperial.Name = "panelRadiusImperial";
            this.panelRadiusImperial.Size = new System.Drawing.Size(120, 25);
            this.panelRadiusImperial.TabIndex = 3;
            // 
            // textBoxRadiusImperial
            // 
            this.textBoxRadiusImperial.AcceptsSign = false;
            this.textBoxRadiusImperial.Format = "########.###";
            this.textBoxRadiusImperial.Location = new System.Drawing.Point(3, 2);
            this.textBoxRadiusImperial.MaxLength = 12;
            this.textBoxRadiusImperial.Name = "textBoxRadiusImperial";
            this.textBoxRadiusImperial.Size = new System.Drawing.Size(90, 20);
            this.textBoxRadiusImperial.TabIndex = 10;
            this.textBoxRadiusImperial.WordWrap = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(96, 5);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 13);
            this.label13.TabIndex = 63;
            this.label13.Text = "ft";
            // 
            // panelRadiusMetric
            // 
            this.panelRadiusMetric.Controls.Add(this.textBoxRadius);
            this.panelRadiusMetric.Controls.Add(this.label27);
            this.panelRadiusMetric.Location = new System.Drawing.Point(103, 88);
            this.panelRadiusMetric.Name = "panelRadiusMetric";
            this.panelRadiusMetric.Size = new System.Drawing.Size(120, 25);
            this.panelRadiusMetric.TabIndex = 2;
            // 
            // textBoxRadius
            // 
            this.textBoxRadius.AcceptsSign = false;
            this.textBoxRadius.Format = "########.###";
            this.textBoxRadius.Location = new System.Drawing.Point(3, 2);
            this.textBoxRadius.MaxLength = 12;
            this.textBoxRadius.Name = "textBoxRadius";
            this.textBoxRadius.Size = new System.Drawing.Size(90, 20);
            this.textBoxRadius.TabIndex = 9;
            this.textBoxRadius.WordWrap = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(96, 5);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(15, 13);
            this.label27.TabIndex = 63;
            this.label27.Text = "m";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(4, 39);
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
            this.panelMetric.Location = new System.Drawing.Point(103, 7);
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
            this.textBoxEndChainage.TabIndex = 3;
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
            this.textBoxStartChainage.TabIndex = 1;
            // 
            // textBoxLength
            // 
            this.textBoxLength.AcceptsSign = false;
            this.textBoxLength.Format = "#######0.###";
            this.textBoxLength.Location = new System.Drawing.Point(3, 55);
            this.textBoxLength.MaxLength = 12;
            this.textBoxLength.Name = "textBoxLength";
            this.textBoxLength.Size = new System.Drawing.Size(90, 20);
            this.textBoxLength.TabIndex = 5;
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
            this.panelImperial.Location = new System.Drawing.Point(226, 7);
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
            this.textBoxEndChainageImperial.TabIndex = 4;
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
            this.textBoxStartChainageImperial.TabIndex = 2;
            // 
            // textBoxLengthImperial
            // 
            this.textBoxLengthImperial.AcceptsSign = false;
            this.textBoxLengthImperial.Format = "#######0.###";
            this.textBoxLengthImperial.Location = new System.Drawing.Point(3, 55);
            this.textBoxLengthImperial.MaxLength = 12;
            this.textBoxLengthImperial.Name = "textBoxLengthImperial";
            this.textBoxLengthImperial.Size = new System.Drawing.Size(90, 20);
            this.textBoxLengthImperial.TabIndex = 6;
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
            this.label16.Location = new System.Drawing.Point(158, 173);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(32, 13);
            this.label16.TabIndex = 94;
            this.label16.Text = "km/h";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(158, 121);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(15, 13);
            this.label15.TabIndex = 93;
            this.label15.Text = "%";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 91;
            this.label4.Text = "Superelevation AB:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 173);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 13);
            this.label5.TabIndex = 92;
            this.label5.Text = "Desired Speed AB:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 90;
            this.label3.Text = "Length:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 89;
            this.label2.Text = "Start Chainage:";
            // 
            // textBoxSuperelevationBA
            // 
            this.textBoxSuperelevationBA.Format = "#0.#";
            this.textBoxSuperelevationBA.InvalidEntryValue = 0;
            this.textBoxSuperelevationBA.Location = new System.Drawing.Point(105, 144);
            this.textBoxSuperelevationBA.MaxLength = 4;
            this.textBoxSuperelevationBA.Name = "textBoxSuperelevationBA";
            this.textBoxSuperelevationBA.Size = new System.Drawing.Size(50, 20);
            this.textBoxSuperelevationBA.TabIndex = 5;
            this.textBoxSuperelevationBA.Text = "0";
            this.textBoxSuperelevationBA.Value = 0;
            // 
            // textBoxDesiredSpeedBA
            // 
            this.textBoxDesiredSpeedBA.AcceptsDecimal = false;
            this.textBoxDesiredSpeedBA.AcceptsSign = false;
            this.textBoxDesiredSpeedBA.Format = "F0";
            this.textBoxDesiredSpeedBA.Location = new System.Drawing.Point(105, 196);
            this.textBoxDesiredSpeedBA.MaxLength = 3;
            this.textBoxDesiredSpeedBA.Name = "textBoxDesiredSpeedBA";
            this.textBoxDesiredSpeedBA.Size = new System.Drawing.Size(50, 20);
            this.textBoxDesiredSpeedBA.TabIndex = 7;
            // 
            // textBoxSuperelevationAB
            // 
            this.textBoxSuperelevationAB.Format = "#0.#";
            this.textBoxSuperelevationAB.InvalidEntryValue = 0;
            this.textBoxSuperelevationAB.Location = new System.Drawing.Point(105, 118);
            this.textBoxSuperelevationAB.MaxLength = 4;
            this.textBoxSuperelevationAB.Name = "textBoxSuperelevationAB";
            this.textBoxSuperelevationAB.Size = new System.Drawing.Size(50, 20);
            this.textBoxSuperelevationAB.TabIndex = 4;
            this.textBoxSuperelevationAB.Text = "0";
            this.textBoxSuperelevationAB.Value = 0;
            this.textBoxSuperelevationAB.TextChanged += new System.EventHandler(this.textBoxSuperelevationAB_TextChanged);
            this.textBoxSuperelevationAB.Validated += new System.EventHandler(this.textBoxSuperelevationAB_Validated);
            // 
            // textBoxDesiredSpeedAB
            // 
            this.textBoxDesiredSpeedAB.AcceptsDecimal = false;
            this.textBoxDesiredSpeedAB.AcceptsSign = false;
            this.textBoxDesiredSpeedAB.Format = "F0";
            this.textBoxDesiredSpeedAB.Location = new System.Drawing.Point(105, 170);
            this.textBoxDesiredSpeedAB.MaxLength = 3;
            this.textBoxDesiredSpeedAB.Name = "textBoxDesiredSpeedAB";
            this.textBoxDesiredSpeedAB.Size = new System.Drawing.Size(50, 20);
            this.textBoxDesiredSpeedAB.TabIndex = 6;
            // 
            // FormNewCurveElement
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(355, 259);
            this.ControlBox = false;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxSuperelevationBA);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxDesiredSpeedBA);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.panelRadiusImperial);
            this.Controls.Add(this.panelRadiusMetric);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.panelMetric);
            this.Controls.Add(this.panelImperial);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.textBoxSuperelevationAB);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxDesiredSpeedAB);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewCurveElement";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Curve";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.panel1.ResumeLayout(false);
            this.panelRadiusImperial.ResumeLayout(false);
            this.panelRadiusImperial.PerformLayout();
            this.panelRadiusMetric.ResumeLayout(false);
            this.panelRadiusMetric.PerformLayout();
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
