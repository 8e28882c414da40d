namespace cs
{
    partial class frmDBReorg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbHomeZones = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.progBar = new System.Windows.Forms.ProgressBar();
            this.lblAction = new System.Windows.Forms.Label();
            this.gbLogtypes = new System.Windows.Forms.GroupBox();
            this.rbDelLog3 = new System.Windows.Forms.RadioButton();
            this.rbDelLog2 = new System.Windows.Forms.RadioButton();
            this.rbDelLog1 = new System.Windows.Forms.RadioButton();
            this.ckRemoveLogs = new System.Windows.Forms.CheckBox();
            this.ckRemoveDescr = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbLogtypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Text = "Optionen für Bereinigung";
            // 
            // btnStart
            // 
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lbHomeZones);
            this.groupBox2.Location = new System.Drawing.Point(13, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(189, 206);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Home-Zones:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 172);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "(Caches der Home-Zones bleiben bei der Bereinigung unverändert)";
            // 
            // lbHomeZones
            // 
            this.lbHomeZones.FormattingEnabled = true;
            this.lbHomeZones.Location = new System.Drawing.Point(7, 20);
            this.lbHomeZones.Name = "lbHomeZones";
            this.lbHomeZones.Size = new System.Drawing.Size(176, 147);
            this.lbHomeZones.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.progBar);
            this.groupBox3.Controls.Add(this.lblAction);
            this.groupBox3.Controls.Add(this.gbLogtypes);
            this.groupBox3.Controls.Add(this.ckRemoveLogs);
            this.groupBox3.Controls.Add(this.ckRemoveDescr);
            this.groupBox3.Location = new System.Drawing.Point(208, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(312, 205);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Bereinigungen für Caches außerhalb der Home-Zones";
            // 
            // progBar
            // 
            this.progBar.Location = new System.Drawing.Point(9, 177);
            this.progBar.Name = "progBar";
            this.progBar.Size = new System.Drawing.Size(283, 11);
            this.progBar.TabIndex = 4;
            this.progBar.Visible = false;
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(6, 160);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(47, 13);
            this.lblAction.TabIndex = 3;
            this.lblAction.Text = "lblAction";
            this.lblAction.Visible = false;
            // 
            // gbLogtypes
            // 
            this.gbLogtypes.Controls.Add(this.rbDelLog3);
            this.gbLogtypes.Controls.Add(this.rbDelLog2);
            this.gbLogtypes.Controls.Add(this.rbDelLog1);
            this.gbLogtypes.Enabled = false;
            this.gbLogtypes.Location = new System.Drawing.Point(26, 67);
            this.gbLogtypes.Name = "gbLogtypes";
            this.gbLogtypes.Size = new System.Drawing.Size(266, 84);
            this.gbLogtypes.TabIndex = 2;
            this.gbLogtypes.TabStop = false;
            this.gbLogtypes.Text = "Logtypen";
            // 
            // rbDelLog3
            // 
            this.rbDelLog3.AutoSize = true;
            this.rbDelLog3.Location = new System.Drawing.Point(7, 57);
            this.rbDelLog3.Name = "rbDelLog3";
            this.rbDelLog3.Size = new System.Drawing.Size(115, 17);
            this.rbDelLog3.TabIndex = 2;
            this.rbDelLog3.Text = "alle Logs entfernen";
            this.rbDelLog3.UseVisualStyleBackColor = true;
            // 
            // rbDelLog2
            // 
            this.rbDelLog2.AutoSize = true;
            this.rbDelLog2.Checked = true;
            this.rbDelLog2.Location = new System.Drawing.Point(7, 37);
            this.rbDelLog2.Name = "rbDelLog2";
            this.rbDelLog2.Size = new System.Drawing.Size(178, 17);
            this.rbDelLog2.TabIndex = 1;
            this.rbDelLog2.TabStop = true;
            this.rbDelLog2.Text = "alle außer \"Published\" entfernen";
            this.rbDelLog2.UseVisualStyleBackColor = true;
            // 
            // rbDelLog1
            // 
            this.rbDelLog1.AutoSize = true;
            this.rbDelLog1.Location = new System.Drawing.Point(7, 17);
            this.rbDelLog1.Name = "rbDelLog1";
            this.rbDelLog1.Size = new System.Drawing.Size(251, 17);
            this.rbDelLog1.TabIndex = 0;
            this.rbDelLog1.Text = "nur Found/Attended, Note/Will attend und DNF";
            this.rbDelLog1.UseVisualStyleBackColor = true;
            // 
            // ckRemoveLogs
            // 
            this.ckRemoveLogs.AutoSize = true;
            this.ckRemoveLogs.Checked = true;
            this.ckRemoveLogs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckRemoveLogs.Location = new System.Drawing.Point(7, 44);
            this.ckRemoveLogs.Name = "ckRemoveLogs";
            this.ckRemoveLogs.Size = new System.Drawing.Size(167, 17);
            this.ckRemoveLogs.TabIndex = 1;
            this.ckRemoveLogs.Text = "die folgenden Logs entfernen:";
            this.ckRemoveLogs.UseVisualStyleBackColor = true;
            this.ckRemoveLogs.CheckedChanged += new System.EventHandler(this.ckRemoveLogs_CheckedChanged);
            // 
            // ckRemoveDescr
            // 
            this.ckRemoveDescr.AutoSize = true;
            this.ckRemoveDescr.Location = new System.Drawing.Point(7, 20);
            this.ckRemoveDescr.Name = "ckRemoveDescr";
            this.ckRemoveDescr.Size = new System.Drawing.Size(261, 17);
            this.ckRemoveDescr.TabIndex = 0;
            this.ckRemoveDescr.Text = "Kurz- & Langbeschreibungen (aus GPX) entfernen";
            this.ckRemoveDescr.UseMnemonic = false;
            this.ckRemoveDescr.UseVisualStyleBackColor = true;
            this.ckRemoveDescr.CheckedChanged += new System.EventHandler(this.ckRemoveLogs_CheckedChanged);
            // 
            // frmDBReorg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(532, 273);
            this.Name = "frmDBReorg";
            this.Text = "Datenbank bereinigen";
            this.Shown += new System.EventHandler(this.frmDBReorg_Shown);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbLogtypes.ResumeLayout(false);
            this.gbLogtypes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox lbHomeZones;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox ckRemoveDescr;
        private System.Windows.Forms.CheckBox ckRemoveLogs;
        private System.Windows.Forms.GroupBox gbLogtypes;
        private System.Windows.Forms.RadioButton rbDelLog1;
        private System.Windows.Forms.RadioButton rbDelLog3;
        private System.Windows.Forms.RadioButton rbDelLog2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progBar;
        private System.Windows.Forms.Label lblAction;
    }
}
