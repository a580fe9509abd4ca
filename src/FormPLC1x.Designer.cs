namespace PLC1x
{
    partial class FormPLC1x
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPLC1x));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPrg = new System.Windows.Forms.TabPage();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tbProgram = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LoadFile = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.LoadFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ClearText = new System.Windows.Forms.ToolStripMenuItem();
            this.labPrgErr = new System.Windows.Forms.Label();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tbLoadPLC = new System.Windows.Forms.ToolStripButton();
            this.tbSavePLC = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbStart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tbLoadFile = new System.Windows.Forms.ToolStripButton();
            this.tbSaveFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbCut = new System.Windows.Forms.ToolStripButton();
            this.tbCopy = new System.Windows.Forms.ToolStripButton();
            this.tbPaste = new System.Windows.Forms.ToolStripButton();
            this.tabTerminal = new System.Windows.Forms.TabPage();
            this.txtCmdLine = new System.Windows.Forms.TextBox();
            this.txtTerminal = new System.Windows.Forms.TextBox();
            this.tabPLCSetup = new System.Windows.Forms.TabPage();
            this.tabSetup = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbFlasher = new System.Windows.Forms.ProgressBar();
            this.bUpdateFlash = new System.Windows.Forms.Button();
            this.labUpdateInfo = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbPorts = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPrg.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabTerminal.SuspendLayout();
            this.tabSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPrg);
            this.tabControl1.Controls.Add(this.tabTerminal);
            this.tabControl1.Controls.Add(this.tabPLCSetup);
            this.tabControl1.Controls.Add(this.tabSetup);
            this.tabControl1.Location = new System.Drawing.Point(0, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(436, 512);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_ChangeTab);
            this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_ChangeTab);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPrg
            // 
            this.tabPrg.Controls.Add(this.toolStripContainer1);
            this.tabPrg.Location = new System.Drawing.Point(4, 22);
            this.tabPrg.Name = "tabPrg";
            this.tabPrg.Size = new System.Drawing.Size(428, 486);
            this.tabPrg.TabIndex = 2;
            this.tabPrg.Text = "Программа";
            this.tabPrg.UseVisualStyleBackColor = true;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tbProgram);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.labPrgErr);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(428, 463);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(428, 486);
            this.toolStripContainer1.TabIndex = 8;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tbProgram
            // 
            this.tbProgram.ContextMenuStrip = this.contextMenuStrip1;
            this.tbProgram.DetectUrls = false;
            this.tbProgram.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tbProgram.Location = new System.Drawing.Point(0, 3);
            this.tbProgram.Name = "tbProgram";
            this.tbProgram.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbProgram.Size = new System.Drawing.Size(430, 438);
            this.tbProgram.TabIndex = 7;
            this.tbProgram.Text = "";
            this.tbProgram.WordWrap = false;
            this.tbProgram.ModifiedChanged += new System.EventHandler(this.tbProgram_ModifiedChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Cut,
            this.Copy,
            this.Paste,
            this.toolStripSeparator1,
            this.LoadFile,
            this.SaveFile,
            this.toolStripSeparator2,
            this.LoadFlash,
            this.toolStripSeparator3,
            this.ClearText});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(230, 176);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // Cut
            // 
            this.Cut.Name = "Cut";
            this.Cut.Size = new System.Drawing.Size(229, 22);
            this.Cut.Text = "Вырезать";
            // 
            // Copy
            // 
            this.Copy.Name = "Copy";
            this.Copy.Size = new System.Drawing.Size(229, 22);
            this.Copy.Text = "Копировать";
            // 
            // Paste
            // 
            this.Paste.Name = "Paste";
            this.Paste.Size = new System.Drawing.Size(229, 22);
            this.Paste.Text = "Вставить";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
            // 
            // LoadFile
            // 
            this.LoadFile.Name = "LoadFile";
            this.LoadFile.Size = new System.Drawing.Size(229, 22);
            this.LoadFile.Text = "Открыть программу...";
            // 
            // SaveFile
            // 
            this.SaveFile.Name = "SaveFile";
            this.SaveFile.Size = new System.Drawing.Size(229, 22);
            this.SaveFile.Text = "Сохранить программу как...";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(226, 6);
            // 
            // LoadFlash
            // 
            this.LoadFlash.Name = "LoadFlash";
            this.LoadFlash.Size = new System.Drawing.Size(229, 22);
            this.LoadFlash.Text = "Прочитать из контроллера";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(226, 6);
            // 
            // ClearText
            // 
            this.ClearText.Name = "ClearText";
            this.ClearText.Size = new System.Drawing.Size(229, 22);
            this.ClearText.Text = "Очистить";
            // 
            // labPrgErr
            // 
            this.labPrgErr.AutoSize = true;
            this.labPrgErr.ForeColor = System.Drawing.Color.Red;
            this.labPrgErr.Location = new System.Drawing.Point(3, 444);
            this.labPrgErr.Name = "labPrgErr";
            this.labPrgErr.Size = new System.Drawing.Size(0, 13);
            this.labPrgErr.TabIndex = 6;
            // 
            // toolStrip2
            // 
            this.toolStrip2.AllowMerge = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbLoadPLC,
            this.tbSavePLC,
            this.toolStripSeparator4,
            this.tbStart,
            this.toolStripSeparator5,
            this.tbLoadFile,
            this.tbSaveFile,
            this.toolStripSeparator6,
            this.tbCut,
            this.tbCopy,
            this.tbPaste});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip2.Location = new System.Drawing.Point(3, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(234, 23);
            this.toolStrip2.TabIndex = 1;
            // 
            // tbLoadPLC
            // 
            this.tbLoadPLC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLoadPLC.Image = ((System.Drawing.Image)(resources.GetObject("tbLoadPLC.Image")));
            this.tbLoadPLC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbLoadPLC.Name = "tbLoadPLC";
            this.tbLoadPLC.Size = new System.Drawing.Size(23, 20);
            this.tbLoadPLC.Text = "Прочитать из котроллера";
            this.tbLoadPLC.Click += new System.EventHandler(this.tbLoadPLC_Click);
            // 
            // tbSavePLC
            // 
            this.tbSavePLC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSavePLC.Image = ((System.Drawing.Image)(resources.GetObject("tbSavePLC.Image")));
            this.tbSavePLC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSavePLC.Name = "tbSavePLC";
            this.tbSavePLC.Size = new System.Drawing.Size(23, 20);
            this.tbSavePLC.Text = "Сохранить в контроллере";
            this.tbSavePLC.Click += new System.EventHandler(this.bSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            // 
            // tbStart
            // 
            this.tbStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbStart.Image = global::PLC1x.Properties.Resources.imgRun;
            this.tbStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbStart.Name = "tbStart";
            this.tbStart.Size = new System.Drawing.Size(23, 20);
            this.tbStart.Text = "Выполнить";
            this.tbStart.Click += new System.EventHandler(this.bStart_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 23);
            // 
            // tbLoadFile
            // 
            this.tbLoadFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLoadFile.Image = ((System.Drawing.Image)(resources.GetObject("tbLoadFile.Image")));
            this.tbLoadFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbLoadFile.Name = "tbLoadFile";
            this.tbLoadFile.Size = new System.Drawing.Size(23, 20);
            this.tbLoadFile.Text = "Прочитать из файла";
            this.tbLoadFile.Click += new System.EventHandler(this.tbLoadFile_Click);
            // 
            // tbSaveFile
            // 
            this.tbSaveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSaveFile.Image = ((System.Drawing.Image)(resources.GetObject("tbSaveFile.Image")));
            this.tbSaveFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSaveFile.Name = "tbSaveFile";
            this.tbSaveFile.Size = new System.Drawing.Size(23, 20);
            this.tbSaveFile.Text = "Сохранить в файл";
            this.tbSaveFile.Click += new System.EventHandler(this.tbSaveFile_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 23);
            // 
            // tbCut
            // 
            this.tbCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCut.Image = ((System.Drawing.Image)(resources.GetObject("tbCut.Image")));
            this.tbCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCut.Name = "tbCut";
            this.tbCut.Size = new System.Drawing.Size(23, 20);
            this.tbCut.Text = "Вырезать";
            this.tbCut.Click += new System.EventHandler(this.tbCut_Click);
            // 
            // tbCopy
            // 
            this.tbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCopy.Image = ((System.Drawing.Image)(resources.GetObject("tbCopy.Image")));
            this.tbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCopy.Name = "tbCopy";
            this.tbCopy.Size = new System.Drawing.Size(23, 20);
            this.tbCopy.Text = "Копировать";
            this.tbCopy.Click += new System.EventHandler(this.tbCopy_Click);
            // 
            // tbPaste
            // 
            this.tbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPaste.Image = ((System.Drawing.Image)(resources.GetObject("tbPaste.Image")));
            this.tbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPaste.Name = "tbPaste";
            this.tbPaste.Size = new System.Drawing.Size(23, 20);
            this.tbPaste.Text = "Вставить";
            this.tbPaste.Click += new System.EventHandler(this.tbPaste_Click);
            // 
            // tabTerminal
            // 
            this.tabTerminal.Controls.Add(this.txtCmdLine);
            this.tabTerminal.Controls.Add(this.txtTerminal);
            this.tabTerminal.Location = new System.Drawing.Point(4, 22);
            this.tabTerminal.Name = "tabTerminal";
            this.tabTerminal.Padding = new System.Windows.Forms.Padding(3);
            this.tabTerminal.Size = new System.Drawing.Size(428, 486);
            this.tabTerminal.TabIndex = 3;
            this.tabTerminal.Text = "Консоль";
            this.tabTerminal.UseVisualStyleBackColor = true;
            // 
            // txtCmdLine
            // 
            this.txtCmdLine.AcceptsReturn = true;
            this.txtCmdLine.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCmdLine.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtCmdLine.Location = new System.Drawing.Point(20, 460);
            this.txtCmdLine.Margin = new System.Windows.Forms.Padding(0);
            this.txtCmdLine.Name = "txtCmdLine";
            this.txtCmdLine.Size = new System.Drawing.Size(395, 14);
            this.txtCmdLine.TabIndex = 0;
            this.txtCmdLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCmdLine_KeyDown);
            // 
            // txtTerminal
            // 
            this.txtTerminal.AcceptsReturn = true;
            this.txtTerminal.BackColor = System.Drawing.SystemColors.Window;
            this.txtTerminal.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtTerminal.Location = new System.Drawing.Point(3, 6);
            this.txtTerminal.Multiline = true;
            this.txtTerminal.Name = "txtTerminal";
            this.txtTerminal.ReadOnly = true;
            this.txtTerminal.Size = new System.Drawing.Size(421, 474);
            this.txtTerminal.TabIndex = 1;
            this.txtTerminal.WordWrap = false;
            this.txtTerminal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCmdLine_KeyDown);
            this.txtTerminal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTerminal_KeyPress);
            // 
            // tabPLCSetup
            // 
            this.tabPLCSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tabPLCSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPLCSetup.Name = "tabPLCSetup";
            this.tabPLCSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPLCSetup.Size = new System.Drawing.Size(428, 486);
            this.tabPLCSetup.TabIndex = 1;
            this.tabPLCSetup.Text = "Контроллер";
            this.tabPLCSetup.UseVisualStyleBackColor = true;
            this.tabPLCSetup.Enter += new System.EventHandler(this.tabPLC_Enter);
            // 
            // tabSetup
            // 
            this.tabSetup.Controls.Add(this.pictureBox1);
            this.tabSetup.Controls.Add(this.pbFlasher);
            this.tabSetup.Controls.Add(this.bUpdateFlash);
            this.tabSetup.Controls.Add(this.labUpdateInfo);
            this.tabSetup.Controls.Add(this.labVersion);
            this.tabSetup.Controls.Add(this.label7);
            this.tabSetup.Controls.Add(this.label4);
            this.tabSetup.Controls.Add(this.label3);
            this.tabSetup.Controls.Add(this.cbPorts);
            this.tabSetup.Controls.Add(this.label2);
            this.tabSetup.Location = new System.Drawing.Point(4, 22);
            this.tabSetup.Name = "tabSetup";
            this.tabSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabSetup.Size = new System.Drawing.Size(428, 486);
            this.tabSetup.TabIndex = 0;
            this.tabSetup.Text = "Настройки";
            this.tabSetup.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(19, 400);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(270, 47);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // pbFlasher
            // 
            this.pbFlasher.Location = new System.Drawing.Point(19, 245);
            this.pbFlasher.Name = "pbFlasher";
            this.pbFlasher.Size = new System.Drawing.Size(378, 23);
            this.pbFlasher.TabIndex = 9;
            this.pbFlasher.Visible = false;
            // 
            // bUpdateFlash
            // 
            this.bUpdateFlash.Location = new System.Drawing.Point(130, 281);
            this.bUpdateFlash.Name = "bUpdateFlash";
            this.bUpdateFlash.Size = new System.Drawing.Size(79, 23);
            this.bUpdateFlash.TabIndex = 8;
            this.bUpdateFlash.Text = "Обновить";
            this.bUpdateFlash.UseVisualStyleBackColor = true;
            this.bUpdateFlash.Visible = false;
            this.bUpdateFlash.Click += new System.EventHandler(this.bUpdateFlash_Click);
            // 
            // labUpdateInfo
            // 
            this.labUpdateInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.labUpdateInfo.AutoEllipsis = true;
            this.labUpdateInfo.AutoSize = true;
            this.labUpdateInfo.Location = new System.Drawing.Point(43, 245);
            this.labUpdateInfo.Margin = new System.Windows.Forms.Padding(15, 15, 3, 0);
            this.labUpdateInfo.Name = "labUpdateInfo";
            this.labUpdateInfo.Size = new System.Drawing.Size(335, 17);
            this.labUpdateInfo.TabIndex = 7;
            this.labUpdateInfo.Text = "Доступно обновление до версии 6.24.85.7 от 14 мая 2011 года";
            this.labUpdateInfo.UseCompatibleTextRendering = true;
            this.labUpdateInfo.Visible = false;
            // 
            // labVersion
            // 
            this.labVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.labVersion.AutoEllipsis = true;
            this.labVersion.AutoSize = true;
            this.labVersion.Location = new System.Drawing.Point(48, 213);
            this.labVersion.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(117, 17);
            this.labVersion.TabIndex = 6;
            this.labVersion.Text = "Версия контроллера:";
            this.labVersion.UseCompatibleTextRendering = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(15, 164);
            this.label7.Margin = new System.Windows.Forms.Padding(10, 50, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(280, 20);
            this.label7.TabIndex = 5;
            this.label7.Text = "Общая информация о контроллере";
            // 
            // label4
            // 
            this.label4.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.label4.AutoEllipsis = true;
            this.label4.Location = new System.Drawing.Point(50, 58);
            this.label4.Margin = new System.Windows.Forms.Padding(45, 20, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(360, 28);
            this.label4.TabIndex = 3;
            this.label4.Text = "Выберите порт, к которому присоединен контролер. ";
            this.label4.UseCompatibleTextRendering = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(13, 18);
            this.label3.Margin = new System.Windows.Forms.Padding(10, 15, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(350, 20);
            this.label3.TabIndex = 2;
            this.label3.Text = "Привязка драйвера устройства к COM-порту";
            // 
            // cbPorts
            // 
            this.cbPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPorts.FormattingEnabled = true;
            this.cbPorts.Location = new System.Drawing.Point(128, 98);
            this.cbPorts.Name = "cbPorts";
            this.cbPorts.Size = new System.Drawing.Size(156, 21);
            this.cbPorts.Sorted = true;
            this.cbPorts.TabIndex = 1;
            this.cbPorts.SelectedIndexChanged += new System.EventHandler(this.cbPorts_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 101);
            this.label2.Margin = new System.Windows.Forms.Padding(40, 15, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "COM-порт";
            // 
            // dlgOpen
            // 
            this.dlgOpen.DefaultExt = "txt";
            this.dlgOpen.Filter = "Текстовые файлы|*.txt|Все файлы|*.*";
            this.dlgOpen.RestoreDirectory = true;
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "txt";
            this.dlgSave.Filter = "Текстовые файлы|*.txt|Все файлы|*.*";
            this.dlgSave.RestoreDirectory = true;
            // 
            // FormPLC1x
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 516);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormPLC1x";
            this.Text = "MelriTo PLC1x contol software";
            this.Load += new System.EventHandler(this.FormPLC1x_Load);
            this.Activated += new System.EventHandler(this.FormPLC1x_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPLC1x_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPrg.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabTerminal.ResumeLayout(false);
            this.tabTerminal.PerformLayout();
            this.tabSetup.ResumeLayout(false);
            this.tabSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabSetup;
        private System.Windows.Forms.TabPage tabPLCSetup;
        private System.Windows.Forms.TabPage tabPrg;
        private System.Windows.Forms.TabPage tabTerminal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbPorts;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTerminal;
        private System.Windows.Forms.TextBox txtCmdLine;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem LoadFile;
        private System.Windows.Forms.ToolStripMenuItem SaveFile;
        private System.Windows.Forms.ToolStripMenuItem ClearText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem LoadFlash;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Cut;
        private System.Windows.Forms.ToolStripMenuItem Copy;
        private System.Windows.Forms.ToolStripMenuItem Paste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label labUpdateInfo;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private System.Windows.Forms.ProgressBar pbFlasher;
        private System.Windows.Forms.Button bUpdateFlash;
        private System.Windows.Forms.Label labPrgErr;
        private System.Windows.Forms.RichTextBox tbProgram;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tbLoadPLC;
        private System.Windows.Forms.ToolStripButton tbSavePLC;
        private System.Windows.Forms.ToolStripButton tbStart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tbLoadFile;
        private System.Windows.Forms.ToolStripButton tbSaveFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tbCut;
        private System.Windows.Forms.ToolStripButton tbCopy;
        private System.Windows.Forms.ToolStripButton tbPaste;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
