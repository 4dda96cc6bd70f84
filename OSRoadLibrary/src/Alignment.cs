/*
 * Holds a road alignment's settings and the two element collections, one for each direction of
 * travel, and keeps them in step with the AlignmentGridView that shows the current direction.
 * Edits go through RemoveCurrentElement or the Recalculate methods; these calculate the
 * collections, rebind the grid, update IsInvalid and raise Recalculated with the elapsed time. The
 * modified and invalid flags raise their events only when their value actually changes. Files go
 * to and from XML (.osr) and a tab-delimited analysis text. Excel is driven by late-bound COM for
 * export and for test workbooks that compare current values with stored ones, and the grid can be
 * printed page by page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.VisualBasic;

namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// A road alignment: its settings and the element sequences for both directions of travel. The
    /// AB collection runs with increasing chainage; the BA collection holds the same stretches in
    /// reverse order, so the element at index i in one list is the twin of the element at Count - 1 -
    /// i in the other. One AlignmentGridView shows the current direction's collection.
    /// </summary>
    public class Alignment
    {
        /// <summary>
        /// Runs with increasing chainage; rows here are paired with elementsBA by reversed index.
        /// </summary>
        private readonly ElementCollection elementsAB = new ElementCollection();
        /// <summary>
        /// Marked as reverse indexed so the collection handles its B-to-A ordering itself.
        /// </summary>
        private readonly ElementCollection elementsBA = new ElementCollection { IsReverseIndexed = true };
        /// <summary>
        /// Starts on AB, so a new alignment shows the A-to-B elements first.
        /// </summary>
        private Direction currentDirection = Direction.AB;
        private string fileSpec = string.Empty;
        private bool isModified;
        /// <summary>
        /// Starts true and is only cleared by UpdateIsInvalid, so a new, empty alignment counts as
        /// invalid until it has elements.
        /// </summary>
        private bool isInvalid = true;
        private bool showSpeedGradient;
        private bool showRunningChainage;
        private bool autoRowHeight;
        /// <summary>
        /// Created on first use by the PrintDocument getter, which attaches its handlers once.
        /// </summary>
        private PrintDocument printDocument;
        /// <summary>
        /// Next grid row to print; it carries over between PrintPage calls so each page continues
        /// where the last stopped, and BeginPrint resets it to 0.
        /// </summary>
        private int printRowIndex;

        /// <summary>
        /// An empty name, chainage 0 and approach speeds of 0 in both directions.
        /// </summary>
        public Alignment()
            : this(string.Empty, 0, 0, 0)
        {
        }

        /// <summary>
        /// Approach speeds are kept per direction, while start chainage and the curve speed margin
        /// are written to both collections through their properties.
        /// </summary>
        public Alignment(string alignmentName, double chainage, double approachSpeedAB, double approachSpeedBA)
        {
            this.AlignmentName = alignmentName;
            this.elementsAB.ApproachSpeed = approachSpeedAB;
            this.elementsBA.ApproachSpeed = approachSpeedBA;
            this.StartChainage = chainage;
            // Default margin, set on both collections through the property.
            this.LimitingCurveSpeedMargin = 5;
            // The grid gets its own binding context and window, so it has its columns before it is
            // placed on a tab page.
            this.GridView = new AlignmentGridView(this);
            this.GridView.BindingContext = new BindingContext();
            this.GridView.CreateControl();
            // Binds the AB collection at first, since currentDirection starts as AB.
            this.GridView.DataSource = this.CurrentElements;
        }

        /// <summary>
        /// Raised by IsModified only when its value changes.
        /// </summary>
        public event EventHandler ModifiedStatusChanged;

        public event EventHandler InvalidStatusChanged;

        /// <summary>
        /// Carries the milliseconds that Recalculate spent on calculation and rebinding.
        /// </summary>
        public event EventHandler<EventArgs<long>> Recalculated;

        #region Properties

        public string AlignmentName { get; set; }

        /// <summary>
        /// The .osr file of the alignment; the tab page's text, name and tooltip follow it.
        /// </summary>
        public string FileSpec
        {
            get
            {
                return this.fileSpec;
            }
            set
            {
                // Stored even when no tab page is attached yet; the tab page is only updated if
                // one is set.
                this.fileSpec = value;
                if (this.TabPage != null)
                {
                    this.TabPage.Text = this.ShortFileName;
                    this.TabPage.Name = value;
                    this.TabPage.ToolTipText = value;
                }
            }
        }

        public string ShortFileName
        {
            // Backslashes become the platform separator so the name is found on any platform, e.g.
            // "C:\roads\main.osr" gives "main.osr".
            get { return Path.GetFileName(this.FileSpec.Replace('\\', Path.DirectorySeparatorChar)); }
        }

        public AlignmentTabPage TabPage { get; set; }

        public AlignmentGridView GridView { get; private set; }

        public ElementCollection CurrentElements
        {
            // The grid is bound to this collection, so it changes with CurrentDirection.
            get { return this.currentDirection == Direction.AB ? this.elementsAB : this.elementsBA; }
        }

        public ElementCollection ParallelElements
        {
            // The twin collection; RemoveCurrentElement uses it to keep both directions the same
            // length.
            get { return this.currentDirection == Direction.AB ? this.elementsBA : this.elementsAB; }
        }

        /// <summary>
        /// Switching the direction shows the other collection in the grid, recalculated.
        /// </summary>
        public Direction CurrentDirection
        {
            get
            {
                return this.currentDirection;
            }
            set
            {
                // Setting the same direction again does nothing and causes no recalculation.
                if (this.currentDirection != value)
                {
                    this.currentDirection = value;
                    // Recalculate rebinds the grid to CurrentElements, which now returns the other
                    // collection.
                    this.RecalculateCurrentDirection();
                }
            }
        }

        public double CurrentDirectionApproachSpeed
        {
            get { return this.CurrentElements.ApproachSpeed; }
            set { this.CurrentElements.ApproachSpeed = value; }
        }

        public double StartChainage
        {
            get
            {
                // Both collections are given the same value by the setter, so reading AB is
                // enough.
                return this.elementsAB.StartChainage;
            }
            set
            {
                this.elementsAB.StartChainage = value;
                this.elementsBA.StartChainage = value;
            }
        }

        public double StartChainageImperial
        {
            // Converts the metric value stored in the collections; the setter converts feet back,
            // so only meters are stored.
            get { return Utils.MetersToFeet(this.StartChainage); }
            set { this.StartChainage = Utils.FeetToMeters(value); }
        }

        public double LimitingCurveSpeedMargin
        {
            get
            {
                return this.elementsAB.LimitingCurveSpeedMargin;
            }
            set
            {
                this.elementsAB.LimitingCurveSpeedMargin = value;
                this.elementsBA.LimitingCurveSpeedMargin = value;
            }
        }

        public MeasurementMode MeasurementMode
        {
            // Kept on the grid rather than here; it is still saved to and loaded from the .osr
            // file.
            get { return this.GridView.MeasurementMode; }
            set { this.GridView.MeasurementMode = value; }
        }

        public int LengthDisplayDecimals
        {
            get { return this.GridView.LengthDisplayDecimals; }
            set { this.GridView.LengthDisplayDecimals = value; }
        }

        /// <summary>
        /// The grid keeps transitions shown when it cannot hide them; the getter tells what it did.
        /// </summary>
        public bool ShowTransitions
        {
            get { return this.GridView.ShowTransitions; }
            set { this.GridView.ShowTransitions = value; }
        }

        public bool ShowSpeedGradient
        {
            get
            {
                return this.showSpeedGradient;
            }
            set
            {
                this.showSpeedGradient = value;
                // The flag is stored before the grid recolours, so the getter always reports the
                // last request.
                this.GridView.ColorSpeedGradient(value);
            }
        }

        public bool ShowRunningChainage
        {
            get
            {
                return this.showRunningChainage;
            }
            set
            {
                this.showRunningChainage = value;
                // Throws if the grid has no column named "RunningChainage".
                this.GridView.Columns["RunningChainage"].Visible = value;
            }
        }

        public bool AutoRowHeight
        {
            get
            {
                return this.autoRowHeight;
            }
            set
            {
                this.autoRowHeight = value;
                // AllCells sizes rows to their contents; None stops sizing but leaves rows at the
                // heights they had.
                this.GridView.AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
                if (!value)
                {
                    // Puts every row back to the template height, as switching to None alone keeps
                    // the sized heights.
                    foreach (DataGridViewRow row in this.GridView.Rows)
                    {
                        row.Height = this.GridView.RowTemplate.Height;
                    }
                }
            }
        }

        public bool IsModified
        {
            get
            {
                return this.isModified;
            }
            set
            {
                // Raising only on a real change lets listeners such as a tab title react without
                // repeated events.
                if (this.isModified != value)
                {
                    this.isModified = value;
                    this.ModifiedStatusChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True while the alignment has no elements or either direction has an invalid sequence.
        /// </summary>
        public bool IsInvalid
        {
            get
            {
                return this.isInvalid;
            }
            private set
            {
                // Changed only through UpdateIsInvalid, which both Recalculate and LoadFromFile
                // call.
                if (this.isInvalid != value)
                {
                    this.isInvalid = value;
                    this.InvalidStatusChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The element of the grid's current row, or null.
        /// </summary>
        public Element CurrentElement
        {
            // Follows the grid's selected row, which Recalculate keeps valid after rows are
            // removed.
            get { return this.GridView.SelectedElement; }
        }

        /// <summary>
        /// The element the schematic is centred on; null centres it at half the length.
        /// </summary>
        public Element DrawingCenterElement { get; set; }

        /// <summary>
        /// Prints the current direction's grid: a header, the visible columns and as many pages as
        /// the rows need.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                // Created once; later calls reuse it, so handlers are not attached twice.
                if (this.printDocument == null)
                {
                    this.printDocument = new PrintDocument();
                    this.printDocument.DefaultPageSettings.Landscape = true;
                    this.printDocument.BeginPrint += (sender, e) =>
                    {
                        // The printer chosen in the print dialog starts landscape too.
                        this.printDocument.PrinterSettings.DefaultPageSettings.Landscape = true;
                        // Every print run starts from the first grid row, including a run after a
                        // preview.
                        this.printRowIndex = 0;
                    };
                    this.printDocument.PrintPage += this.PrintDocument_PrintPage;
                }
                // Refreshed on every access so a renamed or newly saved file shows under its
                // current name.
                this.printDocument.DocumentName = this.ShortFileName;
                // A print preview may have left its own controller on the document.
                this.printDocument.PrintController = new StandardPrintController();
                return this.printDocument;
            }
        }

        #endregion

        #region Methods

        public void RecalculateCurrentDirection()
        {
            // Only the shown direction is calculated; the parallel one keeps its previous results.
            this.Recalculate(this.CurrentElements);
        }

        public void RecalculateBothDirections()
        {
            // Both collections are calculated before the grid is rebound once for the current
            // direction.
            this.Recalculate(this.elementsAB, this.elementsBA);
        }

        /// <summary>
        /// Removes the grid's current element and its twin in the parallel direction.
        /// </summary>
        public void RemoveCurrentElement()
        {
            Element element = this.CurrentElement;
            if (element == null)
            {
                return;
            }
            // Finds the index in the current direction, which maps to the twin's index in the
            // other one.
            int index = this.CurrentElements.IndexOf(element);
            this.CurrentElements.RemoveAt(index);
            // The parallel list is still its full length here, so with 5 elements and index 1 the
            // twin is at 5 - 1 - 1 = 3.
            this.ParallelElements.RemoveAt(this.ParallelElements.Count - 1 - index);
            // Both directions are recalculated, as removing a stretch changes chainages and speeds
            // in each.
            this.RecalculateBothDirections();
            this.IsModified = true;
        }

        public void DrawSchematic(Graphics graphics)
        {
            // IndexOf gives -1 when DrawingCenterElement is null or not in the current direction,
            // and the drawing then centres at half the length.
            int centerIndex = this.CurrentElements.IndexOf(this.DrawingCenterElement);
            if (centerIndex >= 0)
            {
                this.CurrentElements.DrawSchematic(graphics, centerIndex);
            }
            else if (this.CurrentElements.Count > 0)
            {
                this.CurrentElements.DrawSchematic(graphics);
            }
        }

        public Element GetHitElement(int x, int y)
        {
            // Hit-testing uses the current direction only, the same one the schematic draws.
            return this.CurrentElements.GetHitElement(x, y);
        }

        public void Print()
        {
            this.PrintDocument.Print();
        }

        /// <summary>
        /// Reads an .osr file written by SaveDataToFile. Unreadable content raises
        /// InvalidDataException, and a file that cannot be opened IOException.
        /// </summary>
        public void LoadFromFile(string fileSpec)
        {
            try
            {
                // A missing or locked file raises from here, outside the conversion errors caught
                // below, so it reaches the caller unchanged.
                XElement root = XDocument.Load(fileSpec).Root;
                if (root.Name != "Alignment")
                {
                    throw new InvalidDataException("The file is not an OSRoad alignment file.");
                }
                // Casting an absent attribute to string gives null, whereas the numeric casts
                // below throw on absence, which the filter below turns into InvalidDataException.
                this.AlignmentName = (string)root.Attribute("Name");
                this.StartChainage = (double)root.Attribute("StartChainage");
                this.LimitingCurveSpeedMargin = (double)root.Attribute("LimitingCurveSpeedMargin");
                this.elementsAB.ApproachSpeed = (double)root.Attribute("ApproachSpeedAB");
                this.elementsBA.ApproachSpeed = (double)root.Attribute("ApproachSpeedBA");
                // The mode is stored by name, as SaveDataToFile writes the enum value as text.
                this.MeasurementMode = (MeasurementMode)Enum.Parse(typeof(MeasurementMode), (string)root.Attribute("MeasurementMode"));
                this.LengthDisplayDecimals = (int)root.Attribute("LengthDisplayDecimals");
                // ReadElements clears each collection first, so loading replaces any elements held
                // before.
                ReadElements(root.Elements("AB").Elements("Element"), this.elementsAB);
                ReadElements(root.Elements("BA").Elements("Element"), this.elementsBA);
                // The two directions must pair element for element, as every twin lookup relies on
                // index Count - 1 - i.
                if (this.elementsAB.Count != this.elementsBA.Count)
                {
                    throw new InvalidDataException("The two directions hold different numbers of elements.");
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is FormatException || ex is ArgumentException)
            {
                throw new InvalidDataException("The file is not a valid OSRoad alignment file.", ex);
            }
            // FileSpec and IsModified change only after the whole file has been read without
            // error.
            this.FileSpec = fileSpec;
            this.IsModified = false;
            // Results are not recalculated here; the flag is derived from counts and sequences of
            // the loaded elements.
            this.UpdateIsInvalid();
        }

        public void SaveDataToFile()
        {
            // Numbers pass through XAttribute, which writes them in XML format whatever the
            // culture, so LoadFromFile's casts read them back the same.
            var root = new XElement("Alignment",
                new XAttribute("Name", this.AlignmentName),
                new XAttribute("StartChainage", this.StartChainage),
                new XAttribute("LimitingCurveSpeedMargin", this.LimitingCurveSpeedMargin),
                new XAttribute("ApproachSpeedAB", this.elementsAB.ApproachSpeed),
                new XAttribute("ApproachSpeedBA", this.elementsBA.ApproachSpeed),
                new XAttribute("MeasurementMode", this.MeasurementMode),
                new XAttribute("LengthDisplayDecimals", this.LengthDisplayDecimals),
                WriteElements("AB", this.elementsAB),
                WriteElements("BA", this.elementsBA));
            // Writes to the current FileSpec, so a path must have been set by loading or by the
            // overload below.
            new XDocument(root).Save(this.FileSpec);
            // Cleared only after Save returns; a failed save leaves the alignment marked as
            // modified.
            this.IsModified = false;
        }

        public void SaveDataToFile(string fileSpec)
        {
            // The tab page text and tooltip change to the new file before it is written.
            this.FileSpec = fileSpec;
            this.SaveDataToFile();
        }

        /// <summary>
        /// Writes the current direction's results, one tab-delimited line per element, for 12d to
        /// attach to its alignment.
        /// </summary>
        public void SaveAnalysisToFile(string fileSpec)
        {
            // One header row, then one row per element of the current direction only, in the same
            // column order.
            var sb = new StringBuilder();
            sb.AppendLine(string.Join("\t", "ElementID", "Type", "StartChainage", "EndChainage", "Length", "Radius", "DesiredSpeed", "SOS", "V85", "V85Delta", "LCS", "DesignChecks"));
            foreach (Element e in this.CurrentElements)
            {
                // Format gives invariant text with up to three decimals, e.g. 12.34567 becomes
                // "12.346" and 5.0 becomes "5".
                sb.AppendLine(string.Join("\t", e.ElementID, e.ElementType, Format(e.StartChainage), Format(e.EndChainage), Format(e.Length), Format(e.Radius), Format(e.DesiredSpeed), Format(e.Sos), Format(e.V85), Format(e.V85Delta), Format(e.Lcs), e.DesignChecks));
            }
            File.WriteAllText(fileSpec, sb.ToString());
        }

        #endregion

        #region Excel

        /// <summary>
        /// Shows a new Excel workbook holding the alignment's settings and both directions' rows.
        /// </summary>
        public void ExportToExcel()
        {
            // Starts Excel by its COM program name; all calls on these dynamic objects are bound
            // at run time.
            dynamic excel = Interaction.CreateObject("Excel.Application");
            dynamic workbook = excel.Workbooks.Add();
            dynamic sheet = workbook.Worksheets[1];
            string[,] settings =
            {
                { "Alignment", this.AlignmentName },
                { "File", this.FileSpec },
                { "Start Chainage (m)", Format(this.StartChainage) },
                { "Approach Speed A-B (km/h)", Format(this.elementsAB.ApproachSpeed) },
                { "Approach Speed B-A (km/h)", Format(this.elementsBA.ApproachSpeed) },
                { "LCS Margin (km/h)", Format(this.LimitingCurveSpeedMargin) }
            };
            // Settings fill rows 1 to 6, label in column 1 and value in column 2.
            for (int i = 0; i < settings.GetLength(0); i++)
            {
                sheet.Cells[i + 1, 1].Value = settings[i, 0];
                sheet.Cells[i + 1, 2].Value = settings[i, 1];
            }
            // One blank row follows the settings, so the A-to-B label falls in row 8.
            int row = settings.GetLength(0) + 2;
            sheet.Cells[row, 1].Value = "A to B";
            // With 3 AB elements the header is row 9, elements rows 10 to 12, WriteRows returns
            // 12, and the B-to-A label goes in row 13.
            row = this.WriteRows(sheet, row + 1, this.elementsAB) + 1;
            sheet.Cells[row, 1].Value = "B to A";
            this.WriteRows(sheet, row + 1, this.elementsBA);
            // Excel is shown and left open for the user; the workbook is not saved.
            excel.Visible = true;
        }

        /// <summary>
        /// Stores today's model values of both directions in sheets "AB" and "BA" of the test
        /// workbook beside the .osr file.
        /// </summary>
        public void MakeTestWorkbook()
        {
            dynamic excel = Interaction.CreateObject("Excel.Application");
            // Stops Excel from asking questions, so SaveAs overwrites an existing test workbook
            // without a prompt.
            excel.DisplayAlerts = false;
            dynamic workbook = excel.Workbooks.Add();
            dynamic sheet = workbook.Worksheets[1];
            sheet.Name = "AB";
            // Rows begin at row 1 so ReplaceTestSheets can compare cells by the same row and
            // column numbers.
            this.WriteRows(sheet, 1, this.elementsAB);
            sheet = workbook.Worksheets.Add();
            sheet.Name = "BA";
            this.WriteRows(sheet, 1, this.elementsBA);
            workbook.SaveAs(this.TestWorkbookFileSpec, 56);
            // Closed without saving again, as SaveAs has already written it, and Excel is then
            // quit.
            workbook.Close(false);
            excel.Quit();
        }

        /// <summary>
        /// Replaces the test workbook's sheets of current values, "AB Current" and "BA Current",
        /// with today's values, and reports every cell where they differ from the stored values.
        /// </summary>
        public void ReplaceTestSheets()
        {
            dynamic excel = Interaction.CreateObject("Excel.Application");
            excel.DisplayAlerts = false;
            dynamic workbook = excel.Workbooks.Open(this.TestWorkbookFileSpec);
            var differences = new List<string>();
            foreach (string direction in new[] { "AB", "BA" })
            {
                string currentName = direction + " Current";
                // Walks backwards because deleting a sheet shifts the indexes of the sheets after
                // it.
                for (int i = workbook.Worksheets.Count; i >= 1; i--)
                {
                    if (workbook.Worksheets[i].Name == currentName)
                    {
                        workbook.Worksheets[i].Delete();
                    }
                }
                // Written with WriteRows from row 1, the same layout as the stored sheet it is
                // compared with.
                dynamic current = workbook.Worksheets.Add();
                current.Name = currentName;
                int lastRow = this.WriteRows(current, 1, direction == "AB" ? this.elementsAB : this.elementsBA);
                dynamic stored = workbook.Worksheets[direction];
                // Compares as many columns as the grid now shows; a changed column set shifts what
                // is compared.
                int columns = this.GetVisibleColumns().Count;
                for (int r = 1; r <= lastRow; r++)
                {
                    for (int c = 1; c <= columns; c++)
                    {
                        // Both values are turned into invariant text so numbers compare equal
                        // regardless of culture; an empty cell gives an empty string.
                        string was = Convert.ToString(stored.Cells[r, c].Value, CultureInfo.InvariantCulture);
                        string now = Convert.ToString(current.Cells[r, c].Value, CultureInfo.InvariantCulture);
                        if (was != now)
                        {
                            differences.Add(string.Format("{0} row {1} column {2}: {3} -> {4}", direction, r, c, was, now));
                        }
                    }
                }
            }
            // The new current sheets are saved even when differences are found.
            workbook.Save();
            workbook.Close(false);
            excel.Quit();
            // At most the first 40 differences are listed, one per line.
            string message = differences.Count == 0 ? "No differences from the stored model values." : string.Join("\r\n", differences.Take(40));
            MessageBox.Show(message, "Compare Model Values", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Private Methods

        private string TestWorkbookFileSpec
        {
            // The test workbook sits beside the .osr file, e.g. "road.osr" gives "road_Test.xls",
            // made absolute.
            get { return Path.GetFullPath(this.FileSpec.Replace(".osr", "_Test.xls")); }
        }

        private static string Format(double value)
        {
            // Invariant culture keeps "." as the decimal separator in files and sheets; trailing
            // zeros are dropped.
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static XElement WriteElements(string name, ElementCollection elements)
        {
            // Elements are written in collection order, so reading them back in order restores the
            // same indexes.
            return new XElement(name, elements.Select(e => new XElement("Element",
                new XAttribute("Type", e.ElementType),
                new XAttribute("Radius", e.Radius),
                new XAttribute("Length", e.Length),
                new XAttribute("StartChainage", e.StartChainage),
                new XAttribute("EndChainage", e.EndChainage),
                new XAttribute("HasExplicitLength", e.HasExplicitLength),
                new XAttribute("HasExplicitStartChainage", e.HasExplicitStartChainage),
                new XAttribute("HasExplicitEndChainage", e.HasExplicitEndChainage),
                new XAttribute("DesiredSpeed", e.DesiredSpeed),
                new XAttribute("Superelevation", e.Superelevation),
                new XAttribute("Remarks", e.Remarks))));
        }

        private static void ReadElements(IEnumerable<XElement> list, ElementCollection elements)
        {
            // Clears first so a reload does not append to the elements already held.
            elements.Clear();
            foreach (XElement x in list)
            {
                var e = new Element
                {
                    ElementType = (ElementType)Enum.Parse(typeof(ElementType), (string)x.Attribute("Type")),
                    Radius = (double)x.Attribute("Radius"),
                    Length = (double)x.Attribute("Length"),
                    StartChainage = (double)x.Attribute("StartChainage"),
                    EndChainage = (double)x.Attribute("EndChainage"),
                    HasExplicitLength = (bool)x.Attribute("HasExplicitLength"),
                    HasExplicitStartChainage = (bool)x.Attribute("HasExplicitStartChainage"),
                    HasExplicitEndChainage = (bool)x.Attribute("HasExplicitEndChainage"),
                    DesiredSpeed = (double)x.Attribute("DesiredSpeed"),
                    Superelevation = (double)x.Attribute("Superelevation"),
                    Remarks = (string)x.Attribute("Remarks") ?? string.Empty
                };
                // Inserting at Count appends, keeping file order.
                elements.Insert(elements.Count, e);
            }
        }

        private void Recalculate(params ElementCollection[] collections)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            foreach (ElementCollection elements in collections)
            {
                // Each collection is precalculated before its speed results are calculated.
                elements.Precalculate();
                elements.RecalculateSpeedResults();
            }

            // A List does not tell the grid of changes, so the grid is bound anew; transitions
            // hidden before stay hidden. Columns are not sized while the old ones are removed, as
            // sizing formats cells of columns already gone. The list's position, which the grid's
            // current row follows, stays on the selected row, or the nearest one when elements were
            // added to an empty list or removed past it.
            bool showTransitions = this.GridView.ShowTransitions;
            this.GridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            this.GridView.DataSource = null;
            // The currency manager for the collection carries the grid's current row across
            // rebinding.
            var manager = (CurrencyManager)this.GridView.BindingContext[this.CurrentElements];
            manager.Refresh();
            // Clamps the position: with 3 elements left and position 4 it becomes 2, from -1 after
            // adding to an empty list it becomes 0, and an emptied list gives -1.
            manager.Position = Math.Min(Math.Max(manager.Position, 0), this.CurrentElements.Count - 1);
            this.GridView.DataSource = this.CurrentElements;
            this.GridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            if (!showTransitions)
            {
                // Showing and then hiding again applies the hiding to the rows just bound.
                this.GridView.ShowTransitions = true;
                this.GridView.ShowTransitions = false;
            }

            this.UpdateIsInvalid();
            stopwatch.Stop();
            this.Recalculated?.Invoke(this, new EventArgs<long>(stopwatch.ElapsedMilliseconds));
        }

        private void UpdateIsInvalid()
        {
            // Only AB's count is checked, as LoadFromFile and RemoveCurrentElement keep both
            // directions the same length.
            this.IsInvalid = this.elementsAB.Count == 0 || this.elementsAB.HasInvalidSequence || this.elementsBA.HasInvalidSequence;
        }

        /// <summary>
        /// Writes a header row of the grid's visible columns and a row per element from the given
        /// row on, and returns the last row written.
        /// </summary>
        private int WriteRows(dynamic sheet, int row, ElementCollection elements)
        {
            List<DataGridViewColumn> columns = this.GetVisibleColumns();
            // Each column's value is read by reflection from the Element property it is bound to,
            // in display order.
            var properties = columns.Select(c => typeof(Element).GetProperty(c.DataPropertyName)).ToList();
            for (int c = 0; c < columns.Count; c++)
            {
                // Multi-line header text is flattened to one line per cell.
                sheet.Cells[row, c + 1].Value = columns[c].HeaderText.Replace("\n", " ").Trim();
            }
            foreach (Element e in elements)
            {
                row++;
                for (int c = 0; c < columns.Count; c++)
                {
                    object value = properties[c].GetValue(e, null);
                    // Doubles go in as numbers rounded to three decimals; everything else, such as
                    // enums, as text.
                    sheet.Cells[row, c + 1].Value = value is double ? Math.Round((double)value, 3) : (object)Convert.ToString(value);
                }
            }
            // With no elements this is the header row itself.
            return row;
        }

        private List<DataGridViewColumn> GetVisibleColumns()
        {
            // Ordered by DisplayIndex so reordered grid columns appear in the order the user sees.
            return this.GridView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Drawing is in points, in which every printer's graphics place text and lines alike;
            // the margins come in hundredths of an inch.
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Point;
            // Margins in hundredths of an inch are turned into points by 0.72, as 72 points make
            // an inch, e.g. a 100-unit margin becomes 72 points.
            var bounds = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
            using (var font = new Font("Arial", 6))
            using (var headerFont = new Font("Arial", 10, FontStyle.Bold))
            {
                // Page header: alignment name, file and direction.
                float y = bounds.Top;
                string header = string.Format("{0}    {1}    {2}", this.AlignmentName, this.FileSpec, this.CurrentDirection == Direction.AB ? "A to B" : "B to A");
                g.DrawString(header, headerFont, Brushes.Black, bounds.Left, y);
                // Half a line of space is left below the header.
                y += headerFont.GetHeight(g) * 1.5f;

                // Columns share the page width in proportion to their grid widths. Text is drawn at
                // points, as text laid out in rectangles is lost on some printers.
                List<DataGridViewColumn> gridColumns = this.GetVisibleColumns();
                float totalWidth = gridColumns.Sum(c => c.Width);
                var columns = new List<PrintingColumn>();
                float left = bounds.Left;
                foreach (DataGridViewColumn column in gridColumns)
                {
                    // Widths are scaled and truncated, e.g. grid widths 100, 50, 50 on a 720-point
                    // page give 360, 180 and 180.
                    int width = (int)(column.Width * bounds.Width / totalWidth);
                    columns.Add(new PrintingColumn(column, (int)left, width));
                    left += width;
                }

                float lineHeight = font.GetHeight(g);
                // Room for headers over several lines, since header text may hold line breaks.
                float headerHeight = lineHeight * 4.5f;
                foreach (PrintingColumn column in columns)
                {
                    g.DrawString(column.GridColumn.HeaderText, font, Brushes.Black, column.Left, y);
                }
                y += headerHeight;
                g.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);
                y += lineHeight / 2;

                // Hidden rows, such as hidden transitions, are left out of the printout.
                List<DataGridViewRow> rows = this.GridView.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).ToList();
                // Prints only whole rows that fit above the bottom margin; the rest go to the next
                // page.
                while (this.printRowIndex < rows.Count && y + lineHeight <= bounds.Bottom)
                {
                    DataGridViewRow row = rows[this.printRowIndex];
                    // Rows whose design check detail contains "DANGER" print in red.
                    Brush brush = ((Element)row.DataBoundItem).DesignChecksDetail.Contains("DANGER") ? Brushes.Red : Brushes.Black;
                    foreach (PrintingColumn column in columns)
                    {
                        // Uses the formatted value, so the printout shows numbers as the grid
                        // displays them.
                        string text = Convert.ToString(row.Cells[column.GridColumn.Index].FormattedValue);
                        g.DrawString(text, font, brush, column.Left, y);
                    }
                    y += lineHeight;
                    this.printRowIndex++;
                }
                // More pages are requested while rows remain, and PrintPage is then called again,
                // continuing from printRowIndex.
                e.HasMorePages = this.printRowIndex < rows.Count;
            }
        }

        #endregion
    }
}
