namespace cs
{
    partial class frmMobileDB
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbLists = new System.Windows.Forms.ComboBox();
            this.rbKopf2 = new System.Windows.Forms.RadioButton();
            this.rbKopf1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDistance = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbHome = new System.Windows.Forms.ComboBox();
            this.rbKopf0 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckDeleteExisting = new System.Windows.Forms.CheckBox();
            this.rbZiel1 = new System.Windows.Forms.RadioButton();
            this.rbZiel0 = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.progBar = new System.Windows.Forms.ProgressBar();
            this.lblAction = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbAnzLogs = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.tbTemplate = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ckCreateMissingFromGPX = new System.Windows.Forms.CheckBox();
            this.ckCopyExistingDescr = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnBrowseRec = new System.Windows.Forms.Button();
            this.tbRecommendationFile = new System.Windows.Forms.TextBox();
            this.ckRecommend = new System.Windows.Forms.CheckBox();
            this.openRecFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbLists);
            this.groupBox1.Controls.Add(this.rbKopf2);
            this.groupBox1.Controls.Add(this.rbKopf1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbDistance);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbHome);
            this.groupBox1.Controls.Add(this.rbKopf0);
            this.groupBox1.Location = new System.Drawing.Point(3, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(369, 120);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cache-Kopfdaten exportieren";
            // 
            // cbLists
            // 
            this.cbLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLists.FormattingEnabled = true;
            this.cbLists.Location = new System.Drawing.Point(182, 92);
            this.cbLists.Name = "cbLists";
            this.cbLists.Size = new System.Drawing.Size(177, 21);
            this.cbLists.TabIndex = 7;
            // 
            // rbKopf2
            // 
            this.rbKopf2.AutoSize = true;
            this.rbKopf2.Location = new System.Drawing.Point(7, 93);
            this.rbKopf2.Name = "rbKopf2";
            this.rbKopf2.Size = new System.Drawing.Size(175, 17);
            this.rbKopf2.TabIndex = 6;
            this.rbKopf2.TabStop = true;
            this.rbKopf2.Text = "Caches dieser Liste exportieren:";
            this.rbKopf2.UseVisualStyleBackColor = true;
            // 
            // rbKopf1
            // 
            this.rbKopf1.AutoSize = true;
            this.rbKopf1.Location = new System.Drawing.Point(7, 69);
            this.rbKopf1.Name = "rbKopf1";
            this.rbKopf1.Size = new System.Drawing.Size(233, 17);
            this.rbKopf1.TabIndex = 5;
            this.rbKopf1.Text = "die komplette Cache-Datenbank exportieren";
            this.rbKopf1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(288, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 4;
            this.label2.Tag = "";
            this.label2.Text = "km verwenden";
            // 
            // tbDistance
            // 
            this.tbDistance.Location = new System.Drawing.Point(182, 43);
            this.tbDistance.Name = "tbDistance";
            this.tbDistance.Size = new System.Drawing.Size(100, 20);
            this.tbDistance.TabIndex = 3;
            this.tbDistance.Text = "15";
            this.tbDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnlyNums);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "alle Caches im Abstand bis zu";
            // 
            // cbHome
            // 
            this.cbHome.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHome.FormattingEnabled = true;
            this.cbHome.Location = new System.Drawing.Point(182, 19);
            this.cbHome.Name = "cbHome";
            this.cbHome.Size = new System.Drawing.Size(177, 21);
            this.cbHome.TabIndex = 1;
            // 
            // rbKopf0
            // 
            this.rbKopf0.AutoSize = true;
            this.rbKopf0.Checked = true;
            this.rbKopf0.Location = new System.Drawing.Point(7, 20);
            this.rbKopf0.Name = "rbKopf0";
            this.rbKopf0.Size = new System.Drawing.Size(169, 17);
            this.rbKopf0.TabIndex = 0;
            this.rbKopf0.TabStop = true;
            this.rbKopf0.Text = "ausgehend von diesem Home:";
            this.rbKopf0.UseVisualStyleBackColor = true;
            this.rbKopf0.CheckedChanged += new System.EventHandler(this.rbKopf_CheckChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckDeleteExisting);
            this.groupBox2.Controls.Add(this.rbZiel1);
            this.groupBox2.Controls.Add(this.rbZiel0);
            this.groupBox2.Location = new System.Drawing.Point(378, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(227, 120);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Ziel-Datenbank";
            // 
            // ckDeleteExisting
            // 
            this.ckDeleteExisting.Location = new System.Drawing.Point(33, 61);
            this.ckDeleteExisting.Name = "ckDeleteExisting";
            this.ckDeleteExisting.Size = new System.Drawing.Size(192, 31);
            this.ckDeleteExisting.TabIndex = 2;
            this.ckDeleteExisting.Text = "in Ziel-Datenbank vorhandene persönliche Notizen überschreiben";
            this.ckDeleteExisting.UseVisualStyleBackColor = true;
            // 
            // rbZiel1
            // 
            this.rbZiel1.AutoSize = true;
            this.rbZiel1.Checked = true;
            this.rbZiel1.Location = new System.Drawing.Point(17, 43);
            this.rbZiel1.Name = "rbZiel1";
            this.rbZiel1.Size = new System.Drawing.Size(183, 17);
            this.rbZiel1.TabIndex = 1;
            this.rbZiel1.TabStop = true;
            this.rbZiel1.Text = "bestehende Datenbank erweitern";
            this.rbZiel1.UseVisualStyleBackColor = true;
            this.rbZiel1.CheckedChanged += new System.EventHandler(this.rbZiel1_CheckedChanged);
            // 
            // rbZiel0
            // 
            this.rbZiel0.AutoSize = true;
            this.rbZiel0.Location = new System.Drawing.Point(17, 20);
            this.rbZiel0.Name = "rbZiel0";
            this.rbZiel0.Size = new System.Drawing.Size(184, 17);
            this.rbZiel0.TabIndex = 0;
            this.rbZiel0.Text = "Datenbank komplett neu erstellen";
            this.rbZiel0.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.progBar);
            this.groupBox3.Controls.Add(this.lblAction);
            this.groupBox3.Location = new System.Drawing.Point(2, 323);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(603, 63);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Momentane Aktion";
            // 
            // progBar
            // 
            this.progBar.Location = new System.Drawing.Point(16, 39);
            this.progBar.Name = "progBar";
            this.progBar.Size = new System.Drawing.Size(575, 10);
            this.progBar.TabIndex = 1;
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(13, 22);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(152, 13);
            this.lblAction.TabIndex = 0;
            this.lblAction.Text = "Warten auf Benutzereingaben.";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 392);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(523, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Schließen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.tbAnzLogs);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.btnBrowse);
            this.groupBox4.Controls.Add(this.tbTemplate);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.ckCreateMissingFromGPX);
            this.groupBox4.Controls.Add(this.ckCopyExistingDescr);
            this.groupBox4.Location = new System.Drawing.Point(2, 127);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(603, 122);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Cachebeschreibungen kopieren / erzeugen";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(237, 93);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(294, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Stück  (0 = keine Logs ausgeben, leer = alle Logs ausgeben)";
            // 
            // tbAnzLogs
            // 
            this.tbAnzLogs.Location = new System.Drawing.Point(167, 90);
            this.tbAnzLogs.Name = "tbAnzLogs";
            this.tbAnzLogs.Size = new System.Drawing.Size(64, 20);
            this.tbAnzLogs.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 93);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Logs ausgeben, maximal";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(506, 64);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 20);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // tbTemplate
            // 
            this.tbTemplate.Location = new System.Drawing.Point(180, 64);
            this.tbTemplate.Name = "tbTemplate";
            this.tbTemplate.Size = new System.Drawing.Size(320, 20);
            this.tbTemplate.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "dieses Template verwenden:";
            // 
            // ckCreateMissingFromGPX
            // 
            this.ckCreateMissingFromGPX.AutoSize = true;
            this.ckCreateMissingFromGPX.Checked = true;
            this.ckCreateMissingFromGPX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckCreateMissingFromGPX.Location = new System.Drawing.Point(16, 44);
            this.ckCreateMissingFromGPX.Name = "ckCreateMissingFromGPX";
            this.ckCreateMissingFromGPX.Size = new System.Drawing.Size(514, 17);
            this.ckCreateMissingFromGPX.TabIndex = 1;
            this.ckCreateMissingFromGPX.Text = "nicht vorhandene Beschreibungen aus GPX erzeugen, falls entsprechende Informationen hinterlegt sind";
            this.ckCreateMissingFromGPX.UseVisualStyleBackColor = true;
            // 
            // ckCopyExistingDescr
            // 
            this.ckCopyExistingDescr.AutoSize = true;
            this.ckCopyExistingDescr.Checked = true;
            this.ckCopyExistingDescr.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckCopyExistingDescr.Location = new System.Drawing.Point(16, 20);
            this.ckCopyExistingDescr.Name = "ckCopyExistingDescr";
            this.ckCopyExistingDescr.Size = new System.Drawing.Size(345, 17);
            this.ckCopyExistingDescr.TabIndex = 0;
            this.ckCopyExistingDescr.Text = "Vorhandene Beschreibungen ins Mobile-Cacheverzeichnis kopieren";
            this.ckCopyExistingDescr.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "HTML-Dateien (*.htm,*.html)|*.htm*";
            this.openFileDialog1.FilterIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnBrowseRec);
            this.groupBox5.Controls.Add(this.tbRecommendationFile);
            this.groupBox5.Controls.Add(this.ckRecommend);
            this.groupBox5.Location = new System.Drawing.Point(3, 256);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(602, 49);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Empfehlungsdatei";
            // 
            // btnBrowseRec
            // 
            this.btnBrowseRec.Enabled = false;
            this.btnBrowseRec.Location = new System.Drawing.Point(506, 17);
            this.btnBrowseRec.Name = "btnBrowseRec";
            this.btnBrowseRec.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseRec.TabIndex = 2;
            this.btnBrowseRec.Text = "...";
            this.btnBrowseRec.UseVisualStyleBackColor = true;
            this.btnBrowseRec.Click += new System.EventHandler(this.btnBrowseRec_Click);
            // 
            // tbRecommendationFile
            // 
            this.tbRecommendationFile.Enabled = false;
            this.tbRecommendationFile.Location = new System.Drawing.Point(179, 17);
            this.tbRecommendationFile.Name = "tbRecommendationFile";
            this.tbRecommendationFile.Size = new System.Drawing.Size(320, 20);
            this.tbRecommendationFile.TabIndex = 1;
            // 
            // ckRecommend
            // 
            this.ckRecommend.AutoSize = true;
            this.ckRecommend.Location = new System.Drawing.Point(10, 19);
            this.ckRecommend.Name = "ckRecommend";
            this.ckRecommend.Size = new System.Drawing.Size(169, 17);
            this.ckRecommend.TabIndex = 0;
            this.ckRecommend.Text = "Empfehlungsdatei verarbeiten:";
            this.ckRecommend.UseVisualStyleBackColor = true;
            this.ckRecommend.CheckedChanged += new System.EventHandler(this.ckRecommend_CheckedChanged);
            // 
            // openRecFileDlg
            // 
            this.openRecFileDlg.FileName = "openFileDialog2";
            this.openRecFileDlg.Filter = "Alle Dateien|*.*";
            // 
            // frmMobileDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(610, 426);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMobileDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Datenbank für Windows-CE-Geräte erstellen";
            this.Shown += new System.EventHandler(this.frmMobileDB_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMobileDB_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
