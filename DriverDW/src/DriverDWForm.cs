using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace DriverDW
{
	/// <summary>
	/// The form that contains the main interface for DriverDW.
	/// </summary>
	public class DriverDWForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// GetDriveType returns 5 for a CD-ROM drive.
		/// </summary>
		const uint DRIVE_CDROM = 5;
		public const int WM_SYSCOMMAND = 0x112;
		public const int MF_SEPARATOR = 0x800;
		public const int MF_BYPOSITION = 0x400;
		public const int MF_STRING = 0x0;
		public const int IDM_ABOUT = 1000;

		#region Windows controls

		private System.Windows.Forms.Label _TypeLabel;
		private System.Windows.Forms.ComboBox _Type;
		private System.Windows.Forms.Label _CompetitorLabel;
		private System.Windows.Forms.ComboBox _Competitor;
		private System.Windows.Forms.Button _Start;
		private System.Windows.Forms.Button _Close;
		private System.Windows.Forms.TextBox _InputDataFolder;
		private System.Windows.Forms.Button _BrowseInputDataFolder;
		private System.Windows.Forms.Label _InputDataFolderLabel;
		private System.Windows.Forms.Label _OutputDataFolderLabel;
		private System.Windows.Forms.TextBox _OutputDataFolder;
		private System.Windows.Forms.Button _BrowseOutputDataFolder;
		private System.Windows.Forms.FolderBrowserDialog _FolderBrowser;

		#endregion
		#region Private variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Configuration information.
		/// </summary>
		private ConfigInfo _Config = null;

		/// <summary>
		/// The currently selected conversion.
		/// </summary>
		private ConversionInfo _Selected = null;
		private string _AppPath = String.Empty;
		#endregion

		#region Constructor and Initialization Routines

		[ DllImport( "kernel32.dll" ) ]
		private static extern uint GetDriveType( string RootPathName );

		[ DllImport( "user32.dll" ) ]
		private static extern IntPtr GetSystemMenu( IntPtr hWnd, bool bRevert );

		[ DllImport( "user32.dll" ) ]
		private static extern bool InsertMenu( IntPtr hMenu, uint uPosition, uint uFlags, uint uIDNewItem, string lpNewItem );

		[ DllImport( "user32.dll" ) ]
		private static extern int GetMenuItemCount( IntPtr hMenu );

		/// <summary>
		/// Create an instance from this component.
		/// </summary>
		public DriverDWForm( )
		{
			// Required to initialize the form.
			InitializeComponent();

			// Create the configuration information object.
			_Config = new ConfigInfo( );
			// A constructor never returns null, so this check never throws; an exception thrown by
			// ConfigInfo would pass up instead.
			if ( _Config == null )
				throw new ApplicationException( "Failed to create the configuration information object." );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose( );
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DriverDWForm ) );
			this._TypeLabel = new System.Windows.Forms.Label( );
			this._Type = new System.Windows.Forms.ComboBox( );
			this._CompetitorLabel = new System.Windows.Forms.Label( );
			this._Competitor = new System.Windows.Forms.ComboBox( );
			this._InputDataFolderLabel = new System.Windows.Forms.Label( );
			this._InputDataFolder = new System.Windows.Forms.TextBox( );
			this._BrowseInputDataFolder = new System.Windows.Forms.Button( );
			this._Start = new System.Windows.Forms.Button( );
			this._Close = new System.Windows.Forms.Button( );
			this._OutputDataFolderLabel = new System.Windows.Forms.Label( );
			this._OutputDataFolder = new System.Windows.Forms.TextBox( );
			this._BrowseOutputDataFolder = new System.Windows.Forms.Button( );
			this._FolderBrowser = new System.Windows.Forms.FolderBrowserDialog( );
			this.SuspendLayout( );
			// 
			// _TypeLabel
			// 
			this._TypeLabel.Location = new System.Drawing.Point( 8, 8 );
			this._TypeLabel.Name = "_TypeLabel";
			this._TypeLabel.Size = new System.Drawing.Size( 104, 23 );
			this._TypeLabel.TabIndex = 0;
			this._TypeLabel.Text = "Conversion &Type:";
			this._TypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Type
			// 
			this._Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Type.Location = new System.Drawing.Point( 112, 8 );
			this._Type.Name = "_Type";
			this._Type.Size = new System.Drawing.Size( 184, 21 );
			this._Type.TabIndex = 1;
			this._Type.SelectedIndexChanged += new System.EventHandler( this._Type_SelectedIndexChanged );
			// 
			// _CompetitorLabel
			// 
			this._CompetitorLabel.Location = new System.Drawing.Point( 8, 40 );
			this._CompetitorLabel.Name = "_CompetitorLabel";
			this._CompetitorLabel.Size = new System.Drawing.Size( 104, 23 );
			this._CompetitorLabel.TabIndex = 2;
			this._CompetitorLabel.Text = "&Competitor:";
			this._CompetitorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _Competitor
			// 
			this._Competitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Competitor.Location = new System.Drawing.Point( 112, 40 );
			this._Competitor.Name = "_Competitor";
			this._Competitor.Size = new System.Drawing.Size( 394, 21 );
			this._Competitor.TabIndex = 3;
			this._Competitor.SelectedIndexChanged += new System.EventHandler( this._Competitor_SelectedIndexChanged );
			// 
			// _InputDataFolderLabel
			// 
			this._InputDataFolderLabel.Location = new System.Drawing.Point( 8, 72 );
			this._InputDataFolderLabel.Name = "_InputDataFolderLabel";
			this._InputDataFolderLabel.Size = new System.Drawing.Size( 104, 23 );
			this._InputDataFolderLabel.TabIndex = 4;
			this._InputDataFolderLabel.Text = "Input Data &Folder:";
			this._InputDataFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _InputDataFolder
			// 
			this._InputDataFolder.Location = new System.Drawing.Point( 112, 72 );
			this._InputDataFolder.Name = "_InputDataFolder";
			this._InputDataFolder.Size = new System.Drawing.Size( 316, 20 );
			this._InputDataFolder.TabIndex = 5;
			this._InputDataFolder.TextChanged += new System.EventHandler( this._InputDataFolder_TextChanged );
			// 
			// _BrowseInputDataFolder
			// 
			this._BrowseInputDataFolder.Location = new System.Drawing.Point( 434, 72 );
			this._BrowseInputDataFolder.Name = "_BrowseInputDataFolder";
			this._BrowseInputDataFolder.Size = new System.Drawing.Size( 72, 23 );
			this._BrowseInputDataFolder.TabIndex = 6;
			this._BrowseInputDataFolder.Text = "Browse";
			this._BrowseInputDataFolder.Click += new System.EventHandler( this._BrowseInputDataFolder_Click );
			// 
			// _Start
			// 
			this._Start.Location = new System.Drawing.Point( 168, 136 );
			this._Start.Name = "_Start";
			this._Start.Size = new System.Drawing.Size( 72, 23 );
			this._Start.TabIndex = 10;
			this._Start.Text = "&Start";
			this._Start.Click += new System.EventHandler( this._Start_Click );
			// 
			// _Close
			// 
			this._Close.Location = new System.Drawing.Point( 248, 136 );
			this._Close.Name = "_Close";
			this._Close.Size = new System.Drawing.Size( 72, 23 );
			this._Close.TabIndex = 11;
			this._Close.Text = "Close";
			this._Close.Click += new System.EventHandler( this._Close_Click );
			// 
			// _OutputDataFolderLabel
			// 
			this._OutputDataFolderLabel.Location = new System.Drawing.Point( 8, 104 );
			this._OutputDataFolderLabel.Name = "_OutputDataFolderLabel";
			this._OutputDataFolderLabel.Size = new System.Drawing.Size( 104, 23 );
			this._OutputDataFolderLabel.TabIndex = 7;
			this._OutputDataFolderLabel.Text = "&Output Data Folder:";
			this._OutputDataFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _OutputDataFolder
			// 
			this._OutputDataFolder.Location = new System.Drawing.Point( 112, 104 );
			this._OutputDataFolder.Name = "_OutputDataFolder";
			this._OutputDataFolder.Size = new System.Drawing.Size( 316, 20 );
			this._OutputDataFolder.TabIndex = 8;
			// 
			// _BrowseOutputDataFolder
			// 
			this._BrowseOutputDataFolder.Location = new System.Drawing.Point( 434, 104 );
			this._BrowseOutputDataFolder.Name = "_BrowseOutputDataFolder";
			this._BrowseOutputDataFolder.Size = new System.Drawing.Size( 72, 23 );
			this._BrowseOutputDataFolder.TabIndex = 9;
			this._BrowseOutputDataFolder.Text = "Browse";
			this._BrowseOutputDataFolder.Click += new System.EventHandler( this._BrowseOutputDataFolder_Click );
			// 
			// DriverDWForm
			// 
			this.AcceptButton = this._Start;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 518, 166 );
			this.Controls.Add( this._BrowseOutputDataFolder );
			this.Controls.Add( this._OutputDataFolder );
			this.Controls.Add( this._OutputDataFolderLabel );
			this.Controls.Add( this._Close );
			this.Controls.Add( this._Start );
			this.Controls.Add( this._BrowseInputDataFolder );
			this.Controls.Add( this._InputDataFolder );
			this.Controls.Add( this._InputDataFolderLabel );
			this.Controls.Add( this._Competitor );
			this.Controls.Add( this._CompetitorLabel );
			this.Controls.Add( this._Type );
			this.Controls.Add( this._TypeLabel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.Name = "DriverDWForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CS Professional Suite Conversions";
			this.Load += new System.EventHandler( this.DriverDWForm_Load );
			this.ResumeLayout( false );
			this.PerformLayout( );

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main( )
		{
			//need to prevent more than one instance
			bool createdNew = false;
			// The named mutex is created already owned; createdNew is false when another process
			// holds a mutex of the same name, and that process is then left to run alone.
			System.Threading.Mutex mutex = new System.Threading.Mutex( true, "CyvaVioDriverDW", out createdNew );

			if ( !createdNew )
			{
				MessageBox.Show( "Only one instance of CS Professional Suite Conversions is allowed to execute at any time.", "CS Professional Suite Conversions", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			// The administrator check runs before the main form is shown, so its warning comes
			// while the user can still close the program and start it again as administrator.
			bool isAdministrator = false;
			try
			{
				System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent( );
				System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal( identity );
				isAdministrator = principal.IsInRole( System.Security.Principal.WindowsBuiltInRole.Administrator );
			}
			catch ( UnauthorizedAccessException ex )
			{
				isAdministrator = false;
				System.Diagnostics.Trace.WriteLine( ex.Message );
			}
			catch ( Exception ex )
			{
				isAdministrator = false;
				System.Diagnostics.Trace.WriteLine( ex.Message );
			}
			// Any failure during the role check counts as not being an administrator.
			if ( !isAdministrator )
				MessageBox.Show( "CS Professional Suite Conversions doesn't appear to be running as administrator.  To ensure that the conversions run properly, please close this program and try again by right-clicking this program shortcut and choosing \"Run as administrator\" or by logging in as Administrator.", "CS Professional Suite Conversions", MessageBoxButtons.OK, MessageBoxIcon.Warning );

			Application.Run( new DriverDWForm( ) );
			// KeepAlive keeps the mutex reachable until Run returns, so it cannot be collected
			// and the name freed while the form is open.
			GC.KeepAlive( mutex );
		}
		#endregion

		/// <summary>
		/// Handle the form loading event.
		/// </summary>
		private void DriverDWForm_Load( object sender, System.EventArgs e )
		{
			// Obtain a handle to the system menu.
			IntPtr hSysMenu = GetSystemMenu( this.Handle, false );

			// Insert a separator and an "About..." line in the system menu.
			int cnt = GetMenuItemCount( hSysMenu );
			// Positions are zero-based, so inserting at the current item count appends the
			// separator after the last existing item.
			InsertMenu( hSysMenu, (uint) cnt, MF_SEPARATOR | MF_BYPOSITION, 0, string.Empty );
			// The About item goes one position after the separator; its IDM_ABOUT command ID is
			// what WndProc matches.
			InsertMenu( hSysMenu, (uint) cnt + 1, MF_BYPOSITION, IDM_ABOUT, "&About..." );

			// Load configuration information.
			_Config.LoadRegistryInfo( );
			// The last conversion index is cleared before the configuration files are read, so it
			// is rebuilt from the files rather than kept from the registry.
			_Config.ClearLastConvIndex( );
			_Config.ReadConfigFiles( );

			// Populate the list of conversion types.
			MissingConversionsForm missingConvForm = new MissingConversionsForm( );

			foreach ( ConversionInfo conversion in _Config.Conversions )
				if ( conversion.AppIsInstalled )
				{
					if ( !_Type.Items.Contains( conversion.TypeName ) )
						_Type.Items.Add( conversion.TypeName );
				}
				else
					missingConvForm.AddConversion( conversion.TypeName, conversion.CompetitorName );

			missingConvForm.AutoSizeCols( MissingConversionsForm.AutoFitCol.ByData );

			// The dialog is always shown modally, even when it holds no rows, and the main form
			// waits until it is closed.
			missingConvForm.ShowDialog( );

			if ( _Type.Items.Count > 0 )
			{
				// FindStringExact returns -1 when the saved type is absent or empty, so the first
				// type is selected instead.
				int lastTypeIndex = _Type.FindStringExact( _Config.LastConversionType );
				// Setting SelectedIndex raises _Type_SelectedIndexChanged, which fills the
				// competitor list and in turn sets _Selected and the folder fields.
				if ( lastTypeIndex < 0 )
					_Type.SelectedIndex = 0;
				else
					_Type.SelectedIndex = lastTypeIndex;
			}
		}

		/// <summary>
		/// Close the program.
		/// </summary>
		private void _Close_Click( object sender, System.EventArgs e )
		{
			Application.Exit( );
		}

		/// <summary>
		/// Run the conversion.
		/// </summary>
		private void _Start_Click( object sender, System.EventArgs e )
		{
			if ( _Selected == null )
			{
				MessageBox.Show( "Unable to obtain program settings from configuration file.  Cannot run the conversion.", "Program Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			if ( _Selected.AllowInput )
			{
				if ( _InputDataFolder.Text == string.Empty )
				{
					MessageBox.Show( "You must specify an input data folder.", "Folder Not Specified", MessageBoxButtons.OK, MessageBoxIcon.Information );
					_InputDataFolder.Focus( );
					return;
				}
				if ( !Directory.Exists( _InputDataFolder.Text ) )
				{
					string msg = string.Format( "The input data folder {0} does not exist.", _InputDataFolder.Text );
					MessageBox.Show( msg, "Folder Does Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Information );
					_InputDataFolder.Focus( );
					return;
				}
			}

			if ( _Selected.AllowOutput )
			{
				if ( _OutputDataFolder.Text == string.Empty )
				{
					MessageBox.Show( "You must specify an output data folder.", "Folder Not Specified", MessageBoxButtons.OK, MessageBoxIcon.Information );
					_OutputDataFolder.Focus( );
					return;
				}
				if ( !Directory.Exists( _OutputDataFolder.Text ) )
				{
					string msg = string.Format( "The output data folder {0} does not exist.  Would you like to create it?", _OutputDataFolder.Text );
					DialogResult result = MessageBox.Show( msg, "Folder Does Not Exist", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
					if ( result == DialogResult.Yes )
					{
						try
						{
							Directory.CreateDirectory( _OutputDataFolder.Text );
						}
						catch ( Exception ex )
						{
							MessageBox.Show( "Unable to create \"" + _OutputDataFolder.Text + "\":\r\n\r\n" + ex.Message, "Unable to Create Folder", MessageBoxButtons.OK, MessageBoxIcon.Error );
							_OutputDataFolder.Focus( );
							return;
						}
						if ( !Directory.Exists( _OutputDataFolder.Text ) )
						{
							MessageBox.Show( "Unable to create \"" + _OutputDataFolder.Text + "\".", "Unable to Create Folder", MessageBoxButtons.OK, MessageBoxIcon.Error );
							_OutputDataFolder.Focus( );
							return;
						}
					}
					else
					{
						_OutputDataFolder.Focus( );
						return;
					}
				}
			}

			// When output is not allowed, or the output field is blank, the input folder is used
			// as the output folder, so the saved and passed output folder is never empty while an
			// input folder is given.
			if ( _OutputDataFolder.Text.Trim( ) == string.Empty || !_Selected.AllowOutput )
				_OutputDataFolder.Text = _InputDataFolder.Text.Trim( );

			// Save the last run conversion type settings.
			_Config.LastConversionType = _Type.Text;
			_Config.LastCompetitor = _Competitor.Text;
			_Config.LastInputFolder = _InputDataFolder.Text.Trim( );
			_Config.LastOutputFolder = _OutputDataFolder.Text.Trim( );
			_Config.SaveRegistryInfo( );

			// Display the wait cursor.
			this.Enabled = false;
			this.Cursor = Cursors.WaitCursor;

			// Call the correct start function depending on the type specified.
			try
			{
				switch ( _Selected.AppType )
				{
					// Application types not listed here do nothing, but the settings above have
					// already been saved.
					case ConversionInfo.ApplicationType.AccessDatabase:
						InvokeMDBFile( _Selected.AppPath );
						break;
					case ConversionInfo.ApplicationType.DotNetAssembly:
						// The output folder is passed as both the output and the archive folder;
						// "UserID" and "DriverDW" are literal strings, not values looked up for the
						// user.
						InvokeDotNetAssembly( _Selected.AppPath, _Selected.CompetitorCode, _Selected.ToCode, _Selected.Entity.ToString( ), _InputDataFolder.Text, _OutputDataFolder.Text, _OutputDataFolder.Text, "UserID", "DriverDW" );
						break;
					case ConversionInfo.ApplicationType.DLL:
						InvokeNativeDLL( _Selected.AppPath, _Selected.CompetitorCode, _Selected.ToCode, _Selected.Entity.ToString( ), _InputDataFolder.Text, _OutputDataFolder.Text, _OutputDataFolder.Text, "UserID" );
						break;
				}
			}
			finally
			{
				// Remove the wait cursor, also when the conversion has thrown.
				this.Enabled = true;
				// Activate brings the form forward again after a conversion module may have shown
				// its own windows.
				Activate( );
				_Start.Focus( );
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A new conversion type was selected - load the entries on the competitor drop-down list.
		/// </summary>
		private void _Type_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			_Competitor.Items.Clear( );
			foreach ( ConversionInfo conversion in _Config.Conversions )
				if ( conversion.AppIsInstalled )
				{
					if ( conversion.TypeName == _Type.Text && !_Competitor.Items.Contains( conversion.CompetitorName ) )
						_Competitor.Items.Add( conversion.CompetitorName );
				}

			if ( _Competitor.Items.Count > 0 )
			{
				int lastCompetitorIndex = _Competitor.FindStringExact( _Config.LastCompetitor );
				// A saved competitor is reused only when the type being shown is also the saved
				// type; otherwise the first competitor is taken.
				if ( lastCompetitorIndex < 0 || _Type.Text != _Config.LastConversionType )
					_Competitor.SelectedIndex = 0;
				else
					_Competitor.SelectedIndex = lastCompetitorIndex;
			}
		}

		/// <summary>
		/// A new competitor was selected - load data from the conversion record into the form.
		/// </summary>
		private void _Competitor_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// Find the conversion record for this combo-box selection.
			_Selected = _Config.Conversions[ _Type.Text, _Competitor.Text ];
			if ( _Selected == null )
			{
				string msg = string.Format( "The conversion information record for the {0} conversion \"{1}\" could not be found.", _Type.Text, _Competitor.Text );
				MessageBox.Show( msg, "Bad Conversion Record", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			else
			{
				// Update the input folder and output folder, if required.
				if ( _Type.Text == _Config.LastConversionType && _Competitor.Text == _Config.LastCompetitor &&
					( Directory.Exists( _Config.LastInputFolder ) || _Config.LastInputFolder == string.Empty ) &&
					( Directory.Exists( _Config.LastOutputFolder ) || _Config.LastOutputFolder == string.Empty ) )
				{
					// Setting the input text raises _InputDataFolder_TextChanged, which can copy
					// the input folder into the output field before the next line sets it.
					_InputDataFolder.Text = _Config.LastInputFolder;
					_OutputDataFolder.Text = _Config.LastOutputFolder;
				}
				else
				{
					_InputDataFolder.Text = _Selected.InputFolder;
					_OutputDataFolder.Text = _Selected.OutputFolder;
				}

				_InputDataFolderLabel.Enabled = _Selected.AllowInput;
				_InputDataFolder.Enabled = _Selected.AllowInput;
				_BrowseInputDataFolder.Enabled = _Selected.AllowInput;
				_OutputDataFolderLabel.Enabled = _Selected.AllowOutput;
				_OutputDataFolder.Enabled = _Selected.AllowOutput;
				_BrowseOutputDataFolder.Enabled = _Selected.AllowOutput;

				// The output controls are hidden as well as disabled when output is not allowed;
				// the input controls are only disabled.
				_OutputDataFolderLabel.Visible = _Selected.AllowOutput;
				_OutputDataFolder.Visible = _Selected.AllowOutput;
				_BrowseOutputDataFolder.Visible = _Selected.AllowOutput;
			}
		}

		/// <summary>
		/// Handle changes to the input data folder text field.
		/// </summary>
		private void _InputDataFolder_TextChanged( object sender, System.EventArgs e )
		{
			// _Selected is set only once a competitor record has been found; until then only an
			// empty output is filled.
			if ( _OutputDataFolder.Text.Trim( ) == string.Empty || ( _Selected != null && !_Selected.AllowOutput ) )
				_OutputDataFolder.Text = _InputDataFolder.Text.Trim( );
		}

		/// <summary>
		/// Browse for the input data folder.
		/// </summary>
		private void _BrowseInputDataFolder_Click( object sender, System.EventArgs e )
		{
			_FolderBrowser.Description = "Select the folder where your data is located.";
			_FolderBrowser.SelectedPath = _InputDataFolder.Text;
			_FolderBrowser.ShowNewFolderButton = false;

			if ( _FolderBrowser.ShowDialog( this ) == DialogResult.OK )
				_InputDataFolder.Text = _FolderBrowser.SelectedPath;
		}

		/// <summary>
		/// Browse for the output data folder.
		/// </summary>
		private void _BrowseOutputDataFolder_Click( object sender, System.EventArgs e )
		{
			_FolderBrowser.Description = "Select the folder where the conversion should place converted data.";
			_FolderBrowser.SelectedPath = _OutputDataFolder.Text;
			_FolderBrowser.ShowNewFolderButton = true;

			if ( _FolderBrowser.ShowDialog( this ) == DialogResult.OK )
				_OutputDataFolder.Text = _FolderBrowser.SelectedPath;
		}

		/// <summary>
		/// Invoke a native DLL.
		/// </summary>
		/// <param name="DllToInvoke">The native DLL to execute.</param>
		/// <param name="FromCode">The value to be passed to the "FromCode" argument.</param>
		/// <param name="ToCode">The value to be passed to the "ToCode" argument.</param>
		/// <param name="Entity">The value to be passed to the "Entity" argument.</param>
		/// <param name="InputDir">The value to be passed to the "InputDir" argument.</param>
		/// <param name="OutputDir">The value to be passed to the "OutputDir" argument.</param>
		/// <param name="ArchiveDir">The value to be passed to the "ArchiveDir" argument.</param>
		/// <param name="UserID">The value to be passed to the "UserID" argument.</param>
		private void InvokeNativeDLL( string DllToInvoke, string FromCode, string ToCode,
			string Entity, string InputDir, string OutputDir, string ArchiveDir, string UserID )
		{
			// Set the current path to where the DLL lies.
			try
			{
				// The current directory is changed to the DLL's own folder, so later relative
				// paths in the process resolve against that folder.
				Environment.CurrentDirectory = System.IO.Path.GetDirectoryName( DllToInvoke );
			}
			catch ( Exception ex )
			{
				MessageBox.Show( "Unable to resolve path to conversion DLL (" + DllToInvoke + "):\r\n\r\n" + ex.Message, "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			// Set a placeholder for the input and/or output folder.
			if ( InputDir == string.Empty && !_Selected.AllowInput )
				InputDir = "PlaceholderInputPath";
			// Without an output folder, the output and then the archive folder fall back in turn,
			// so an empty input gives all three the placeholder.
			if ( OutputDir == string.Empty && !_Selected.AllowOutput )
				OutputDir = InputDir;
			if ( ArchiveDir == string.Empty && !_Selected.AllowOutput )
				ArchiveDir = OutputDir;

			// Workaround for bug in .NET: Some Windows dlls have a function named similar to the function to be
			// called, so the function that is called is unpredictable.  As a workaround, explicitly load the
			// dll and then call it directly.
			IntPtr lib = IntPtr.Zero;
			try
			{
				// The handle from LoadLibrary is freed before each later return.
				lib = NativeMethods.LoadLibrary( DllToInvoke );
				if ( lib == IntPtr.Zero )
				{
					MessageBox.Show( "Unable to load \"" + DllToInvoke + "\"", "Error Loading DLL", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( "Unable to load \"" + DllToInvoke + "\":\r\n\r\n" + ex.Message, "Error Loading DLL", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			// Get the address of the Transfer method within the loaded dll.
			IntPtr procAddr = IntPtr.Zero;
			try
			{
				// The export name "Transfer" has to match the DLL's exported name exactly, with no
				// decoration.
				procAddr = NativeMethods.GetProcAddress( lib, "Transfer" );
				if ( procAddr == IntPtr.Zero )
				{
					MessageBox.Show( "Unable to transfer in \"" + DllToInvoke + "\"", "Error Executing DLL", MessageBoxButtons.OK, MessageBoxIcon.Error );
					NativeMethods.FreeLibrary( lib );
					return;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( "Unable to transfer in \"" + DllToInvoke + "\":\r\n\r\n" + ex.Message, "Error Executing DLL", MessageBoxButtons.OK, MessageBoxIcon.Error );
				NativeMethods.FreeLibrary( lib );
				return;
			}

			// Prepare to start the conversion by delegating to the procedure address.
			Transfer transfer = null;
			try
			{
				transfer = (Transfer) Marshal.GetDelegateForFunctionPointer( procAddr, typeof( Transfer ) );
			}
			catch ( Exception ex )
			{
				MessageBox.Show( "Unable to delegate transfer in \"" + DllToInvoke + "\":\r\n\r\n" + ex.Message, "Error Executing DLL", MessageBoxButtons.OK, MessageBoxIcon.Error );
				NativeMethods.FreeLibrary( lib );
				return;
			}

			// Invoke the conversion.
			try
			{
				// The return value of the native routine is not checked.
				transfer( FromCode, ToCode, Entity, InputDir, OutputDir, ArchiveDir, UserID );
			}
			catch ( Exception ex )
			{
				MessageBox.Show( "Unable to run conversion using \"" + DllToInvoke + "\":\r\n\r\n" + ex.Message, "Error Running Conversion", MessageBoxButtons.OK, MessageBoxIcon.Error );
				NativeMethods.FreeLibrary( lib );
				return;
			}

			// Unload the conversion.
			NativeMethods.FreeLibrary( lib );

		}

		/// <summary>
		/// Invoke a .NET assembly.
		/// </summary>
		/// <param name="AppPath">The path to the .NET assembly.</param>
		/// <param name="FromCode">The value to be passed to the "FromCode" argument.</param>
		/// <param name="ToCode">The value to be passed to the "ToCode" argument.</param>
		/// <param name="Entity">The value to be passed to the "Entity" argument.</param>
		/// <param name="InputDir">The value to be passed to the "InputDir" argument.</param>
		/// <param name="OutputDir">The value to be passed to the "OutputDir" argument.</param>
		/// <param name="ArchiveDir">The value to be passed to the "ArchiveDir" argument.</param>
		/// <param name="UserID">The value to be passed to the "UserID" argument.</param>
		private void InvokeDotNetAssembly( string AppPath, string FromCode, string ToCode,
			string Entity, string InputDir, string OutputDir, string ArchiveDir, string UserID,
			string ProgramID )
		{
			// The assembly's folder is kept in a field so appDomain_AssemblyResolve can search it
			// for dependencies while the conversion runs.
			_AppPath = System.IO.Path.GetDirectoryName( AppPath );

			// Add an assembly resolve event handler to the current domain.  This is used when an external assembly
			// is being accessed.  Otherwise the new assembly will not be possible to hook correctly with its external
			// dependencies.
			AppDomain appDomain = AppDomain.CurrentDomain;
			// The handler is removed in the finally block, so dependency probing in this folder
			// lasts only for this one call.
			appDomain.AssemblyResolve += appDomain_AssemblyResolve;

			try
			{
				// Determine the correct class name to invoke in the assembly.
				string sType = string.Format( "t{0}{1}{2}.{0}", FromCode, ToCode, Entity );

				// Use .NET reflection to obtain information about the conversion assembly.
				System.Reflection.Assembly assembly = null;

				// Load the requested assembly.
				try
				{
					// LoadFile loads from an exact path, so the assembly's own dependencies are
					// not found through normal probing, which is why the resolve handler is
					// needed.
					assembly = System.Reflection.Assembly.LoadFile( AppPath );
				}
				catch ( FileNotFoundException )
				{
					string msg = string.Format( "Unable to find the .NET assembly {0}.", AppPath );
					MessageBox.Show( msg, "Assembly Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// Get an instance of the assembly's class.
				object assemblyObj = null;
				try
				{
					// The second argument makes the type name match case-insensitively; a null
					// result means no such type exists in the assembly.
					assemblyObj = assembly.CreateInstance( sType, true );

					if ( assemblyObj == null )
					{
						string msg = string.Format("Error: Could not create a class instance from the assembly \"{0}\". The specified type \"{1}\" is invalid.",
							AppPath, sType);
						MessageBox.Show(msg, "Invalid Type", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				catch ( MissingMethodException )
				{
					string msg = string.Format( "Unable to find the class {0} in {1}.", sType, AppPath );
					MessageBox.Show( msg, "Class Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				catch (System.Reflection.TargetInvocationException ex)
				{
					// The class's constructor has thrown; the user is told why.
					System.Diagnostics.Trace.WriteLine(ex.ToString());
					string msg = string.Format( "Unable to create the class {0} in {1}:\r\n\r\n{2}", sType, AppPath, ex.InnerException.Message );
					MessageBox.Show( msg, "Error Creating Class", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

				// A main ("M") entity run gets a special program ID.
				if ( Entity == "M" )
				{
					ProgramID = "DriverNet";

					if ( FromCode == "PAD" )
						ProgramID = "DriverDW";
				}

				// When the instance is obtained invoke "Transfer", the main conversion routine.
				Type type = assemblyObj.GetType( );
				try
				{
					// Transfer has to be a public instance method taking six parameters in this
					// order; exceptions other than a missing method pass up to the caller.
					type.InvokeMember( "Transfer",
						System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,
						null,
						assemblyObj,
						new object[ ] { Entity, InputDir, OutputDir, ArchiveDir, UserID, ProgramID } );
				}
				catch ( MissingMethodException )
				{
					string msg = string.Format( "Unable to find {0}.Transfer in {1}.", sType, AppPath );
					MessageBox.Show( msg, "Method Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
			finally
			{
				appDomain.AssemblyResolve -= appDomain_AssemblyResolve;
				appDomain = null;
			}
		}

		/// <summary>
		/// Resolve an assembly within an external AssemblyResolve event.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="args">Event arguments.</param>
		/// <returns>Assembly being resolved.</returns>
		private System.Reflection.Assembly appDomain_AssemblyResolve( object sender, ResolveEventArgs args )
		{
			// Obtain a list of all DLL files within the application directory.
			string[ ] fileNames = System.IO.Directory.GetFiles( _AppPath, "*.dll" );

			// For each file, check the assembly information to find the matching assembly.
			for ( int i = 0; i < fileNames.Length; i++ )
			{
				string fileName = fileNames[ i ];
				try
				{
					System.Reflection.AssemblyName asmName = System.Reflection.AssemblyName.GetAssemblyName( fileName );
					// Only an exact full-name match, including version, culture and public key
					// token, is accepted.
					if ( asmName.FullName == args.Name )
					{
						return System.Reflection.Assembly.LoadFile( fileName );
					}
				}
				catch
				{
				}
			}
			// Returning null lets the runtime report the usual load failure.
			return null;
		}

		/// <summary>
		/// Report that Access database conversions cannot be launched.
		/// </summary>
		/// <param name="AppPath">The name of the MDB file to invoke.</param>
		private void InvokeMDBFile( string AppPath )
		{
			MessageBox.Show( "Launching Access Database Conversions currently not supported", "Not Supported", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		/// <summary>
		/// Get the path to the current Access executable.
		/// </summary>
		/// <returns>The path to the current Access executable.</returns>
		private string GetAccessExecutablePath( )
		{
			// If there is an error, return an empty string.
			string result = string.Empty;

			// Obtain the version number from the registry.
			string reg = null;

			// The key is read from HKEY_LOCAL_MACHINE, and a missing key leaves reg null so that
			// an empty path is returned.
			RegistryKey key = Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Classes\\Access.Application\\CurVer" );
			try
			{
				// Obtain the version number and trim off the leading "Access." text.
				if ( key != null )
					reg = ( string )key.GetValue( null );
				if ( reg != null )
				{
					// For example, a CurVer value of "Access.Application.9" gives "9", and so the
					// key "SOFTWARE\\Microsoft\\Office\\9.0\\Access\\InstallRoot".
					int idx = reg.LastIndexOf( '.' );
					if ( idx != -1 && idx <= reg.Length )
						reg = reg.Substring( idx + 1 );
				}
			}
			finally
			{
				if ( key != null )
					key.Close( );
			}

			// Obtain the path to the executable.
			if ( reg != null && reg != string.Empty )
			{
				string path = string.Format( "SOFTWARE\\Microsoft\\Office\\{0}.0\\Access\\InstallRoot", reg );
				RegistryKey accessRoot = Registry.LocalMachine.OpenSubKey( path );
				try
				{
					if ( accessRoot != null )
						result = ( string )accessRoot.GetValue( "Path" );
				}
				finally
				{
					if ( accessRoot != null )
						accessRoot.Close( );
				}
			}

			// Return the path to Microsoft Access.
			return result;
		}

		/// <summary>
		/// Display a message indicating that Microsoft Access or the Access Runtime is missing.
		/// </summary>
		private void DisplayAccessNotFoundMessage( )
		{
			StringBuilder msg = new StringBuilder( );
			msg.Append( "This conversion requires Microsoft Access, but neither the full version\n" );
			msg.Append( "of Access, nor the Access Runtime, were found on your computer.\n\n" );
			msg.Append( "To install the Microsoft Access 2000 Runtime, follow these instructions:\n" );
			msg.AppendFormat( "1.\tInsert the \"{0}\" CD into your CD-ROM drive.\n", "CS Professional Suite Conversions" );
			string cdRomDrive = GetCDRomDrive( );
			msg.AppendFormat( "2.\tBrowse to the folder \"{0}AccessRT\".\n", cdRomDrive );
			msg.AppendFormat( "\t(If {0} is not your CD-ROM drive, substitute the appropriate drive.)\n", cdRomDrive );
			msg.Append( "3.\tStart the setup program by double-clicking on \"setup.exe\".\n" );
			msg.Append( "4.\tRestart this conversion using the \"CS Conversions\" shortcut.\n" );
			MessageBox.Show( msg.ToString( ), "Microsoft Access Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		/// <summary>
		/// Get the drive letter of the CD-ROM.
		/// </summary>
		/// <returns>The root path to the (first) CD-ROM drive on the computer.</returns>
		private string GetCDRomDrive( )
		{
			// Put an arbitrary value.
			string retVal = string.Empty;

			// Loop through all logical drives.
			string[ ] allDrives = System.Environment.GetLogicalDrives( );

			foreach ( string drive in allDrives )
			{
				// GetDriveType expects a root path such as "E:\\", which is the form
				// GetLogicalDrives returns.
				if ( GetDriveType( drive ) == DRIVE_CDROM )
				{
					retVal = drive;
					break;
				}
			}

			// When no CD-ROM drive is found, "D:\\" is returned, so the instructions always name
			// some drive.
			if ( retVal == string.Empty )
				retVal = "D:\\";

			return retVal;
		}

		private void DisplaySystemMDWNotFoundMessage( )
		{
			StringBuilder msg = new StringBuilder( );
			msg.Append( "The workgroup file \"system.mdw\" was not found.  This file is necessary\n" );
			msg.Append( "for Access to run.\n\n" );
			msg.AppendFormat( "This file is present on the \"{0}\" CD.\n\n", "CS Professional Suite Conversions" );
			msg.Append( "To run this conversion:\n" );
			msg.AppendFormat( "1.\tInsert the \"{0}\" CD into your CD-ROM drive.\n", "CS Professional Suite Conversions" );
			string cdRomDrive = GetCDRomDrive( );
			msg.AppendFormat( "2.\tBrowse to the folder \"{0}AccessRT\\PFILES\\COMMON\\SYSTEM\".\n", cdRomDrive );
			msg.AppendFormat( "\t(If {0} is not your CD-ROM drive, substitute the appropriate drive.)\n", cdRomDrive );
			msg.AppendFormat( "3.\tCopy \"system.mdw\" to \"{0}\".\n", GetAccessExecutablePath( ) );
			msg.Append( "4.\tRestart this conversion using the \"CS Conversions\" shortcut.\n" );
			MessageBox.Show( msg.ToString( ), "system.mdw Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information );

		}
		#region NativeMethods class

		// This class is used to directly manipulate native dlls.
		private static class NativeMethods
		{
			[ DllImport( "kernel32.dll" ) ]
			public static extern IntPtr LoadLibrary( string dllToLoad );

			[ DllImport( "kernel32.dll" ) ]
			public static extern IntPtr GetProcAddress( IntPtr hModule, string procedureName );

			[ DllImport( "kernel32.dll" ) ]
			public static extern bool FreeLibrary( IntPtr hModule );
		}
		#endregion
		#region WndProc

		protected override void WndProc( ref Message m )
		{
			if ( m.Msg == WM_SYSCOMMAND )
			{
				// Check for the custom "About..." system menu item.
				if ( m.WParam.ToInt32( ) == IDM_ABOUT )
				{
					AboutBox aboutBox = new AboutBox( );
					aboutBox.ShowDialog( );
				}
			}

			base.WndProc( ref m );
		}
		#endregion

		#region Native dll invocation delegate
		/// <summary>
		/// The native export has to use the cdecl calling convention and take seven strings, which
		/// are marshalled as ANSI by default.
		/// </summary>
		[ UnmanagedFunctionPointer( CallingConvention.Cdecl ) ]
		private delegate int Transfer( string FromCode, string ToCode, string Entity,
			string InputDir, string OutputDir, string ArchiveDir, string UserID );
		#endregion
	}
}
