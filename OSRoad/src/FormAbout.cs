/*
 * Shows the program's product name, version and copyright, read from its assembly attributes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Dalrinex.NorreRio.OSRoad
{
    /// <summary>
    /// Fixed-size modal box whose OK button is both AcceptButton and CancelButton, so Enter and Esc
    /// both close it with DialogResult.OK.
    /// </summary>
    public class FormAbout : Form
    {
        #region Windows Form Designer generated code

        private Button buttonOK;
        private Label labelProduct;

        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            this.labelProduct = new Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(270, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // labelProduct
            // 
            this.labelProduct.Location = new System.Drawing.Point(12, 12);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(333, 78);
            // 
            // FormAbout
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(357, 131);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About OSRoad";
            this.ResumeLayout(false);
        }

        #endregion

        public FormAbout()
        {
            InitializeComponent();
            Assembly assembly = typeof(FormAbout).Assembly;
            labelProduct.Text = string.Format("{0}\r\n{1}\r\nVersion {2}\r\n\r\n{3}",
                ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product,
                ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description,
                assembly.GetName().Version,
                ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright);
        }
    }
}
