/*
 * Collects the name, start chainage and the two approach speeds of a new alignment. OK closes the
 * dialog only when every entry is valid, marking each bad entry with the error icon; Cancel or Esc
 * closes it with no alignment made.
 */
using System;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    /// <summary>
    /// The caller reads AlignmentName, Chainage and the two speeds after ShowDialog returns OK.
    /// They are read live from the boxes, not stored.
    /// </summary>
    public class FormNewAlignment : Form
    {
        #region Windows Form Designer generated code

        private Panel panel1;
        private Button buttonCancel;
        private Button buttonOK;
        private Label labelName;
        private TextBox textBoxAlignmentName;
        private Label labelChainage;
        private NumericTextBox textBoxChainage;
        private Label labelChainageUnit;
        private Label labelApproachSpeedAB;
        private NumericTextBox textBoxApproachSpeedAB;
        private Label labelApproachSpeedABUnit;
        private Label labelApproachSpeedBA;
        private NumericTextBox textBoxApproachSpeedBA;
        private Label labelApproachSpeedBAUnit;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.labelName = new Label();
            this.textBoxAlignmentName = new TextBox();
            this.labelChainage = new Label();
            this.textBoxChainage = new NumericTextBox();
            this.labelChainageUnit = new Label();
            this.labelApproachSpeedAB = new Label();
            this.textBoxApproachSpeedAB = new NumericTextBox();
            this.labelApproachSpeedABUnit = new Label();
            this.labelApproachSpeedBA = new Label();
            this.textBoxApproachSpeedBA = new NumericTextBox();
            this.labelApproachSpeedBAUnit = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 118);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(357, 41);
            this.panel1.TabIndex = 4;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(270, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(189, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(10, 14);
            this.labelName.Name = "labelName";
            this.labelName.Text = "Alignment Name:";
            // 
            // textBoxAlignmentName
            // 
            this.textBoxAlignmentName.Location = new System.Drawing.Point(130, 11);
            this.textBoxAlignmentName.Name = "textBoxAlignmentName";
            this.textBoxAlignmentName.Size = new System.Drawing.Size(200, 20);
            this.textBoxAlignmentName.TabIndex = 0;
            // 
            // labelChainage
            // 
            this.labelChainage.AutoSize = true;
            this.labelChainage.Location = new System.Drawing.Point(10, 40);
            this.labelChainage.Name = "labelChainage";
            this.labelChainage.Text = "Start Chainage:";
            // 
            // textBoxChainage
            // 
            this.textBoxChainage.Format = "#######0.###";
            this.textBoxChainage.Location = new System.Drawing.Point(130, 37);
            this.textBoxChainage.MaxLength = 12;
            this.textBoxChainage.Name = "textBoxChainage";
            this.textBoxChainage.Size = new System.Drawing.Size(90, 20);
            this.textBoxChainage.TabIndex = 1;
            // 
            // labelChainageUnit
            // 
            this.labelChainageUnit.AutoSize = true;
            this.labelChainageUnit.Location = new System.Drawing.Point(223, 40);
            this.labelChainageUnit.Name = "labelChainageUnit";
            this.labelChainageUnit.Text = "m";
            // 
            // labelApproachSpeedAB
            // 
            this.labelApproachSpeedAB.AutoSize = true;
            this.labelApproachSpeedAB.Location = new System.Drawing.Point(10, 66);
            this.labelApproachSpeedAB.Name = "labelApproachSpeedAB";
            this.labelApproachSpeedAB.Text = "Approach Speed AB:";
            // 
            // textBoxApproachSpeedAB
            // 
            this.textBoxApproachSpeedAB.AcceptsDecimal = false;
            this.textBoxApproachSpeedAB.AcceptsSign = false;
            this.textBoxApproachSpeedAB.Format = "F0";
            this.textBoxApproachSpeedAB.Location = new System.Drawing.Point(130, 63);
            this.textBoxApproachSpeedAB.MaxLength = 3;
            this.textBoxApproachSpeedAB.Name = "textBoxApproachSpeedAB";
            this.textBoxApproachSpeedAB.Size = new System.Drawing.Size(50, 20);
            this.textBoxApproachSpeedAB.TabIndex = 2;
            // 
            // labelApproachSpeedABUnit
            // 
            this.labelApproachSpeedABUnit.AutoSize = true;
            this.labelApproachSpeedABUnit.Location = new System.Drawing.Point(183, 66);
            this.labelApproachSpeedABUnit.Name = "labelApproachSpeedABUnit";
            this.labelApproachSpeedABUnit.Text = "km/h";
            // 
            // labelApproachSpeedBA
            // 
            this.labelApproachSpeedBA.AutoSize = true;
            this.labelApproachSpeedBA.Location = new System.Drawing.Point(10, 92);
            this.labelApproachSpeedBA.Name = "labelApproachSpeedBA";
            this.labelApproachSpeedBA.Text = "Approach Speed BA:";
            // 
            // textBoxApproachSpeedBA
            // 
            this.textBoxApproachSpeedBA.AcceptsDecimal = false;
            this.textBoxApproachSpeedBA.AcceptsSign = false;
            this.textBoxApproachSpeedBA.Format = "F0";
            this.textBoxApproachSpeedBA.Location = new System.Drawing.Point(130, 89);
            this.textBoxApproachSpeedBA.MaxLength = 3;
            this.textBoxApproachSpeedBA.Name = "textBoxApproachSpeedBA";
            this.textBoxApproachSpeedBA.Size = new System.Drawing.Size(50, 20);
            this.textBoxApproachSpeedBA.TabIndex = 3;
            // 
            // labelApproachSpeedBAUnit
            // 
            this.labelApproachSpeedBAUnit.AutoSize = true;
            this.labelApproachSpeedBAUnit.Location = new System.Drawing.Point(183, 92);
            this.labelApproachSpeedBAUnit.Name = "labelApproachSpeedBAUnit";
            this.labelApproachSpeedBAUnit.Text = "km/h";
            // 
            // FormNewAlignment
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(357, 159);
            this.ControlBox = false;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxAlignmentName);
            this.Controls.Add(this.labelChainage);
            this.Controls.Add(this.textBoxChainage);
            this.Controls.Add(this.labelChainageUnit);
            this.Controls.Add(this.labelApproachSpeedAB);
            this.Controls.Add(this.textBoxApproachSpeedAB);
            this.Controls.Add(this.labelApproachSpeedABUnit);
            this.Controls.Add(this.labelApproachSpeedBA);
            this.Controls.Add(this.textBoxApproachSpeedBA);
            this.Controls.Add(this.labelApproachSpeedBAUnit);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewAlignment";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Alignment";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public FormNewAlignment()
        {
            InitializeComponent();
            ErrorProvider = new ErrorProvider(this);
            // The defaults lie inside the checked ranges, so an untouched dialog fails only for
            // the missing name.
            textBoxChainage.Value = 0;
            textBoxApproachSpeedAB.Value = 100;
            textBoxApproachSpeedBA.Value = 100;
        }

        #region Public Members

        public string AlignmentName
        {
            // Trimmed, so a name of spaces alone counts as empty in validation and the caller gets
            // no leading or trailing spaces.
            get { return textBoxAlignmentName.Text.Trim(); }
        }

        public double Chainage
        {
            get { return textBoxChainage.Value; }
        }

        public double ApproachSpeedAB
        {
            get { return textBoxApproachSpeedAB.Value; }
        }

        public double ApproachSpeedBA
        {
            get { return textBoxApproachSpeedBA.Value; }
        }

        #endregion

        /// <summary>
        /// Shows the error icons beside bad boxes; it is created in the constructor after
        /// InitializeComponent.
        /// </summary>
        private ErrorProvider ErrorProvider { get; set; }

        /// <summary>
        /// Marks every bad entry at once: a name and a chainage are required, and approach speeds
        /// must lie in the model's range of 50 to 120 km/h.
        /// </summary>
        private bool HasValidEntries()
        {
            bool isValid = true;
            ErrorProvider.Clear();

            if (AlignmentName.Length == 0)
            {
                isValid = false;
                ErrorProvider.SetError(textBoxAlignmentName, "Please enter a name for the alignment.");
            }

            // A NaN value is what marks the chainage as not entered.
            if (double.IsNaN(Chainage))
            {
                isValid = false;
                ErrorProvider.SetError(textBoxChainage, "Please enter the start chainage.");
            }

            // Example: 130 in the BA box fails and only that box gets the icon; a box whose Value
            // is NaN fails the same way.
            foreach (NumericTextBox box in new[] { textBoxApproachSpeedAB, textBoxApproachSpeedBA })
            {
                if (double.IsNaN(box.Value) || box.Value < 50 || box.Value > 120)
                {
                    isValid = false;
                    ErrorProvider.SetError(box, "Must be from 50 to 120.");
                }
            }

            return isValid;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (HasValidEntries())
            {
                // OK carries no DialogResult in the designer, so it is set here only after
                // validation passes. Cancel's DialogResult is preset, and with ControlBox off,
                // Cancel and Esc are the only other ways out.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
