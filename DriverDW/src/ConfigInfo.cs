using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;
using Microsoft.Win32;

namespace DriverDW
{
	/// <summary>
	/// Keeps track of configuration information for conversions
	/// </summary>
	public class ConfigInfo
	{
		// Stores information about the last conversion used
		private string _LastConversionType = string.Empty;
		private string _LastCompetitor = string.Empty;
		private string _LastInputFolder = string.Empty;
		private string _LastOutputFolder = string.Empty;

		// Stores conversion info that has been sucessfully read from config files
		private ConversionInfoCollection _Conversions = null;

		// Registry information
		private readonly string CSRegKey = @"Software\Creative Solutions\Conversions";
		private readonly string LastConvName = "LastConvType";
		private readonly string LastCompetitorName = "LastCompetitor";
		private readonly string LastInputFolderName = "LastInputFolder";
		private readonly string LastOutputFolderName = "LastOutputFolder";
		private readonly string LastConvIndex = "LastConvZroBsdNdx";

		// Used by Xml schema validation
		private bool _IsValidXML = true;


		/// <summary>
		/// Create a new ConfigInfo object
		/// </summary>
		public ConfigInfo()
		{
			_Conversions = new ConversionInfoCollection();
		}

		/// <summary>
		/// Finalize the ConfigInfo object
		/// </summary>
		~ConfigInfo()
		{
			_Conversions = null;
		}

		#region Properties

		/// <summary>
		/// The type name of the last type of conversion used
		/// </summary>
		public string LastConversionType
		{
			get { return _LastConversionType; }
			set { _LastConversionType = value; }
		}

		/// <summary>
		/// The name of the last competitor the user converted to
		/// </summary>
		public string LastCompetitor
		{
			get { return _LastCompetitor; }
			set { _LastCompetitor = value; }
		}

		/// <summary>
		/// The name of the last folder the user input data from
		/// </summary>
		public string LastInputFolder
		{
			get { return _LastInputFolder; }
			set { _LastInputFolder = value; }
		}

		/// <summary>
		/// The name of the last folder the user output data to
		/// </summary>
		public string LastOutputFolder
		{
			get { return _LastOutputFolder; }
			set { _LastOutputFolder = value; }
		}

		/// <summary>
		/// Conversion information read from the Config files
		/// </summary>
		/// <remarks>Typically used to set up the conversions menu in the user interface</remarks>
		public ConversionInfoCollection Conversions
		{
			get { return _Conversions; }
		}

		#endregion

		/// <summary>
		/// Load info from the Windows Registry
		/// </summary>
		public void LoadRegistryInfo()
		{
			// OpenSubKey returns null when the key has never been written, so on a first run every
			// Last value stays empty.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(CSRegKey);

			if(rk != null)
			{
				// GetValue returns the default only when the name is absent. The cast assumes any
				// stored value is a string.
				_LastConversionType = (string)rk.GetValue(LastConvName,string.Empty);
				_LastCompetitor = (string)rk.GetValue(LastCompetitorName,string.Empty);
				_LastInputFolder = (string)rk.GetValue(LastInputFolderName,string.Empty);
				_LastOutputFolder = (string)rk.GetValue(LastOutputFolderName,string.Empty);

				rk.Close();
			}
		}

		/// <summary>
		/// Saves info into the Windows Registry
		/// </summary>
		public void SaveRegistryInfo()
		{
			// CreateSubKey opens the key for writing and creates it when absent, so saving also
			// works on a first run.
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(CSRegKey);

			if(rk != null)
			{
				rk.SetValue(LastConvName,_LastConversionType);
				rk.SetValue(LastCompetitorName,_LastCompetitor);
				rk.SetValue(LastInputFolderName,_LastInputFolder);
				rk.SetValue(LastOutputFolderName,_LastOutputFolder);

				rk.Close();
			}
		}

		public void ClearLastConvIndex()
		{
			// Opened writable. When the key does not exist yet nothing is written, unlike
			// SaveRegistryInfo.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(CSRegKey,true);

			if(rk != null)
			{
				// Stored as an integer zero, while the other values are strings.
				rk.SetValue(LastConvIndex,0);

				rk.Close();
			}
		}

		/// <summary>
		/// Read the Config files and validate them against the XML schema
		/// </summary>
		public void ReadConfigFiles()
		{
			Assembly a = Assembly.GetExecutingAssembly();

			// Config folders are found next to the assembly file, not in the working directory.
			string ConfigPath = Path.GetDirectoryName(a.Location);

			string SchemaFile = Path.Combine(ConfigPath,"config_schema.xsd");
			string ErrorMsg  = null;

			// Without the schema no config file is read, and Conversions stays empty.
			bool isValidXSD = File.Exists(SchemaFile);
			
			if(isValidXSD == false)
			{
				ErrorMsg = string.Format("The XML Schema file {0} does not exist.  Your installation of the Example Suite Conversions may be damaged.  Please reinstall from any Example Suite Conversions CD.",SchemaFile);
				MessageBox.Show(ErrorMsg,"File Not Found",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else
			{
				// Assume success
				_IsValidXML = true;
				// The callback only clears _IsValidXML, so the flag is set true just before this
				// read and then reflects the schema alone.
				XmlTextReader xlr = new XmlTextReader(SchemaFile);
				XmlSchema	  xs  = XmlSchema.Read(xlr,new ValidationEventHandler(this.ValidationCallBack));
				xlr.Close();

				isValidXSD = _IsValidXML;

				if(isValidXSD == false)
				{
					ErrorMsg = string.Format("The XML Schema file {0} is not valid XML.  Your installation of the Example Suite Conversions may be damaged.  Please reinstall from any Example Suite Conversions CD.",SchemaFile);
					MessageBox.Show(ErrorMsg,"Bad Format",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					// Only the immediate subfolders are searched, each for a single config.xml.
					// Deeper folders are ignored.
					string [] ConfigDirs = Directory.GetDirectories(ConfigPath);
					int		  i = 0;

					// Go through the Conversions Folders within the DLL's path
					while(i < ConfigDirs.Length)
					{
						string ConfigDir = ConfigDirs[i];
						string XmlFile   = Path.Combine(ConfigDir,"config.xml");

						if(File.Exists(XmlFile))
						{
							// Reset for each file so that a failure in an earlier file does not
							// mark this one invalid.
							_IsValidXML = true;
							XmlReader	  xrdr = null;

							try
							{
								// Force Validation
								XmlReaderSettings settings = new  XmlReaderSettings();
								// The same schema object validates every config file.
								settings.Schemas.Add(xs);
								settings.ValidationType = ValidationType.Schema;
								settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

								xrdr = XmlReader.Create(XmlFile,settings);

								// read the document with validation
								XmlDocument xmlDoc = new XmlDocument();
								// Validation problems go to the callback instead of throwing, so
								// the flag is only checked once Load has finished. A file that is
								// not well-formed XML throws, and is skipped the same way.
								try
								{
									xmlDoc.Load(xrdr);
								}
								catch(XmlException)
								{
									_IsValidXML = false;
								}

								if(_IsValidXML == false)
								{
									ErrorMsg = string.Format("The configuration file {0} is not properly formatted and will be skipped.",XmlFile);
									MessageBox.Show(ErrorMsg,"Bad Configuration File Format",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								}
								else
								{
									// Get the conversion info
									XmlNode ConversionNode = xmlDoc.SelectSingleNode(@"//conversion");
									// Only the first conversion element is used. Every competitor
									// in the file shares its name, code and entity.
									string  TypeName       = (ConversionNode.SelectSingleNode(@"name")).InnerText.Trim();
									string  ToCode         = (ConversionNode.SelectSingleNode(@"code")).InnerText;
									string	Entity		   = (ConversionNode.SelectSingleNode(@"entity")).InnerText;
	
									// Find all the competitors for this conversion
									XmlNodeList CompetitorNodes = xmlDoc.SelectNodes(@"//competitor");
		
									// read the info for each competitor
									foreach(XmlNode CompetitorNode in CompetitorNodes)
									{
										// A fresh object for each competitor, because Read fills
										// the competitor fields. Only the first character of the
										// entity text is kept.
										ConversionInfo ci = new ConversionInfo(TypeName,ToCode,Entity[0]);

										try
										{
											// A competitor that throws ConfigException is left
											// out. The other competitors in the same file are
											// still added.
											ci.Read(CompetitorNode,ConfigDir);
										}
										catch(ConfigException)
										{
											// invalid - skip and go on
											continue;
										}
									
										_Conversions.Add(ci);
									}
								}
							}
							finally
							{
								// Runs even when Load or a node lookup throws, so the config file
								// is released before the exception leaves.
								if(xrdr != null) xrdr.Close();
							}
						}
					
						i++;
					}
				}
			}
		}

		#region Helper Functions

		/// <summary>
		/// Called when Xml Schema Validation fails
		/// </summary>
		/// <param name="sender">Information about the event</param>
		/// <param name="e">Information about the event</param>
		private void ValidationCallBack(object sender, ValidationEventArgs e) 
		{
			// Any warning or error marks the document invalid. Severity is not checked.
			_IsValidXML = false;
		}

		#endregion
	}
}
