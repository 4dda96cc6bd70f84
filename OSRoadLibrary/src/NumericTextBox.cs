/*
 * A text box that filters keys down to digits, backspace, one decimal point and a minus sign, and
 * exposes its text as a double. Value parses Text whenever Utils.IsValidDouble accepts it and
 * returns InvalidEntryValue otherwise. Setting Value writes the number in Format, and NaN is
 * written as empty text. IsUserModified turns true on accepted keys or Delete and is never cleared
 * here.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary {
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    #endregion
    [ToolboxItem(true)]
    public class NumericTextBox : TextBox {

        public NumericTextBox() {
            AcceptsDecimal = true;
            AcceptsSign = true;
            Format = string.Empty;
            InvalidEntryValue = Double.NaN;
            // Because Value is NaN, the box starts empty.
            Value = Double.NaN;
        }

        [Category("Behaviour")]
        [Description("Indicates if the decimal point character is accepted as input.")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool AcceptsDecimal { 
            get; 
            set; 
        }

        [Category("Behaviour")]
        [Description("Indicates if the negative sign character is accepted as input.")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool AcceptsSign { 
            get; 
            set; 
        }

        [Category("Appearance")]
        [Description("Specifies how the text that represents the numerical value is formated.")]
        [DefaultValue("")]
        [Browsable(true)]
        public string Format { 
            get; 
            set; 
        }

        [Category("Behaviour")]
        [Description("The Value supplied if the Text property cannot be successfully converted to a number.")]
        [DefaultValue(double.NaN)]
        public double InvalidEntryValue { 
            get; 
            set; 
        }

        [Category("Appearance")]
        [Description("The current value of the control.")]
        [DefaultValue(Double.NaN)]
        [Browsable(true)]
        public double Value {
            get {
                // Parsed fresh on every read, so it always reflects the current text.
                if (Utils.IsValidDouble(this.Text)) {
                    return Convert.ToDouble(this.Text);
                } else {
                    return InvalidEntryValue;
                }
            }
            set {
                // Text is written only when the formatted value differs from it.
                if (this.Text != ValueToString(value)) {
                    this.Text = ValueToString(value);
                }
            }
        }

        [Browsable(false)]
        public override string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
            }
        }


        [Browsable(false)]
        public bool IsUserModified { 
            get; 
            private set; 
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
            // Delete changes text without raising KeyPress, so it is counted as a user change
            // here.
            if (e.KeyCode == Keys.Delete) {
                IsUserModified = true;
            }
        }

        protected override void OnValidated(EventArgs e) {
            // This box has written its value: the other controls bound to the same object read
            // theirs again, so a twin box in the other unit shows the converted value. That comes
            // before the Validated handlers, which may then set a box's text themselves.
            foreach (Binding binding in DataBindings) {
                foreach (Binding other in binding.BindingManagerBase.Bindings) {
                    if (other != binding) {
                        other.ReadValue();
                    }
                }
            }
            base.OnValidated(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            int index = Text.IndexOf('.');
            // Accepts digits, backspace (char 8), '-' only in an empty box and '.' only when none
            // is present; the check looks at the whole text, not the caret position.
            if (char.IsDigit(e.KeyChar) || e.KeyChar == 8 || (Text.Length == 0 && e.KeyChar == '-' && AcceptsSign) || (index == -1 && e.KeyChar == '.' && AcceptsDecimal)) {
                IsUserModified = true;
                base.OnKeyPress(e);
            } else if (e.KeyChar == '-' && AcceptsSign) {
                e.Handled = true;
                if (Text.StartsWith("-")) {
                    Text = Text.Remove(0, 1);
                } else {
                    Text = "-" + Text;
                }
                SelectionStart = Text.Length;
                IsUserModified = true;
                base.OnKeyPress(e);
            } else {
                // Every other key is swallowed.
                e.Handled = true;
            }
        }

        private string ValueToString(double value) {
            // With Format "F2", 3.14159 becomes "3.14"; NaN is replaced by empty text.
            string number = value.ToString(Format);
            if (number.CompareTo("NaN") == 0) {
                number = string.Empty;
            }
            return number;
        }


    }
}
