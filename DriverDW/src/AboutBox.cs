using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DriverDW
{
	/// <summary>
	/// Shows the product's name, version and copyright.
	/// </summary>
	public class AboutBox : Form
	{
		private Label _ProductNameLabel;
		private Label _VersionLabel;
		private Label _CopyrightLabel;
		private Button _OK;

		/// <summary>
		/// The labels and the OK button are built in InitializeComponent. OK is the accept button,
		/// so Enter closes the dialog with DialogResult.OK.
		/// </summary>
		public AboutBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._ProductNameLabel = new System.Windows.Forms.Label();
			this._VersionLabel = new System.Windows.Forms.Label();
			this._CopyrightLabel = new System.Windows.Forms.Label();
			this._OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _ProductNameLabel
			// 
			this._ProductNameLabel.Location = new System.Drawing.Point(8, 8);
			this._ProductNameLabel.Name = "_ProductNameLabel";
			this._ProductNameLabel.Size = new System.Drawing.Size(344, 16);
			this._ProductNameLabel.TabIndex = 0;
			this._ProductNameLabel.Text = GlobalStrings.ProductName;
			// 
			// _VersionLabel
			// 
			this._VersionLabel.Location = new System.Drawing.Point(8, 32);
			this._VersionLabel.Name = "_VersionLabel";
			this._VersionLabel.Size = new System.Drawing.Size(344, 16);
			this._VersionLabel.TabIndex = 1;
			this._VersionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// 
			// _CopyrightLabel
			// 
			this._CopyrightLabel.Location = new System.Drawing.Point(8, 56);
			this._CopyrightLabel.Name = "_CopyrightLabel";
			this._CopyrightLabel.Size = new System.Drawing.Size(344, 32);
			this._CopyrightLabel.TabIndex = 2;
			this._CopyrightLabel.UseMnemonic = false;
			this._CopyrightLabel.Text = GlobalStrings.Copyright;
			// 
			// _OK
			// 
			this._OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OK.Location = new System.Drawing.Point(144, 96);
			this._OK.Name = "_OK";
			this._OK.Size = new System.Drawing.Size(72, 23);
			this._OK.TabIndex = 3;
			this._OK.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this._OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 128);
			this.Controls.Add(this._OK);
			this.Controls.Add(this._CopyrightLabel);
			this.Controls.Add(this._VersionLabel);
			this.Controls.Add(this._ProductNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About " + GlobalStrings.ProductName;
			this.ResumeLayout(false);

		}

		#endregion
	}
}
