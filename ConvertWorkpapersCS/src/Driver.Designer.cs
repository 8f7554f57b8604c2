namespace ConvertWorkpapersCS
{
    partial class Driver
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Driver));
            this.grpCompetitor = new System.Windows.Forms.GroupBox();
            this.cbCompetitors = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.grpSelectDestDir = new System.Windows.Forms.GroupBox();
            this.txtDestDir = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.grpCompetitor.SuspendLayout();
            this.grpSelectDestDir.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCompetitor
            // 
            this.grpCompetitor.Controls.Add(this.cbCompetitors);
            this.grpCompetitor.Location = new System.Drawing.Point(12, 14);
            this.grpCompetitor.Name = "grpCompetitor";
            this.grpCompetitor.Size = new System.Drawing.Size(243, 56);
            this.grpCompetitor.TabIndex = 6;
            this.grpCompetitor.TabStop = false;
            this.grpCompetitor.Text = "Select competitor";
            // 
            // cbCompetitors
            // 
            this.cbCompetitors.Location = new System.Drawing.Point(10, 24);
            this.cbCompetitors.Name = "cbCompetitors";
            this.cbCompetitors.Size = new System.Drawing.Size(222, 21);
            this.cbCompetitors.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(455, 42);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(88, 24);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(277, 38);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(168, 32);
            this.btnStart.TabIndex = 7;
            this.btnStart.Text = "Start conversion";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // grpSelectDestDir
            // 
            this.grpSelectDestDir.Controls.Add(this.txtDestDir);
            this.grpSelectDestDir.Controls.Add(this.btnBrowse);
            this.grpSelectDestDir.Location = new System.Drawing.Point(12, 80);
            this.grpSelectDestDir.Name = "grpSelectDestDir";
            this.grpSelectDestDir.Size = new System.Drawing.Size(543, 57);
            this.grpSelectDestDir.TabIndex = 9;
            this.grpSelectDestDir.TabStop = false;
            this.grpSelectDestDir.Text = "Select the export location for the converted files";
            // 
            // txtDestDir
            // 
            this.txtDestDir.Location = new System.Drawing.Point(10, 24);
            this.txtDestDir.Name = "txtDestDir";
            this.txtDestDir.Size = new System.Drawing.Size(448, 20);
            this.txtDestDir.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(476, 23);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(56, 20);
            this.btnBrowse.TabIndex = 0;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // Driver
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 144);
            this.Controls.Add(this.grpSelectDestDir);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.grpCompetitor);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Driver";
            this.Text = "Engagement conversions into Workpapers CS";
            this.grpCompetitor.ResumeLayout(false);
            this.grpSelectDestDir.ResumeLayout(false);
            this.grpSelectDestDir.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpCompetitor;
        private System.Windows.Forms.ComboBox cbCompetitors;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.GroupBox grpSelectDestDir;
        private System.Windows.Forms.TextBox txtDestDir;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
