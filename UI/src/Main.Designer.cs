namespace UI
{
    partial class Main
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.ribbonControl1 = new DevComponents.DotNetBar.RibbonControl();
            this.ribbonPanel2 = new DevComponents.DotNetBar.RibbonPanel();
            this.rbSettings = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.cbLanguage = new DevComponents.DotNetBar.ComboBoxItem();
            this.rbExport = new DevComponents.DotNetBar.RibbonBar();
            this.btnExportToTXT = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportToCSV = new DevComponents.DotNetBar.ButtonItem();
            this.rbMain = new DevComponents.DotNetBar.RibbonBar();
            this.btnConnect = new DevComponents.DotNetBar.ButtonItem();
            this.btnDownloadHeader = new DevComponents.DotNetBar.ButtonItem();
            this.btnDataDownload = new DevComponents.DotNetBar.ButtonItem();
            this.btnDownloadEventLog = new DevComponents.DotNetBar.ButtonItem();
            this.btnAbout = new DevComponents.DotNetBar.ButtonItem();
            this.rtiFile = new DevComponents.DotNetBar.RibbonTabItem();
            this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSite4 = new DevComponents.DotNetBar.DockSite();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.DeviceBar = new DevComponents.DotNetBar.Bar();
            this.DeviceInfoPanelContainer = new DevComponents.DotNetBar.PanelDockContainer();
            this.DeviceDockContainerItem = new DevComponents.DotNetBar.DockContainerItem();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.MainPanelContainer = new DevComponents.DotNetBar.PanelEx();
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.ribbonControl1.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            this.dockSite1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceBar)).BeginInit();
            this.DeviceBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonControl1.CaptionVisible = true;
            this.ribbonControl1.Controls.Add(this.ribbonPanel2);
            this.ribbonControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl1.EnableQatPlacement = false;
            this.ribbonControl1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rtiFile});
            this.ribbonControl1.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.ribbonControl1.Location = new System.Drawing.Point(5, 1);
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ribbonControl1.Size = new System.Drawing.Size(875, 153);
            this.ribbonControl1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonControl1.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
            this.ribbonControl1.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
            this.ribbonControl1.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
            this.ribbonControl1.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
            this.ribbonControl1.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
            this.ribbonControl1.SystemText.QatDialogAddButton = "&Add >>";
            this.ribbonControl1.SystemText.QatDialogCancelButton = "Cancel";
            this.ribbonControl1.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
            this.ribbonControl1.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
            this.ribbonControl1.SystemText.QatDialogOkButton = "OK";
            this.ribbonControl1.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
            this.ribbonControl1.SystemText.QatDialogRemoveButton = "&Remove";
            this.ribbonControl1.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
            this.ribbonControl1.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
            this.ribbonControl1.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
            this.ribbonControl1.TabGroupHeight = 14;
            this.ribbonControl1.TabIndex = 0;
            this.ribbonControl1.Text = "ribbonControl1";
            this.ribbonControl1.UseCustomizeDialog = false;
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonPanel2.Controls.Add(this.rbSettings);
            this.ribbonPanel2.Controls.Add(this.rbExport);
            this.ribbonPanel2.Controls.Add(this.rbMain);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanel2.Location = new System.Drawing.Point(0, 53);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanel2.Size = new System.Drawing.Size(875, 97);
            this.ribbonPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonPanel2.TabIndex = 2;
            // 
            // rbSettings
            // 
            this.rbSettings.AutoOverflowEnabled = true;
            this.rbSettings.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSettings.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSettings.ContainerControlProcessDialogKey = true;
            this.rbSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbSettings.DragDropSupport = true;
            this.rbSettings.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3});
            this.rbSettings.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbSettings.Location = new System.Drawing.Point(236, 0);
            this.rbSettings.Name = "rbSettings";
            this.rbSettings.Size = new System.Drawing.Size(100, 94);
            this.rbSettings.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbSettings.TabIndex = 2;
            this.rbSettings.Text = "Ustawienia";
            this.rbSettings.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSettings.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer3.FixedSize = new System.Drawing.Size(100, 0);
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer4});
            this.itemContainer3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer4
            // 
            this.itemContainer4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer4.FixedSize = new System.Drawing.Size(100, 0);
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cbLanguage});
            this.itemContainer4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // cbLanguage
            // 
            this.cbLanguage.ComboWidth = 95;
            this.cbLanguage.DropDownHeight = 106;
            this.cbLanguage.DropDownWidth = 120;
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Text = "comboBoxItem1";
            // 
            // rbExport
            // 
            this.rbExport.AutoOverflowEnabled = true;
            this.rbExport.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbExport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbExport.ContainerControlProcessDialogKey = true;
            this.rbExport.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbExport.DragDropSupport = true;
            this.rbExport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportToTXT,
            this.btnExportToCSV});
            this.rbExport.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbExport.Location = new System.Drawing.Point(136, 0);
            this.rbExport.Name = "rbExport";
            this.rbExport.Size = new System.Drawing.Size(100, 94);
            this.rbExport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbExport.TabIndex = 1;
            this.rbExport.Text = "Eksport danych";
            this.rbExport.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbExport.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnExportToTXT
            // 
            this.btnExportToTXT.Image = ((System.Drawing.Image)(resources.GetObject("btnExportToTXT.Image")));
            this.btnExportToTXT.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportToTXT.Name = "btnExportToTXT";
            this.btnExportToTXT.SubItemsExpandWidth = 14;
            this.btnExportToTXT.Text = "Txt";
            this.btnExportToTXT.Click += new System.EventHandler(this.btnExportToTXT_Click);
            // 
            // btnExportToCSV
            // 
            this.btnExportToCSV.Image = ((System.Drawing.Image)(resources.GetObject("btnExportToCSV.Image")));
            this.btnExportToCSV.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportToCSV.Name = "btnExportToCSV";
            this.btnExportToCSV.SubItemsExpandWidth = 14;
            this.btnExportToCSV.Text = "Csv";
            this.btnExportToCSV.Click += new System.EventHandler(this.btnExportToCSV_Click);
            // 
            // rbMain
            // 
            this.rbMain.AutoOverflowEnabled = true;
            this.rbMain.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMain.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMain.ContainerControlProcessDialogKey = true;
            this.rbMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbMain.DragDropSupport = true;
            this.rbMain.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnConnect,
            this.btnDownloadHeader,
            this.btnAbout});
            this.rbMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbMain.Location = new System.Drawing.Point(3, 0);
            this.rbMain.Name = "rbMain";
            this.rbMain.Size = new System.Drawing.Size(133, 94);
            this.rbMain.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbMain.TabIndex = 0;
            this.rbMain.Text = "Połączenie";
            this.rbMain.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMain.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnConnect
            // 
            this.btnConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnConnect.Image")));
            this.btnConnect.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.SubItemsExpandWidth = 14;
            this.btnConnect.Text = "Połącz";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDownloadHeader
            // 
            this.btnDownloadHeader.AutoExpandOnClick = true;
            this.btnDownloadHeader.Image = ((System.Drawing.Image)(resources.GetObject("btnDownloadHeader.Image")));
            this.btnDownloadHeader.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnDownloadHeader.Name = "btnDownloadHeader";
            this.btnDownloadHeader.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnDataDownload,
            this.btnDownloadEventLog});
            this.btnDownloadHeader.SubItemsExpandWidth = 14;
            this.btnDownloadHeader.Text = "Pobierz dane";
            // 
            // btnDataDownload
            // 
            this.btnDataDownload.Name = "btnDataDownload";
            this.btnDataDownload.Text = "Dane rejestracji";
            this.btnDataDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnDownloadEventLog
            // 
            this.btnDownloadEventLog.Name = "btnDownloadEventLog";
            this.btnDownloadEventLog.Text = "Dziennik zdarzeń";
            this.btnDownloadEventLog.Click += new System.EventHandler(this.btnDownloadEventLog_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.SubItemsExpandWidth = 14;
            this.btnAbout.Text = "Info";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // rtiFile
            // 
            this.rtiFile.Checked = true;
            this.rtiFile.Name = "rtiFile";
            this.rtiFile.Panel = this.ribbonPanel2;
            this.rtiFile.Text = "Plik";
            // 
            // dotNetBarManager1
            // 
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarManager1.BottomDockSite = this.dockSite4;
            this.dotNetBarManager1.EnableFullSizeDock = false;
            this.dotNetBarManager1.LeftDockSite = this.dockSite1;
            this.dotNetBarManager1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.dotNetBarManager1.ParentForm = this;
            this.dotNetBarManager1.RightDockSite = this.dockSite2;
            this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite8;
            this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite5;
            this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite6;
            this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite7;
            this.dotNetBarManager1.TopDockSite = this.dockSite3;
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite4.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite4.Location = new System.Drawing.Point(5, 554);
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.Size = new System.Drawing.Size(875, 0);
            this.dockSite4.TabIndex = 4;
            this.dockSite4.TabStop = false;
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite1.Controls.Add(this.DeviceBar);
            this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite1.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer(new DevComponents.DotNetBar.DocumentBaseContainer[] {
            new DevComponents.DotNetBar.DocumentBarContainer(this.DeviceBar, 246, 400)}, DevComponents.DotNetBar.eOrientation.Horizontal);
            this.dockSite1.Location = new System.Drawing.Point(5, 154);
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.Size = new System.Drawing.Size(249, 400);
            this.dockSite1.TabIndex = 1;
            this.dockSite1.TabStop = false;
            // 
            // DeviceBar
            // 
            this.DeviceBar.AccessibleDescription = "DotNetBar Bar (DeviceBar)";
            this.DeviceBar.AccessibleName = "DotNetBar Bar";
            this.DeviceBar.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.DeviceBar.AutoSyncBarCaption = true;
            this.DeviceBar.CloseSingleTab = true;
            this.DeviceBar.Controls.Add(this.DeviceInfoPanelContainer);
            this.DeviceBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.DeviceBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            this.DeviceBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.DeviceDockContainerItem});
            this.DeviceBar.LayoutType = DevComponents.DotNetBar.eLayoutType.DockContainer;
            this.DeviceBar.Location = new System.Drawing.Point(0, 0);
            this.DeviceBar.Name = "DeviceBar";
            this.DeviceBar.Size = new System.Drawing.Size(246, 400);
            this.DeviceBar.Stretch = true;
            this.DeviceBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DeviceBar.TabIndex = 0;
            this.DeviceBar.TabStop = false;
            this.DeviceBar.Text = "dockContainerItem1";
            // 
            // DeviceInfoPanelContainer
            // 
            this.DeviceInfoPanelContainer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DeviceInfoPanelContainer.DisabledBackColor = System.Drawing.Color.Empty;
            this.DeviceInfoPanelContainer.Location = new System.Drawing.Point(3, 23);
            this.DeviceInfoPanelContainer.Name = "DeviceInfoPanelContainer";
            this.DeviceInfoPanelContainer.Size = new System.Drawing.Size(240, 374);
            this.DeviceInfoPanelContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.DeviceInfoPanelContainer.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DeviceInfoPanelContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DeviceInfoPanelContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.DeviceInfoPanelContainer.Style.GradientAngle = 90;
            this.DeviceInfoPanelContainer.TabIndex = 0;
            // 
            // DeviceDockContainerItem
            // 
            this.DeviceDockContainerItem.Control = this.DeviceInfoPanelContainer;
            this.DeviceDockContainerItem.Name = "DeviceDockContainerItem";
            this.DeviceDockContainerItem.Text = "dockContainerItem1";
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite2.Location = new System.Drawing.Point(880, 154);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 400);
            this.dockSite2.TabIndex = 2;
            this.dockSite2.TabStop = false;
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Location = new System.Drawing.Point(5, 554);
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.Size = new System.Drawing.Size(875, 0);
            this.dockSite8.TabIndex = 8;
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite5.Location = new System.Drawing.Point(5, 1);
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.Size = new System.Drawing.Size(0, 553);
            this.dockSite5.TabIndex = 5;
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite6.Location = new System.Drawing.Point(880, 1);
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.Size = new System.Drawing.Size(0, 553);
            this.dockSite6.TabIndex = 6;
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Location = new System.Drawing.Point(5, 1);
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.Size = new System.Drawing.Size(875, 0);
            this.dockSite7.TabIndex = 7;
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.DocumentDockContainer = new DevComponents.DotNetBar.DocumentDockContainer();
            this.dockSite3.Location = new System.Drawing.Point(5, 1);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(875, 0);
            this.dockSite3.TabIndex = 3;
            this.dockSite3.TabStop = false;
            // 
            // MainPanelContainer
            // 
            this.MainPanelContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.MainPanelContainer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.MainPanelContainer.DisabledBackColor = System.Drawing.Color.Empty;
            this.MainPanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanelContainer.Location = new System.Drawing.Point(254, 154);
            this.MainPanelContainer.Name = "MainPanelContainer";
            this.MainPanelContainer.Size = new System.Drawing.Size(626, 400);
            this.MainPanelContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.MainPanelContainer.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.MainPanelContainer.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.MainPanelContainer.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.MainPanelContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.MainPanelContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.MainPanelContainer.Style.GradientAngle = 90;
            this.MainPanelContainer.TabIndex = 9;
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.VisualStudio2010Blue;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(43, 87, 154));
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(885, 556);
            this.Controls.Add(this.MainPanelContainer);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.ribbonControl1);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.MinimumSize = new System.Drawing.Size(885, 556);
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EasyLab Basic";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.ribbonControl1.ResumeLayout(false);
            this.ribbonControl1.PerformLayout();
            this.ribbonPanel2.ResumeLayout(false);
            this.dockSite1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceBar)).EndInit();
            this.DeviceBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.RibbonControl ribbonControl1;
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
        private DevComponents.DotNetBar.DockSite dockSite4;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.Bar DeviceBar;
        private DevComponents.DotNetBar.PanelDockContainer DeviceInfoPanelContainer;
        private DevComponents.DotNetBar.DockContainerItem DeviceDockContainerItem;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.DockSite dockSite5;
        private DevComponents.DotNetBar.DockSite dockSite6;
        private DevComponents.DotNetBar.DockSite dockSite7;
        private DevComponents.DotNetBar.DockSite dockSite8;
        private DevComponents.DotNetBar.PanelEx MainPanelContainer;
        private DevComponents.DotNetBar.StyleManager styleManager1;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel2;
        private DevComponents.DotNetBar.RibbonBar rbSettings;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private DevComponents.DotNetBar.ComboBoxItem cbLanguage;
        private DevComponents.DotNetBar.RibbonBar rbExport;
        private DevComponents.DotNetBar.ButtonItem btnExportToTXT;
        private DevComponents.DotNetBar.ButtonItem btnExportToCSV;
        private DevComponents.DotNetBar.RibbonBar rbMain;
        private DevComponents.DotNetBar.ButtonItem btnConnect;
        private DevComponents.DotNetBar.ButtonItem btnDownloadHeader;
        private DevComponents.DotNetBar.ButtonItem btnDataDownload;
        private DevComponents.DotNetBar.ButtonItem btnDownloadEventLog;
        private DevComponents.DotNetBar.ButtonItem btnAbout;
        private DevComponents.DotNetBar.RibbonTabItem rtiFile;
    }
}
