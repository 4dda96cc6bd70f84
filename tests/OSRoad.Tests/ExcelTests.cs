/*
 * Exercises the Excel export and the test workbook of model values, and reads the written
 * workbooks back with NPOI. Both tests first save an alignment into a fresh temporary folder. The
 * test workbook's name is derived from the alignment's FileSpec. The export test captures console
 * output to learn where the workbook went, and the compare test answers the comparison box from a
 * timer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using NPOI.SS.UserModel;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    /// <summary>
    /// Excel jobs, with the Excel stand-in beside the tests.
    /// </summary>
    public class ExcelTests
    {
        /// <summary>
        /// WorkbookFactory detects the file format from the stream. The sheet is read from the
        /// workbook after the stream has been disposed.
        /// </summary>
        private static ISheet Sheet(string file, string name)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                return WorkbookFactory.Create(stream).GetSheet(name);
            }
        }

        private static Alignment SavedAlignment()
        {
            Alignment alignment = Ui.Build(Ui.Straight(800), Ui.Curve(200, 150), Ui.Straight(400));
            alignment.SaveDataToFile(Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "road.osr"));
            return alignment;
        }

        [Fact]
        public void ExportShowsAWorkbookOfBothDirections()
        {
            // Excel must be reported as installed. The export prints its saved path to the
            // console, which is redirected and then restored in finally, even if the export
            // throws.
            Assert.True(Utils.IsExcelInstalled());
            Alignment alignment = SavedAlignment();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                alignment.ExportToExcel();
            }
            finally
            {
                Console.SetOut(console);
            }

            // The path is the text after "saved to ". If that text is absent, index [1] throws and
            // the test fails there.
            string file = output.ToString().Split(new[] { "saved to " }, StringSplitOptions.None)[1].Trim();
            ISheet sheet = Sheet(file, "Sheet1");
            Assert.Equal(alignment.FileSpec, sheet.GetRow(1).GetCell(1).StringCellValue);
            string[] firstColumn = Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r)?.GetCell(0)?.ToString()).ToArray();
            Assert.Contains("A to B", firstColumn);
            Assert.Contains("B to A", firstColumn);
            // The V85 column's sheet index is taken as its position among the grid's visible
            // columns in display order, so hiding or reordering grid columns shifts it. The curve
            // row is found by "R150" in column 1, and its cell must equal V85 rounded to 3 places.
            int v85 = alignment.GridView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList().IndexOf(alignment.GridView.Columns["V85"]);
            IRow curve = Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r)).First(r => r?.GetCell(1)?.ToString() == "R150");
            Assert.Equal(Math.Round(alignment.CurrentElements[1].V85, 3), curve.GetCell(v85).NumericCellValue);
        }

        [Fact]
        public void TestWorkbookStoresAndComparesModelValues()
        {
            Alignment alignment = SavedAlignment();
            // The test workbook sits beside the .osr file with _Test.xls in place of the
            // extension, so road.osr gives road_Test.xls.
            string workbook = alignment.FileSpec.Replace(".osr", "_Test.xls");

            alignment.MakeTestWorkbook();
            // Row index 2 with cell index 1 is the third row and second column, which the
            // comparison message later calls row 3 column 2.
            Assert.Equal("R150", Sheet(workbook, "AB").GetRow(2).GetCell(1).StringCellValue);
            Assert.Equal("R150", Sheet(workbook, "BA").GetRow(2).GetCell(1).StringCellValue);

            alignment.CurrentElements[1].Radius = 300;
            alignment.RecalculateBothDirections();
            string message = null;
            // ReplaceTestSheets shows a modal box titled "Compare Model Values" that would block
            // the test. A WinForms timer still fires while that box runs; it reads the box's
            // private string fields as its message, closes the box and stops itself.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Compare Model Values");
                if (box != null)
                {
                    message = string.Join("\n", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)));
                    box.Close();
                    timer.Stop();
                }
            };
            timer.Start();
            alignment.ReplaceTestSheets();

            Assert.Contains("AB row 3 column 2: R150 -> R300", message);
            // The new value goes to an "AB Current" sheet, while the "AB" sheet keeps the stored
            // R150.
            Assert.Equal("R300", Sheet(workbook, "AB Current").GetRow(2).GetCell(1).StringCellValue);
            Assert.Equal("R150", Sheet(workbook, "AB").GetRow(2).GetCell(1).StringCellValue);
        }
    }
}
