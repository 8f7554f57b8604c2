using System;
using System.Drawing;
using System.Windows.Forms;

namespace DriverDW
{
	/// <summary>
	/// Summary description for MissingConversionsForm.
	/// </summary>
	public class MissingConversionsForm : Form
	{
		private Label _MissingConversionsLabel;
		private Label _PossiblyDamagedLabel;
		private Button _OK;
		private System.Windows.Forms.ColumnHeader _TypeHeader;
		private System.Windows.Forms.ColumnHeader _NameHeader;
		private System.Windows.Forms.ListView _MissingConversions;

		private System.ComponentModel.Container components = null;

		public MissingConversionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the base class handles the
			// window handle either way.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MissingConversionsForm));
			this._MissingConversionsLabel = new System.Windows.Forms.Label();
			this._MissingConversions = new System.Windows.Forms.ListView();
			this._TypeHeader = new System.Windows.Forms.ColumnHeader();
			this._NameHeader = new System.Windows.Forms.ColumnHeader();
			this._PossiblyDamagedLabel = new System.Windows.Forms.Label();
			this._OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _MissingConversionsLabel
			// 
			this._MissingConversionsLabel.Location = new System.Drawing.Point(8, 8);
			this._MissingConversionsLabel.Name = "_MissingConversionsLabel";
			this._MissingConversionsLabel.Size = new System.Drawing.Size(544, 24);
			this._MissingConversionsLabel.TabIndex = 0;
			this._MissingConversionsLabel.Text = "One or more conversions were specified in a configuration file, but were not inst" +
				"alled.  These conversions are:";
			// 
			// _MissingConversions
			// 
			this._MissingConversions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this._TypeHeader,
																								   this._NameHeader});
			this._MissingConversions.FullRowSelect = true;
			this._MissingConversions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._MissingConversions.Location = new System.Drawing.Point(8, 40);
			this._MissingConversions.Name = "_MissingConversions";
			this._MissingConversions.Size = new System.Drawing.Size(544, 176);
			this._MissingConversions.TabIndex = 1;
			this._MissingConversions.UseCompatibleStateImageBehavior = false;
			this._MissingConversions.View = System.Windows.Forms.View.Details;
			// 
			// _TypeHeader
			// 
			this._TypeHeader.Text = "Type";
			this._TypeHeader.Width = 147;
			// 
			// _NameHeader
			// 
			this._NameHeader.Text = "Name";
			this._NameHeader.Width = 373;
			// 
			// _PossiblyDamagedLabel
			// 
			this._PossiblyDamagedLabel.Location = new System.Drawing.Point(8, 224);
			this._PossiblyDamagedLabel.Name = "_PossiblyDamagedLabel";
			this._PossiblyDamagedLabel.Size = new System.Drawing.Size(544, 32);
			this._PossiblyDamagedLabel.TabIndex = 2;
			this._PossiblyDamagedLabel.Text = "Your conversions installation may be damaged.  To fix this issue, reinstall from" +
				" the appropriate CS Professional Suite Conversions CD.";
			// 
			// _OK
			// 
			this._OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OK.Location = new System.Drawing.Point(244, 264);
			this._OK.Name = "_OK";
			this._OK.Size = new System.Drawing.Size(72, 23);
			this._OK.TabIndex = 3;
			this._OK.Text = "OK";
			// 
			// MissingConversionsForm
			// 
			this.AcceptButton = this._OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 294);
			this.ControlBox = false;
			this.Controls.Add(this._OK);
			this.Controls.Add(this._PossiblyDamagedLabel);
			this.Controls.Add(this._MissingConversions);
			this.Controls.Add(this._MissingConversionsLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MissingConversionsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CS Professional Suite Conversions - Missing Conversions";
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Adds a conversion to the dialog box
		/// </summary>
		/// <param name="Type">The type (supporting application) of the conversion</param>
		/// <param name="Name">The name of the conversion</param>
		public void AddConversion(string Type, string Name)
		{ // this adds a conversion to the dialog
			// The first column holds the type; the name goes in a sub-item so it lines up under
			// the Name header.
			ListViewItem item = _MissingConversions.Items.Add(Type);
			item.SubItems.Add(Name);
		}

		/// <summary>
		/// Chooses how AutoSizeCols sizes every column.
		/// </summary>
		public enum AutoFitCol
		{
			ByHeader,
			ByData
		}

		/// <summary>
		/// Sizes the columns
		/// </summary>
		/// <param name="afc">Specifies how to size the columns</param>
		public void AutoSizeCols(AutoFitCol afc)
		{ // this causes the listview to autosize columns
			switch (afc)
			{
				case AutoFitCol.ByData:
					foreach (ColumnHeader h in _MissingConversions.Columns)
					{
						// A width of -1 makes the ListView size the column to its widest item, so
						// the ByData case sizes by contents.
						h.Width = -1;
					}
					break;
				case AutoFitCol.ByHeader:
					foreach (ColumnHeader h in _MissingConversions.Columns)
					{
						// A width of -2 sizes the column to fit its header text, or fills the
						// remaining width when it is the last column.
						h.Width = -2;
					}
					break;
			}
		}

		/// <summary>
		/// If there are missing conversions, shows the dialog, otherwise acts like no dialog was ever intended to be shown.
		/// </summary>
		/// <returns>The dialog's return value, or DialogResult.None if it wasn't shown</returns>
		public new DialogResult ShowDialog()
		{ // version of ShowDialog() that only shows dialog if necessary
			DialogResult dr;
			// An empty list means nothing is missing, so the dialog is skipped and
			// DialogResult.None tells the caller it never appeared.
			if (_MissingConversions.Items.Count > 0)
				dr=base.ShowDialog();
			else
				dr = DialogResult.None;

			return dr;
		}

		/// <summary>
		/// If there are missing convesions, shows the dialog as child of the given owner, otherwise acts like no dialog was ever intended to be shown.
		/// </summary>
		/// <param name="owner">The owner window</param>
		/// <returns>The dialog's return value, or DialogResult.None if it wasn't shown</returns>
		public new DialogResult ShowDialog(IWin32Window owner)
		{ // version of ShowDialog(IWin32Window owner) that only shows dialog if necessary
			DialogResult dr;
			// Same rule as the parameterless overload. Because these hide rather than override
			// ShowDialog, a call made through a Form reference bypasses the check.
			if (_MissingConversions.Items.Count > 0)
				dr=base.ShowDialog(owner);
			else
				dr = DialogResult.None;

			return dr;
		}
	}
}
