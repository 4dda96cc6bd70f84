/*
 * Hosts every open alignment as a tab, keeps the shared panel, menus, tool strip and status strip
 * in step with whichever tab is selected, and sends user commands to that tab's Alignment. Tabs
 * are created by OpenNewTab or LoadDataFile, which hook each alignment's grid and its modified,
 * invalid and recalculated events back into this form. After any change that can alter the element
 * count, the modified flag or the selection, SynchronisePanelControls copies alignment values into
 * the controls, and SetControlEnableStates recomputes what is enabled. The In12D and
 * ExcelIsAvailable flags are fixed at construction and gate many commands throughout. The optional
 * schematic window is a single shared instance that is redrawn on recalculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Works out the launch context before any tab exists: the parent process name sets In12D,
        /// and the Excel check hides every export entry point when it fails. Developer buttons and
        /// test menus are shown only while a debugger is attached, and the test workbook items also
        /// need ExcelIsAvailable.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public FormMain()
        {
            InitializeComponent();

            // Check for 12d
            In12D = Utils.GetParentProcessName() == "12d";

            // No schematic window is open at start; CommandShowSchematic_Click creates it on
            // demand, and SchematicForm_FormClosed resets it to null.
            SchematicForm = null;

            // When Excel is missing, the menu item, the tool strip button and their separator are
            // hidden together, so the File menu shows no orphan separator.
            ExcelIsAvailable = Utils.IsExcelInstalled();
            if (!ExcelIsAvailable)
            {
                buttonExcel.Visible = false;
                menuItemExcelExport.Visible = false;
                toolStripSeparator3.Visible = false;
            }

            // Allow developer menu items only if Visual Studio debugger is attached.
            buttonDeveloperTest.Visible = System.Diagnostics.Debugger.IsAttached;
            buttonDeveloperCopy.Visible = System.Diagnostics.Debugger.IsAttached;
            // FormMain_Load can show these two items later, without a debugger, when it receives
            // the TESTMENUS argument.
            menuItemToolsTestWorkbook.Visible = System.Diagnostics.Debugger.IsAttached && ExcelIsAvailable;
            menuItemToolsCompareValues.Visible = System.Diagnostics.Debugger.IsAttached && ExcelIsAvailable;
        }


        #region Properties

        /// <summary>
        /// True from the start of LoadDataFile until the panel is synchronised, so that handlers
        /// raised by the load can tell a file load from a user edit.
        /// </summary>
        private bool LoadingFile { get; set; }

        // Indicates whether this instance is loaded from within 12d OS Design
        private bool In12D { get; set; }

        // Indicates whether Microsoft Excel is installed on the computer
        private bool ExcelIsAvailable { get; set; }

        // Convenience property to return the AlignmentTabPage of the currently active tab page
        private AlignmentTabPage CurrentTabPage
        {
            get
            {
                // The cast assumes every page in tabControl is an AlignmentTabPage; both
                // OpenNewTab and LoadDataFile add only that type.
                if (tabControl.SelectedTab != null)
                {
                    return (AlignmentTabPage)tabControl.SelectedTab;
                }
                return null;
            }
        }

        // Convenience property to return the active Alignment object
        private Alignment CurrentAlignment
        {
            get
            {
                // Most handlers test this for null, so with no tab open they do nothing rather
                // than throw.
                if (CurrentTabPage != null && CurrentTabPage.Alignment != null)
                {
                    return CurrentTabPage.Alignment;
                }
                return null;
            }
        }

        // Auto-load can be specified on the command line when the form is called by 12d OS Design
        private string AutoLoadFileSpec { get; set; }

        // Shows the schematic diagram
        private FormSchematic SchematicForm { get; set; }

        #endregion Properties


        #region Private methods

        /// <summary>
        /// Builds an empty alignment from the New dialog values, gives it a unique "(New)" file
        /// name, wires its grid to the shared context menu and edit handlers, and shows it as the
        /// selected tab.
        /// </summary>
        private void OpenNewTab(string alignmentName, double chainage, double approachSpeedAB, double approachSpeedBA)
        {
            Alignment alignment = new Alignment(alignmentName, chainage, approachSpeedAB, approachSpeedBA);
            // The file spec also acts as the tab key; SelectTab below and LoadDataFile's
            // ContainsKey look pages up by name.
            alignment.FileSpec = GetNextAvailableFileName("(New)");
            alignment.GridView.MouseDown += GridView_MouseDown;
            alignment.GridView.CellDoubleClick += GridView_CellDoubleClick;
            alignment.GridView.ContextMenuStrip = this.contextMenu;

            AlignmentTabPage tabPage = new AlignmentTabPage(alignment);
            tabControl.TabPages.Add(tabPage);

            // Selecting the new page raises TabControl_SelectedIndexChanged, which has already
            // synced the panel once before the explicit calls that follow.
            tabControl.SelectTab(alignment.FileSpec);

            SetControlEnableStates();
            SynchronisePanelControls();

            // These are attached after the tab is shown and synced, so the IsModified assignment
            // below is the first change they report.
            alignment.ModifiedStatusChanged += Alignment_ModifiedStatusChanged;
            alignment.InvalidStatusChanged += Alignment_InvalidStatusChanged;
            alignment.Recalculated += Alignment_Recalculated;

            // Because this is a new alignment, the grid view is empty. This leaves the panel and tab page
            // in an inconsistent state - i.e. the radio button state does not correspond to the data, and
            // adding a new element leaves the status as modified even though the control was not modified.
            // The solution here is to set the modified state on the new alignment, which will be true if
            // the new alignment is not valid.
            alignment.IsModified = true;

            // Focus to the grid for left/right keyboard navigation
            this.ActiveControl = alignment.GridView;
        }


        /// <summary>
        /// Opens an .osr file in a new tab, or simply switches to it when a tab with the same file
        /// spec is already open. Both directions are calculated before the tab is added, and the
        /// current direction is calculated again afterwards for display. IO and data errors are
        /// reported in a message box and are never passed on to the caller.
        /// </summary>
        private void LoadDataFile(string fileSpec)
        {
            try
            {
                // Opening a file that is already loaded skips the load step and only selects its
                // existing tab and refreshes the panel.
                if (!tabControl.TabPages.ContainsKey(fileSpec))
                {
                    // The flag stays set until after the panel has been synchronised further down.
                    LoadingFile = true;

                    Alignment alignment = new Alignment();
                    alignment.GridView.MouseDown += GridView_MouseDown;
                    alignment.GridView.CellDoubleClick += GridView_CellDoubleClick;
                    alignment.GridView.ContextMenuStrip = this.contextMenu;

                    // The grid handlers are attached before loading, and the alignment events only
                    // after it, so whatever LoadFromFile raises does not reach this form's status
                    // handlers.
                    alignment.LoadFromFile(fileSpec);
                    alignment.ModifiedStatusChanged += Alignment_ModifiedStatusChanged;
                    alignment.InvalidStatusChanged += Alignment_InvalidStatusChanged;
                    alignment.Recalculated += Alignment_Recalculated;

                    try
                    {
                        // Both directions are calculated before the tab is created, so an
                        // out-of-range parameter in either direction is caught while no page has
                        // been added yet.
                        alignment.RecalculateBothDirections();

                        AlignmentTabPage tabPage = new AlignmentTabPage(alignment);
                        tabControl.TabPages.Add(tabPage);

                        // Recalculate for display
                        alignment.RecalculateCurrentDirection();
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        // Rewrapping as InvalidDataException sends range errors to the same "File
                        // Load Failed" message as other bad data, and the original exception is
                        // kept as the inner exception.
                        throw new InvalidDataException("The file contains a data parameter that is outside the expected range.", ex);
                    }
                }

                // This runs for new and already-open files alike, so reopening a loaded file
                // brings its tab to the front.
                tabControl.SelectTab(fileSpec);

                SetControlEnableStates();
                SynchronisePanelControls();

                // Because the Load event can result in this property being read
                // we have to call it last so that we can make use of the above code
                // while the value is true, indicating that a file load is in progress.
                checkBoxShowSpeedGradient.Checked = true;
                LoadingFile = false;

                // Focus to the grid for left/right keyboard navigation
                this.ActiveControl = CurrentAlignment.GridView;
            }
            catch (IOException ex)
            {
                // Covers both a failed read and a rethrown range error; the file spec is added as
                // extra detail in the message.
                Utils.ShowExceptionMessage(ex, "File Load Failed", string.Format("File: {0}", fileSpec));
            }
            catch (InvalidDataException ex)
            {
                Utils.ShowExceptionMessage(ex, "File Load Failed", string.Format("File: {0}", fileSpec));
            }
        }


        /// <summary>
        /// Copies the selected alignment's settings into the panel, status strip, schematic and
        /// window title. With no tab open, only the title is reset. Setting the radio buttons and
        /// check boxes here raises their CheckedChanged handlers, which write the same values back
        /// to the alignment.
        /// </summary>
        private void SynchronisePanelControls()
        {
            if (tabControl.TabCount > 0 && CurrentAlignment != null)
            {
                // Basic alignment data
                textBoxAlignmentName.Text = CurrentAlignment.AlignmentName;
                // Any MeasurementMode other than Metric or Imperial selects the Both button.
                if (CurrentAlignment.MeasurementMode == MeasurementMode.Metric)
                {
                    radioButtonMetric.Checked = true;
                }
                else if (CurrentAlignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    radioButtonImperial.Checked = true;
                }
                else
                {
                    radioButtonBoth.Checked = true;
                }

                // Only Imperial mode shows the chainage in feet; Metric and Both show the metric
                // value with an "m" label, and textBoxStartChainage_Validated writes back to the
                // matching property.
                if (CurrentAlignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    textBoxStartChainage.Value = CurrentAlignment.StartChainageImperial;
                    labelStartChainageUnit.Text = "ft";
                }
                else
                {
                    textBoxStartChainage.Value = CurrentAlignment.StartChainage;
                    labelStartChainageUnit.Text = "m";
                }
                textBoxLcsMargin.Value = CurrentAlignment.LimitingCurveSpeedMargin;

                // Working direction and speed
                radioButtonAB.Checked = CurrentAlignment.CurrentDirection == Direction.AB;
                radioButtonBA.Checked = CurrentAlignment.CurrentDirection == Direction.BA;
                textBoxApproachSpeed.Value = CurrentAlignment.CurrentDirectionApproachSpeed;

                // Details on calculation page
                numericUpDownLengthDecimals.Value = CurrentAlignment.LengthDisplayDecimals;

                // Status strip
                statusLabelIn12d.Enabled = In12D;
                statusLabelModified.Enabled = CurrentAlignment.IsModified;
                statusLabelInvalidAlignment.Enabled = CurrentAlignment.IsInvalid;

                // Schematic view options
                checkBoxShowTransitions.Checked = CurrentAlignment.ShowTransitions;
                checkBoxShowSpeedGradient.Checked = CurrentAlignment.ShowSpeedGradient;
                checkBoxShowRunningChainage.Checked = CurrentAlignment.ShowRunningChainage;

                // Details grid row height format
                checkBoxAutoRowHeight.Checked = CurrentAlignment.AutoRowHeight;

                // An invalid alignment is not handed to an open schematic, which keeps showing
                // whatever alignment it had before.
                if (SchematicForm != null && !CurrentAlignment.IsInvalid)
                {
                    SchematicForm.Alignment = CurrentAlignment;
                }

                // The " *" suffix added here is the same one that Alignment_ModifiedStatusChanged
                // later adds or strips.
                this.Text = "OSRoad - " + CurrentAlignment.FileSpec;
                if (CurrentAlignment.IsModified)
                {
                    this.Text += " *";
                }
            }
            else
            {
                this.Text = "OSRoad - Operating Speed Modeller";
            }
        }


        /// <summary>
        /// Recomputes every enable state from three inputs: whether an alignment is selected,
        /// whether it has elements, and In12D. When In12D is set, every command that changes the
        /// alignment's structure or inputs is disabled, while viewing, editing existing elements,
        /// printing and export stay available. Each condition puts tabSelected before
        /// CurrentAlignment members, so short-circuit evaluation never dereferences a null
        /// alignment.
        /// </summary>
        private void SetControlEnableStates()
        {
            // Control states depending on whether there is an active tab
            bool tabSelected = CurrentAlignment != null;

            // Dynamic panel
            textBoxAlignmentName.Enabled = In12D ? false : tabSelected;
            textBoxLcsMargin.Enabled = In12D ? false : tabSelected;
            textBoxStartChainage.Enabled = In12D ? false : tabSelected;
            textBoxApproachSpeed.Enabled = In12D ? false : tabSelected;
            groupBoxDirection.Enabled = tabSelected;
            groupBoxMeasurements.Enabled = In12D ? false : tabSelected;

            // Schematic
            checkBoxShowTransitions.Enabled = In12D ? false : tabSelected;
            checkBoxShowSpeedGradient.Enabled = tabSelected;

            // Calculation panel
            numericUpDownLengthDecimals.Enabled = tabSelected;
            checkBoxShowRunningChainage.Enabled = tabSelected;

            // Details grid format
            checkBoxAutoRowHeight.Enabled = tabSelected;

            // Main menu
            menuItemNew.Enabled = !In12D;
            menuItemOpen.Enabled = !In12D;
            // Save needs a modified alignment as well as a selected tab, so an unchanged file
            // cannot be saved again, and Save is never available when In12D is set.
            menuItemSave.Enabled = !In12D && tabSelected && CurrentAlignment.IsModified;
            menuItemClose.Enabled = In12D ? false : tabSelected;
            menuItemSaveAs.Enabled = tabSelected;
            // Print, preview, export, schematic, edit and delete all require at least one element
            // in the current direction.
            menuItemPrint.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            menuItemPrintPreview.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            menuItemExcelExport.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            menuItemShowSchematic.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;

            menuItemElement.Enabled = tabSelected;
            menuItemElementAdd.Enabled = In12D ? false : tabSelected;
            menuItemElementEdit.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            menuItemElementDelete.Enabled = !In12D && tabSelected && CurrentAlignment.CurrentElements.Count > 0;

            // Main tool strip
            menuItemToolsTestWorkbook.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            menuItemToolsCompareValues.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;

            buttonNew.Enabled = !In12D;
            buttonOpen.Enabled = !In12D;
            buttonSave.Enabled = !In12D && tabSelected && CurrentAlignment.IsModified;
            buttonClose.Enabled = In12D ? false : tabSelected;
            buttonPrint.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            buttonPrintPreview.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            buttonShowSchematic.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            buttonExcel.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            buttonDeveloperCopy.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;

            // Details control context
            contextMenuItemInsert.Enabled = In12D ? false : tabSelected;
            contextMenuItemEdit.Enabled = tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            contextMenuItemDelete.Enabled = !In12D && tabSelected && CurrentAlignment.CurrentElements.Count > 0;
            // These two are only gated on In12D here; contextMenu_Opening refines them by row
            // position each time the menu opens.
            contextMenuItemMoveUp.Enabled = !In12D;
            contextMenuItemMoveDown.Enabled = !In12D;

            // Clearing the boxes to NaN stops the last closed alignment's values from staying
            // visible when no tab is left.
            if (CurrentAlignment == null)
            {
                // If no tab is selected (either because the selected tab is empty
                // or otherwise), we must reset the instance variable of the alignment
                // object used in the SynchronisePanelControls() method.
                textBoxAlignmentName.Text = "";
                textBoxStartChainage.Value = Double.NaN;
                textBoxLcsMargin.Value = Double.NaN;
                textBoxApproachSpeed.Value = Double.NaN;
            }
        }


        /// <summary>
        /// Gets the next available alignment file name by checking that the supplied
        /// name does not already exist. If it does, attempts to make a unique name by
        /// including a number in the file name.
        /// </summary>
        /// <param name="name">The initial attempted name to be tested for uniqueness.</param>
        /// <returns>A unique name.</returns>
        private string GetNextAvailableFileName(string name)
        {
            // Counts the tabs whose name contains the given text and appends that count plus one,
            // or the next number after it that no open tab has. For example, with "(New).osr" and
            // "(New) 2.osr" open, the count is 2 and the result is "(New) 3.osr"; with "(New).osr"
            // and "(New) 3.osr" open, it is "(New) 4.osr"; with none open, it is "(New).osr".
            int matches = 0;
            for (int i = 0; i < tabControl.TabCount; i++)
            {
                if (tabControl.TabPages[i].Name.Contains(name))
                {
                    matches++;
                }
            }
            if (matches > 0)
            {
                while (tabControl.TabPages.ContainsKey(string.Format("{0} {1}.osr", name, matches + 1)))
                {
                    matches++;
                }
                return string.Format("{0} {1}.osr", name, matches + 1);
            }
            return string.Format("{0}.osr", name);
        }


        /// <summary>
        /// Opens the modal edit dialog on the selected element; it does nothing when there is no
        /// tab or no current element, which also makes grid double-clicks on an empty grid
        /// harmless.
        /// </summary>
        private void EditCurrentElement()
        {
            if (CurrentAlignment != null && CurrentAlignment.CurrentElement != null)
            {
                FormEditElement dlgNewElement = new FormEditElement(CurrentAlignment, In12D);
                dlgNewElement.Element = CurrentAlignment.CurrentElement;
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
            }
        }


        // Shows the save dialog and returns the chosen file name, or an empty string if cancelled
        private static string ShowSaveAsDialog(string fileName)
        {
            // Filter and DefaultExt together make the chosen name end in .osr, and a blank
            // fileName leaves the dialog's default name untouched.
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Title = "Save As";
            saveFileDlg.Filter = "OSRoad alignment file (*.osr)|*.osr";
            saveFileDlg.DefaultExt = "osr";
            if (!string.IsNullOrEmpty(fileName))
            {
                saveFileDlg.FileName = fileName;
            }
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                return saveFileDlg.FileName;
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Asks the user if the current file should be saved. If the
        /// file is currently a 'New' file, saveAs() is invoked instead to
        /// get a filename.
        /// </summary>
        /// <returns>
        /// A boolean value indicating whether the cancel button was pressed (true).
        /// </returns>
        private bool AskSaveFileIfModified()
        {
            // Requires a selected tab, because the cast and the IsModified read are not
            // null-checked. When the file is unchanged, or the user answers Yes and it is saved,
            // or No, the selected tab is removed; Cancel, or a cancelled Save As, leaves it open.
            AlignmentTabPage tabPage = (AlignmentTabPage)tabControl.SelectedTab;
            if (tabPage.Alignment.IsModified)
            {
                DialogResult result =
                    MessageBox.Show(string.Format("Save file '{0}' ?", tabPage.Alignment.FileSpec),
                        "OSRoad", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Test for new file - invoke saveas() to get filename if it's a new file
                    if (tabPage.Alignment.FileSpec.StartsWith("(New)"))
                    {
                        // For an unsaved "(New)" file, Save As chooses the path; cancelling it
                        // counts as Cancel, so the tab and its edits stay.
                        CommandFileSaveAs_Click(null, null);
                        if (tabPage.Alignment.IsModified)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        tabPage.Alignment.SaveDataToFile();
                    }
                }
                // Cancel returns before the removal step, so the tab and its alignment stay open.
                if (result == DialogResult.Cancel)
                {
                    return true;
                }
            }

            // Close the tab once the file was saved, or the user chose not to save it
            tabControl.TabPages.Remove(tabControl.SelectedTab);
            // Only enable states are refreshed here; removing the page changes the selection, and
            // that raises TabControl_SelectedIndexChanged, which resyncs the panel.
            SetControlEnableStates();
            return false;
        }

        #endregion Private methods


        #region Event handlers

        /// <summary>
        /// Catches F1 anywhere in the form before child controls see it and opens the main form
        /// topic in the help file; returning true marks the key as handled.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "FormMain.htm");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Sets the initial enable states with no tab open, then handles one optional command-line
        /// argument. Length 2 means exactly one argument after the executable path.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            SetControlEnableStates();

            // Check if application is invoked from command line/12d
            string[] commandLineArgs = System.Environment.GetCommandLineArgs();
            if (commandLineArgs.Length == 2)
            {
                string fileSpec = commandLineArgs[1];
                // The ToUpper comparison makes the switch case-insensitive, so "testmenus" also
                // shows the test items, provided Excel is available.
                if (fileSpec.ToUpper() == "TESTMENUS")
                {
                    menuItemToolsTestWorkbook.Visible = ExcelIsAvailable;
                    menuItemToolsCompareValues.Visible = ExcelIsAvailable;
                }
                else if (File.Exists(fileSpec))
                {
                    LoadDataFile(fileSpec);
                    // Any other argument is treated as an .osr path and loaded only when the file
                    // exists; a missing path is ignored without any message.
                    AutoLoadFileSpec = fileSpec;
                }
            }
        }


        /// <summary>
        /// When In12D is set there is no save prompt, only an offer to write the analysis for the
        /// selected alignment. Otherwise every open tab gets a save prompt, and Cancel on any
        /// prompt stops the close.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (In12D)
            {
                if (CurrentAlignment != null && !string.IsNullOrEmpty(CurrentAlignment.FileSpec))
                {
                    DialogResult result = MessageBox.Show("Do you want to attach these modelling results to the originating 12d alignment?",
                        "Attach Results", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // The attachment file will have the same file path as the OSR file used
                        // by OSRoad/OS Design for 12d, except that it has the spe extension instead
                        // of osr, which is what 12d wants.
                        string attachmentFileSpec = CurrentAlignment.FileSpec.Replace(".osr", ".spe");
                        // For example, "C:\Jobs\road.osr" becomes "C:\Jobs\road.spe"; Replace
                        // changes every ".osr" occurrence in the path, not just the extension.
                        CurrentAlignment.SaveAnalysisToFile(attachmentFileSpec);
                    }
                }
            }
            else
            {
                // Stop the close action by telling the system that e.Cancel = true if
                // the user clicks cancel in any save dialog.
                for (int i = tabControl.TabCount - 1; i >= 0; i--)
                {
                    // Each call prompts for and removes the selected tab, so the loop index is
                    // only a counter. Prompts run until Cancel is pressed or no tabs are left, and
                    // tabs already closed stay closed after a Cancel.
                    bool cancelPressed = AskSaveFileIfModified();
                    if (cancelPressed)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Sync runs before the enable states so that both read the newly selected alignment.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            SynchronisePanelControls();
            SetControlEnableStates();
        }


        #region File menu

        private void CommandFileNew_Click(object sender, EventArgs e)
        {
            FormNewAlignment dlgNewAlignment = new FormNewAlignment();

            // Show dialog to get new configuration
            if (dlgNewAlignment.ShowDialog() == DialogResult.OK)
            {
                // Nothing is created when the New dialog is cancelled.
                OpenNewTab(dlgNewAlignment.AlignmentName, dlgNewAlignment.Chainage, dlgNewAlignment.ApproachSpeedAB, dlgNewAlignment.ApproachSpeedBA);
            }
            dlgNewAlignment.Dispose();
        }


        private void CommandFileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "OSRoad data file (*.osr)|*.osr";
            openFileDlg.FilterIndex = 0;
            openFileDlg.Multiselect = false;
            openFileDlg.Title = "Select OSRoad data file to open";

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                // LoadDataFile reports its own load errors, so this handler needs no try block.
                LoadDataFile(openFileDlg.FileName);
            }
        }


        private void CommandFilePrint_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // The dialog is bound to the alignment's PrintDocument so the chosen printer
                // settings apply to it before Print is called.
                printDialog.Document = CurrentAlignment.PrintDocument;
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    CurrentAlignment.Print();
                }
            }
        }


        private void CommandFilePrintPreview_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // A fresh 800x600 preview is built on each call from the alignment's
                // PrintDocument.
                PrintPreviewDialog printPreviewDlg = new PrintPreviewDialog();
                printPreviewDlg.Document = CurrentAlignment.PrintDocument;
                printPreviewDlg.Height = 600;
                printPreviewDlg.Width = 800;
                printPreviewDlg.ShowDialog();
                printPreviewDlg.Dispose();
            }
        }


        private void CommandFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void CommandFileClose_Click(object sender, EventArgs e)
        {
            // This method calls an inner method if the current file is modified
            // to ask if the user wants to save the file before closing it.
            AskSaveFileIfModified();
        }


        /// <summary>
        /// Files with no spec, or one starting with "(New)", have no real path yet and go through
        /// Save As; all others are saved in place.
        /// </summary>
        private void CommandFileSave_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (string.IsNullOrEmpty(CurrentAlignment.FileSpec) || CurrentAlignment.FileSpec.StartsWith("(New)"))
                {
                    CommandFileSaveAs_Click(null, null);
                }
                else
                {
                    CurrentAlignment.SaveDataToFile();
                }
            }
        }


        /// <summary>
        /// For a new file the dialog starts with the alignment name as the file name, and for an
        /// existing file with no name. A cancelled dialog returns an empty string and nothing is
        /// saved.
        /// </summary>
        private void CommandFileSaveAs_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                string filespec = string.Empty;
                if (string.IsNullOrEmpty(CurrentAlignment.FileSpec) || CurrentAlignment.FileSpec.StartsWith("(New)"))
                {
                    // Use the alignment name as the base name for a new file
                    filespec = ShowSaveAsDialog(CurrentAlignment.AlignmentName);
                }
                else
                {
                    filespec = ShowSaveAsDialog(string.Empty);
                }

                if (filespec.Length > 0)
                {
                    CurrentAlignment.SaveDataToFile(filespec);
                    // The resync updates the window title with the new file spec and the cleared
                    // modified mark.
                    SynchronisePanelControls();
                }
            }
        }

        #endregion File menu


        #region Element menu

        private void CommandElementEdit_Click(object sender, EventArgs e)
        {
            EditCurrentElement();
        }


        /// <summary>
        /// Deletion happens only after a Yes answer; the enable states are then refreshed because
        /// the element count may have dropped to zero.
        /// </summary>
        private void CommandElementDelete_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                DialogResult result = MessageBox.Show("Are you sure you want to delete the selected element?",
                    "Confirm Element Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    CurrentAlignment.RemoveCurrentElement();
                    SetControlEnableStates();
                }
            }
        }


        /// <summary>
        /// All the append and insert handlers share one pattern: show transitions, run the modal
        /// element dialog against the current alignment, then refresh enable states because the
        /// dialog may have added elements. They differ only in element type and AddElementMode.
        /// </summary>
        private void CommandAddCurveLeft_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewCurveElement dlgNewElement = new FormNewCurveElement(CurrentAlignment, ElementType.CurveLeft, AddElementMode.Append);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        private void CommandAddCurveRight_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewCurveElement dlgNewElement = new FormNewCurveElement(CurrentAlignment, ElementType.CurveRight, AddElementMode.Append);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        private void CommandAddStraight_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewStraightElement dlgNewElement = new FormNewStraightElement(CurrentAlignment, AddElementMode.Append);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        private void CommandAddTransition_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewTransitionElement dlgNewElement = new FormNewTransitionElement(CurrentAlignment, AddElementMode.Append);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        /// <summary>
        /// Same as the append handlers except for AddElementMode.Insert; these are reached from the
        /// grid context menu.
        /// </summary>
        private void CommandInsertCurveLeft_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewCurveElement dlgNewElement = new FormNewCurveElement(CurrentAlignment, ElementType.CurveLeft, AddElementMode.Insert);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        private void CommandInsertCurveRight_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewCurveElement dlgNewElement = new FormNewCurveElement(CurrentAlignment, ElementType.CurveRight, AddElementMode.Insert);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        private void CommandInsertStraight_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewStraightElement dlgNewElement = new FormNewStraightElement(CurrentAlignment, AddElementMode.Insert);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        private void CommandInsertTransition_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Switch on transitions when adding a new element so that
                // if a transition is added the user sees the change.
                checkBoxShowTransitions.Checked = true;

                FormNewTransitionElement dlgNewElement = new FormNewTransitionElement(CurrentAlignment, AddElementMode.Insert);
                dlgNewElement.ShowDialog();
                dlgNewElement.Dispose();
                SetControlEnableStates();
            }
        }


        /// <summary>
        /// Swaps the selected element with the one above it in both direction lists, then moves the
        /// grid selection, recalculates and marks the alignment modified. Row 0 is excluded by
        /// contextMenu_Opening, because index - 1 would be -1. ParallelElements holds the same
        /// elements in reverse order, so row i maps to RowCount - 1 - i there.
        /// </summary>
        private void CommandElementMoveUp_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null && CurrentAlignment.GridView.DataSource != null)
            {
                // If transitions are not currently displayed, turn them
                // on so the user can view the effect of the change they are making
                checkBoxShowTransitions.Checked = true;

                // Get the selected element index
                int index = CurrentAlignment.GridView.CurrentRow.Index;

                // Get the element representing the selected core row and reorder it
                Element element = CurrentAlignment.CurrentElements[index];
                CurrentAlignment.CurrentElements.RemoveAt(index);
                CurrentAlignment.CurrentElements.Insert(index - 1, element);

                // Get the element representing the linked core row and reorder it
                element = CurrentAlignment.ParallelElements[CurrentAlignment.GridView.RowCount - 1 - index];
                // Trace with RowCount 5 and index 2: the parallel item at 5-1-2 = 2 is removed and
                // reinserted at 5-2 = 3, which mirrors the element's new current position 1 (5-1-1
                // = 3).
                CurrentAlignment.ParallelElements.RemoveAt(CurrentAlignment.GridView.RowCount - 1 - index);
                CurrentAlignment.ParallelElements.Insert(CurrentAlignment.GridView.RowCount - index, element);

                // Move the selection of the grid to the new row index
                CurrentAlignment.GridView.CurrentCell = CurrentAlignment.GridView.Rows[index - 1].Cells[0];

                // Recalculate
                CurrentAlignment.RecalculateBothDirections();
                // The recalculation comes before the modified flag so that the status handlers see
                // results for the new order.
                CurrentAlignment.IsModified = true;
            }
        }


        /// <summary>
        /// The mirror of move up: the last row is excluded by contextMenu_Opening, because index +
        /// 1 would be past the end.
        /// </summary>
        private void CommandElementMoveDown_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null && CurrentAlignment.GridView.DataSource != null)
            {
                // If transitions are not currently displayed, turn them
                // on so the user can view the effect of the change they are making
                checkBoxShowTransitions.Checked = true;

                // Get the selected element index
                int index = CurrentAlignment.GridView.CurrentRow.Index;

                // Get the element representing the selected core row and reorder it
                Element element = CurrentAlignment.CurrentElements[index];
                CurrentAlignment.CurrentElements.RemoveAt(index);
                CurrentAlignment.CurrentElements.Insert(index + 1, element);

                // Get the element representing the linked core row and reorder it
                element = CurrentAlignment.ParallelElements[CurrentAlignment.GridView.RowCount - 1 - index];
                // Trace with RowCount 5 and index 2: the parallel item at 2 is removed and
                // reinserted at 5-2-2 = 1, which mirrors the element's new current position 3
                // (5-1-3 = 1).
                CurrentAlignment.ParallelElements.RemoveAt(CurrentAlignment.GridView.RowCount - 1 - index);
                CurrentAlignment.ParallelElements.Insert(CurrentAlignment.GridView.RowCount - 2 - index, element);

                // Move the selection of the grid to the new row index
                CurrentAlignment.GridView.CurrentCell = CurrentAlignment.GridView.Rows[index + 1].Cells[0];

                // Recalculate
                CurrentAlignment.RecalculateBothDirections();
                CurrentAlignment.IsModified = true;
            }
        }

        #endregion Element menu


        #region Tools menu

        /// <summary>
        /// Export runs inside the alignment; this entry point is hidden by the constructor when
        /// ExcelIsAvailable is false.
        /// </summary>
        private void CommandExportToExcel_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.ExportToExcel();
            }
        }


        /// <summary>
        /// menuItemTools_Click enables only one of this item and Compare Model Values, depending on
        /// whether the test workbook file already exists.
        /// </summary>
        private void CommandMakeTestWorkbook_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.MakeTestWorkbook();
            }
        }


        private void CommandCompareModelValues_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.ReplaceTestSheets();
            }
        }


        /// <summary>
        /// Available only with a debugger attached; it copies the current direction's elements to
        /// the clipboard.
        /// </summary>
        private void buttonDeveloperCopy_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.CurrentElements.CopyToClipboard();
            }
        }


        /// <summary>
        /// The calculator dialogs stand alone and do not read or change any open alignment.
        /// </summary>
        private void CommandCalculateCurve_Click(object sender, EventArgs e)
        {
            Form dlg = new FormCurveSpeedCalculator();
            dlg.ShowDialog();
            dlg.Dispose();
        }


        private void CommandCalculateStraight_Click(object sender, EventArgs e)
        {
            Form dlg = new FormStraightSpeedCalculator();
            dlg.ShowDialog();
            dlg.Dispose();
        }


        private void CommandCalculateLcs_Click(object sender, EventArgs e)
        {
            Form dlg = new FormLcsCalculator();
            dlg.ShowDialog();
            dlg.Dispose();
        }


        /// <summary>
        /// Keeps a single schematic window: the first call creates and shows it for the current
        /// alignment, and later calls only restore it from minimised. SynchronisePanelControls
        /// rebinds it when the tab changes, and Alignment_Recalculated redraws it.
        /// </summary>
        private void CommandShowSchematic_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (SchematicForm == null)
                {
                    SchematicForm = new FormSchematic();
                    SchematicForm.FormClosed += SchematicForm_FormClosed;
                    SchematicForm.Alignment = CurrentAlignment;
                    SchematicForm.Show();
                }
                else
                {
                    if (SchematicForm.WindowState == FormWindowState.Minimized)
                    {
                        SchematicForm.WindowState = FormWindowState.Normal;
                    }
                }
            }
        }

        #endregion Tools menu


        #region Help menu

        private void CommandHelpContents_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "Introduction.htm");
        }


        private void CommandHelpAbout_Click(object sender, EventArgs e)
        {

            Form dlg = new FormAbout();
            dlg.ShowDialog();
            dlg.Dispose();
        }


        private void CommandDeveloperTest_Click(object sender, EventArgs e)
        {
            CurrentAlignment.RecalculateCurrentDirection();
        }

        #endregion Help menu


        #region Main controls

        /// <summary>
        /// Only the A to B button has a handler, because unchecking it raises the same event, so
        /// one handler covers both directions. The sync afterwards loads that direction's approach
        /// speed into the panel.
        /// </summary>
        private void radioButtonAB_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (radioButtonAB.Checked)
                {
                    CurrentAlignment.CurrentDirection = Direction.AB;
                }
                else
                {
                    CurrentAlignment.CurrentDirection = Direction.BA;
                }
                SynchronisePanelControls();
            }
        }


        /// <summary>
        /// A right click moves the current row to the clicked row before the context menu opens, so
        /// Edit, Delete and Move act on the row under the pointer. Clicks on headers or empty space
        /// leave the selection unchanged.
        /// </summary>
        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = CurrentAlignment.GridView.HitTest(e.X, e.Y);
                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    if (CurrentAlignment.GridView.CurrentRow.Index != hitTestInfo.RowIndex)
                    {
                        // If the hit test is to the currently selected cell, don't deselect it or the replacement context menu won't be active
                        CurrentAlignment.GridView.CurrentCell = CurrentAlignment.GridView.Rows[hitTestInfo.RowIndex].Cells[0];
                    }
                }
            }
        }


        private void GridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            EditCurrentElement();
        }

        #endregion Main controls


        #region Panel controls

        /// <summary>
        /// Shared by all three measurement buttons and raised for both the button being unchecked
        /// and the one being checked. Each call writes whichever button is checked at that moment,
        /// then resyncs so the chainage box switches units.
        /// </summary>
        private void MeasurementRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMetric.Checked)
            {
                CurrentAlignment.MeasurementMode = MeasurementMode.Metric;
            }
            else if (radioButtonImperial.Checked)
            {
                CurrentAlignment.MeasurementMode = MeasurementMode.Imperial;
            }
            else
            {
                CurrentAlignment.MeasurementMode = MeasurementMode.Both;
            }
            SynchronisePanelControls();
        }

        #endregion Panel controls


        #region Alignment event handlers

        /// <summary>
        /// Reads CurrentAlignment rather than sender, so it assumes the event comes from the
        /// selected tab. It refreshes enable states, which gate Save, and adds or strips the " *"
        /// title mark; the strip applies only when the title ends with exactly " *".
        /// </summary>
        private void Alignment_ModifiedStatusChanged(object sender, EventArgs e)
        {
            statusLabelModified.Enabled = CurrentAlignment.IsModified;
            SetControlEnableStates();
            if (CurrentAlignment.IsModified)
            {
                this.Text += " *";
            }
            else
            {
                if (this.Text.EndsWith(" *"))
                {
                    this.Text = this.Text.Remove(this.Text.Length - 2);
                }
            }
        }


        private void Alignment_InvalidStatusChanged(object sender, EventArgs e)
        {
            statusLabelInvalidAlignment.Enabled = CurrentAlignment.IsInvalid;
        }


        /// <summary>
        /// The event value is shown as milliseconds, for example 42 gives "42ms", and an open
        /// schematic is redrawn with the new results.
        /// </summary>
        private void Alignment_Recalculated(object sender, EventArgs<long> e)
        {
            statusLabelTimer.Text = string.Format("{0}ms", e.Value);
            if (SchematicForm != null)
            {
                SchematicForm.Draw();
            }
        }


        /// <summary>
        /// The name is written, and the alignment marked modified, only when the text actually
        /// differs, so leaving the box unchanged keeps a clean file clean. FormMain_KeyDown also
        /// calls this on Enter.
        /// </summary>
        private void textBoxAlignmentName_Validated(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (CurrentAlignment.AlignmentName != textBoxAlignmentName.Text)
                {
                    CurrentAlignment.AlignmentName = textBoxAlignmentName.Text;
                    CurrentAlignment.IsModified = true;
                }
            }
        }
        

        /// <summary>
        /// Applies the approach speed to the current direction only and recalculates just that
        /// direction. The comparison is exact, so re-entering the same value does nothing.
        /// </summary>
        private void textBoxApproachSpeed_Validated(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (CurrentAlignment.CurrentDirectionApproachSpeed != textBoxApproachSpeed.Value)
                {
                    // For example, entering 130 changes the box to 120, and 120 is stored, so the
                    // box and the alignment agree.
                    if (textBoxApproachSpeed.Value > 120)
                    {
                        // If the new speed value is higher than 120 km/h, we set the text box to
                        // the maximum (120) and store that.
                        textBoxApproachSpeed.Value = 120;
                    }
                    CurrentAlignment.CurrentDirectionApproachSpeed = textBoxApproachSpeed.Value;
                    CurrentAlignment.IsModified = true;
                    CurrentAlignment.RecalculateCurrentDirection();
                }
            }
        }


        /// <summary>
        /// Writes the chainage to the imperial or metric property to match the unit that
        /// SynchronisePanelControls displayed. Changes are detected through Utils.Equals rather
        /// than ==.
        /// </summary>
        private void textBoxStartChainage_Validated(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (CurrentAlignment.MeasurementMode == MeasurementMode.Imperial)
                {
                    if (!Utils.Equals(CurrentAlignment.StartChainageImperial, textBoxStartChainage.Value))
                    {
                        CurrentAlignment.StartChainageImperial = textBoxStartChainage.Value;
                        CurrentAlignment.IsModified = true;
                        CurrentAlignment.RecalculateCurrentDirection();
                    }
                }
                else
                {
                    if (!Utils.Equals(CurrentAlignment.StartChainage, textBoxStartChainage.Value))
                    {
                        CurrentAlignment.StartChainage = textBoxStartChainage.Value;
                        CurrentAlignment.IsModified = true;
                        CurrentAlignment.RecalculateCurrentDirection();
                    }
                }
            }
        }


        /// <summary>
        /// Writes a new LCS margin and recalculates the current direction. A confirmation prompt
        /// appears only when the stored margin is exactly 5 and is being changed; moving from 6 to
        /// 7, for example, asks nothing.
        /// </summary>
        private void textBoxLcsMargin_Validated(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                if (CurrentAlignment.LimitingCurveSpeedMargin != textBoxLcsMargin.Value)
                {
                    // Confirm the change if the value is not 5.
                    if (Utils.Equals(CurrentAlignment.LimitingCurveSpeedMargin, 5d) && MessageBox.Show("Are you sure you want to apply an LCS margin other than the standard 5km/h ?", "Confirm Non Standard Margin", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Restore the textbox to display 5
                        textBoxLcsMargin.Text = "5";
                        // Answering No writes "5" back into the box and leaves the alignment's
                        // margin at 5.
                        return;
                    }

                    CurrentAlignment.LimitingCurveSpeedMargin = textBoxLcsMargin.Value;
                    CurrentAlignment.IsModified = true;
                    CurrentAlignment.RecalculateCurrentDirection();
                }
            }
        }

        #endregion Alignment event handlers


        #region Schematic event handlers

        /// <summary>
        /// Clearing the reference lets the next Show Schematic command create a new window instead
        /// of using a disposed one.
        /// </summary>
        private void SchematicForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SchematicForm = null;
        }


        /// <summary>
        /// Passes the check state to the alignment, which may keep transitions shown regardless. In
        /// that case the box is forced back to checked with this handler detached, so the
        /// correction does not call it again. An open schematic is then redrawn.
        /// </summary>
        private void checkBoxShowTransitions_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.ShowTransitions = checkBoxShowTransitions.Checked;

                // Update possible corrections to the setting value
                if (checkBoxShowTransitions.Checked != CurrentAlignment.ShowTransitions)
                {
                    checkBoxShowTransitions.CheckedChanged -= checkBoxShowTransitions_CheckedChanged;
                    checkBoxShowTransitions.Checked = true;
                    checkBoxShowTransitions.CheckedChanged += checkBoxShowTransitions_CheckedChanged;
                }

                if (SchematicForm != null)
                {
                    SchematicForm.Draw();
                }
            }
        }


        /// <summary>
        /// These three options are passed straight to the alignment and do not mark it modified
        /// here.
        /// </summary>
        private void checkBoxShowSpeedGradient_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.ShowSpeedGradient = checkBoxShowSpeedGradient.Checked;
            }
        }


        private void checkBoxShowRunningChainage_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.ShowRunningChainage = checkBoxShowRunningChainage.Checked;
            }
        }


        private void checkBoxAutoRowHeight_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                CurrentAlignment.AutoRowHeight = checkBoxAutoRowHeight.Checked;
            }
        }

        #endregion Schematic event handlers


        #region Details event handlers

        /// <summary>
        /// The designer limits the control to 0 through 3, so the int cast never truncates a
        /// fraction. Only a real change is written and recalculated, and the display precision is
        /// not treated as a data edit.
        /// </summary>
        private void numericUpDownLengthDecimals_ValueChanged(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Don't use currentAlignment.isModified property here, because
                // recalculation event handler raise a modified event
                if ((int)numericUpDownLengthDecimals.Value != CurrentAlignment.LengthDisplayDecimals)
                {
                    CurrentAlignment.LengthDisplayDecimals = (int)numericUpDownLengthDecimals.Value;
                    CurrentAlignment.RecalculateCurrentDirection();
                }
            }
        }

        #endregion Details event handlers


        #region Tools menu event handlers

        /// <summary>
        /// Runs when the Tools menu is clicked, and enables exactly one test command based on
        /// whether a workbook exists beside the .osr file. For example, "road.osr" is checked as
        /// "road_Test.xls": if it exists, Compare is enabled; if not, Make Test Workbook is.
        /// </summary>
        private void menuItemTools_Click(object sender, EventArgs e)
        {
            if (CurrentAlignment != null)
            {
                // Very lazy way to ensure the menu is enabled based
                // on the existence of 'TEST.xls'
                string workbookName = CurrentAlignment.FileSpec.Replace(".osr", "_Test.xls");
                if (File.Exists(workbookName))
                {
                    menuItemToolsTestWorkbook.Enabled = false;
                    menuItemToolsCompareValues.Enabled = true;
                }
                else
                {
                    menuItemToolsTestWorkbook.Enabled = true;
                    menuItemToolsCompareValues.Enabled = false;
                }
            }
        }


        /// <summary>
        /// Enables the move up and move down items according to the position
        ///   of the currently selected row.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // For 3 elements, Move Up is enabled on rows 1 and 2 and Move Down on rows 0 and 1;
            // with fewer than 2 elements, both stay off.
            contextMenuItemMoveUp.Enabled = (!In12D && CurrentAlignment != null && CurrentAlignment.CurrentElements.Count > 1 &&
                CurrentAlignment.GridView.CurrentRow.Index > 0);

            contextMenuItemMoveDown.Enabled = (!In12D && CurrentAlignment != null && CurrentAlignment.CurrentElements.Count > 1 &&
                CurrentAlignment.GridView.CurrentRow.Index < CurrentAlignment.CurrentElements.Count - 1);
        }

        #endregion Tools menu event handlers


        #region Keyboard event handlers

        /// <summary>
        /// KeyPreview is set on the form, so Enter reaches this handler while a panel text box has
        /// focus. The matching Validated handler is then called directly to apply the value without
        /// leaving the box. Those handlers ignore their arguments, so passing nulls is fine.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Invoke 'validated' event handler if the user presses 'Enter'
                if (ActiveControl == textBoxAlignmentName)
                {
                    this.textBoxAlignmentName_Validated(null, null);
                }
                else if (ActiveControl == textBoxApproachSpeed)
                {
                    this.textBoxApproachSpeed_Validated(null, null);
                }
                else if (ActiveControl == textBoxStartChainage)
                {
                    this.textBoxStartChainage_Validated(null, null);
                }
                else if (ActiveControl == textBoxLcsMargin)
                {
                    this.textBoxLcsMargin_Validated(null, null);
                }
            }
        }

        #endregion Keyboard event handlers

        #endregion Event handlers

    }
}
