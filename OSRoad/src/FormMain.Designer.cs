namespace Dalrinex.NorreRio.OSRoad
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExcelExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElement = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementAddCurveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementAddCurveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementAddStraight = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementAddTransition = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemElementDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCalculator = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCalculateCurve = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCalculateStraight = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCalculateLsc = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemShowSchematic = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemToolsTestWorkbook = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemToolsCompareValues = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panelAlignment = new System.Windows.Forms.Panel();
            this.checkBoxAutoRowHeight = new System.Windows.Forms.CheckBox();
            this.checkBoxShowRunningChainage = new System.Windows.Forms.CheckBox();
            this.checkBoxShowSpeedGradient = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownLengthDecimals = new System.Windows.Forms.NumericUpDown();
            this.checkBoxShowTransitions = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelStartChainageUnit = new System.Windows.Forms.Label();
            this.groupBoxMeasurements = new System.Windows.Forms.GroupBox();
            this.radioButtonBoth = new System.Windows.Forms.RadioButton();
            this.radioButtonImperial = new System.Windows.Forms.RadioButton();
            this.radioButtonMetric = new System.Windows.Forms.RadioButton();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.radioButtonBA = new System.Windows.Forms.RadioButton();
            this.radioButtonAB = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonNew = new System.Windows.Forms.ToolStripButton();
            this.buttonOpen = new System.Windows.Forms.ToolStripButton();
            this.buttonSave = new System.Windows.Forms.ToolStripButton();
            this.buttonClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonPrint = new System.Windows.Forms.ToolStripButton();
            this.buttonPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonExcel = new System.Windows.Forms.ToolStripButton();
            this.buttonShowSchematic = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonDeveloperTest = new System.Windows.Forms.ToolStripButton();
            this.buttonDeveloperCopy = new System.Windows.Forms.ToolStripButton();
            this.buttonHelp = new System.Windows.Forms.ToolStripButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxAlignmentName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemInsertCurveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemInsertCurveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemInsertStraight = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemInsertTransition = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabelMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelModified = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelInvalidAlignment = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelIn12d = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelTimer = new System.Windows.Forms.ToolStripStatusLabel();
            this.textBoxLcsMargin = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxApproachSpeed = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.textBoxStartChainage = new Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox();
            this.mainMenu.SuspendLayout();
            this.panelAlignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLengthDecimals)).BeginInit();
            this.groupBoxMeasurements.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemElement,
            this.menuItemTools,
            this.menuItemHelp});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(876, 24);
            this.mainMenu.TabIndex = 2;
            this.mainMenu.Text = "MenuStrip2";
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNew,
            this.menuItemOpen,
            this.menuItemClose,
            this.toolStripSeparator7,
            this.menuItemSave,
            this.menuItemSaveAs,
            this.toolStripSeparator9,
            this.menuItemPrintPreview,
            this.menuItemPrint,
            this.toolStripSeparator3,
            this.menuItemExcelExport,
            this.toolStripSeparator11,
            this.menuItemExit});
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.Size = new System.Drawing.Size(35, 20);
            this.menuItemFile.Text = "&File";
            // 
            // menuItemNew
            // 
            this.menuItemNew.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Document;
            this.menuItemNew.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemNew.Name = "menuItemNew";
            this.menuItemNew.Size = new System.Drawing.Size(147, 22);
            this.menuItemNew.Text = "&New...";
            this.menuItemNew.ToolTipText = "Make a new alignment";
            this.menuItemNew.Click += new System.EventHandler(this.CommandFileNew_Click);
            // 
            // menuItemOpen
            // 
            this.menuItemOpen.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.OpenFolder;
            this.menuItemOpen.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemOpen.Name = "menuItemOpen";
            this.menuItemOpen.Size = new System.Drawing.Size(147, 22);
            this.menuItemOpen.Text = "&Open...";
            this.menuItemOpen.ToolTipText = "Load and existing alignment file";
            this.menuItemOpen.Click += new System.EventHandler(this.CommandFileOpen_Click);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Refresh_Cancel;
            this.menuItemClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuItemClose.Name = "menuItemClose";
            this.menuItemClose.Size = new System.Drawing.Size(147, 22);
            this.menuItemClose.Text = "&Close";
            this.menuItemClose.ToolTipText = "Close current alignment file";
            this.menuItemClose.Click += new System.EventHandler(this.CommandFileClose_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(144, 6);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Save;
            this.menuItemSave.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemSave.Name = "menuItemSave";
            this.menuItemSave.Size = new System.Drawing.Size(147, 22);
            this.menuItemSave.Text = "&Save";
            this.menuItemSave.ToolTipText = "Save the current alignment file";
            this.menuItemSave.Click += new System.EventHandler(this.CommandFileSave_Click);
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Name = "menuItemSaveAs";
            this.menuItemSaveAs.Size = new System.Drawing.Size(147, 22);
            this.menuItemSaveAs.Text = "Save &As...";
            this.menuItemSaveAs.Click += new System.EventHandler(this.CommandFileSaveAs_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(144, 6);
            // 
            // menuItemPrintPreview
            // 
            this.menuItemPrintPreview.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.PrintPreview;
            this.menuItemPrintPreview.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemPrintPreview.Name = "menuItemPrintPreview";
            this.menuItemPrintPreview.Size = new System.Drawing.Size(147, 22);
            this.menuItemPrintPreview.Text = "Print Pre&view";
            this.menuItemPrintPreview.Click += new System.EventHandler(this.CommandFilePrintPreview_Click);
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Print;
            this.menuItemPrint.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemPrint.Name = "menuItemPrint";
            this.menuItemPrint.Size = new System.Drawing.Size(147, 22);
            this.menuItemPrint.Text = "&Print...";
            this.menuItemPrint.Click += new System.EventHandler(this.CommandFilePrint_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(144, 6);
            // 
            // menuItemExcelExport
            // 
            this.menuItemExcelExport.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Excel;
            this.menuItemExcelExport.Name = "menuItemExcelExport";
            this.menuItemExcelExport.Size = new System.Drawing.Size(147, 22);
            this.menuItemExcelExport.Text = "&Export to Excel";
            this.menuItemExcelExport.ToolTipText = "Create an Excel workbook containing the current alignment";
            this.menuItemExcelExport.Click += new System.EventHandler(this.CommandExportToExcel_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(144, 6);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size(147, 22);
            this.menuItemExit.Text = "E&xit";
            this.menuItemExit.Click += new System.EventHandler(this.CommandFileExit_Click);
            // 
            // menuItemElement
            // 
            this.menuItemElement.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemElementAdd,
            this.menuItemElementEdit,
            this.menuItemElementDelete});
            this.menuItemElement.Name = "menuItemElement";
            this.menuItemElement.Size = new System.Drawing.Size(57, 20);
            this.menuItemElement.Text = "&Element";
            // 
            // menuItemElementAdd
            // 
            this.menuItemElementAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemElementAddCurveLeft,
            this.menuItemElementAddCurveRight,
            this.menuItemElementAddStraight,
            this.menuItemElementAddTransition});
            this.menuItemElementAdd.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.AddTable;
            this.menuItemElementAdd.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemElementAdd.Name = "menuItemElementAdd";
            this.menuItemElementAdd.Size = new System.Drawing.Size(152, 22);
            this.menuItemElementAdd.Text = "Append";
            this.menuItemElementAdd.ToolTipText = "Add a new element to the end of  the list";
            // 
            // menuItemElementAddCurveLeft
            // 
            this.menuItemElementAddCurveLeft.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuItemElementAddCurveLeft.Name = "menuItemElementAddCurveLeft";
            this.menuItemElementAddCurveLeft.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.menuItemElementAddCurveLeft.Size = new System.Drawing.Size(182, 22);
            this.menuItemElementAddCurveLeft.Text = "Curve Left...";
            this.menuItemElementAddCurveLeft.Click += new System.EventHandler(this.CommandAddCurveLeft_Click);
            // 
            // menuItemElementAddCurveRight
            // 
            this.menuItemElementAddCurveRight.Name = "menuItemElementAddCurveRight";
            this.menuItemElementAddCurveRight.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.menuItemElementAddCurveRight.Size = new System.Drawing.Size(182, 22);
            this.menuItemElementAddCurveRight.Text = "Curve Right...";
            this.menuItemElementAddCurveRight.Click += new System.EventHandler(this.CommandAddCurveRight_Click);
            // 
            // menuItemElementAddStraight
            // 
            this.menuItemElementAddStraight.Name = "menuItemElementAddStraight";
            this.menuItemElementAddStraight.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuItemElementAddStraight.Size = new System.Drawing.Size(182, 22);
            this.menuItemElementAddStraight.Text = "Straight...";
            this.menuItemElementAddStraight.Click += new System.EventHandler(this.CommandAddStraight_Click);
            // 
            // menuItemElementAddTransition
            // 
            this.menuItemElementAddTransition.Name = "menuItemElementAddTransition";
            this.menuItemElementAddTransition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.menuItemElementAddTransition.Size = new System.Drawing.Size(182, 22);
            this.menuItemElementAddTransition.Text = "Transition...";
            this.menuItemElementAddTransition.Click += new System.EventHandler(this.CommandAddTransition_Click);
            // 
            // menuItemElementEdit
            // 
            this.menuItemElementEdit.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.EditTable;
            this.menuItemElementEdit.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemElementEdit.Name = "menuItemElementEdit";
            this.menuItemElementEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.menuItemElementEdit.Size = new System.Drawing.Size(152, 22);
            this.menuItemElementEdit.Text = "Edit...";
            this.menuItemElementEdit.ToolTipText = "Edit the selected element";
            this.menuItemElementEdit.Click += new System.EventHandler(this.CommandElementEdit_Click);
            // 
            // menuItemElementDelete
            // 
            this.menuItemElementDelete.AutoToolTip = true;
            this.menuItemElementDelete.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.delete;
            this.menuItemElementDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuItemElementDelete.Name = "menuItemElementDelete";
            this.menuItemElementDelete.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.menuItemElementDelete.Size = new System.Drawing.Size(152, 22);
            this.menuItemElementDelete.Text = "Delete";
            this.menuItemElementDelete.ToolTipText = "Delete the selected element";
            this.menuItemElementDelete.Click += new System.EventHandler(this.CommandElementDelete_Click);
            // 
            // menuItemTools
            // 
            this.menuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCalculator,
            this.menuItemShowSchematic,
            this.menuItemToolsTestWorkbook,
            this.menuItemToolsCompareValues});
            this.menuItemTools.Name = "menuItemTools";
            this.menuItemTools.Size = new System.Drawing.Size(44, 20);
            this.menuItemTools.Text = "&Tools";
            this.menuItemTools.Click += new System.EventHandler(this.menuItemTools_Click);
            // 
            // menuItemCalculator
            // 
            this.menuItemCalculator.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCalculateCurve,
            this.menuItemCalculateStraight,
            this.menuItemCalculateLsc});
            this.menuItemCalculator.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Calculator;
            this.menuItemCalculator.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemCalculator.Name = "menuItemCalculator";
            this.menuItemCalculator.Size = new System.Drawing.Size(182, 22);
            this.menuItemCalculator.Text = "&Calculator";
            // 
            // menuItemCalculateCurve
            // 
            this.menuItemCalculateCurve.Name = "menuItemCalculateCurve";
            this.menuItemCalculateCurve.Size = new System.Drawing.Size(209, 22);
            this.menuItemCalculateCurve.Text = "&Curve Departure Speed...";
            this.menuItemCalculateCurve.Click += new System.EventHandler(this.CommandCalculateCurve_Click);
            // 
            // menuItemCalculateStraight
            // 
            this.menuItemCalculateStraight.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.menuItemCalculateStraight.Name = "menuItemCalculateStraight";
            this.menuItemCalculateStraight.Size = new System.Drawing.Size(209, 22);
            this.menuItemCalculateStraight.Text = "&Straight Departure Speed...";
            this.menuItemCalculateStraight.Click += new System.EventHandler(this.CommandCalculateStraight_Click);
            // 
            // menuItemCalculateLsc
            // 
            this.menuItemCalculateLsc.Name = "menuItemCalculateLsc";
            this.menuItemCalculateLsc.Size = new System.Drawing.Size(209, 22);
            this.menuItemCalculateLsc.Text = "&Limiting Curve Speed...";
            this.menuItemCalculateLsc.Click += new System.EventHandler(this.CommandCalculateLcs_Click);
            // 
            // menuItemShowSchematic
            // 
            this.menuItemShowSchematic.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.TurnAhead;
            this.menuItemShowSchematic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuItemShowSchematic.Name = "menuItemShowSchematic";
            this.menuItemShowSchematic.Size = new System.Drawing.Size(182, 22);
            this.menuItemShowSchematic.Text = "&Show Schematic...";
            this.menuItemShowSchematic.ToolTipText = "Show schematic diagram";
            this.menuItemShowSchematic.Click += new System.EventHandler(this.CommandShowSchematic_Click);
            // 
            // menuItemToolsTestWorkbook
            // 
            this.menuItemToolsTestWorkbook.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Task;
            this.menuItemToolsTestWorkbook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuItemToolsTestWorkbook.Name = "menuItemToolsTestWorkbook";
            this.menuItemToolsTestWorkbook.Size = new System.Drawing.Size(182, 22);
            this.menuItemToolsTestWorkbook.Text = "Make Test &Workbook";
            this.menuItemToolsTestWorkbook.ToolTipText = "Create a workbook for future regression tests";
            this.menuItemToolsTestWorkbook.Click += new System.EventHandler(this.CommandMakeTestWorkbook_Click);
            // 
            // menuItemToolsCompareValues
            // 
            this.menuItemToolsCompareValues.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.SuccessComplete;
            this.menuItemToolsCompareValues.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemToolsCompareValues.Name = "menuItemToolsCompareValues";
            this.menuItemToolsCompareValues.Size = new System.Drawing.Size(182, 22);
            this.menuItemToolsCompareValues.Text = "Compare Model &Values";
            this.menuItemToolsCompareValues.ToolTipText = "Compare current values to the test workbook values";
            this.menuItemToolsCompareValues.Click += new System.EventHandler(this.CommandCompareModelValues_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemHelpContents,
            this.menuItemHelpAbout});
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Size = new System.Drawing.Size(40, 20);
            this.menuItemHelp.Text = "&Help";
            // 
            // menuItemHelpContents
            // 
            this.menuItemHelpContents.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Help;
            this.menuItemHelpContents.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuItemHelpContents.Name = "menuItemHelpContents";
            this.menuItemHelpContents.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.menuItemHelpContents.Size = new System.Drawing.Size(162, 22);
            this.menuItemHelpContents.Text = "&Contents";
            this.menuItemHelpContents.Click += new System.EventHandler(this.CommandHelpContents_Click);
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemHelpAbout.Name = "menuItemHelpAbout";
            this.menuItemHelpAbout.Size = new System.Drawing.Size(162, 22);
            this.menuItemHelpAbout.Text = "&About OSRoad";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.CommandHelpAbout_Click);
            // 
            // panelAlignment
            // 
            this.panelAlignment.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelAlignment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAlignment.Controls.Add(this.checkBoxAutoRowHeight);
            this.panelAlignment.Controls.Add(this.checkBoxShowRunningChainage);
            this.panelAlignment.Controls.Add(this.checkBoxShowSpeedGradient);
            this.panelAlignment.Controls.Add(this.label5);
            this.panelAlignment.Controls.Add(this.numericUpDownLengthDecimals);
            this.panelAlignment.Controls.Add(this.checkBoxShowTransitions);
            this.panelAlignment.Controls.Add(this.label6);
            this.panelAlignment.Controls.Add(this.labelStartChainageUnit);
            this.panelAlignment.Controls.Add(this.groupBoxMeasurements);
            this.panelAlignment.Controls.Add(this.groupBoxDirection);
            this.panelAlignment.Controls.Add(this.textBoxLcsMargin);
            this.panelAlignment.Controls.Add(this.label3);
            this.panelAlignment.Controls.Add(this.mainToolStrip);
            this.panelAlignment.Controls.Add(this.label7);
            this.panelAlignment.Controls.Add(this.textBoxApproachSpeed);
            this.panelAlignment.Controls.Add(this.label4);
            this.panelAlignment.Controls.Add(this.textBoxStartChainage);
            this.panelAlignment.Controls.Add(this.label2);
            this.panelAlignment.Controls.Add(this.textBoxAlignmentName);
            this.panelAlignment.Controls.Add(this.label1);
            this.panelAlignment.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAlignment.Location = new System.Drawing.Point(0, 24);
            this.panelAlignment.Name = "panelAlignment";
            this.panelAlignment.Size = new System.Drawing.Size(876, 119);
            this.panelAlignment.TabIndex = 3;
            // 
            // checkBoxAutoRowHeight
            // 
            this.checkBoxAutoRowHeight.AutoSize = true;
            this.checkBoxAutoRowHeight.Location = new System.Drawing.Point(704, 84);
            this.checkBoxAutoRowHeight.Name = "checkBoxAutoRowHeight";
            this.checkBoxAutoRowHeight.Size = new System.Drawing.Size(107, 17);
            this.checkBoxAutoRowHeight.TabIndex = 46;
            this.checkBoxAutoRowHeight.Text = "Auto Row Height";
            this.checkBoxAutoRowHeight.UseVisualStyleBackColor = true;
            this.checkBoxAutoRowHeight.CheckedChanged += new System.EventHandler(this.checkBoxAutoRowHeight_CheckedChanged);
            // 
            // checkBoxShowRunningChainage
            // 
            this.checkBoxShowRunningChainage.AutoSize = true;
            this.checkBoxShowRunningChainage.Location = new System.Drawing.Point(704, 67);
            this.checkBoxShowRunningChainage.Name = "checkBoxShowRunningChainage";
            this.checkBoxShowRunningChainage.Size = new System.Drawing.Size(144, 17);
            this.checkBoxShowRunningChainage.TabIndex = 45;
            this.checkBoxShowRunningChainage.Text = "Show Running Chainage";
            this.checkBoxShowRunningChainage.UseVisualStyleBackColor = true;
            this.checkBoxShowRunningChainage.CheckedChanged += new System.EventHandler(this.checkBoxShowRunningChainage_CheckedChanged);
            // 
            // checkBoxShowSpeedGradient
            // 
            this.checkBoxShowSpeedGradient.AutoSize = true;
            this.checkBoxShowSpeedGradient.Location = new System.Drawing.Point(568, 84);
            this.checkBoxShowSpeedGradient.Name = "checkBoxShowSpeedGradient";
            this.checkBoxShowSpeedGradient.Size = new System.Drawing.Size(130, 17);
            this.checkBoxShowSpeedGradient.TabIndex = 44;
            this.checkBoxShowSpeedGradient.Text = "Show Speed Gradient";
            this.checkBoxShowSpeedGradient.UseVisualStyleBackColor = true;
            this.checkBoxShowSpeedGradient.CheckedChanged += new System.EventHandler(this.checkBoxShowSpeedGradient_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(564, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 43;
            this.label5.Text = "Length Decimals:";
            // 
            // numericUpDownLengthDecimals
            // 
            this.numericUpDownLengthDecimals.Location = new System.Drawing.Point(656, 32);
            this.numericUpDownLengthDecimals.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownLengthDecimals.Name = "numericUpDownLengthDecimals";
            this.numericUpDownLengthDecimals.Size = new System.Drawing.Size(33, 20);
            this.numericUpDownLengthDecimals.TabIndex = 42;
            this.numericUpDownLengthDecimals.ValueChanged += new System.EventHandler(this.numericUpDownLengthDecimals_ValueChanged);
            // 
            // checkBoxShowTransitions
            // 
            this.checkBoxShowTransitions.AutoSize = true;
            this.checkBoxShowTransitions.Location = new System.Drawing.Point(568, 67);
            this.checkBoxShowTransitions.Name = "checkBoxShowTransitions";
            this.checkBoxShowTransitions.Size = new System.Drawing.Size(107, 17);
            this.checkBoxShowTransitions.TabIndex = 41;
            this.checkBoxShowTransitions.Text = "Show Transitions";
            this.checkBoxShowTransitions.UseVisualStyleBackColor = true;
            this.checkBoxShowTransitions.CheckedChanged += new System.EventHandler(this.checkBoxShowTransitions_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(518, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 40;
            this.label6.Text = "km/h";
            // 
            // labelStartChainageUnit
            // 
            this.labelStartChainageUnit.AutoSize = true;
            this.labelStartChainageUnit.Location = new System.Drawing.Point(181, 88);
            this.labelStartChainageUnit.Name = "labelStartChainageUnit";
            this.labelStartChainageUnit.Size = new System.Drawing.Size(15, 13);
            this.labelStartChainageUnit.TabIndex = 39;
            this.labelStartChainageUnit.Text = "m";
            // 
            // groupBoxMeasurements
            // 
            this.groupBoxMeasurements.Controls.Add(this.radioButtonBoth);
            this.groupBoxMeasurements.Controls.Add(this.radioButtonImperial);
            this.groupBoxMeasurements.Controls.Add(this.radioButtonMetric);
            this.groupBoxMeasurements.Location = new System.Drawing.Point(362, 62);
            this.groupBoxMeasurements.Name = "groupBoxMeasurements";
            this.groupBoxMeasurements.Size = new System.Drawing.Size(189, 43);
            this.groupBoxMeasurements.TabIndex = 5;
            this.groupBoxMeasurements.TabStop = false;
            this.groupBoxMeasurements.Text = "Measurements";
            // 
            // radioButtonBoth
            // 
            this.radioButtonBoth.AutoSize = true;
            this.radioButtonBoth.Location = new System.Drawing.Point(139, 20);
            this.radioButtonBoth.Name = "radioButtonBoth";
            this.radioButtonBoth.Size = new System.Drawing.Size(47, 17);
            this.radioButtonBoth.TabIndex = 2;
            this.radioButtonBoth.Text = "Both";
            this.radioButtonBoth.UseVisualStyleBackColor = true;
            this.radioButtonBoth.CheckedChanged += new System.EventHandler(this.MeasurementRadioButton_CheckedChanged);
            // 
            // radioButtonImperial
            // 
            this.radioButtonImperial.AutoSize = true;
            this.radioButtonImperial.Location = new System.Drawing.Point(69, 20);
            this.radioButtonImperial.Name = "radioButtonImperial";
            this.radioButtonImperial.Size = new System.Drawing.Size(61, 17);
            this.radioButtonImperial.TabIndex = 1;
            this.radioButtonImperial.Text = "Imperial";
            this.radioButtonImperial.UseVisualStyleBackColor = true;
            this.radioButtonImperial.CheckedChanged += new System.EventHandler(this.MeasurementRadioButton_CheckedChanged);
            // 
            // radioButtonMetric
            // 
            this.radioButtonMetric.AutoSize = true;
            this.radioButtonMetric.Checked = true;
            this.radioButtonMetric.Location = new System.Drawing.Point(7, 20);
            this.radioButtonMetric.Name = "radioButtonMetric";
            this.radioButtonMetric.Size = new System.Drawing.Size(54, 17);
            this.radioButtonMetric.TabIndex = 0;
            this.radioButtonMetric.TabStop = true;
            this.radioButtonMetric.Text = "Metric";
            this.radioButtonMetric.UseVisualStyleBackColor = true;
            this.radioButtonMetric.CheckedChanged += new System.EventHandler(this.MeasurementRadioButton_CheckedChanged);
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Controls.Add(this.radioButtonBA);
            this.groupBoxDirection.Controls.Add(this.radioButtonAB);
            this.groupBoxDirection.Location = new System.Drawing.Point(211, 62);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new System.Drawing.Size(133, 43);
            this.groupBoxDirection.TabIndex = 4;
            this.groupBoxDirection.TabStop = false;
            this.groupBoxDirection.Text = "Direction";
            // 
            // radioButtonBA
            // 
            this.radioButtonBA.AutoSize = true;
            this.radioButtonBA.Location = new System.Drawing.Point(76, 20);
            this.radioButtonBA.Name = "radioButtonBA";
            this.radioButtonBA.Size = new System.Drawing.Size(54, 17);
            this.radioButtonBA.TabIndex = 1;
            this.radioButtonBA.Text = "B to A";
            this.radioButtonBA.UseVisualStyleBackColor = true;
            // 
            // radioButtonAB
            // 
            this.radioButtonAB.AutoSize = true;
            this.radioButtonAB.Checked = true;
            this.radioButtonAB.Location = new System.Drawing.Point(7, 20);
            this.radioButtonAB.Name = "radioButtonAB";
            this.radioButtonAB.Size = new System.Drawing.Size(54, 17);
            this.radioButtonAB.TabIndex = 0;
            this.radioButtonAB.TabStop = true;
            this.radioButtonAB.Text = "A to B";
            this.radioButtonAB.UseVisualStyleBackColor = true;
            this.radioButtonAB.CheckedChanged += new System.EventHandler(this.radioButtonAB_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(416, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "LCS Margin:";
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.BackColor = System.Drawing.Color.WhiteSmoke;
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator8,
            this.buttonNew,
            this.buttonOpen,
            this.buttonSave,
            this.buttonClose,
            this.toolStripSeparator6,
            this.buttonPrint,
            this.buttonPrintPreview,
            this.ToolStripSeparator1,
            this.buttonExcel,
            this.buttonShowSchematic,
            this.toolStripSeparator2,
            this.buttonDeveloperTest,
            this.buttonDeveloperCopy,
            this.buttonHelp});
            this.mainToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mainToolStrip.Size = new System.Drawing.Size(874, 25);
            this.mainToolStrip.TabIndex = 25;
            this.mainToolStrip.Text = "Close current file";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonNew
            // 
            this.buttonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonNew.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Document;
            this.buttonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(23, 22);
            this.buttonNew.ToolTipText = "Make a new alignment";
            this.buttonNew.Click += new System.EventHandler(this.CommandFileNew_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonOpen.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.OpenFolder;
            this.buttonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(23, 22);
            this.buttonOpen.ToolTipText = "Load an existing alignment file";
            this.buttonOpen.Click += new System.EventHandler(this.CommandFileOpen_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonSave.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Save;
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(23, 22);
            this.buttonSave.ToolTipText = "Save the current alignment file";
            this.buttonSave.Click += new System.EventHandler(this.CommandFileSave_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonClose.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Refresh_Cancel;
            this.buttonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(23, 22);
            this.buttonClose.ToolTipText = "Close current alignment file";
            this.buttonClose.Click += new System.EventHandler(this.CommandFileClose_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonPrint
            // 
            this.buttonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonPrint.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Print;
            this.buttonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(23, 22);
            this.buttonPrint.ToolTipText = "Print the current direction";
            this.buttonPrint.Click += new System.EventHandler(this.CommandFilePrint_Click);
            // 
            // buttonPrintPreview
            // 
            this.buttonPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonPrintPreview.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.PrintPreview;
            this.buttonPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonPrintPreview.Name = "buttonPrintPreview";
            this.buttonPrintPreview.Size = new System.Drawing.Size(23, 22);
            this.buttonPrintPreview.ToolTipText = "Print preview the current direction";
            this.buttonPrintPreview.Click += new System.EventHandler(this.CommandFilePrintPreview_Click);
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonExcel
            // 
            this.buttonExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonExcel.Image = ((System.Drawing.Image)(resources.GetObject("buttonExcel.Image")));
            this.buttonExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonExcel.Name = "buttonExcel";
            this.buttonExcel.Size = new System.Drawing.Size(23, 22);
            this.buttonExcel.ToolTipText = "Create a workbook containing the current alignment";
            this.buttonExcel.Click += new System.EventHandler(this.CommandExportToExcel_Click);
            // 
            // buttonShowSchematic
            // 
            this.buttonShowSchematic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonShowSchematic.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.TurnAhead;
            this.buttonShowSchematic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonShowSchematic.Name = "buttonShowSchematic";
            this.buttonShowSchematic.Size = new System.Drawing.Size(23, 22);
            this.buttonShowSchematic.ToolTipText = "Show schematic diagram";
            this.buttonShowSchematic.Click += new System.EventHandler(this.CommandShowSchematic_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // buttonDeveloperTest
            // 
            this.buttonDeveloperTest.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonDeveloperTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeveloperTest.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.gear_32;
            this.buttonDeveloperTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonDeveloperTest.Name = "buttonDeveloperTest";
            this.buttonDeveloperTest.Size = new System.Drawing.Size(23, 22);
            this.buttonDeveloperTest.Text = "Development Test Button";
            this.buttonDeveloperTest.Click += new System.EventHandler(this.CommandDeveloperTest_Click);
            // 
            // buttonDeveloperCopy
            // 
            this.buttonDeveloperCopy.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonDeveloperCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeveloperCopy.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Zoom;
            this.buttonDeveloperCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonDeveloperCopy.Name = "buttonDeveloperCopy";
            this.buttonDeveloperCopy.Size = new System.Drawing.Size(23, 22);
            this.buttonDeveloperCopy.ToolTipText = "Copy details of all elements to clipboard (suggest paste into excel)";
            this.buttonDeveloperCopy.Click += new System.EventHandler(this.buttonDeveloperCopy_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonHelp.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.Help;
            this.buttonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(23, 22);
            this.buttonHelp.Text = "Help Contents";
            this.buttonHelp.Click += new System.EventHandler(this.CommandHelpContents_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(154, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "km/h";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Approach Speed:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Start Chainage:";
            // 
            // textBoxAlignmentName
            // 
            this.textBoxAlignmentName.Location = new System.Drawing.Point(104, 32);
            this.textBoxAlignmentName.MaxLength = 200;
            this.textBoxAlignmentName.Name = "textBoxAlignmentName";
            this.textBoxAlignmentName.Size = new System.Drawing.Size(290, 20);
            this.textBoxAlignmentName.TabIndex = 0;
            this.textBoxAlignmentName.Validated += new System.EventHandler(this.textBoxAlignmentName_Validated);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Alignment Name:";
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.HotTrack = true;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(876, 389);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemInsert,
            this.contextMenuItemEdit,
            this.contextMenuItemDelete,
            this.toolStripSeparator4,
            this.contextMenuItemMoveUp,
            this.contextMenuItemMoveDown});
            this.contextMenu.Name = "contextMenuStrip1";
            this.contextMenu.Size = new System.Drawing.Size(153, 120);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // contextMenuItemInsert
            // 
            this.contextMenuItemInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemInsertCurveLeft,
            this.contextMenuItemInsertCurveRight,
            this.contextMenuItemInsertStraight,
            this.contextMenuItemInsertTransition});
            this.contextMenuItemInsert.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.AddTable;
            this.contextMenuItemInsert.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.contextMenuItemInsert.Name = "contextMenuItemInsert";
            this.contextMenuItemInsert.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.contextMenuItemInsert.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemInsert.Text = "Insert";
            this.contextMenuItemInsert.ToolTipText = "Insert a new element at the current row";
            // 
            // contextMenuItemInsertCurveLeft
            // 
            this.contextMenuItemInsertCurveLeft.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.contextMenuItemInsertCurveLeft.Name = "contextMenuItemInsertCurveLeft";
            this.contextMenuItemInsertCurveLeft.Size = new System.Drawing.Size(143, 22);
            this.contextMenuItemInsertCurveLeft.Text = "Curve Left...";
            this.contextMenuItemInsertCurveLeft.Click += new System.EventHandler(this.CommandInsertCurveLeft_Click);
            // 
            // contextMenuItemInsertCurveRight
            // 
            this.contextMenuItemInsertCurveRight.Name = "contextMenuItemInsertCurveRight";
            this.contextMenuItemInsertCurveRight.Size = new System.Drawing.Size(143, 22);
            this.contextMenuItemInsertCurveRight.Text = "Curve Right...";
            this.contextMenuItemInsertCurveRight.Click += new System.EventHandler(this.CommandInsertCurveRight_Click);
            // 
            // contextMenuItemInsertStraight
            // 
            this.contextMenuItemInsertStraight.Name = "contextMenuItemInsertStraight";
            this.contextMenuItemInsertStraight.Size = new System.Drawing.Size(143, 22);
            this.contextMenuItemInsertStraight.Text = "Straight...";
            this.contextMenuItemInsertStraight.Click += new System.EventHandler(this.CommandInsertStraight_Click);
            // 
            // contextMenuItemInsertTransition
            // 
            this.contextMenuItemInsertTransition.Name = "contextMenuItemInsertTransition";
            this.contextMenuItemInsertTransition.Size = new System.Drawing.Size(143, 22);
            this.contextMenuItemInsertTransition.Text = "Transition...";
            this.contextMenuItemInsertTransition.Click += new System.EventHandler(this.CommandInsertTransition_Click);
            // 
            // contextMenuItemEdit
            // 
            this.contextMenuItemEdit.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.EditTable;
            this.contextMenuItemEdit.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.contextMenuItemEdit.Name = "contextMenuItemEdit";
            this.contextMenuItemEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.contextMenuItemEdit.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemEdit.Text = "Edit...";
            this.contextMenuItemEdit.ToolTipText = "Edit the selected element";
            this.contextMenuItemEdit.Click += new System.EventHandler(this.CommandElementEdit_Click);
            // 
            // contextMenuItemDelete
            // 
            this.contextMenuItemDelete.AutoToolTip = true;
            this.contextMenuItemDelete.Image = global::Dalrinex.NorreRio.OSRoad.Properties.Resources.delete;
            this.contextMenuItemDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.contextMenuItemDelete.Name = "contextMenuItemDelete";
            this.contextMenuItemDelete.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.contextMenuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemDelete.Text = "Delete";
            this.contextMenuItemDelete.ToolTipText = "Delete the selected element";
            this.contextMenuItemDelete.Click += new System.EventHandler(this.CommandElementDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(149, 6);
            // 
            // contextMenuItemMoveUp
            // 
            this.contextMenuItemMoveUp.AutoToolTip = true;
            this.contextMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("contextMenuItemMoveUp.Image")));
            this.contextMenuItemMoveUp.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.contextMenuItemMoveUp.Name = "contextMenuItemMoveUp";
            this.contextMenuItemMoveUp.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemMoveUp.Text = "Move Up";
            this.contextMenuItemMoveUp.ToolTipText = "Move the seleceted element up the list";
            this.contextMenuItemMoveUp.Click += new System.EventHandler(this.CommandElementMoveUp_Click);
            // 
            // contextMenuItemMoveDown
            // 
            this.contextMenuItemMoveDown.AutoToolTip = true;
            this.contextMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("contextMenuItemMoveDown.Image")));
            this.contextMenuItemMoveDown.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.contextMenuItemMoveDown.Name = "contextMenuItemMoveDown";
            this.contextMenuItemMoveDown.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemMoveDown.Text = "Move Down";
            this.contextMenuItemMoveDown.ToolTipText = "Move the selected element down the list";
            this.contextMenuItemMoveDown.Click += new System.EventHandler(this.CommandElementMoveDown_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Silver;
            this.panel2.Controls.Add(this.tabControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 143);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(876, 389);
            this.panel2.TabIndex = 4;
            // 
            // statusStrip
            // 
            this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelMessage,
            this.statusLabelModified,
            this.statusLabelInvalidAlignment,
            this.statusLabelIn12d,
            this.statusLabelTimer});
            this.statusStrip.Location = new System.Drawing.Point(0, 532);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(876, 24);
            this.statusStrip.TabIndex = 5;
            // 
            // statusLabelMessage
            // 
            this.statusLabelMessage.AutoSize = false;
            this.statusLabelMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabelMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelMessage.Name = "statusLabelMessage";
            this.statusLabelMessage.Size = new System.Drawing.Size(400, 19);
            this.statusLabelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusLabelModified
            // 
            this.statusLabelModified.AutoSize = false;
            this.statusLabelModified.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabelModified.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelModified.Enabled = false;
            this.statusLabelModified.Name = "statusLabelModified";
            this.statusLabelModified.Size = new System.Drawing.Size(59, 19);
            this.statusLabelModified.Text = "Modified";
            // 
            // statusLabelInvalidAlignment
            // 
            this.statusLabelInvalidAlignment.AutoSize = false;
            this.statusLabelInvalidAlignment.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabelInvalidAlignment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelInvalidAlignment.Enabled = false;
            this.statusLabelInvalidAlignment.ForeColor = System.Drawing.Color.Red;
            this.statusLabelInvalidAlignment.Name = "statusLabelInvalidAlignment";
            this.statusLabelInvalidAlignment.Size = new System.Drawing.Size(105, 19);
            this.statusLabelInvalidAlignment.Text = "Invalid Alignment";
            this.statusLabelInvalidAlignment.Visible = false;
            // 
            // statusLabelIn12d
            // 
            this.statusLabelIn12d.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabelIn12d.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelIn12d.Enabled = false;
            this.statusLabelIn12d.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusLabelIn12d.Name = "statusLabelIn12d";
            this.statusLabelIn12d.Size = new System.Drawing.Size(29, 19);
            this.statusLabelIn12d.Text = "12d";
            // 
            // statusLabelTimer
            // 
            this.statusLabelTimer.AutoSize = false;
            this.statusLabelTimer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabelTimer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelTimer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusLabelTimer.Name = "statusLabelTimer";
            this.statusLabelTimer.Size = new System.Drawing.Size(55, 19);
            this.statusLabelTimer.Text = "0000ms";
            // 
            // textBoxLcsMargin
            // 
            this.textBoxLcsMargin.AcceptsSign = false;
            this.textBoxLcsMargin.Format = null;
            this.textBoxLcsMargin.Location = new System.Drawing.Point(483, 32);
            this.textBoxLcsMargin.MaxLength = 1;
            this.textBoxLcsMargin.Name = "textBoxLcsMargin";
            this.textBoxLcsMargin.Size = new System.Drawing.Size(32, 20);
            this.textBoxLcsMargin.TabIndex = 3;
            this.textBoxLcsMargin.Validated += new System.EventHandler(this.textBoxLcsMargin_Validated);
            // 
            // textBoxApproachSpeed
            // 
            this.textBoxApproachSpeed.AcceptsDecimal = false;
            this.textBoxApproachSpeed.AcceptsSign = false;
            this.textBoxApproachSpeed.Format = null;
            this.textBoxApproachSpeed.Location = new System.Drawing.Point(104, 59);
            this.textBoxApproachSpeed.MaxLength = 3;
            this.textBoxApproachSpeed.Name = "textBoxApproachSpeed";
            this.textBoxApproachSpeed.Size = new System.Drawing.Size(48, 20);
            this.textBoxApproachSpeed.TabIndex = 1;
            this.textBoxApproachSpeed.Validated += new System.EventHandler(this.textBoxApproachSpeed_Validated);
            // 
            // textBoxStartChainage
            // 
            this.textBoxStartChainage.Format = "#######0.###";
            this.textBoxStartChainage.Location = new System.Drawing.Point(104, 85);
            this.textBoxStartChainage.MaxLength = 12;
            this.textBoxStartChainage.Name = "textBoxStartChainage";
            this.textBoxStartChainage.Size = new System.Drawing.Size(75, 20);
            this.textBoxStartChainage.TabIndex = 2;
            this.textBoxStartChainage.Validated += new System.EventHandler(this.textBoxStartChainage_Validated);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 556);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelAlignment);
            this.Controls.Add(this.mainMenu);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OSRoad  - Operating Speed Modeller";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.panelAlignment.ResumeLayout(false);
            this.panelAlignment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLengthDecimals)).EndInit();
            this.groupBoxMeasurements.ResumeLayout(false);
            this.groupBoxMeasurements.PerformLayout();
            this.groupBoxDirection.ResumeLayout(false);
            this.groupBoxDirection.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemNew;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem menuItemClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem menuItemSave;
        private System.Windows.Forms.ToolStripMenuItem menuItemSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem menuItemPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem menuItemExit;
        private System.Windows.Forms.ToolStripMenuItem menuItemTools;
        private System.Windows.Forms.ToolStripMenuItem menuItemCalculator;
        private System.Windows.Forms.ToolStripMenuItem menuItemCalculateCurve;
        private System.Windows.Forms.ToolStripMenuItem menuItemCalculateStraight;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelpAbout;
        private System.Windows.Forms.Panel panelAlignment;
        private System.Windows.Forms.GroupBox groupBoxDirection;
        private System.Windows.Forms.RadioButton radioButtonBA;
        private System.Windows.Forms.RadioButton radioButtonAB;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxLcsMargin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripButton buttonNew;
        private System.Windows.Forms.ToolStripButton buttonOpen;
        private System.Windows.Forms.ToolStripButton buttonSave;
        private System.Windows.Forms.ToolStripButton buttonPrint;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonHelp;
        private System.Windows.Forms.Label label7;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxApproachSpeed;
        private System.Windows.Forms.Label label4;
        private Dalrinex.NorreRio.OSRoadLibrary.NumericTextBox textBoxStartChainage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxAlignmentName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.GroupBox groupBoxMeasurements;
        private System.Windows.Forms.RadioButton radioButtonImperial;
        private System.Windows.Forms.RadioButton radioButtonMetric;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemMoveDown;
        private System.Windows.Forms.RadioButton radioButtonBoth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelStartChainageUnit;
        private System.Windows.Forms.ToolStripMenuItem menuItemShowSchematic;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelModified;
        private System.Windows.Forms.ToolStripButton buttonShowSchematic;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemInsertCurveLeft;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemInsertCurveRight;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemInsertStraight;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemInsertTransition;
        private System.Windows.Forms.CheckBox checkBoxShowTransitions;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownLengthDecimals;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton buttonExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItemExcelExport;
        private System.Windows.Forms.ToolStripMenuItem menuItemToolsTestWorkbook;
        private System.Windows.Forms.ToolStripMenuItem menuItemToolsCompareValues;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelMessage;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelInvalidAlignment;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelIn12d;
        private System.Windows.Forms.ToolStripButton buttonClose;
        private System.Windows.Forms.ToolStripButton buttonDeveloperTest;
        private System.Windows.Forms.ToolStripMenuItem menuItemElement;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementAdd;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementAddCurveLeft;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementAddCurveRight;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementAddStraight;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementAddTransition;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementEdit;
        private System.Windows.Forms.ToolStripMenuItem menuItemElementDelete;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelTimer;
        private System.Windows.Forms.CheckBox checkBoxShowSpeedGradient;
        private System.Windows.Forms.ToolStripMenuItem menuItemCalculateLsc;
        private System.Windows.Forms.CheckBox checkBoxShowRunningChainage;
        private System.Windows.Forms.ToolStripMenuItem menuItemPrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton buttonPrintPreview;
        private System.Windows.Forms.CheckBox checkBoxAutoRowHeight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton buttonDeveloperCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelpContents;
    }
}
