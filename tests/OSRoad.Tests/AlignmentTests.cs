/*
 * Tests drive Alignment, its grid, the new alignment dialog and the schematic form through their
 * public members, with the Ui helpers building elements. Most tests first build elements, then
 * switch direction or change a display setting, recalculate, and read the results back from
 * CurrentElements, ParallelElements and GridView. The dialog and schematic tests work on their
 * forms directly and create no alignment through Ui.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class AlignmentTests
    {
        /// <summary>
        /// Builds five elements whose lengths add up to 1620 m: a 1000 m straight, a 60 m
        /// transition, a 200 m right curve, another 60 m transition and a 300 m straight.
        /// </summary>
        private static Alignment StraightCurveStraight()
        {
            Alignment alignment = Ui.NewAlignment();
            Ui.Straight(alignment, 1000);
            Ui.Transition(alignment, 60);
            Ui.Curve(alignment, ElementType.CurveRight, 200, 150, 6);
            Ui.Transition(alignment, 60);
            Ui.Straight(alignment, 300);
            return alignment;
        }

        [Fact]
        public void NewAlignmentDialogClosesOnlyOnValidEntries()
        {
            // Entering with no name must leave the dialog open; once a name is given it closes,
            // and the chainage and AB approach speed keep their defaults of 0 and 100.
            var dialog = new FormNewAlignment();
            Ui.Enter(dialog);
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

            dialog.Controls.Find("textBoxAlignmentName", true)[0].Text = "Main Road";
            Ui.Enter(dialog, "textBoxApproachSpeedBA=80");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("Main Road", dialog.AlignmentName);
            Assert.Equal(0, dialog.Chainage);
            Assert.Equal(100, dialog.ApproachSpeedAB);
            Assert.Equal(80, dialog.ApproachSpeedBA);
        }

        [Fact]
        public void AppendedElementsGetSpeedResultsInBothDirections()
        {
            Alignment alignment = StraightCurveStraight();

            Element[] ab = alignment.CurrentElements.ToArray();
            // Each start chainage is the sum of the lengths before it, e.g. 1000 + 60 + 200 = 1260
            // for the second transition.
            Assert.Equal(new[] { 0d, 1000, 1060, 1260, 1320 }, ab.Select(e => e.StartChainage));
            Assert.Equal(100, ab[0].V85);
            // The 200 m curve gets an SOS of 60 and a V85 of at least 60 but under 75, is flagged
            // DANGER and has its row drawn in red.
            Assert.Equal(60, ab[2].Sos);
            Assert.True(ab[2].V85 < 75 && ab[2].V85 >= 60);
            Assert.Contains("[43]", ab[2].AppliedRules);
            Assert.Contains("DANGER", ab[2].DesignChecksDetail);
            Assert.Equal(Color.Red, alignment.GridView.Rows[2].DefaultCellStyle.ForeColor);
            // The straight and the first transition share section 1, the curve and the second
            // transition share section 2, and the last straight is section 3.
            Assert.Equal(new[] { 1, 1, 2, 2, 3 }, ab.Select(e => e.Section));
            Assert.False(alignment.IsInvalid);

            // In BA the elements run in reverse, and each start chainage is the AB end chainage,
            // so the last straight starts at 1320 + 300 = 1620.
            alignment.CurrentDirection = Direction.BA;
            Element[] ba = alignment.CurrentElements.ToArray();
            Assert.Equal(new[] { 5, 4, 3, 2, 1 }, ba.Select(e => e.ElementID));
            Assert.Equal(new[] { 1620d, 1320, 1260, 1060, 1000 }, ba.Select(e => e.StartChainage));
            Assert.Equal(60, ba[2].Sos);
            // The grid is rebound to the BA list when the direction changes.
            Assert.Equal(ba[0], alignment.GridView.Rows[0].DataBoundItem);
            Assert.Equal(0, ba[1].V85);
        }

        [Fact]
        public void PanelSettingsReachTheModelOfTheCurrentDirection()
        {
            // A curve followed by a straight, with the start chainage moved to 100 and an approach
            // speed of 120.
            Alignment alignment = Ui.Build(Ui.Curve(100, 50, -5), Ui.Straight(200));
            alignment.StartChainage = 100;
            alignment.CurrentDirectionApproachSpeed = 120;
            alignment.RecalculateCurrentDirection();

            Element curve = alignment.CurrentElements[0];
            Assert.Equal(100, curve.StartChainage);
            Assert.Contains("[43]", curve.AppliedRules);
            // V85Delta is V85 rounded up to 5 km/h minus the approach speed, e.g. a V85 of 71
            // gives 75 - 120 = -45.
            Assert.Equal(Utils.Roundup(curve.V85) - 120, curve.V85Delta);
            // Only the current direction was recalculated, so the test expects the other
            // direction's last element to still end at 0.
            Assert.Equal(0, alignment.ParallelElements.LastElement.EndChainage);

            // Without the margin the curve's deceleration graph overdrives its limiting speed.
            alignment.LimitingCurveSpeedMargin = 0;
            alignment.RecalculateCurrentDirection();
            Assert.Contains("[45]", curve.AppliedRules);
            Assert.Equal(curve.Lcs, curve.V85);
        }

        [Fact]
        public void GridOptionsChangeTheGrid()
        {
            Alignment alignment = StraightCurveStraight();
            AlignmentGridView grid = alignment.GridView;

            // Hiding transitions hides rows 1 and 3 and leaves the straights and the curve shown.
            alignment.ShowTransitions = false;
            alignment.RecalculateCurrentDirection();
            Assert.False(alignment.ShowTransitions);
            Assert.Equal(new[] { true, false, true, false, true }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
            alignment.ShowTransitions = true;
            Assert.True(grid.Rows[1].Visible);

            // In Imperial mode the metric Length column is hidden and LengthImperial is shown with
            // two decimals; with the speed gradient on, rows 0 and 2 get different back colours.
            alignment.ShowRunningChainage = true;
            alignment.MeasurementMode = MeasurementMode.Imperial;
            alignment.LengthDisplayDecimals = 2;
            alignment.ShowSpeedGradient = true;
            alignment.RecalculateCurrentDirection();
            Assert.True(grid.Columns["RunningChainage"].Visible);
            Assert.False(grid.Columns["Length"].Visible);
            Assert.True(grid.Columns["LengthImperial"].Visible);
            Assert.Equal("F2", grid.Columns["LengthImperial"].DefaultCellStyle.Format);
            Assert.NotEqual(grid.Rows[0].DefaultCellStyle.BackColor, grid.Rows[2].DefaultCellStyle.BackColor);

            // An empty grid keeps its transitions shown.
            Alignment empty = Ui.NewAlignment();
            // Setting ShowTransitions to false has no effect on an empty alignment, which keeps it
            // true.
            empty.ShowTransitions = false;
            Assert.True(empty.ShowTransitions);
        }

        [Fact]
        public void StatusEventsFollowModifiedAndInvalid()
        {
            // A new alignment starts invalid; setting IsModified to true twice must raise
            // ModifiedStatusChanged only once.
            Alignment alignment = Ui.NewAlignment();
            int modified = 0, invalid = 0;
            long elapsed = -1;
            alignment.ModifiedStatusChanged += (sender, e) => modified++;
            alignment.InvalidStatusChanged += (sender, e) => invalid++;
            alignment.Recalculated += (sender, e) => elapsed = e.Value;
            Assert.True(alignment.IsInvalid);

            alignment.IsModified = true;
            alignment.IsModified = true;
            // Adding the first element makes the alignment valid, raising InvalidStatusChanged
            // once, and the Recalculated event passes a value of at least 0.
            Ui.Straight(alignment, 500);

            Assert.Equal(1, modified);
            Assert.Equal(1, invalid);
            Assert.False(alignment.IsInvalid);
            Assert.True(elapsed >= 0);
        }

        [Fact]
        public void RemovingTheCurrentElementRemovesItsTwin()
        {
            Alignment alignment = StraightCurveStraight();
            // Row 2 is the curve; removing it must also remove the matching element of the other
            // direction, leaving four elements there.
            alignment.GridView.SelectRow(2);

            alignment.RemoveCurrentElement();

            Assert.DoesNotContain(alignment.CurrentElements, e => e.IsCurve);
            Assert.DoesNotContain(alignment.ParallelElements, e => e.IsCurve);
            Assert.Equal(4, alignment.ParallelElements.Count);
            Assert.True(alignment.IsModified);
        }

        [Fact]
        public void GridTakesTheMeasurementModeSetBeforeBinding()
        {
            var alignment = new Alignment();
            // The measurement mode is set before any columns exist, so it must still apply once
            // DataSource creates them.
            var grid = new AlignmentGridView(alignment) { MeasurementMode = MeasurementMode.Imperial, BindingContext = new BindingContext() };
            grid.CreateControl();
            grid.DataSource = alignment.CurrentElements;

            Assert.False(grid.Columns["Code"].Visible);
            Assert.True(grid.Columns["CodeImperial"].Visible);
        }

        [Fact]
        public void SchematicWithoutAnAlignmentTakesPointerEvents()
        {
            // With no alignment loaded, the private mouse handlers are called through reflection
            // with a null sender; they must not throw, and the cursor stays Default.
            var schematic = new FormSchematic();
            schematic.Show();
            var args = new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0);
            foreach (string handler in new[] { "pictureBox1_MouseMove", "pictureBox1_MouseDoubleClick" })
            {
                typeof(FormSchematic).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(schematic, new object[] { null, args });
            }
            Assert.Equal(Cursors.Default, schematic.Controls.Find("pictureBox1", true)[0].Cursor);
            schematic.Close();
        }

        [Fact]
        public void SchematicIsDrawnHitAtAJointAndRecentred()
        {
            Alignment alignment = StraightCurveStraight();
            // Each draw puts the origin at the bitmap's centre and scales by 0.2 before drawing
            // the schematic.
            Func<Bitmap> draw = () =>
            {
                var bitmap = new Bitmap(400, 400);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(200, 200);
                    g.ScaleTransform(0.2f, 0.2f);
                    alignment.DrawSchematic(g);
                }
                return bitmap;
            };

            Bitmap centred = draw();
            Assert.Contains(Enumerable.Range(0, 400), x => centred.GetPixel(x, 200).ToArgb() != Color.White.ToArgb());
            // Scans the centre row of pixels until a hit test finds an element.
            Element hit = Enumerable.Range(0, 400).Select(x => alignment.GetHitElement(x, 200)).FirstOrDefault(e => e != null);
            Assert.NotNull(hit);

            // Centring on the last element must change at least one pixel of the centre row.
            alignment.DrawingCenterElement = alignment.CurrentElements.LastElement;
            Bitmap recentred = draw();
            Assert.Contains(Enumerable.Range(0, 400), x => recentred.GetPixel(x, 200) != centred.GetPixel(x, 200));
        }
    }
}
