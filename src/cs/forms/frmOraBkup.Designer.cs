namespace cs {
    public partial class frmOraBkup {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.tbProt = new System.Windows.Forms.TextBox();
            this.pbEinzel = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pbGesamt = new System.Windows.Forms.ProgressBar();
            this.lblAction = new System.Windows.Forms.Label();
            this.ckDoUpdate = new System.Windows.Forms.CheckBox();
            this.ckUpdLogs = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(303, 388);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(98, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            //
            // btnStart
            //
            this.btnStart.Location = new System.Drawing.Point(15, 388);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(96, 23);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            //
            // tbProt
            //
            this.tbProt.Location = new System.Drawing.Point(13, 13);
            this.tbProt.Multiline = true;
            this.tbProt.Name = "tbProt";
            this.tbProt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbProt.Size = new System.Drawing.Size(388, 219);
            this.tbProt.TabIndex = 3;
            //
            // pbEinzel
            //
            this.pbEinzel.Location = new System.Drawing.Point(16, 255);
            this.pbEinzel.Name = "pbEinzel";
            this.pbEinzel.Size = new System.Drawing.Size(385, 18);
            this.pbEinzel.TabIndex = 4;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 239);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "momentane Aktion:";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 285);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Gesamtfortschritt:";
            //
            // pbGesamt
            //
            this.pbGesamt.Location = new System.Drawing.Point(16, 301);
            this.pbGesamt.Name = "pbGesamt";
            this.pbGesamt.Size = new System.Drawing.Size(385, 18);
            this.pbGesamt.TabIndex = 5;
            //
            // lblAction
            //
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(110, 239);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(131, 13);
            this.lblAction.TabIndex = 7;
            this.lblAction.Text = "warten auf Benutzeraktion";
            //
            // ckDoUpdate
            //
            this.ckDoUpdate.AutoSize = true;
            this.ckDoUpdate.Location = new System.Drawing.Point(16, 325);
            this.ckDoUpdate.Name = "ckDoUpdate";
            this.ckDoUpdate.Size = new System.Drawing.Size(107, 17);
            this.ckDoUpdate.TabIndex = 8;
            this.ckDoUpdate.Text = "Echtverarbeitung";
            this.ckDoUpdate.UseVisualStyleBackColor = true;
            //
            // ckUpdLogs
            //
            this.ckUpdLogs.AutoSize = true;
            this.ckUpdLogs.Location = new System.Drawing.Point(31, 348);
            this.ckUpdLogs.Name = "ckUpdLogs";
            this.ckUpdLogs.Size = new System.Drawing.Size(176, 17);
            this.ckUpdLogs.TabIndex = 9;
            this.ckUpdLogs.Text = "Logs updaten (sonst nur inserts)";
            this.ckUpdLogs.UseVisualStyleBackColor = true;
            //
            // frmOraBkup
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(413, 423);
            this.Controls.Add(this.ckUpdLogs);
            this.Controls.Add(this.ckDoUpdate);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pbGesamt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbEinzel);
            this.Controls.Add(this.tbProt);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOraBkup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DB-Backup nach Oracle";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox tbProt;
        private System.Windows.Forms.ProgressBar pbEinzel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar pbGesamt;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.CheckBox ckDoUpdate;
        private System.Windows.Forms.CheckBox ckUpdLogs;
    }
}
