namespace cs
{
	partial class frmDownloadedGpx
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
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
			this.gbHeader = new System.Windows.Forms.GroupBox();
			this.lblWP = new System.Windows.Forms.Label();
			this.lblLogs = new System.Windows.Forms.Label();
			this.lblCaches = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbHeader
			// 
			this.gbHeader.Controls.Add(this.lblWP);
			this.gbHeader.Controls.Add(this.lblLogs);
			this.gbHeader.Controls.Add(this.lblCaches);
			this.gbHeader.Location = new System.Drawing.Point(12, 12);
			this.gbHeader.Name = "gbHeader";
			this.gbHeader.Size = new System.Drawing.Size(411, 106);
			this.gbHeader.TabIndex = 0;
			this.gbHeader.TabStop = false;
			this.gbHeader.Text = "Folgende Daten wurden gelesen";
			// 
			// lblWP
			// 
			this.lblWP.AutoSize = true;
			this.lblWP.Location = new System.Drawing.Point(18, 70);
			this.lblWP.Name = "lblWP";
			this.lblWP.Size = new System.Drawing.Size(35, 13);
			this.lblWP.TabIndex = 2;
			this.lblWP.Text = "lblWP";
			// 
			// lblLogs
			// 
			this.lblLogs.AutoSize = true;
			this.lblLogs.Location = new System.Drawing.Point(18, 48);
			this.lblLogs.Name = "lblLogs";
			this.lblLogs.Size = new System.Drawing.Size(40, 13);
			this.lblLogs.TabIndex = 1;
			this.lblLogs.Text = "lblLogs";
			// 
			// lblCaches
			// 
			this.lblCaches.AutoSize = true;
			this.lblCaches.Location = new System.Drawing.Point(18, 26);
			this.lblCaches.Name = "lblCaches";
			this.lblCaches.Size = new System.Drawing.Size(53, 13);
			this.lblCaches.TabIndex = 0;
			this.lblCaches.Text = "lblCaches";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(13, 125);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(109, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "in DB schreiben";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(314, 125);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(109, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmDownloadedGpx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(435, 162);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.gbHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDownloadedGpx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "GPX einer Beschreibung verarbeiten";
			this.Shown += new System.EventHandler(this.frmDownloadedGpx_Shown);
			this.gbHeader.ResumeLayout(false);
			this.gbHeader.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox gbHeader;
		private System.Windows.Forms.Label lblWP;
		private System.Windows.Forms.Label lblLogs;
		private System.Windows.Forms.Label lblCaches;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
	}
}
