using System;
using System.IO;
using System.Xml;

namespace DriverDW
{
	/// <summary>
	/// This class holds conversion information for a single conversion, read from a configuration file
	/// </summary>
	public class ConversionInfo: IComparable
	{
		/// <summary>
		/// The type of conversion application
		/// </summary>
		public enum ApplicationType
		{
			/// <summary>
			/// The application is a DLL
			/// </summary>
			DLL					= 0,

			/// <summary>
			/// The application is a .MDB Access Database
			/// </summary>
			AccessDatabase		= 1,

			/// <summary>
			/// The application is a .NET Assembly
			/// </summary>
			DotNetAssembly		= 2,
		}

		#region Variable Declarations

		/// <summary>
		/// Conversion type, shown in the User Interface
		/// </summary>
		private string _TypeName = string.Empty;

		/// <summary>
		/// The name of the module this conversion targets
		/// </summary>
		private string _ToCode = string.Empty;

		/// <summary>
		/// The entity the conversion targets
		/// </summary>
		private char _Entity = '\0';

		/// <summary>
		/// Competitor conversion type
		/// </summary>
		private string _CompetitorName = string.Empty;

		/// <summary>
		/// Code for this competitor
		/// </summary>
		private string _CompetitorCode = string.Empty;

		/// <summary>
		/// The type of application for the conversion
		/// </summary>
		private ApplicationType _AppType = ApplicationType.DLL;

		/// <summary>
		/// Path to a DLL, .MDB or .NET Assembly
		/// </summary>
		private string _AppPath = string.Empty;

		/// <summary>
		/// Is the application installed
		/// </summary>
		private bool _AppIsInstalled = true;

		/// <summary>
		/// Are we allowed to scan the input folder for import data
		/// </summary>
		private bool _AllowInput = true;

		/// <summary>
		/// Default Path to scan for input (where the data is being converted from)
		/// </summary>
		private string _InputFolder = string.Empty;

		/// <summary>
		/// Are we allowed to set the output folder for export data
		/// </summary>
		private bool _AllowOutput = true;

		/// <summary>
		/// Default Path to the destination folder for converted data
		/// </summary>
		private string _OutputFolder = string.Empty;
		#endregion

		/// <summary>
		/// Initialize a new instance of the ConversionInfo class
		/// </summary>
		/// <param name="type_name">The type of the conversion</param>
		/// <param name="to_code">The entity that competitor data is being converted to</param>
		public ConversionInfo(string type_name, string to_code, char entity)
		{
			_TypeName = type_name;
			_ToCode = to_code;
			_Entity = entity;
		}

		#region Properties

		/// <summary>
		/// Competitor conversion type
		/// </summary>
		public string TypeName
		{
			get {return _TypeName;}
		}

		/// <summary>
		/// Module the conversion targets
		/// </summary>
		public string ToCode
		{
			get {return _ToCode;}
		}

		/// <summary>
		/// Entity the conversion targets
		/// </summary>
		public char Entity
		{
			get {return _Entity;}
		}

		/// <summary>
		/// The name of the competitor to which this conversion converts
		/// </summary>
		public string CompetitorName
		{
			get { return _CompetitorName; }
		}

		/// <summary>
		/// Code for this competitor
		/// </summary>
		public string CompetitorCode
		{
			get { return _CompetitorCode; }
		}

		/// <summary>
		/// The type of application for the conversion
		/// </summary>
		public ApplicationType AppType
		{
			get {return _AppType;}
		}

		/// <summary>
		/// Path to a DLL, .MDB or .NET Assembly
		/// </summary>
		public string AppPath
		{
			get {return _AppPath;}
		}

		/// <summary>
		/// Is the application installed
		/// </summary>
		public bool AppIsInstalled
		{
			get {return _AppIsInstalled;}
		}

		/// <summary>
		/// Are we allowed to scan the input folder for import data
		/// </summary>
		public bool AllowInput
		{
			get {return _AllowInput;}
		}

		/// <summary>
		/// Default Path to scan for input (where the data is being converted from)
		/// </summary>
		public string InputFolder
		{
			get {return _InputFolder;}
		}

		/// <summary>
		/// Are we allowed to set the output folder for export data
		/// </summary>
		public bool AllowOutput
		{
			get {return _AllowOutput;}
		}

		/// <summary>
		/// Default Path to the destination folder for converted data
		/// </summary>
		public string OutputFolder
		{
			get {return _OutputFolder;}
		}

		#endregion

		/// <summary>
		/// Read competitor data from the configuration file
		/// </summary>
		/// <param name="CompetitorNode">The competitor node to read from</param>
		/// <param name="DllPath">The path to the Driver DLL</param>
		/// <exception cref="ArgumentNullException">A required method parameter was null</exception>
		/// <exception cref="ArgumentException">A an argument was formatted incorrectly</exception>
		public void Read(XmlNode CompetitorNode, string DllPath)
		{
			// The name element is required. Without it, the node lookup result is null and
			// dereferencing it throws.
			_CompetitorName = (CompetitorNode.SelectSingleNode(@"name")).InnerText.Trim();

			XmlNode AppNode = CompetitorNode.SelectSingleNode(@"app");
			// The app element is required. GetPath throws ArgumentNullException when it is absent.
			_AppPath = GetPath(AppNode,DllPath);

			// A missing application file does not drop the entry. It is still listed, with
			// AppIsInstalled false.
			if(File.Exists(_AppPath) == false) _AppIsInstalled = false;

			XmlNode AppTypeNode = AppNode.Attributes.GetNamedItem(@"type");

			if(AppTypeNode == null) _AppType = ApplicationType.DLL;
			else
			{
				// Matching is case-sensitive. An unrecognised value leaves _AppType at its DLL
				// default.
				switch(AppTypeNode.InnerText)
				{
					case "dll":
						_AppType = ApplicationType.DLL;
						break;
					case "mdb":
						_AppType = ApplicationType.AccessDatabase;
						break;
					case ".net":
						_AppType = ApplicationType.DotNetAssembly;
						break;
				}
			}

			XmlNode CodeNode = CompetitorNode.SelectSingleNode(@"code");

			// The competitor code is optional and stays empty without a code element.
			if(CodeNode != null) _CompetitorCode = CodeNode.InnerText;

			XmlNode FromNode = CompetitorNode.SelectSingleNode(@"input");

			// The input element is required, because GetPath throws on null and its attributes are
			// read next.
			_InputFolder = GetPath(FromNode,DllPath);

			XmlNode AllowFromNode = FromNode.Attributes.GetNamedItem(@"allow");

			if(AllowFromNode != null)
			{
				try 
				{
					// Accepts "true" or "false" in any case. Otherwise it falls back to a number,
					// where "0" is false and any other value, such as "1", is true. Text that is
					// neither leaves input allowed.
					_AllowInput = Convert.ToBoolean(AllowFromNode.InnerText);
				}
				catch(FormatException)
				{
					try 
					{
						_AllowInput = Convert.ToBoolean(Convert.ToInt16(AllowFromNode.InnerText));
					}
					catch(FormatException)
					{
						_AllowInput = true;
					}
				}
			}

			// Set start up directory to empty if it is the same as Driver Path (see CR code 6246)

			if((_AllowInput == false) && (_InputFolder.ToLower() == DllPath.ToLower())) _InputFolder = string.Empty;
			
			XmlNode ToNode = CompetitorNode.SelectSingleNode(@"output");

			if(ToNode != null)
			{
				// Output is optional, unlike input.
				_OutputFolder = GetPath(ToNode,DllPath);
	
				XmlNode AllowToNode = ToNode.Attributes.GetNamedItem(@"allow");

				if(AllowToNode != null)
				{
					try 
					{
						_AllowOutput = Convert.ToBoolean(AllowToNode.InnerText);
					}
					catch(FormatException)
					{
						try 
						{
							_AllowOutput = Convert.ToBoolean(Convert.ToInt16(AllowToNode.InnerText));
						}
						catch(FormatException)
						{
							// Unreadable output text disables output, the opposite of the input
							// default.
							_AllowOutput = false;
						}
					}
				}

				// Disallowed output never carries a default folder.
				if(_AllowOutput == false) _OutputFolder = string.Empty;
			}
			else
			{
				// No output element means output is off and has no folder.
				_OutputFolder = string.Empty;
				_AllowOutput = false;
			}
		}

		/// <summary>
		/// Retrieve a path from configuration XmlNode
		/// </summary>
		/// <param name="PathParentNode">The node with a path and attributes</param>
		/// <param name="DllPath">The path to the Driver DLL</param>
		/// <returns></returns>
		private string GetPath(XmlNode PathParentNode, string DllPath)
		{
			if(PathParentNode == null) throw new ArgumentNullException("PathParentNode");
			if(DllPath == null) throw new ArgumentNullException("DllPath");
			// An empty driver path would make relative paths resolve against the working
			// directory, so it is refused.
			if(DllPath == string.Empty) throw new ArgumentException("DllPath may not be null.","DllPath");

			string ConvPath = PathParentNode.InnerText.Trim();
			
			// A rooted path, no need to read any attributes
			if(Path.IsPathRooted(ConvPath)) return ConvPath;

			// Relative paths resolve against the driver folder unless altbase names another base.
			// For example, "data" with altbase MyDocuments gives the user's Documents folder plus
			// "data".
			string BasePath = DllPath;

			XmlNode PathBase = PathParentNode.Attributes.GetNamedItem(@"altbase");

			if(PathBase != null)
			{
				// Matching is case-sensitive. Unknown altbase values keep the driver folder as the
				// base.
				switch(PathBase.InnerText)
				{
					case "ProgramFiles":
						BasePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
						break;
					case "MyDocuments":
						BasePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
						break;
				}
			}

			return Path.Combine(BasePath,ConvPath);
		}

		/// <summary>
		/// Returns a string representation of this ConversionInfo object
		/// </summary>
		/// <returns>The name of the conversion</returns>
		public override string ToString()
		{
			return string.Format("{0}, {1}",this._TypeName,this._CompetitorName);
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			if(obj == null) throw new ArgumentNullException("obj");
			if(!(obj is ConversionInfo)) throw new ArgumentException("obj is not a ConversionInfo object","obj");

			ConversionInfo Converter = (ConversionInfo)obj;

			// Sorts by type name first, then by competitor name. Both use culture-sensitive string
			// comparison.
			int ByConverter = this._TypeName.CompareTo(Converter.TypeName);
			int ByName      = this._CompetitorName.CompareTo(Converter.CompetitorName);

			return ByConverter != 0 ? ByConverter : ByName;
		}

		#endregion
	}
}
