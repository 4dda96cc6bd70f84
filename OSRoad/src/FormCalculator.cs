/*
 * The layout shared by the calculator dialogs: two number boxes, a Calculate button that shows the
 * model's result, and Close. A value outside the model's range shows the model's own message in
 * place of the result.
 */
using System;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    /// <summary>
    /// Each subclass calls SetCaptions from its constructor and overrides Compute. By then the base
    /// constructor has run InitializeComponent, so the labels already exist.
    /// </summary>
    public abstract class FormCalculator : Form
    {
        #region Windows Form Designer generated code

        private Panel panel1;
        private Button buttonClose;
        private Button buttonCalculate;
        private Label labelInput1;
        /// <summary>
        /// Input 1 refuses a sign while input 2 keeps the box's default; both boxes are limited to
        /// 8 characters.
        /// </summary>
        private NumericTextBox textBoxInput1;
        private Label labelInput2;
        private NumericTextBox textBoxInput2;
        private Label labelResult;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.buttonClose = new Button();
            this.buttonCalculate = new Button();
            this.labelInput1 = new Label();
            this.textBoxInput1 = new NumericTextBox();
            this.labelInput2 = new Label();
            this.textBoxInput2 = new NumericTextBox();
            this.labelResult = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.buttonCalculate);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 138);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(357, 41);
            this.panel1.TabIndex = 3;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(270, 8);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCalculate.Location = new System.Drawing.Point(189, 8);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(75, 23);
            this.buttonCalculate.TabIndex = 0;
            this.buttonCalculate.Text = "Calculate";
            this.buttonCalculate.UseVisualStyleBackColor = true;
            this.buttonCalculate.Click += new EventHandler(this.buttonCalculate_Click);
            // 
            // labelInput1
            // 
            this.labelInput1.AutoSize = true;
            this.labelInput1.Location = new System.Drawing.Point(10, 14);
            this.labelInput1.Name = "labelInput1";
            // 
            // textBoxInput1
            // 
            this.textBoxInput1.AcceptsSign = false;
            this.textBoxInput1.Location = new System.Drawing.Point(150, 11);
            this.textBoxInput1.MaxLength = 8;
            this.textBoxInput1.Name = "textBoxInput1";
            this.textBoxInput1.Size = new System.Drawing.Size(70, 20);
            this.textBoxInput1.TabIndex = 0;
            // 
            // labelInput2
            // 
            this.labelInput2.AutoSize = true;
            this.labelInput2.Location = new System.Drawing.Point(10, 40);
            this.labelInput2.Name = "labelInput2";
            // 
            // textBoxInput2
            // 
            this.textBoxInput2.Location = new System.Drawing.Point(150, 37);
            this.textBoxInput2.MaxLength = 8;
            this.textBoxInput2.Name = "textBoxInput2";
            this.textBoxInput2.Size = new System.Drawing.Size(70, 20);
            this.textBoxInput2.TabIndex = 1;
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(10, 66);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(335, 68);
            // 
            // FormCalculator
            // 
            this.AcceptButton = this.buttonCalculate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(357, 179);
            this.Controls.Add(this.labelInput1);
            this.Controls.Add(this.textBoxInput1);
            this.Controls.Add(this.labelInput2);
            this.Controls.Add(this.textBoxInput2);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCalculator";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Protected, so the dialog is only made through a subclass that supplies Compute.
        /// </summary>
        protected FormCalculator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the caption of the dialog and of its two inputs.
        /// </summary>
        protected void SetCaptions(string title, string input1, string input2)
        {
            Text = title;
            labelInput1.Text = input1;
            labelInput2.Text = input2;
        }

        /// <summary>
        /// Runs the model on the two inputs and shows the result, or the model's message when an
        /// input is out of its range.
        /// </summary>
        public void Calculate()
        {
            try
            {
                // Only ArgumentOutOfRangeException is turned into text. Any other exception from
                // Compute goes on to the caller, and the previous result stays shown.
                labelResult.Text = Compute(textBoxInput1.Value, textBoxInput2.Value);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                labelResult.Text = ex.Message;
            }
        }

        /// <summary>
        /// The calculator's own model call.
        /// </summary>
        protected abstract string Compute(double input1, double input2);

        /// <summary>
        /// Enter also lands here, since Calculate is the AcceptButton; Esc goes to Close instead.
        /// </summary>
        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            Calculate();
        }
    }
}
