namespace cs
{
  partial class frmExport
  {
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnClose = new System.Windows.Forms.Button();
      this.btnStart = new System.Windows.Forms.Button();
      this.panel2 = new System.Windows.Forms.Panel();
      this.gbFormat = new System.Windows.Forms.GroupBox();
      this.cbTemplate = new System.Windows.Forms.ComboBox();
      this.rbFormat8 = new System.Windows.Forms.RadioButton();
      this.rbFormat7 = new System.Windows.Forms.RadioButton();
      this.rbFormat6 = new System.Windows.Forms.RadioButton();
      this.rbFormat5 = new System.Windows.Forms.RadioButton();
      this.rbFormat4 = new System.Windows.Forms.RadioButton();
      this.rbFormat3 = new System.Windows.Forms.RadioButton();
      this.rbFormat2 = new System.Windows.Forms.RadioButton();
      this.rbFormat1 = new System.Windows.Forms.RadioButton();
      this.gbWhat = new System.Windows.Forms.GroupBox();
      this.cbWPLists = new System.Windows.Forms.ComboBox();
      this.rbExportDir = new System.Windows.Forms.RadioButton();
      this.rbExportList = new System.Windows.Forms.RadioButton();
      this.saveDlg = new System.Windows.Forms.SaveFileDialog();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ckExecute = new System.Windows.Forms.CheckBox();
      this.ckTranslate = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.cbLoganz = new System.Windows.Forms.ComboBox();
      this.ckExpLogs = new System.Windows.Forms.CheckBox();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.gbFormat.SuspendLayout();
      this.gbWhat.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnClose);
      this.panel1.Controls.Add(this.btnStart);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 303);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(517, 37);
      this.panel1.TabIndex = 0;
      // 
      // btnClose
      // 
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(430, 6);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 17;
      this.btnClose.Text = "Schließen";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // btnStart
      // 
      this.btnStart.Location = new System.Drawing.Point(8, 6);
      this.btnStart.Name = "btnStart";
      this.btnStart.Size = new System.Drawing.Size(75, 23);
      this.btnStart.TabIndex = 16;
      this.btnStart.Text = "Exportieren";
      this.btnStart.UseVisualStyleBackColor = true;
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.groupBox1);
      this.panel2.Controls.Add(this.gbFormat);
      this.panel2.Controls.Add(this.gbWhat);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(517, 303);
      this.panel2.TabIndex = 1;
      // 
      // gbFormat
      // 
      this.gbFormat.Controls.Add(this.cbTemplate);
      this.gbFormat.Controls.Add(this.rbFormat8);
      this.gbFormat.Controls.Add(this.rbFormat7);
      this.gbFormat.Controls.Add(this.rbFormat6);
      this.gbFormat.Controls.Add(this.rbFormat5);
      this.gbFormat.Controls.Add(this.rbFormat4);
      this.gbFormat.Controls.Add(this.rbFormat3);
      this.gbFormat.Controls.Add(this.rbFormat2);
      this.gbFormat.Controls.Add(this.rbFormat1);
      this.gbFormat.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbFormat.Location = new System.Drawing.Point(0, 72);
      this.gbFormat.Name = "gbFormat";
      this.gbFormat.Size = new System.Drawing.Size(517, 127);
      this.gbFormat.TabIndex = 1;
      this.gbFormat.TabStop = false;
      this.gbFormat.Text = "Zielformat für Export";
      // 
      // cbTemplate
      // 
      this.cbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbTemplate.FormattingEnabled = true;
      this.cbTemplate.Location = new System.Drawing.Point(169, 91);
      this.cbTemplate.Name = "cbTemplate";
      this.cbTemplate.Size = new System.Drawing.Size(317, 21);
      this.cbTemplate.TabIndex = 11;
      // 
      // rbFormat8
      // 
      this.rbFormat8.AutoSize = true;
      this.rbFormat8.Checked = true;
      this.rbFormat8.Location = new System.Drawing.Point(13, 95);
      this.rbFormat8.Name = "rbFormat8";
      this.rbFormat8.Size = new System.Drawing.Size(156, 17);
      this.rbFormat8.TabIndex = 10;
      this.rbFormat8.TabStop = true;
      this.rbFormat8.Text = "templatebasierender Export:";
      this.rbFormat8.UseVisualStyleBackColor = true;
      this.rbFormat8.CheckedChanged += new System.EventHandler(this.rbFormat8_CheckedChanged);
      // 
      // rbFormat7
      // 
      this.rbFormat7.AutoSize = true;
      this.rbFormat7.Enabled = false;
      this.rbFormat7.Location = new System.Drawing.Point(368, 20);
      this.rbFormat7.Name = "rbFormat7";
      this.rbFormat7.Size = new System.Drawing.Size(137, 17);
      this.rbFormat7.TabIndex = 5;
      this.rbFormat7.Text = "Magellan Explorist (*.gs)";
      this.rbFormat7.UseVisualStyleBackColor = true;
      // 
      // rbFormat6
      // 
      this.rbFormat6.AutoSize = true;
      this.rbFormat6.Enabled = false;
      this.rbFormat6.Location = new System.Drawing.Point(195, 68);
      this.rbFormat6.Name = "rbFormat6";
      this.rbFormat6.Size = new System.Drawing.Size(111, 17);
      this.rbFormat6.TabIndex = 9;
      this.rbFormat6.Text = "OziExplorer (*.wpt)";
      this.rbFormat6.UseVisualStyleBackColor = true;
      // 
      // rbFormat5
      // 
      this.rbFormat5.AutoSize = true;
      this.rbFormat5.Enabled = false;
      this.rbFormat5.Location = new System.Drawing.Point(194, 44);
      this.rbFormat5.Name = "rbFormat5";
      this.rbFormat5.Size = new System.Drawing.Size(129, 17);
      this.rbFormat5.TabIndex = 7;
      this.rbFormat5.Text = "Psion RealMaps (*.txt)";
      this.rbFormat5.UseVisualStyleBackColor = true;
      // 
      // rbFormat4
      // 
      this.rbFormat4.AutoSize = true;
      this.rbFormat4.Enabled = false;
      this.rbFormat4.Location = new System.Drawing.Point(194, 20);
      this.rbFormat4.Name = "rbFormat4";
      this.rbFormat4.Size = new System.Drawing.Size(112, 17);
      this.rbFormat4.TabIndex = 4;
      this.rbFormat4.Text = "Excel-Export (*.xls)";
      this.rbFormat4.UseVisualStyleBackColor = true;
      // 
      // rbFormat3
      // 
      this.rbFormat3.AutoSize = true;
      this.rbFormat3.Enabled = false;
      this.rbFormat3.Location = new System.Drawing.Point(13, 68);
      this.rbFormat3.Name = "rbFormat3";
      this.rbFormat3.Size = new System.Drawing.Size(112, 17);
      this.rbFormat3.TabIndex = 8;
      this.rbFormat3.Text = "CSV-Export (*.csv)";
      this.rbFormat3.UseVisualStyleBackColor = true;
      // 
      // rbFormat2
      // 
      this.rbFormat2.AutoSize = true;
      this.rbFormat2.Enabled = false;
      this.rbFormat2.Location = new System.Drawing.Point(12, 44);
      this.rbFormat2.Name = "rbFormat2";
      this.rbFormat2.Size = new System.Drawing.Size(123, 17);
      this.rbFormat2.TabIndex = 6;
      this.rbFormat2.Text = "Waypointdatei (*.loc)";
      this.rbFormat2.UseVisualStyleBackColor = true;
      // 
      // rbFormat1
      // 
      this.rbFormat1.AutoSize = true;
      this.rbFormat1.Enabled = false;
      this.rbFormat1.Location = new System.Drawing.Point(12, 20);
      this.rbFormat1.Name = "rbFormat1";
      this.rbFormat1.Size = new System.Drawing.Size(163, 17);
      this.rbFormat1.TabIndex = 3;
      this.rbFormat1.Text = "Overlaydatei (*.ovl) für Top50";
      this.rbFormat1.UseVisualStyleBackColor = true;
      // 
      // gbWhat
      // 
      this.gbWhat.Controls.Add(this.cbWPLists);
      this.gbWhat.Controls.Add(this.rbExportDir);
      this.gbWhat.Controls.Add(this.rbExportList);
      this.gbWhat.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbWhat.Location = new System.Drawing.Point(0, 0);
      this.gbWhat.Name = "gbWhat";
      this.gbWhat.Size = new System.Drawing.Size(517, 72);
      this.gbWhat.TabIndex = 0;
      this.gbWhat.TabStop = false;
      this.gbWhat.Text = "Quelle für Export";
      // 
      // cbWPLists
      // 
      this.cbWPLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbWPLists.FormattingEnabled = true;
      this.cbWPLists.Location = new System.Drawing.Point(169, 18);
      this.cbWPLists.Name = "cbWPLists";
      this.cbWPLists.Size = new System.Drawing.Size(228, 21);
      this.cbWPLists.TabIndex = 1;
      this.cbWPLists.SelectedIndexChanged += new System.EventHandler(this.cbWPLists_SelectedIndexChanged);
      // 
      // rbExportDir
      // 
      this.rbExportDir.AutoSize = true;
      this.rbExportDir.Location = new System.Drawing.Point(12, 45);
      this.rbExportDir.Name = "rbExportDir";
      this.rbExportDir.Size = new System.Drawing.Size(282, 17);
      this.rbExportDir.TabIndex = 2;
      this.rbExportDir.Text = "Alle Caches im momentan aktiven Ausgabeverzeichnis";
      this.rbExportDir.UseVisualStyleBackColor = true;
      this.rbExportDir.CheckedChanged += new System.EventHandler(this.rbExportDir_CheckedChanged);
      // 
      // rbExportList
      // 
      this.rbExportList.AutoSize = true;
      this.rbExportList.Checked = true;
      this.rbExportList.Location = new System.Drawing.Point(12, 19);
      this.rbExportList.Name = "rbExportList";
      this.rbExportList.Size = new System.Drawing.Size(151, 17);
      this.rbExportList.TabIndex = 0;
      this.rbExportList.TabStop = true;
      this.rbExportList.Text = "Alle Caches in dieser Liste:";
      this.rbExportList.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.cbLoganz);
      this.groupBox1.Controls.Add(this.ckExpLogs);
      this.groupBox1.Controls.Add(this.ckTranslate);
      this.groupBox1.Controls.Add(this.ckExecute);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 199);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(517, 104);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Optionen für Export";
      // 
      // ckExecute
      // 
      this.ckExecute.AutoSize = true;
      this.ckExecute.Location = new System.Drawing.Point(14, 19);
      this.ckExecute.Name = "ckExecute";
      this.ckExecute.Size = new System.Drawing.Size(216, 17);
      this.ckExecute.TabIndex = 12;
      this.ckExecute.Text = "nach Export die Exportdatei \"ausführen\"";
      this.ckExecute.UseVisualStyleBackColor = true;
      // 
      // ckTranslate
      // 
      this.ckTranslate.AutoSize = true;
      this.ckTranslate.Location = new System.Drawing.Point(14, 43);
      this.ckTranslate.Name = "ckTranslate";
      this.ckTranslate.Size = new System.Drawing.Size(200, 17);
      this.ckTranslate.TabIndex = 13;
      this.ckTranslate.Text = "Cachearten in GC-Syntax übersetzen";
      this.ckTranslate.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(301, 67);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(63, 13);
      this.label1.TabIndex = 14;
      this.label1.Text = "Logeinträge";
      // 
      // cbLoganz
      // 
      this.cbLoganz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbLoganz.FormattingEnabled = true;
      this.cbLoganz.Items.AddRange(new object[] {
            "3",
            "5",
            "10",
            "20",
            "50",
            "alle"});
      this.cbLoganz.Location = new System.Drawing.Point(227, 64);
      this.cbLoganz.Name = "cbLoganz";
      this.cbLoganz.Size = new System.Drawing.Size(68, 21);
      this.cbLoganz.TabIndex = 15;
      // 
      // ckExpLogs
      // 
      this.ckExpLogs.AutoSize = true;
      this.ckExpLogs.Location = new System.Drawing.Point(14, 66);
      this.ckExpLogs.Name = "ckExpLogs";
      this.ckExpLogs.Size = new System.Drawing.Size(207, 17);
      this.ckExpLogs.TabIndex = 14;
      this.ckExpLogs.Text = "auch Logeinträge exportieren, maximal";
      this.ckExpLogs.UseVisualStyleBackColor = true;
      // 
      // frmExport
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(517, 340);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmExport";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Export";
      this.Shown += new System.EventHandler(this.frmExport_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExport_FormClosing);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.gbFormat.ResumeLayout(false);
      this.gbFormat.PerformLayout();
      this.gbWhat.ResumeLayout(false);
      this.gbWhat.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnStart;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.GroupBox gbFormat;
    private System.Windows.Forms.GroupBox gbWhat;
    private System.Windows.Forms.RadioButton rbExportDir;
    private System.Windows.Forms.RadioButton rbExportList;
    private System.Windows.Forms.ComboBox cbWPLists;
    private System.Windows.Forms.RadioButton rbFormat7;
    private System.Windows.Forms.RadioButton rbFormat6;
    private System.Windows.Forms.RadioButton rbFormat5;
    private System.Windows.Forms.RadioButton rbFormat4;
    private System.Windows.Forms.RadioButton rbFormat3;
    private System.Windows.Forms.RadioButton rbFormat2;
    private System.Windows.Forms.RadioButton rbFormat1;
    private System.Windows.Forms.RadioButton rbFormat8;
    private System.Windows.Forms.ComboBox cbTemplate;
    private System.Windows.Forms.SaveFileDialog saveDlg;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox ckTranslate;
    private System.Windows.Forms.CheckBox ckExecute;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cbLoganz;
    private System.Windows.Forms.CheckBox ckExpLogs;
  }
}
