/*
 * Checks element jobs on an alignment, which holds two element lists, one for A to B and one for B
 * to A, that must mirror each other. Elements are appended, inserted, edited and moved through the
 * dialogs and the main form's commands. After each job AssertTwinsMatch compares the current list
 * with the parallel one. Dialog fields are filled through the Ui helpers. FormMain members that
 * are not public are reached by reflection, so renaming them breaks these tests.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class ElementJobTests
    {
        /// <summary>
        /// Joins the first letter of each element type with commas. For example, straight, curve,
        /// straight gives S,C,S. CurveLeft and CurveRight both give C.
        /// </summary>
        private static string Types(ElementCollection elements)
        {
            return string.Join(",", elements.Select(e => e.ElementType.ToString()[0]));
        }

        /// <summary>
        /// Picks the AB and BA lists whichever direction is current, then requires BA to be AB
        /// reversed. The type order must run backwards, and element i of AB must start where
        /// element Count-1-i of BA ends (to 6 decimals) and share its ElementID. With three
        /// elements, AB[0] pairs with BA[2].
        /// </summary>
        private static void AssertTwinsMatch(Alignment alignment)
        {
            ElementCollection ab = alignment.CurrentDirection == Direction.AB ? alignment.CurrentElements : alignment.ParallelElements;
            ElementCollection ba = alignment.CurrentDirection == Direction.AB ? alignment.ParallelElements : alignment.CurrentElements;
            Assert.Equal(Types(ab), string.Join(",", Types(ba).Split(',').Reverse()));
            for (int i = 0; i < ab.Count; i++)
            {
                Assert.Equal(ab[i].StartChainage, ba[ba.Count - 1 - i].EndChainage, 6);
                Assert.Equal(ab[i].ElementID, ba[ba.Count - 1 - i].ElementID);
            }
        }

        [Fact]
        public void AppendAndInsertPlaceElementsInBothDirections()
        {
            Alignment alignment = Ui.NewAlignment();
            Ui.Straight(alignment, 500);
            Ui.Curve(alignment, ElementType.CurveLeft, 200, 300, 6);
            alignment.CurrentDirection = Direction.BA;
            // With B to A current, ParallelElements is the AB list, so its type string shows
            // whether the appended straight's twin was placed as well.
            Ui.Enter(new FormNewStraightElement(alignment, AddElementMode.Append), "textBoxLength=300");
            Assert.Equal("S,C,S", Types(alignment.ParallelElements));
            AssertTwinsMatch(alignment);

            // B to A inserts before the selected row, which lies nearer B.
            alignment.GridView.SelectRow(1);
            // The checks read the AB list: the right curve inserted at BA row 1 must appear at AB
            // index 2 and keep the CurveRight type.
            Ui.Enter(new FormNewCurveElement(alignment, ElementType.CurveRight, AddElementMode.Insert), "textBoxLength=100", "textBoxRadius=500");
            Assert.Equal("S,C,C,S", Types(alignment.ParallelElements));
            Assert.Equal(ElementType.CurveRight, alignment.ParallelElements[2].ElementType);
            AssertTwinsMatch(alignment);

            // A to B inserts after the selected row.
            alignment.CurrentDirection = Direction.AB;
            alignment.GridView.SelectRow(0);
            // The transition is inserted after AB row 0, so it becomes index 1, and CurrentElement
            // is expected to move to it.
            Ui.Transition(alignment, 60, AddElementMode.Insert);
            Assert.Equal("S,T,C,C,S", Types(alignment.CurrentElements));
            Assert.Equal(alignment.CurrentElements[1], alignment.CurrentElement);
            AssertTwinsMatch(alignment);
        }

        [Fact]
        public void InsertWithoutACurrentRowAppends()
        {
            // Each Insert below runs with the grid's CurrentCell cleared, so there is no selected
            // row and the insert must act as an append. The final AB order S,T,C shows where each
            // element landed across the direction switches.
            Alignment alignment = Ui.NewAlignment();
            alignment.CurrentDirection = Direction.BA;
            Ui.Straight(alignment, 500, AddElementMode.Insert);
            alignment.GridView.CurrentCell = null;
            Ui.Transition(alignment, 60, AddElementMode.Insert);
            alignment.CurrentDirection = Direction.AB;
            alignment.GridView.CurrentCell = null;
            Ui.Curve(alignment, ElementType.CurveLeft, 200, 300, 6, AddElementMode.Insert);

            Assert.Equal("S,T,C", Types(alignment.CurrentElements));
            AssertTwinsMatch(alignment);
        }

        [Fact]
        public void DialogWithoutLengthOrEndChainageStaysOpen()
        {
            Alignment alignment = Ui.NewAlignment();
            // No field entries are given, so the form has neither a length nor an end chainage. It
            // must stay visible and add nothing, and the test closes it by hand.
            Form dialog = Ui.Enter(new FormNewStraightElement(alignment, AddElementMode.Append));

            Assert.True(dialog.Visible);
            Assert.Empty(alignment.CurrentElements);
            dialog.Close();
        }

        [Fact]
        public void EditChangesTheElementAndItsTwinOnlyOnOk()
        {
            Alignment alignment = Ui.Build(Ui.Straight(500), Ui.Curve(200, 150), Ui.Straight(500));
            Element curve = alignment.CurrentElements[1];
            double v85 = curve.V85;

            // A radius typed in and then closed without OK must leave the element's radius at 150.
            var cancelled = new FormEditElement(alignment, false) { Element = curve };
            cancelled.Show();
            ((NumericTextBox)cancelled.Controls.Find("textBoxRadius", true)[0]).Text = "400";
            cancelled.Close();
            Assert.Equal(150, curve.Radius);

            // The flag is cleared first, so the check below proves that this edit is what set it.
            alignment.IsModified = false;
            // The radius is copied to the twin in the BA list, while desired speed is kept per
            // direction: BA becomes 80 and the AB element keeps 100. The larger radius must also
            // raise V85.
            Ui.Enter(new FormEditElement(alignment, false) { Element = curve }, "textBoxRadius=400", "textBoxDesiredSpeedBA=80");
            Assert.Equal(400, curve.Radius);
            Assert.Equal(400, alignment.ParallelElements[1].Radius);
            Assert.Equal(80, alignment.ParallelElements[1].DesiredSpeed);
            Assert.Equal(100, curve.DesiredSpeed);
            Assert.True(curve.V85 > v85);
            Assert.True(alignment.IsModified);

            // Nothing changed: the alignment stays unmodified.
            alignment.IsModified = false;
            Ui.Enter(new FormEditElement(alignment, false) { Element = alignment.CurrentElements[0] });
            Assert.False(alignment.IsModified);
        }

        [Fact]
        public void BothUnitsKeepTheValueTypedInEitherBox()
        {
            Alignment alignment = Ui.Build(Ui.Straight(500), Ui.Curve(200, 150), Ui.Straight(500));
            alignment.MeasurementMode = MeasurementMode.Both;
            Form dialog = null;
            // Types into a box, then Tab moves on to the next one.
            Action<string, string> type = (name, entry) =>
            {
                dialog.ActiveControl = dialog.Controls.Find(name, true)[0];
                dialog.SelectNextControl(Ui.Type(dialog, name, entry), true, true, true, true);
            };
            Func<string, string> text = name => dialog.Controls.Find(name, true)[0].Text;

            dialog = new FormNewCurveElement(alignment, ElementType.CurveLeft, AddElementMode.Append);
            dialog.Show();
            type("textBoxLength", "100");
            type("textBoxRadius", "500");
            Assert.Equal("1640.42", text("textBoxRadiusImperial"));
            type("textBoxSuperelevationAB", "6");
            Assert.Equal("6", text("textBoxSuperelevationBA"));
            Ui.Enter(dialog);
            // The appended curve is the fourth element in AB order (index 3) and the first in BA
            // order, so both lists are checked. The radius allows 3 decimals for the unit round
            // trip.
            Assert.Equal(500, alignment.CurrentElements[3].Radius, 3);
            Assert.Equal(6, alignment.ParallelElements[0].Superelevation);

            alignment.CurrentDirection = Direction.BA;
            // With B to A current, the list is S,C,S,C reversed, so index 2 is the original R150
            // curve. Editing it through the imperial radius must store about 300 m.
            Element curve = alignment.CurrentElements[2];
            dialog = new FormEditElement(alignment, false) { Element = curve };
            dialog.Show();
            type("textBoxRadiusImperial", "984.252");
            Assert.Equal("300", text("textBoxRadius"));
            type("textBoxLength", "300");
            Ui.Enter(dialog);
            Assert.Equal(300, curve.Radius, 3);
            Assert.Equal(300, curve.Length, 3);
        }

        [Fact]
        public void EditWithin12dLeavesTheGeometryAlone()
        {
            Alignment alignment = Ui.Build(Ui.Straight(500), Ui.Curve(200, 150));
            // Passing true makes the panels that hold length and radius disabled while desired
            // speed stays editable. The geometry checks therefore test the parent's Enabled rather
            // than the box's own.
            var dialog = new FormEditElement(alignment, true) { Element = alignment.CurrentElements[1] };

            Assert.False(dialog.Controls.Find("textBoxLength", true)[0].Parent.Enabled);
            Assert.False(dialog.Controls.Find("textBoxRadius", true)[0].Parent.Enabled);
            Assert.True(dialog.Controls.Find("textBoxDesiredSpeedAB", true)[0].Enabled);
        }

        [Fact]
        public void MoveUpAndDownReorderBothDirections()
        {
            // A real FormMain is shown and a tab is opened through its non-public OpenNewTab with
            // "Road", 0, 100 and 100. The command handlers are then invoked by name with a null
            // sender and empty event args.
            var main = new FormMain();
            main.Show();
            typeof(FormMain).GetMethod("OpenNewTab", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { "Road", 0d, 100d, 100d });
            var alignment = (Alignment)typeof(FormMain).GetProperty("CurrentAlignment", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
            Ui.Straight(alignment, 500);
            Ui.Transition(alignment, 50);
            Ui.Curve(alignment, ElementType.CurveRight, 200, 300, 6);
            Action<string> click = name => typeof(FormMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });

            alignment.GridView.SelectRow(2);
            // Row 2 (the curve) moved up swaps with row 1, and the grid's current row must follow
            // it to index 1.
            click("CommandElementMoveUp_Click");
            Assert.Equal("S,C,T", Types(alignment.CurrentElements));
            Assert.Equal(1, alignment.GridView.CurrentRow.Index);
            AssertTwinsMatch(alignment);

            alignment.GridView.SelectRow(0);
            // Row 0 moved down turns S,C,T into C,S,T, and the change must mark the alignment
            // modified.
            click("CommandElementMoveDown_Click");
            Assert.Equal("C,S,T", Types(alignment.CurrentElements));
            AssertTwinsMatch(alignment);
            Assert.True(alignment.IsModified);

            alignment.CurrentElements.CopyToClipboard();
            // The copy must put tab-separated text with an ElementID header on the clipboard.
            // IsModified is then cleared so that Close meets an unmodified alignment.
            Assert.StartsWith("ElementID", Clipboard.GetText().Split('\t').FirstOrDefault(f => f.Contains("ElementID")) ?? string.Empty);
            alignment.IsModified = false;
            main.Close();
        }
    }
}
