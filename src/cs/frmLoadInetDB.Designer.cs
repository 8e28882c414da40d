using System.Windows.Forms;
namespace cs {
   partial class frmLoadInetDB {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing) {
         if(disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.tbProtocol = new System.Windows.Forms.TextBox();
         this.progBar = new System.Windows.Forms.ProgressBar();
         this.lblCount = new System.Windows.Forms.Label();
         this.gbConfirm = new System.Windows.Forms.GroupBox();
         this.rbConf2 = new System.Windows.Forms.RadioButton();
         this.rbConf1 = new System.Windows.Forms.RadioButton();
         this.lblCountriesToLoad = new System.Windows.Forms.Label();
         this.btnLoadStart = new System.Windows.Forms.Button();
         this.gbLoad = new System.Windows.Forms.GroupBox();
         this.rbLoad2 = new System.Windows.Forms.RadioButton();
         this.rbLoad1 = new System.Windows.Forms.RadioButton();
         this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
         this.btnClose = new System.Windows.Forms.Button();
         this.btnProcessFileLocal = new System.Windows.Forms.Button();
         this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
         this.gbConfirm.SuspendLayout();
         this.gbLoad.SuspendLayout();
         this.SuspendLayout();
         // 
         // tbProtocol
         // 
         this.tbProtocol.Location = new System.Drawing.Point(13, 131);
         this.tbProtocol.Multiline = true;
         this.tbProtocol.Name = "tbProtocol";
         this.tbProtocol.Size = new System.Drawing.Size(503, 247);
         this.tbProtocol.TabIndex = 0;
         // 
         // progBar
         // 
         this.progBar.Location = new System.Drawing.Point(13, 384);
         this.progBar.Name = "progBar";
         this.progBar.Size = new System.Drawing.Size(503, 16);
         this.progBar.TabIndex = 3;
         // 
         // lblCount
         // 
         this.lblCount.AutoSize = true;
         this.lblCount.Location = new System.Drawing.Point(12, 115);
         this.lblCount.Name = "lblCount";
         this.lblCount.Size = new System.Drawing.Size(45, 13);
         this.lblCount.TabIndex = 4;
         this.lblCount.Text = "lblCount";
         // 
         // gbConfirm
         // 
         this.gbConfirm.Controls.Add(this.rbConf2);
         this.gbConfirm.Controls.Add(this.rbConf1);
         this.gbConfirm.Location = new System.Drawing.Point(13, 33);
         this.gbConfirm.Name = "gbConfirm";
         this.gbConfirm.Size = new System.Drawing.Size(243, 69);
         this.gbConfirm.TabIndex = 5;
         this.gbConfirm.TabStop = false;
         this.gbConfirm.Text = "Bestätigung erforderlich?";
         // 
         // rbConf2
         // 
         this.rbConf2.AutoSize = true;
         this.rbConf2.Location = new System.Drawing.Point(16, 44);
         this.rbConf2.Name = "rbConf2";
         this.rbConf2.Size = new System.Drawing.Size(219, 17);
         this.rbConf2.TabIndex = 1;
         this.rbConf2.Text = "alle Länder ohne Bestätigung verarbeiten";
         this.rbConf2.UseVisualStyleBackColor = true;
         // 
         // rbConf1
         // 
         this.rbConf1.AutoSize = true;
         this.rbConf1.Checked = true;
         this.rbConf1.Location = new System.Drawing.Point(16, 20);
         this.rbConf1.Name = "rbConf1";
         this.rbConf1.Size = new System.Drawing.Size(165, 17);
         this.rbConf1.TabIndex = 0;
         this.rbConf1.TabStop = true;
         this.rbConf1.Text = "jedes Land einzeln bestätigen";
         this.rbConf1.UseVisualStyleBackColor = true;
         // 
         // lblCountriesToLoad
         // 
         this.lblCountriesToLoad.AutoSize = true;
         this.lblCountriesToLoad.Location = new System.Drawing.Point(12, 13);
         this.lblCountriesToLoad.Name = "lblCountriesToLoad";
         this.lblCountriesToLoad.Size = new System.Drawing.Size(98, 13);
         this.lblCountriesToLoad.TabIndex = 6;
         this.lblCountriesToLoad.Text = "lblCountriesToLoad";
         // 
         // btnLoadStart
         // 
         this.btnLoadStart.Location = new System.Drawing.Point(13, 408);
         this.btnLoadStart.Name = "btnLoadStart";
         this.btnLoadStart.Size = new System.Drawing.Size(109, 23);
         this.btnLoadStart.TabIndex = 7;
         this.btnLoadStart.Text = "Laden starten";
         this.btnLoadStart.UseVisualStyleBackColor = true;
         this.btnLoadStart.Click += new System.EventHandler(this.btnLoadStart_Click);
         // 
         // gbLoad
         // 
         this.gbLoad.Controls.Add(this.rbLoad2);
         this.gbLoad.Controls.Add(this.rbLoad1);
         this.gbLoad.Location = new System.Drawing.Point(273, 33);
         this.gbLoad.Name = "gbLoad";
         this.gbLoad.Size = new System.Drawing.Size(243, 69);
         this.gbLoad.TabIndex = 8;
         this.gbLoad.TabStop = false;
         this.gbLoad.Text = "Cache-Datenbank-Dateien";
         // 
         // rbLoad2
         // 
         this.rbLoad2.AutoSize = true;
         this.rbLoad2.Location = new System.Drawing.Point(16, 44);
         this.rbLoad2.Name = "rbLoad2";
         this.rbLoad2.Size = new System.Drawing.Size(149, 17);
         this.rbLoad2.TabIndex = 1;
         this.rbLoad2.Text = "lokale Dateien verarbeiten";
         this.rbLoad2.UseVisualStyleBackColor = true;
         // 
         // rbLoad1
         // 
         this.rbLoad1.AutoSize = true;
         this.rbLoad1.Checked = true;
         this.rbLoad1.Location = new System.Drawing.Point(16, 20);
         this.rbLoad1.Name = "rbLoad1";
         this.rbLoad1.Size = new System.Drawing.Size(133, 17);
         this.rbLoad1.TabIndex = 0;
         this.rbLoad1.TabStop = true;
         this.rbLoad1.Text = "aus dem Internet laden";
         this.rbLoad1.UseVisualStyleBackColor = true;
         // 
         // folderBrowser
         // 
         this.folderBrowser.Description = "Verzeichnis der Quelldateien wählen";
         // 
         // btnClose
         // 
         this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.btnClose.Location = new System.Drawing.Point(408, 408);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new System.Drawing.Size(109, 23);
         this.btnClose.TabIndex = 9;
         this.btnClose.Text = "Schließen";
         this.btnClose.UseVisualStyleBackColor = true;
         this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
         // 
         // btnProcessFileLocal
         // 
         this.btnProcessFileLocal.Location = new System.Drawing.Point(196, 408);
         this.btnProcessFileLocal.Name = "btnProcessFileLocal";
         this.btnProcessFileLocal.Size = new System.Drawing.Size(137, 23);
         this.btnProcessFileLocal.TabIndex = 10;
         this.btnProcessFileLocal.Text = "Lokale Datei verarbeiten";
         this.btnProcessFileLocal.UseVisualStyleBackColor = true;
         this.btnProcessFileLocal.Click += new System.EventHandler(this.btnProcessFileLocal_Click);
         // 
         // openFileDlg
         // 
         this.openFileDlg.FileName = "openFileDialog1";
         this.openFileDlg.Filter = "gezippte Dateien (*.zip)|*.zip";
         this.openFileDlg.FilterIndex = 0;
         // 
         // frmLoadInetDB
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.btnClose;
         this.ClientSize = new System.Drawing.Size(529, 438);
         this.Controls.Add(this.btnProcessFileLocal);
         this.Controls.Add(this.btnClose);
         this.Controls.Add(this.gbLoad);
         this.Controls.Add(this.btnLoadStart);
         this.Controls.Add(this.lblCountriesToLoad);
         this.Controls.Add(this.gbConfirm);
         this.Controls.Add(this.lblCount);
         this.Controls.Add(this.progBar);
         this.Controls.Add(this.tbProtocol);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "frmLoadInetDB";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Internet-Cache-Datenbanken laden";
         this.Shown += new System.EventHandler(this.frmLoadInetDB_Shown);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLoadInetDB_FormClosing);
         this.gbConfirm.ResumeLayout(false);
         this.gbConfirm.PerformLayout();
         this.gbLoad.ResumeLayout(false);
         this.gbLoad.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.TextBox tbProtocol;
      private System.Windows.Forms.ProgressBar progBar;
      private System.Windows.Forms.Label lblCount;
      private System.Windows.Forms.GroupBox gbConfirm;
      private System.Windows.Forms.Label lblCountriesToLoad;
      private System.Windows.Forms.RadioButton rbConf2;
      private System.Windows.Forms.RadioButton rbConf1;
      private System.Windows.Forms.Button btnLoadStart;
      private System.Windows.Forms.GroupBox gbLoad;
      private System.Windows.Forms.RadioButton rbLoad2;
      private System.Windows.Forms.RadioButton rbLoad1;
      private System.Windows.Forms.FolderBrowserDialog folderBrowser;
      private System.Windows.Forms.Button btnClose;
      private Button btnProcessFileLocal;
      private OpenFileDialog openFileDlg;
      private string sourceDir = "";
      private bool updateIfExists = false;
   }
}
