namespace AlmeVo.Forms
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.msMainMenu = new System.Windows.Forms.MenuStrip();
            this.tsmiData = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCompleteManual12 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiChangeDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.lbSavingUser = new System.Windows.Forms.Label();
            this.btnUser = new System.Windows.Forms.Button();
            this.gbUser = new System.Windows.Forms.GroupBox();
            this.tlpUser = new System.Windows.Forms.TableLayoutPanel();
            this.pnlServis = new System.Windows.Forms.Panel();
            this.lbSavingService = new System.Windows.Forms.Label();
            this.btnService = new System.Windows.Forms.Button();
            this.gbService = new System.Windows.Forms.GroupBox();
            this.tlpService = new System.Windows.Forms.TableLayoutPanel();
            this.ssStatus = new System.Windows.Forms.StatusStrip();
            this.tsslStatusMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlRightPanel = new System.Windows.Forms.Panel();
            this.gbInfo3 = new System.Windows.Forms.GroupBox();
            this.tlpInfo3 = new System.Windows.Forms.TableLayoutPanel();
            this.gbInfo2 = new System.Windows.Forms.GroupBox();
            this.tlpInfo2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbInfo = new System.Windows.Forms.Label();
            this.gbInfo1 = new System.Windows.Forms.GroupBox();
            this.tlpInfo1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbProgramSystem = new System.Windows.Forms.Label();
            this.pdfViewer = new AxAcroPDFLib.AxAcroPDF();
            this.tmrLastDataReceived = new System.Windows.Forms.Timer(this.components);
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.ttHints = new System.Windows.Forms.ToolTip(this.components);
            this.tmrServo = new System.Windows.Forms.Timer(this.components);
            this.tlpTop = new System.Windows.Forms.TableLayoutPanel();
            this.tsmiCompleteManual13 = new System.Windows.Forms.ToolStripMenuItem();
            this.lbZalozniKotelInfo = new System.Windows.Forms.Label();
            this.msMainMenu.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.gbUser.SuspendLayout();
            this.pnlServis.SuspendLayout();
            this.gbService.SuspendLayout();
            this.ssStatus.SuspendLayout();
            this.pnlRightPanel.SuspendLayout();
            this.gbInfo3.SuspendLayout();
            this.gbInfo2.SuspendLayout();
            this.gbInfo1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfViewer)).BeginInit();
            this.tlpBottom.SuspendLayout();
            this.tlpTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMainMenu
            // 
            this.msMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiData});
            this.msMainMenu.Location = new System.Drawing.Point(0, 0);
            this.msMainMenu.Name = "msMainMenu";
            this.msMainMenu.Size = new System.Drawing.Size(1030, 24);
            this.msMainMenu.TabIndex = 1;
            this.msMainMenu.Text = "menuStrip1";
            // 
            // tsmiData
            // 
            this.tsmiData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCompleteManual12,
            this.tsmiCompleteManual13,
            this.tsmiHelp,
            this.tsmiAbout,
            this.tsmiChangeDevice,
            this.tsmiEnd});
            this.tsmiData.Name = "tsmiData";
            this.tsmiData.Size = new System.Drawing.Size(43, 20);
            this.tsmiData.Text = "Data";
            // 
            // tsmiCompleteManual12
            // 
            this.tsmiCompleteManual12.Name = "tsmiCompleteManual12";
            this.tsmiCompleteManual12.Size = new System.Drawing.Size(210, 22);
            this.tsmiCompleteManual12.Text = "Kompletní návod verze 12";
            this.tsmiCompleteManual12.Click += new System.EventHandler(this.tsmiCompleteManual12_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(210, 22);
            this.tsmiHelp.Text = "Nápověda";
            this.tsmiHelp.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(210, 22);
            this.tsmiAbout.Text = "O Programu";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiChangeDevice
            // 
            this.tsmiChangeDevice.Name = "tsmiChangeDevice";
            this.tsmiChangeDevice.Size = new System.Drawing.Size(210, 22);
            this.tsmiChangeDevice.Text = "Vybrat zařízení";
            this.tsmiChangeDevice.Click += new System.EventHandler(this.tsmiChangeDevice_Click);
            // 
            // tsmiEnd
            // 
            this.tsmiEnd.Name = "tsmiEnd";
            this.tsmiEnd.Size = new System.Drawing.Size(210, 22);
            this.tsmiEnd.Text = "Konec";
            this.tsmiEnd.Click += new System.EventHandler(this.tsmiEnd_Click);
            // 
            // pnlUser
            // 
            this.pnlUser.Controls.Add(this.lbSavingUser);
            this.pnlUser.Controls.Add(this.btnUser);
            this.pnlUser.Controls.Add(this.gbUser);
            this.pnlUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUser.Location = new System.Drawing.Point(518, 3);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(509, 232);
            this.pnlUser.TabIndex = 8;
            // 
            // lbSavingUser
            // 
            this.lbSavingUser.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbSavingUser.AutoSize = true;
            this.lbSavingUser.ForeColor = System.Drawing.Color.Red;
            this.lbSavingUser.Location = new System.Drawing.Point(360, 22);
            this.lbSavingUser.Name = "lbSavingUser";
            this.lbSavingUser.Size = new System.Drawing.Size(70, 13);
            this.lbSavingUser.TabIndex = 7;
            this.lbSavingUser.Text = "lbSavingUser";
            // 
            // btnUser
            // 
            this.btnUser.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnUser.Location = new System.Drawing.Point(154, 17);
            this.btnUser.Name = "btnUser";
            this.btnUser.Size = new System.Drawing.Size(200, 23);
            this.btnUser.TabIndex = 6;
            this.btnUser.Text = "Uživatelské parametry";
            this.btnUser.UseVisualStyleBackColor = true;
            this.btnUser.Click += new System.EventHandler(this.btnUser_Click);
            // 
            // gbUser
            // 
            this.gbUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbUser.Controls.Add(this.tlpUser);
            this.gbUser.Location = new System.Drawing.Point(24, 53);
            this.gbUser.Name = "gbUser";
            this.gbUser.Size = new System.Drawing.Size(461, 169);
            this.gbUser.TabIndex = 2;
            this.gbUser.TabStop = false;
            // 
            // tlpUser
            // 
            this.tlpUser.ColumnCount = 3;
            this.tlpUser.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUser.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpUser.Location = new System.Drawing.Point(3, 16);
            this.tlpUser.Name = "tlpUser";
            this.tlpUser.RowCount = 6;
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpUser.Size = new System.Drawing.Size(455, 150);
            this.tlpUser.TabIndex = 1;
            // 
            // pnlServis
            // 
            this.pnlServis.Controls.Add(this.lbSavingService);
            this.pnlServis.Controls.Add(this.btnService);
            this.pnlServis.Controls.Add(this.gbService);
            this.pnlServis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlServis.Location = new System.Drawing.Point(3, 3);
            this.pnlServis.Name = "pnlServis";
            this.pnlServis.Size = new System.Drawing.Size(509, 232);
            this.pnlServis.TabIndex = 7;
            // 
            // lbSavingService
            // 
            this.lbSavingService.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbSavingService.AutoSize = true;
            this.lbSavingService.ForeColor = System.Drawing.Color.Red;
            this.lbSavingService.Location = new System.Drawing.Point(360, 22);
            this.lbSavingService.Name = "lbSavingService";
            this.lbSavingService.Size = new System.Drawing.Size(84, 13);
            this.lbSavingService.TabIndex = 6;
            this.lbSavingService.Text = "lbSavingService";
            // 
            // btnService
            // 
            this.btnService.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnService.Location = new System.Drawing.Point(154, 17);
            this.btnService.Name = "btnService";
            this.btnService.Size = new System.Drawing.Size(200, 23);
            this.btnService.TabIndex = 5;
            this.btnService.Text = "Servisní parametry";
            this.btnService.UseVisualStyleBackColor = true;
            this.btnService.Click += new System.EventHandler(this.btnService_Click);
            // 
            // gbService
            // 
            this.gbService.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbService.Controls.Add(this.tlpService);
            this.gbService.Location = new System.Drawing.Point(24, 53);
            this.gbService.Name = "gbService";
            this.gbService.Size = new System.Drawing.Size(461, 169);
            this.gbService.TabIndex = 1;
            this.gbService.TabStop = false;
            // 
            // tlpService
            // 
            this.tlpService.BackColor = System.Drawing.SystemColors.Control;
            this.tlpService.ColumnCount = 2;
            this.tlpService.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpService.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpService.Location = new System.Drawing.Point(3, 16);
            this.tlpService.Name = "tlpService";
            this.tlpService.RowCount = 6;
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpService.Size = new System.Drawing.Size(455, 150);
            this.tlpService.TabIndex = 0;
            // 
            // ssStatus
            // 
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatusMessage});
            this.ssStatus.Location = new System.Drawing.Point(0, 819);
            this.ssStatus.Name = "ssStatus";
            this.ssStatus.Size = new System.Drawing.Size(1030, 22);
            this.ssStatus.TabIndex = 0;
            this.ssStatus.Text = "statusStrip1";
            // 
            // tsslStatusMessage
            // 
            this.tsslStatusMessage.Name = "tsslStatusMessage";
            this.tsslStatusMessage.Size = new System.Drawing.Size(85, 17);
            this.tsslStatusMessage.Text = "StatusMessage";
            // 
            // pnlRightPanel
            // 
            this.pnlRightPanel.AutoScroll = true;
            this.pnlRightPanel.Controls.Add(this.lbZalozniKotelInfo);
            this.pnlRightPanel.Controls.Add(this.gbInfo3);
            this.pnlRightPanel.Controls.Add(this.gbInfo2);
            this.pnlRightPanel.Controls.Add(this.lbInfo);
            this.pnlRightPanel.Controls.Add(this.gbInfo1);
            this.pnlRightPanel.Controls.Add(this.lbProgramSystem);
            this.pnlRightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightPanel.Location = new System.Drawing.Point(518, 3);
            this.pnlRightPanel.Name = "pnlRightPanel";
            this.pnlRightPanel.Size = new System.Drawing.Size(509, 551);
            this.pnlRightPanel.TabIndex = 4;
            // 
            // gbInfo3
            // 
            this.gbInfo3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInfo3.Controls.Add(this.tlpInfo3);
            this.gbInfo3.Location = new System.Drawing.Point(24, 359);
            this.gbInfo3.Name = "gbInfo3";
            this.gbInfo3.Size = new System.Drawing.Size(455, 144);
            this.gbInfo3.TabIndex = 4;
            this.gbInfo3.TabStop = false;
            // 
            // tlpInfo3
            // 
            this.tlpInfo3.ColumnCount = 2;
            this.tlpInfo3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInfo3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpInfo3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInfo3.Location = new System.Drawing.Point(3, 16);
            this.tlpInfo3.Name = "tlpInfo3";
            this.tlpInfo3.RowCount = 5;
            this.tlpInfo3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpInfo3.Size = new System.Drawing.Size(449, 125);
            this.tlpInfo3.TabIndex = 0;
            // 
            // gbInfo2
            // 
            this.gbInfo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInfo2.Controls.Add(this.tlpInfo2);
            this.gbInfo2.Location = new System.Drawing.Point(24, 177);
            this.gbInfo2.Name = "gbInfo2";
            this.gbInfo2.Size = new System.Drawing.Size(455, 169);
            this.gbInfo2.TabIndex = 3;
            this.gbInfo2.TabStop = false;
            // 
            // tlpInfo2
            // 
            this.tlpInfo2.ColumnCount = 2;
            this.tlpInfo2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInfo2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpInfo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInfo2.Location = new System.Drawing.Point(3, 16);
            this.tlpInfo2.Name = "tlpInfo2";
            this.tlpInfo2.RowCount = 6;
            this.tlpInfo2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo2.Size = new System.Drawing.Size(449, 150);
            this.tlpInfo2.TabIndex = 0;
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbInfo.Location = new System.Drawing.Point(24, 48);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(455, 23);
            this.lbInfo.TabIndex = 3;
            this.lbInfo.Text = "Info";
            this.lbInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbInfo1
            // 
            this.gbInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInfo1.Controls.Add(this.tlpInfo1);
            this.gbInfo1.Location = new System.Drawing.Point(24, 70);
            this.gbInfo1.Name = "gbInfo1";
            this.gbInfo1.Size = new System.Drawing.Size(455, 94);
            this.gbInfo1.TabIndex = 2;
            this.gbInfo1.TabStop = false;
            // 
            // tlpInfo1
            // 
            this.tlpInfo1.ColumnCount = 2;
            this.tlpInfo1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInfo1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpInfo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInfo1.Location = new System.Drawing.Point(3, 16);
            this.tlpInfo1.Name = "tlpInfo1";
            this.tlpInfo1.RowCount = 3;
            this.tlpInfo1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpInfo1.Size = new System.Drawing.Size(449, 75);
            this.tlpInfo1.TabIndex = 0;
            // 
            // lbProgramSystem
            // 
            this.lbProgramSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbProgramSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbProgramSystem.Location = new System.Drawing.Point(0, 0);
            this.lbProgramSystem.Name = "lbProgramSystem";
            this.lbProgramSystem.Size = new System.Drawing.Size(509, 35);
            this.lbProgramSystem.TabIndex = 1;
            this.lbProgramSystem.Text = "Program, System";
            this.lbProgramSystem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pdfViewer
            // 
            this.pdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewer.Enabled = true;
            this.pdfViewer.Location = new System.Drawing.Point(3, 3);
            this.pdfViewer.Name = "pdfViewer";
            this.pdfViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("pdfViewer.OcxState")));
            this.pdfViewer.Size = new System.Drawing.Size(509, 551);
            this.pdfViewer.TabIndex = 5;
            // 
            // tmrLastDataReceived
            // 
            this.tmrLastDataReceived.Interval = 200;
            this.tmrLastDataReceived.Tick += new System.EventHandler(this.tmrLastDataReceived_Tick);
            // 
            // tlpBottom
            // 
            this.tlpBottom.ColumnCount = 2;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBottom.Controls.Add(this.pnlUser, 1, 0);
            this.tlpBottom.Controls.Add(this.pnlServis, 0, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottom.Location = new System.Drawing.Point(0, 581);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.Size = new System.Drawing.Size(1030, 238);
            this.tlpBottom.TabIndex = 6;
            // 
            // ttHints
            // 
            this.ttHints.AutomaticDelay = 300;
            this.ttHints.IsBalloon = true;
            this.ttHints.ShowAlways = true;
            // 
            // tmrServo
            // 
            this.tmrServo.Interval = 1000;
            this.tmrServo.Tick += new System.EventHandler(this.tmrServo_Tick);
            // 
            // tlpTop
            // 
            this.tlpTop.ColumnCount = 2;
            this.tlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpTop.Controls.Add(this.pdfViewer, 0, 0);
            this.tlpTop.Controls.Add(this.pnlRightPanel, 1, 0);
            this.tlpTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTop.Location = new System.Drawing.Point(0, 24);
            this.tlpTop.Name = "tlpTop";
            this.tlpTop.RowCount = 1;
            this.tlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTop.Size = new System.Drawing.Size(1030, 557);
            this.tlpTop.TabIndex = 7;
            // 
            // tsmiCompleteManual13
            // 
            this.tsmiCompleteManual13.Name = "tsmiCompleteManual13";
            this.tsmiCompleteManual13.Size = new System.Drawing.Size(210, 22);
            this.tsmiCompleteManual13.Text = "Kompletní návod verze 13";
            this.tsmiCompleteManual13.Click += new System.EventHandler(this.tsmiCompleteManual13_Click);
            // 
            // lbZalozniKotelInfo
            // 
            this.lbZalozniKotelInfo.AutoSize = true;
            this.lbZalozniKotelInfo.Location = new System.Drawing.Point(34, 516);
            this.lbZalozniKotelInfo.Name = "lbZalozniKotelInfo";
            this.lbZalozniKotelInfo.Size = new System.Drawing.Size(91, 13);
            this.lbZalozniKotelInfo.TabIndex = 5;
            this.lbZalozniKotelInfo.Text = "lbZalozniKotelInfo";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1030, 841);
            this.Controls.Add(this.tlpTop);
            this.Controls.Add(this.tlpBottom);
            this.Controls.Add(this.ssStatus);
            this.Controls.Add(this.msMainMenu);
            this.MainMenuStrip = this.msMainMenu;
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "MainForm";
            this.Text = "AlmeVo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.msMainMenu.ResumeLayout(false);
            this.msMainMenu.PerformLayout();
            this.pnlUser.ResumeLayout(false);
            this.pnlUser.PerformLayout();
            this.gbUser.ResumeLayout(false);
            this.pnlServis.ResumeLayout(false);
            this.pnlServis.PerformLayout();
            this.gbService.ResumeLayout(false);
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            this.pnlRightPanel.ResumeLayout(false);
            this.pnlRightPanel.PerformLayout();
            this.gbInfo3.ResumeLayout(false);
            this.gbInfo2.ResumeLayout(false);
            this.gbInfo1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pdfViewer)).EndInit();
            this.tlpBottom.ResumeLayout(false);
            this.tlpTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip msMainMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiData;
        private System.Windows.Forms.ToolStripMenuItem tsmiCompleteManual12;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnd;
        private System.Windows.Forms.Panel pnlRightPanel;
        private AxAcroPDFLib.AxAcroPDF pdfViewer;
        private System.Windows.Forms.StatusStrip ssStatus;
        private System.Windows.Forms.ToolStripStatusLabel tsslStatusMessage;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.Timer tmrLastDataReceived;
        private System.Windows.Forms.GroupBox gbService;
        private System.Windows.Forms.Button btnService;
        private System.Windows.Forms.Button btnUser;
        private System.Windows.Forms.GroupBox gbUser;
        private System.Windows.Forms.TableLayoutPanel tlpUser;
        private System.Windows.Forms.TableLayoutPanel tlpService;
        private System.Windows.Forms.Panel pnlUser;
        private System.Windows.Forms.Panel pnlServis;
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        private System.Windows.Forms.Label lbProgramSystem;
        private System.Windows.Forms.TableLayoutPanel tlpInfo1;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.GroupBox gbInfo1;
        private System.Windows.Forms.GroupBox gbInfo3;
        private System.Windows.Forms.TableLayoutPanel tlpInfo3;
        private System.Windows.Forms.GroupBox gbInfo2;
        private System.Windows.Forms.TableLayoutPanel tlpInfo2;
        private System.Windows.Forms.ToolTip ttHints;
        private System.Windows.Forms.Timer tmrServo;
        private System.Windows.Forms.TableLayoutPanel tlpTop;
        private System.Windows.Forms.Label lbSavingUser;
        private System.Windows.Forms.Label lbSavingService;
        private System.Windows.Forms.ToolStripMenuItem tsmiChangeDevice;
        private System.Windows.Forms.ToolStripMenuItem tsmiCompleteManual13;
        private System.Windows.Forms.Label lbZalozniKotelInfo;
    }
}
