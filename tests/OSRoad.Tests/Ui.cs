using System;
using System.Reflection;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

// Windows Forms under Mono takes one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    /// <summary>
    /// Drives the program's dialogs the way a user does: types into their boxes and presses OK.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// An alignment on a tab page of a form, as FormMain shows it.
        /// </summary>
        internal static Alignment NewAlignment(double approachSpeedAB = 100, double approachSpeedBA = 100)
        {
            var alignment = new Alignment("Test", 0, approachSpeedAB, approachSpeedBA);
            var form = new Form { Size = new System.Drawing.Size(1200, 800) };
            var tabs = new TabControl { Dock = DockStyle.Fill };
            form.Controls.Add(tabs);
            tabs.TabPages.Add(new AlignmentTabPage(alignment));
            form.Show();
            Application.DoEvents();
            return alignment;
        }

        /// <summary>
        /// Types the text into the dialog's box of that name, as keys would.
        /// </summary>
        internal static NumericTextBox Type(Form dialog, string name, string text)
        {
            var box = (NumericTextBox)dialog.Controls.Find(name, true)[0];
            box.Text = text;
            typeof(NumericTextBox).GetProperty("IsUserModified").SetValue(box, true);
            return box;
        }

        /// <summary>
        /// Types each "box=value" entry into the dialog's box of that name, then presses OK.
        /// </summary>
        internal static Form Enter(Form dialog, params string[] entries)
        {
            dialog.Show();
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('=');
                NumericTextBox box = Type(dialog, parts[0], parts[1]);
                foreach (Binding binding in box.DataBindings)
                {
                    binding.WriteValue();
                }
            }
            dialog.GetType().GetMethod("buttonOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            return dialog;
        }

        /// <summary>
        /// Adds the elements, given in A to B order, to both directions as the New... dialogs do,
        /// and recalculates.
        /// </summary>
        internal static Alignment Build(params Element[] elements)
        {
            Alignment alignment = NewAlignment();
            foreach (Element e in elements)
            {
                alignment.CurrentElements.Add(e);
                alignment.ParallelElements.Add(new Element(e.ElementType, e.Radius, e.Length, double.NaN, double.NaN, e.DesiredSpeed, e.Superelevation, string.Empty));
            }
            alignment.RecalculateBothDirections();
            return alignment;
        }

        internal static Element Straight(double length)
        {
            return new Element(ElementType.Straight, 0, length, double.NaN, double.NaN, 100, 0, string.Empty);
        }

        internal static Element Curve(double length, double radius, double superelevation = 6)
        {
            return new Element(ElementType.CurveRight, radius, length, double.NaN, double.NaN, 100, superelevation, string.Empty);
        }

        internal static void Straight(Alignment alignment, double length, AddElementMode mode = AddElementMode.Append)
        {
            Enter(new FormNewStraightElement(alignment, mode), "textBoxLength=" + length);
        }

        internal static void Transition(Alignment alignment, double length, AddElementMode mode = AddElementMode.Append)
        {
            Enter(new FormNewTransitionElement(alignment, mode), "textBoxLength=" + length);
        }

        internal static void Curve(Alignment alignment, ElementType type, double length, double radius, double superelevation, AddElementMode mode = AddElementMode.Append)
        {
            Enter(new FormNewCurveElement(alignment, type, mode), "textBoxLength=" + length, "textBoxRadius=" + radius, "textBoxSuperelevationAB=" + superelevation);
        }
    }
}
