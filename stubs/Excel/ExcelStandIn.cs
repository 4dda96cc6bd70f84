/*
 * Stand-in for Microsoft Excel's "Excel.Application" automation object, for machines without Excel.
 * OSRoad reaches Excel by late binding (Interaction.CreateObject), which on Mono creates this class
 * when its assembly lies beside the program. It holds only the members OSRoad calls: workbooks of
 * sheets of cells, kept in memory and saved to and opened from real workbook files through NPOI
 * (.xls as BIFF8, any other extension as .xlsx). Where Excel would show a workbook to the user, the
 * stand-in saves it to the temporary folder and prints the file's path.
 */
namespace ExcelStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;

    [ProgId("Excel.Application")]
    public class Application
    {
        public Application()
        {
            this.Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        public bool DisplayAlerts { get; set; }

        /// <summary>
        /// Showing the application shows its workbooks: each one not yet saved is saved and its
        /// path printed.
        /// </summary>
        public bool Visible
        {
            get
            {
                return false;
            }
            set
            {
                foreach (Workbook workbook in this.Workbooks.Where(w => w.FullName == null))
                {
                    workbook.SaveAs(Path.Combine(Path.GetTempPath(), string.Format("Book{0}-{1:yyyyMMddHHmmss}.xlsx", this.Workbooks.IndexOf(workbook) + 1, DateTime.Now)), null);
                    Console.WriteLine("Excel stand-in: workbook saved to " + workbook.FullName);
                }
            }
        }

        public void Quit()
        {
            this.Workbooks.Clear();
        }
    }

    public class Workbooks : List<Workbook>
    {
        public Workbook Add()
        {
            var workbook = new Workbook();
            workbook.Worksheets.Add();
            base.Add(workbook);
            return workbook;
        }

        public Workbook Open(string fileName)
        {
            var workbook = new Workbook { FullName = fileName };
            using (FileStream stream = File.OpenRead(fileName))
            {
                IWorkbook file = WorkbookFactory.Create(stream);
                for (int s = 0; s < file.NumberOfSheets; s++)
                {
                    ISheet source = file.GetSheetAt(s);
                    Worksheet sheet = workbook.Worksheets.Add();
                    sheet.Name = source.SheetName;
                    foreach (IRow row in source)
                    {
                        foreach (ICell cell in row)
                        {
                            sheet.Cells[cell.RowIndex + 1, cell.ColumnIndex + 1].Value = cell.CellType == CellType.Numeric ? (object)cell.NumericCellValue : cell.StringCellValue;
                        }
                    }
                }
            }
            base.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public Workbook()
        {
            this.Worksheets = new Sheets();
        }

        public Sheets Worksheets { get; private set; }

        public string FullName { get; internal set; }

        public void SaveAs(string fileName, object fileFormat)
        {
            this.FullName = fileName;
            this.Save();
        }

        /// <summary>
        /// Writes the sheets in their order, cells with numbers as numbers and all else as text.
        /// </summary>
        public void Save()
        {
            IWorkbook file = Path.GetExtension(this.FullName).ToLowerInvariant() == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            foreach (Worksheet sheet in this.Worksheets)
            {
                ISheet target = file.CreateSheet(sheet.Name);
                foreach (KeyValuePair<Tuple<int, int>, Range> cell in sheet.Cells.Used)
                {
                    IRow row = target.GetRow(cell.Key.Item1 - 1) ?? target.CreateRow(cell.Key.Item1 - 1);
                    ICell targetCell = row.CreateCell(cell.Key.Item2 - 1);
                    if (cell.Value.Value is double)
                    {
                        targetCell.SetCellValue((double)cell.Value.Value);
                    }
                    else
                    {
                        targetCell.SetCellValue(Convert.ToString(cell.Value.Value));
                    }
                }
            }
            using (FileStream stream = File.Create(this.FullName))
            {
                file.Write(stream);
            }
        }

        public void Close(object saveChanges)
        {
        }
    }

    /// <summary>
    /// The sheets of a workbook, indexed from 1 or by name as in Excel.
    /// </summary>
    public class Sheets : List<Worksheet>
    {
        public Worksheet this[object index]
        {
            get
            {
                string name = index as string;
                return name == null ? base[Convert.ToInt32(index) - 1] : this.First(s => s.Name == name);
            }
        }

        public Worksheet Add()
        {
            var sheet = new Worksheet(this) { Name = "Sheet" + (this.Count + 1) };
            this.Insert(0, sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        private readonly Sheets owner;

        internal Worksheet(Sheets owner)
        {
            this.owner = owner;
            this.Cells = new Cells();
        }

        public string Name { get; set; }

        public Cells Cells { get; private set; }

        public void Delete()
        {
            this.owner.Remove(this);
        }
    }

    /// <summary>
    /// The cells of a sheet, indexed from row 1 and column 1 as in Excel.
    /// </summary>
    public class Cells
    {
        internal readonly SortedDictionary<Tuple<int, int>, Range> Used = new SortedDictionary<Tuple<int, int>, Range>();

        public Range this[int row, int column]
        {
            get
            {
                var key = Tuple.Create(row, column);
                Range cell;
                if (!this.Used.TryGetValue(key, out cell))
                {
                    cell = new Range();
                    this.Used.Add(key, cell);
                }
                return cell;
            }
        }
    }

    public class Range
    {
        public object Value { get; set; }
    }
}
