/*
 * Covers saving and loading alignments and the close command's save prompt. A save-then-load round
 * trip compares both directions element by element. A close on FormMain is driven through its
 * non-public handler while a timer answers the dialogs, and a set of bad files must each be
 * refused with an exception.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Each call creates a new randomly named folder under the temp path, so the tests never
        /// share files.
        /// </summary>
        private static string TempFile(string name)
        {
            return Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, name);
        }

        [Fact]
        public void SavedAlignmentReopensWithTheSameElementsAndResults()
        {
            Alignment alignment = Ui.Build(Ui.Straight(800), Ui.Curve(150, 200), Ui.Straight(400));
            alignment.CurrentDirectionApproachSpeed = 90;
            alignment.StartChainage = 250;
            alignment.MeasurementMode = MeasurementMode.Both;
            alignment.CurrentElements[1].Remarks = "bridge";
            alignment.RecalculateBothDirections();
            // The flag is set so that the save can be seen clearing it, after which the tab text
            // shows only the file name.
            alignment.IsModified = true;
            string file = TempFile("road.osr");

            alignment.SaveDataToFile(file);
            Assert.False(alignment.IsModified);
            Assert.Equal("road.osr", alignment.TabPage.Text);

            var reopened = new Alignment();
            reopened.LoadFromFile(file);
            // Results are recalculated after loading. Matching them against the original shows
            // that the saved inputs, such as approach speed, start chainage and remarks, came
            // back.
            reopened.RecalculateBothDirections();
            Assert.Equal(file, reopened.FileSpec);
            Assert.Equal(MeasurementMode.Both, reopened.MeasurementMode);
            foreach (Direction direction in new[] { Direction.AB, Direction.BA })
            {
                alignment.CurrentDirection = direction;
                reopened.CurrentDirection = direction;
                // Each direction is compared element by element through ToString plus Remarks and
                // DesignChecks.
                Assert.Equal(alignment.CurrentElements.Select(e => e.ToString() + e.Remarks + e.DesignChecks), reopened.CurrentElements.Select(e => e.ToString() + e.Remarks + e.DesignChecks));
            }
        }

        [Fact]
        public void CancelledSaveAsOnCloseKeepsTheNewAlignment()
        {
            var main = new FormMain();
            main.Show();
            typeof(FormMain).GetMethod("OpenNewTab", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { "Road", 0d, 100d, 100d });
            var tabs = (TabControl)main.Controls.Find("tabControl", true)[0];
            // Answers Yes to "Save file?", then cancels the Save As dialog.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == "OSRoad" || f.Text == "Save As");
                if (dialog != null)
                {
                    dialog.DialogResult = dialog.Text == "OSRoad" ? DialogResult.Yes : DialogResult.Cancel;
                }
            };
            timer.Start();
            typeof(FormMain).GetMethod("CommandFileClose_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, System.EventArgs.Empty });
            timer.Stop();

            // The cancelled Save As must keep the tab open. IsModified is then cleared so that
            // closing the main form meets no further prompt.
            Assert.Equal(1, tabs.TabCount);
            ((AlignmentTabPage)tabs.TabPages[0]).Alignment.IsModified = false;
            main.Close();
        }

        [Fact]
        public void UnreadableFilesAreRefused()
        {
            // Three files must give InvalidDataException: text that is not XML, XML whose root is
            // not Alignment, and an Alignment element with attributes but no content. A file that
            // does not exist must give FileNotFoundException.
            string garbage = TempFile("garbage.osr");
            File.WriteAllText(garbage, "not an alignment");
            Assert.Throws<InvalidDataException>(() => new Alignment().LoadFromFile(garbage));

            string other = TempFile("other.osr");
            File.WriteAllText(other, "<Project />");
            Assert.Throws<InvalidDataException>(() => new Alignment().LoadFromFile(other));

            string partial = TempFile("partial.osr");
            File.WriteAllText(partial, "<Alignment Name=\"x\" StartChainage=\"0\" />");
            Assert.Throws<InvalidDataException>(() => new Alignment().LoadFromFile(partial));

            Assert.Throws<FileNotFoundException>(() => new Alignment().LoadFromFile(TempFile("missing.osr")));
        }
    }
}
