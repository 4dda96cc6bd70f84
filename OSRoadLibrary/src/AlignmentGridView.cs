/*
 * Shows an alignment's elements in a full-row-select grid that only code can edit, bound to an
 * ElementCollection. The constructor fixes the styles and keeps the Alignment, which later
 * supplies travel direction, speed shading and running chainage. Once binding completes,
 * OnDataBindingComplete names the headers, hides or shows columns, sets number formats, turns rows
 * whose checks say "DANGER" red, shades rows by V85Delta and turns off sorting. OnCellFormatting
 * blanks values that don't apply to straights and transitions. ShowTransitions hides or shows rows
 * by the text in their second column, after moving the selection off a transition.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    public class AlignmentGridView : DataGridView {

        /// <summary>
        /// Set only through the MeasurementMode property, so every change also refreshes the metric
        /// and imperial column visibility once binding has generated the columns.
        /// </summary>
        private MeasurementMode measurementMode;
        /// <summary>
        /// Starts true because every bound row begins visible.
        /// </summary>
        private bool showTransitions = true;

        #region AlignmentGridView Constructors

        /// <summary>
        /// Throws ArgumentNullException on a null alignment, since later steps read it without
        /// checking.
        /// </summary>
        public AlignmentGridView(Alignment alignment) {
            if (alignment == null) {
                throw new ArgumentNullException("alignment");
            }
            this.Alignment = alignment;
            this.BackgroundColor = SystemColors.Window;
            this.Dock = DockStyle.Fill;
            this.ScrollBars = ScrollBars.Both;
            this.EnableHeadersVisualStyles = false;
            this.TabStop = false;

            this.RowTemplate.Height = 20;
            this.RowHeadersVisible = false;
            this.AllowUserToResizeRows = false;
            this.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            this.ColumnHeadersHeight = 60;
            this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(255, 190, 200, 205);
            this.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;

            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MultiSelect = false;
            // Cells can't be edited by the user; only code can begin an edit.
            this.EditMode = DataGridViewEditMode.EditProgrammatically;

            this.DefaultCellStyle.BackColor = Color.WhiteSmoke;
            this.DefaultCellStyle.ForeColor = Color.Navy;
            this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(255, 255, 204, 0);
            this.DefaultCellStyle.SelectionForeColor = Color.Navy;

            // Read by SetColumnFormats only when binding completes, so a new value must be set
            // before binding to take effect.
            this.LengthDisplayDecimals = 0;
        }

        #endregion

        #region AlignmentGridView Properties

        /// <summary>
        /// Hides the base DataSource; the getter returns null when the bound source is not an
        /// ElementCollection.
        /// </summary>
        public ElementCollection DataSource {
            get {
                return base.DataSource as ElementCollection;
            }
            set {
                base.DataSource = value;
            }
        }


        public MeasurementMode MeasurementMode {
            get {
                return measurementMode;
            }
            set {
                measurementMode = value;
                // Before binding there are no columns; OnDataBindingComplete applies the mode then.
                if (ColumnCount > 0) {
                    SetMeasurementColumnVisibility();
                }
            }
        }

        public bool ShowTransitions {
            get {
                return showTransitions;
            }
            set {
                // Does nothing if the value is unchanged or the grid has no rows; with no rows the
                // field also stays as it was.
                if (showTransitions != value && RowCount > 0) {
                    Element element = SelectedElement;
                    // When hiding, a selected transition is first replaced by its previous
                    // non-transition element, or failing that its next, because the current row
                    // can't be made invisible.
                    if (!value) {
                        if (element != null && element.IsTransition) {
                            if (element.PreviousNonTransElement != null) {
                                SelectElement(element.PreviousNonTransElement);
                            } else if (element.NextNonTransElement != null) {
                                SelectElement(element.NextNonTransElement);
                            } else {
                                // With no non-transition neighbour the setter gives up, leaving
                                // showTransitions and every row unchanged.
                                return;
                            }
                        }
                    }

                    showTransitions = value;
                    for (int i = 0; i < RowCount; i++) {
                        // Transition rows are found by the text "Transition" in column 1, not by
                        // Element.IsTransition.
                        if ((string)Rows[i].Cells[1].Value == "Transition") {
                            Rows[i].Visible = value;
                        }
                    }
                }
            }
        }

        public int LengthDisplayDecimals { get; set; }

        /// <summary>
        /// Null when there is no current row or its bound item is not an Element.
        /// </summary>
        internal Element SelectedElement {
            get {
                if (CurrentRow == null) {
                    return null;
                } else {
                    return CurrentRow.DataBoundItem as Element;
                }
            }
        }

        private Alignment Alignment { get; set; }

        #endregion



        #region AlignmentGridView Methods

        /// <summary>
        /// Passes false so the base shows no default dialog, reports the exception through Utils
        /// instead, and cancels the error so the grid carries on.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) {
            base.OnDataError(false, e);
            Utils.ShowExceptionMessage(e.Exception, "Grid Data Error");
            e.Cancel = true;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e) {
            base.OnDataBindingComplete(e);

            // Headers are named and columns hidden or formatted here, after binding has generated
            // the columns these steps look up by name.
            SetHeaderLabelText();
            HideHiddenPublicProperties();
            SetMeasurementColumnVisibility();
            SetColumnFormats();
            HighlightDesignCheckRows();

            // Initial shading follows the alignment's own setting; callers can change it later
            // through ColorSpeedGradient.
            ColorSpeedGradient(this.Alignment.ShowSpeedGradient);

            Columns["RunningChainage"].Visible = this.Alignment.ShowRunningChainage;

            DisableSorting();
        }

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e) {
            base.OnCellMouseEnter(e);
            // RowIndex is -1 for the header row, which gets no tooltip.
            if (e.RowIndex >= 0) {
                Element element = Rows[e.RowIndex].DataBoundItem as Element;
                if (element == null) {
                    return;
                }

                if (Columns[e.ColumnIndex].Name == "Code") {
                    if (element.IsCurve) {
                        // Inserts a space after the first five characters of the element type's
                        // name; straights and transitions get no tooltip on the Code column.
                        Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = element.ElementType.ToString().Insert(5, " ");
                    }
                    return;
                }

                if (Columns[e.ColumnIndex].Name == "AppliedRules") {
                    Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = element.AppliedRulesDetail;
                    return;
                }

                if (Columns[e.ColumnIndex].Name == "DesignChecks") {
                    Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = element.DesignChecksDetail;
                }
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e) {

            // Runs for every painted cell; rows whose bound item is not an Element are left to the
            // base formatting.
            Element element = Rows[e.RowIndex].DataBoundItem as Element;
            if (element == null) {
                return;
            }

            if (element.IsStraight) {
                // Straights have no superelevation, side friction or Lcs, so those three cells
                // show empty text.
                if (e.ColumnIndex == Columns["Superelevation"].Index || e.ColumnIndex == Columns["SideFriction"].Index || e.ColumnIndex == Columns["Lcs"].Index) {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }

            if (element.IsTransition) {
                // For transitions every column whose index lies from Superelevation through
                // AppliedRules, inclusive, is blanked, so the range depends on column order.
                if (e.ColumnIndex >= Columns["Superelevation"].Index && e.ColumnIndex <= Columns["AppliedRules"].Index) {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }

            // Called last, so CellFormatting handlers still run and see the blanked values.
            base.OnCellFormatting(e);
        }


        /// <summary>
        /// Selects the first row, or the last when the alignment runs B to A, scrolls it to the top
        /// and makes it current.
        /// </summary>
        public void SelectRowAtPointB() {
            if (RowCount == 0) {
                return;
            }

            int index = 0;
            if (Alignment.CurrentDirection == Direction.BA) {
                index = RowCount - 1;
            }

            FirstDisplayedScrollingRowIndex = index;
            CurrentCell = Rows[index].Cells[0];
        }

        public void SelectRow(int index) {
            // Indexes outside 0 to RowCount - 1 are ignored.
            if (index >= 0 && index < RowCount) {
                FirstDisplayedScrollingRowIndex = index;
                CurrentCell = Rows[index].Cells[0];
            }
        }

        /// <summary>
        /// Uses the element's Index as its row number, so it assumes rows stay in element order.
        /// </summary>
        public void SelectElement(Element element) {
            SelectRow(element.Index);
        }

        /// <summary>
        /// Grey level is 230 + 3 × V85Delta, truncated to int and clamped to 0–255: a delta of 5
        /// gives 245, 10 gives 260 and clamps to 255 (white), and -20 gives 170, darker.
        /// </summary>
        public void ColorSpeedGradient(bool value) {
            if (value) {
                Element element = null;
                for (int i = 0; i < RowCount; i++) {
                    element = Rows[i].DataBoundItem as Element;
                    if (element == null) {
                        // Stops at the first row that is not an Element, leaving later rows
                        // unshaded.
                        return;
                    }
                    int c = 230 + 3 * (int)element.V85Delta;
                    c = Math.Min(255, c);
                    c = Math.Max(0, c);
                    Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(255, c, c, c);
                }
            } else {
                for (int i = 0; i < RowCount; i++) {
                    // Turning shading off restores the grid-wide default back colour on every row.
                    Rows[i].DefaultCellStyle.BackColor = this.DefaultCellStyle.BackColor;
                }
            }
        }
        #endregion

        #region AlignmentGridView Helper Methods

        private void HideHiddenPublicProperties() {
            // Columns whose attribute marks them Hidden are never shown.
            List<string> propertyNames = ColumnAttribute.GetColumnsWithVisibility(ColumnVisibility.Hidden);
            foreach (string name in propertyNames) {
                Columns[name].Visible = false;
            }
        }

        private void SetMeasurementColumnVisibility() {
            List<string> propertyNames = ColumnAttribute.GetColumnsWithVisibility(ColumnVisibility.Metric);
            foreach (string name in propertyNames) {
                // Metric columns show in Metric or Both mode; imperial columns below show in
                // Imperial or Both.
                Columns[name].Visible = (this.MeasurementMode == MeasurementMode.Metric || this.MeasurementMode == MeasurementMode.Both);
            }
            propertyNames = ColumnAttribute.GetColumnsWithVisibility(ColumnVisibility.Imperial);
            foreach (string name in propertyNames) {
                Columns[name].Visible = (this.MeasurementMode == MeasurementMode.Imperial || this.MeasurementMode == MeasurementMode.Both);
            }
        }

        private void SetHeaderLabelText() {
            // Each header defaults to its property name split at capitals; explicit headings below
            // then overwrite some of these.
            foreach (string name in ColumnAttribute.ShowableColumns) {
                Columns[name].HeaderText = Utils.SplitPascalCase(name);
            }
            foreach (KeyValuePair<string, string> nameHeadingPair in ColumnAttribute.ExplicitHeadingColumns) {
                Columns[nameHeadingPair.Key].HeaderText = nameHeadingPair.Value;
            }
        }

        private void SetColumnFormats() {
            // The user length format is "F" plus the decimal count, e.g. 2 gives "F2".
            string format = string.Format("F{0}", LengthDisplayDecimals);
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            foreach (KeyValuePair<string, string> formattedColumn in ColumnAttribute.FormattedColumns) {
                // Attribute formats starting with F, in either case, are used as written; "USER"
                // takes the length format; any other value leaves the column unformatted. Both
                // formatted kinds are right-aligned.
                if (formattedColumn.Value.ToUpper()[0] == 'F') {
                    Columns[formattedColumn.Key].DefaultCellStyle.Format = formattedColumn.Value;
                    Columns[formattedColumn.Key].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                } else if (formattedColumn.Value.ToUpper() == "USER") {
                    Columns[formattedColumn.Key].DefaultCellStyle.Format = format;
                    Columns[formattedColumn.Key].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }

            // Remarks takes the leftover width and wraps its text within the fixed row height.
            Columns["Remarks"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Columns["Remarks"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
        }

        private void HighlightDesignCheckRows() {
            Element element = null;
            for (int i = 0; i < RowCount; i++) {
                element = Rows[i].DataBoundItem as Element;
                if (element == null) {
                    // Stops at the first row that is not an Element.
                    return;
                }
                // The match is case-sensitive; both normal and selected text turn red so the mark
                // stays visible on the selected row.
                if (element.DesignChecksDetail.Contains("DANGER")) {
                    Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    Rows[i].DefaultCellStyle.SelectionForeColor = Color.Red;
                }
            }
        }

        private void DisableSorting() {
            // Keeps rows in bound order, which SelectElement's use of element Index as a row
            // number depends on.
            foreach (DataGridViewColumn column in Columns) {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        #endregion

    }
}
