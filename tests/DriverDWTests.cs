/*
 * Runs DriverDWForm end to end through reflection and the Ui helpers. The tests cover Load reading
 * the schema and the config.xml files of the conversion folders in Bin, the type and competitor
 * choices filling the folder boxes, and the Browse buttons. They also cover Start running .NET and
 * native conversions or explaining why it cannot. SetUp clears the saved settings key under the
 * current user and creates a fresh temporary folder with in and out subfolders. TearDown disposes
 * any open form, restores the current directory, and deletes the temporary folder and every
 * conversion folder AddConversion laid in Bin. Because tests share Bin, each must undo what it
 * changes there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DriverDW;
using Microsoft.Win32;
using NUnit.Framework;

namespace Tests
{
	[TestFixture]
	public class DriverDWTests
	{
		// DriverDW reads its schema and conversion folders beside DriverDW.exe, where the build
		// laid the sample conversions.
		static readonly string Bin = Path.GetDirectoryName(typeof(DriverDWForm).Assembly.Location);
		/// <summary>
		/// The user's documents folder, which several sample conversions use as the root of their
		/// default folders.
		/// </summary>
		static readonly string Documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		/// <summary>
		/// A fresh temporary folder whose in and out subfolders serve as conversion folders.
		/// </summary>
		string _Temp;
		string _CurrentDirectory;
		/// <summary>
		/// Conversion folders created in Bin during one test, deleted in TearDown.
		/// </summary>
		List<string> _Added;

		/// <summary>
		/// GetSystemMenu and GetMenuItemCount count the items in the form's window menu, so the
		/// test can see what Load added.
		/// </summary>
		[DllImport("user32.dll")]
		static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[DllImport("user32.dll")]
		static extern int GetMenuItemCount(IntPtr hMenu);

		[SetUp]
		public void SetUp()
		{
			// Each test starts with no remembered type, competitor or folders; false keeps a
			// missing key from throwing.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Creative Solutions\Conversions", false);
			_Temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Path.Combine(_Temp, "in"));
			Directory.CreateDirectory(Path.Combine(_Temp, "out"));
			// TearDown restores this value, so a change made during one test does not carry into
			// the next.
			_CurrentDirectory = Environment.CurrentDirectory;
			_Added = new List<string>();
		}

		[TearDown]
		public void TearDown()
		{
			// Ui.OpenForms copies the list first, because disposing a form removes it from
			// Application.OpenForms during the loop.
			foreach (Form form in Ui.OpenForms()) form.Dispose();
			Environment.CurrentDirectory = _CurrentDirectory;
			foreach (string folder in _Added) Directory.Delete(folder, true);
			Directory.Delete(_Temp, true);
		}

		/// <summary>
		/// Shows a DriverDWForm as Main does, answering the dialogs that its Load opens.
		/// </summary>
		static DriverDWForm Show(out List<string> said)
		{
			DriverDWForm form = new DriverDWForm();
			// Show raises Load, which may open message boxes; each is answered OK and its text is
			// returned in said.
			said = Ui.Answer(DialogResult.OK, form.Show);
			return form;
		}

		/// <summary>
		/// Use this overload when the test ignores what Load said.
		/// </summary>
		static DriverDWForm Show()
		{
			List<string> said;
			return Show(out said);
		}

		static ComboBox Combo(DriverDWForm form, string name)
		{
			return (ComboBox)Ui.Get(form, name);
		}

		static TextBox Text(DriverDWForm form, string name)
		{
			return (TextBox)Ui.Get(form, name);
		}

		/// <summary>
		/// The type is chosen first so that the competitor box lists that type's competitors.
		/// </summary>
		static void Choose(DriverDWForm form, string type, string competitor)
		{
			Combo(form, "_Type").SelectedItem = type;
			Combo(form, "_Competitor").SelectedItem = competitor;
		}

		/// <summary>
		/// Fills the folders and presses Start, answering the message boxes; returns what they said.
		/// </summary>
		static List<string> Start(DriverDWForm form, string input, string output, DialogResult answer)
		{
			Text(form, "_InputDataFolder").Text = input;
			Text(form, "_OutputDataFolder").Text = output;
			// Answer gives every box the same reply, so a Yes/No offer and any message after it
			// all receive that answer.
			return Ui.Answer(answer, delegate { Ui.Call(form, "_Start_Click", form, EventArgs.Empty); });
		}

		/// <summary>
		/// Adds a conversion folder beside DriverDW.exe, with its config.xml.
		/// </summary>
		string AddConversion(string folder, string configXml)
		{
			// The folder goes into Bin, where Load reads conversions, so the new conversion
			// appears beside the sample ones.
			string path = Path.Combine(Bin, folder);
			Directory.CreateDirectory(path);
			_Added.Add(path);
			File.WriteAllText(Path.Combine(path, "config.xml"), configXml);
			return path;
		}

		/// <summary>
		/// Builds one competitor element from a name, app type ".net" or "dll", app path and code,
		/// with empty input and output elements.
		/// </summary>
		static string Competitor(string name, string type, string app, string code)
		{
			return string.Format("<competitor><name>{0}</name><app type=\"{1}\">{2}</app><code>{3}</code><input/><output/></competitor>",
				name, type, app, code);
		}

		static string Conversion(string name, string entity, params string[] competitors)
		{
			// The conversion code is always wkp; the entity and the competitor elements come from
			// the arguments.
			return string.Format("<conversion><name>{0}</name><code>wkp</code><entity>{1}</entity>{2}</conversion>",
				name, entity, string.Concat(competitors));
		}

		[Test]
		public void LoadAddsAboutToTheSystemMenu()
		{
			DriverDWForm form = Show();

			// After Load the window menu is expected to hold exactly two items.
			Assert.AreEqual(2, GetMenuItemCount(GetSystemMenu(form.Handle, false)));
		}

		[Test]
		public void AboutCommandOpensTheAboutBox()
		{
			DriverDWForm form = Show();
			// A WM_SYSCOMMAND with IDM_ABOUT as wParam goes straight to the protected WndProc, as
			// a menu click would, and the About box it opens is answered OK.
			Message about = Message.Create(form.Handle, DriverDWForm.WM_SYSCOMMAND, (IntPtr)DriverDWForm.IDM_ABOUT, IntPtr.Zero);
			List<string> said = Ui.Answer(DialogResult.OK, delegate { Ui.Call(form, "WndProc", about); });

			Assert.AreEqual(1, said.Count);
			StringAssert.Contains(GlobalStrings.ProductName, said[0]);
			StringAssert.Contains(GlobalStrings.Copyright, said[0]);
		}

		[Test]
		public void LoadListsTheInstalledConversionsAndTheMissingOnes()
		{
			List<string> said;
			DriverDWForm form = Show(out said);
			Combo(form, "_Type").SelectedItem = "Engagement";

			// Load opens one dialog listing conversions that a config file names but that are not
			// installed. Describe joins its caption, control texts and list items in control
			// order, which fixes the order of the expected text.
			Assert.AreEqual(1, said.Count);
			StringAssert.StartsWith("CS Professional Suite Conversions - Missing Conversions\n", said[0]);
			StringAssert.EndsWith("\nEngagement\nMissing Sample\nOne or more conversions were specified in a configuration file, but were not installed.  These conversions are:", said[0]);
			// Only installed conversions reach the combo boxes, and selecting Engagement lists its
			// three competitors.
			CollectionAssert.AreEquivalent(new[] { "Engagement", "Trial Balance" }, Combo(form, "_Type").Items);
			CollectionAssert.AreEquivalent(new[] { "ProSystem fx Engagement", "Native Sample", "Access Sample" }, Combo(form, "_Competitor").Items);
		}

		[Test]
		public void TheConversionsCanBeEnumeratedInANestedLoop()
		{
			ConfigInfo config = new ConfigInfo();
			config.ReadConfigFiles();
			int pairs = 0;
			// The loops are nested to check that a second enumeration of Conversions, started
			// inside the first, starts over instead of sharing the outer position.
			foreach (ConversionInfo outer in config.Conversions)
				foreach (ConversionInfo inner in config.Conversions)
					pairs++;

			// Five sample competitors, each paired with all five.
			Assert.AreEqual(25, pairs);
		}

		/// <summary>
		/// A config.xml that breaks the schema, or is not even well-formed XML, is skipped.
		/// </summary>
		[TestCase("<entity>g</entity>")]
		[TestCase("</conversion>")]
		public void LoadSkipsABadConfigFileWithAWarning(string cut)
		{
			// Cutting the entity element breaks the schema, and cutting the closing tag makes the
			// XML malformed. The app path names the sample Engagement DLL, so only the file's
			// format is at fault.
			string bad = AddConversion("Bad", Conversion("Bad", "g", Competitor("Bad Sample", ".net", "../Engagement/tpfwwkpg.dll", "pfw")).Replace(cut, ""));
			List<string> said;
			DriverDWForm form = Show(out said);

			// The first box is the skip warning and the second is the missing-conversions list;
			// the bad folder adds no type.
			Assert.AreEqual(2, said.Count);
			Assert.AreEqual("Bad Configuration File Format: The configuration file " + Path.Combine(bad, "config.xml") + " is not properly formatted and will be skipped.", said[0]);
			CollectionAssert.AreEquivalent(new[] { "Engagement", "Trial Balance" }, Combo(form, "_Type").Items);
		}

		[TestCase(null, "File Not Found: The XML Schema file ")]
		[TestCase("<conversion/>", "Bad Format: The XML Schema file ")]
		public void LoadWarnsOfAMissingOrBadSchema(string schema, string warning)
		{
			// The schema is moved into the temporary folder and put back in finally, because every
			// later test in Bin needs it.
			string path = Path.Combine(Bin, "config_schema.xsd");
			File.Move(path, Path.Combine(_Temp, "config_schema.xsd"));
			try
			{
				// A null schema leaves the file absent, while "<conversion/>" writes a file that
				// is not a valid schema.
				if (schema != null) File.WriteAllText(path, schema);
				List<string> said;
				DriverDWForm form = Show(out said);

				Assert.AreEqual(1, said.Count);
				StringAssert.StartsWith(warning + path, said[0]);
				// With no schema, no conversion loads, yet typing an input still copies it into
				// the empty output once. The second input is not copied, because the output
				// already holds "typed".
				Assert.AreEqual(0, Combo(form, "_Type").Items.Count);
				Text(form, "_InputDataFolder").Text = "typed";
				Text(form, "_InputDataFolder").Text = "typed again";
				Assert.AreEqual("typed", Text(form, "_OutputDataFolder").Text);
			}
			finally
			{
				File.Delete(path);
				File.Move(Path.Combine(_Temp, "config_schema.xsd"), path);
			}
		}

		[Test]
		public void LoadRestoresTheLastSettingsFromTheRegistry()
		{
			// These are the four values Load reads back; the key is closed before the form is
			// shown.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Creative Solutions\Conversions");
			key.SetValue("LastConvType", "Engagement");
			key.SetValue("LastCompetitor", "Access Sample");
			key.SetValue("LastInputFolder", Path.Combine(_Temp, "in"));
			key.SetValue("LastOutputFolder", Path.Combine(_Temp, "out"));
			key.Close();
			DriverDWForm form = Show();

			Assert.AreEqual("Engagement", Combo(form, "_Type").Text);
			Assert.AreEqual("Access Sample", Combo(form, "_Competitor").Text);
			Assert.AreEqual(Path.Combine(_Temp, "in"), Text(form, "_InputDataFolder").Text);
			Assert.AreEqual(Path.Combine(_Temp, "out"), Text(form, "_OutputDataFolder").Text);
		}

		[Test]
		public void ChoosingACompetitorSetsItsFoldersAndControls()
		{
			DriverDWForm form = Show();
			TextBox input = Text(form, "_InputDataFolder"), output = Text(form, "_OutputDataFolder");

			// This competitor takes its input under Documents and its output under its conversion
			// folder in Bin, and both boxes stay usable.
			Choose(form, "Engagement", "ProSystem fx Engagement");
			Assert.AreEqual(Path.Combine(Documents, "PfwExport"), input.Text);
			Assert.AreEqual(Path.Combine(Bin, "Engagement", "Converted"), output.Text);
			Assert.IsTrue(input.Enabled && output.Enabled && output.Visible);

			// The native sample takes no input, so the box is emptied and disabled along with its
			// Browse button.
			Choose(form, "Engagement", "Native Sample");
			Assert.AreEqual("", input.Text);
			Assert.AreEqual(Path.Combine(Documents, "NativeConverted"), output.Text);
			Assert.IsFalse(input.Enabled || ((Button)Ui.Get(form, "_BrowseInputDataFolder")).Enabled);
			Assert.IsTrue(output.Enabled && output.Visible);

			// Changing the type moves the competitor box to Ledger Sample, which hides and
			// disables the output box and its Browse button.
			Combo(form, "_Type").SelectedItem = "Trial Balance";
			Assert.AreEqual("Ledger Sample", Combo(form, "_Competitor").Text);
			Assert.AreEqual(Path.Combine(Documents, "LedgerData"), input.Text);
			Assert.IsTrue(input.Enabled);
			Assert.IsFalse(output.Enabled || output.Visible || ((Button)Ui.Get(form, "_BrowseOutputDataFolder")).Visible);
		}

		[Test]
		public void TypingAnInputFolderFillsAnEmptyOrDisallowedOutput()
		{
			DriverDWForm form = Show();
			TextBox input = Text(form, "_InputDataFolder"), output = Text(form, "_OutputDataFolder");
			Choose(form, "Engagement", "Access Sample");

			// With the output emptied, the first input is copied into it; the second is not,
			// because the output is already filled.
			output.Text = "";
			input.Text = "first";
			Assert.AreEqual("first", output.Text);
			input.Text = "second";
			Assert.AreEqual("first", output.Text);

			// Under Trial Balance the output is not allowed, so the input is copied into it even
			// though it holds "first".
			Combo(form, "_Type").SelectedItem = "Trial Balance";
			input.Text = "ledger";
			Assert.AreEqual("ledger", output.Text);
		}

		[Test]
		public void BrowseSetsTheInputAndOutputFolders()
		{
			DriverDWForm form = Show();
			Choose(form, "Engagement", "ProSystem fx Engagement");
			TextBox input = Text(form, "_InputDataFolder"), output = Text(form, "_OutputDataFolder");
			output.Text = _Temp;

			// ChooseDocuments selects the first folder under the tree root and presses OK; the
			// test expects that to be Documents.
			Ui.Answer(Ui.ChooseDocuments, delegate { Ui.Call(form, "_BrowseInputDataFolder_Click", form, EventArgs.Empty); });
			Assert.AreEqual(Documents, input.Text);
			Ui.Answer(DialogResult.Cancel, delegate { Ui.Call(form, "_BrowseOutputDataFolder_Click", form, EventArgs.Empty); });
			Assert.AreEqual(_Temp, output.Text);
			Ui.Answer(Ui.ChooseDocuments, delegate { Ui.Call(form, "_BrowseOutputDataFolder_Click", form, EventArgs.Empty); });
			Assert.AreEqual(Documents, output.Text);
		}

		static string Transferred(string output)
		{
			return File.ReadAllText(Path.Combine(output, "Transfer.txt"));
		}

		[Test]
		public void StartRunsTheDotNetConversionAndSavesTheSettings()
		{
			// An empty client.pfx in the input shows that the conversion sees the input folder's
			// files.
			string input = Path.Combine(_Temp, "in"), output = Path.Combine(_Temp, "out");
			File.WriteAllText(Path.Combine(input, "client.pfx"), "");
			DriverDWForm form = Show();
			Choose(form, "Engagement", "ProSystem fx Engagement");

			CollectionAssert.IsEmpty(Start(form, input, output, DialogResult.OK));
			// The .NET conversion receives entity g, the output as both output and archive folder,
			// and ProgramID DriverDW.
			Assert.AreEqual("Entity: g\nInputDir: " + input + "\nOutputDir: " + output + "\nArchiveDir: " + output +
				"\nUserID: UserID\nProgramID: DriverDW\nInput files:\nclient.pfx\n", Transferred(output));

			// A second form reloads the choices and folders that the successful Start saved.
			DriverDWForm again = Show();
			Assert.AreEqual("Engagement", Combo(again, "_Type").Text);
			Assert.AreEqual("ProSystem fx Engagement", Combo(again, "_Competitor").Text);
			Assert.AreEqual(input, Text(again, "_InputDataFolder").Text);
			Assert.AreEqual(output, Text(again, "_OutputDataFolder").Text);
		}

		/// <summary>
		/// An entity M conversion gets the ProgramID DriverNet, or DriverDW for competitor PAD; the
		/// classes that take it are in this assembly.
		/// </summary>
		[TestCase("PAD", "DriverDW")]
		[TestCase("abc", "DriverNet")]
		public void StartGivesEntityMItsProgramID(string code, string programID)
		{
			// The app is this test assembly. The class name is t, then the code, then wkp and the
			// entity, then the code again, so PAD with entity M gives tPADwkpM.PAD.
			AddConversion("EntityM", Conversion("Main", "M", Competitor("Main Sample", ".net", typeof(DriverDWTests).Assembly.Location, code)));
			DriverDWForm form = Show();
			Choose(form, "Main", "Main Sample");

			CollectionAssert.IsEmpty(Start(form, _Temp, _Temp, DialogResult.OK));
			// PAD's Transfer writes the ProgramID into ProgramID.txt, and abc inherits that
			// behaviour.
			Assert.AreEqual(programID, File.ReadAllText(Path.Combine(_Temp, "ProgramID.txt")));
		}

		[Test]
		public void StartRunsTheNativeConversionWithAPlaceholderInput()
		{
			string output = Path.Combine(_Temp, "out");
			DriverDWForm form = Show();
			Choose(form, "Engagement", "Native Sample");

			CollectionAssert.IsEmpty(Start(form, "", output, DialogResult.OK));
			// A native conversion receives from and to codes and the input PlaceholderInputPath;
			// the output has no ProgramID line.
			Assert.AreEqual("FromCode: nat\nToCode: wkp\nEntity: g\nInputDir: PlaceholderInputPath\nOutputDir: " + output +
				"\nArchiveDir: " + output + "\nUserID: UserID\nInput files:\n", Transferred(output));
		}

		[Test]
		public void StartOnAnAccessDatabaseSaysItIsNotSupported()
		{
			DriverDWForm form = Show();
			Choose(form, "Engagement", "Access Sample");

			// Access conversions are refused with one box, and no transfer runs.
			CollectionAssert.AreEqual(new[] { "Not Supported: Launching Access Database Conversions currently not supported" },
				Start(form, _Temp, _Temp, DialogResult.OK));
		}

		[Test]
		public void StartChecksTheFoldersFirst()
		{
			string input = Path.Combine(_Temp, "in"), missing = Path.Combine(_Temp, "missing");
			// This form was never shown, so Load never ran and Start reports that it has no
			// program settings.
			DriverDWForm form = new DriverDWForm();
			CollectionAssert.AreEqual(new[] { "Program Error: Unable to obtain program settings from configuration file.  Cannot run the conversion." },
				Start(form, input, input, DialogResult.OK));
			form = Show();
			Choose(form, "Engagement", "ProSystem fx Engagement");

			// The checks run in this order: input given, input exists, output given, output
			// exists. Each failure stops Start with its own box.
			CollectionAssert.AreEqual(new[] { "Folder Not Specified: You must specify an input data folder." }, Start(form, "", input, DialogResult.OK));
			CollectionAssert.AreEqual(new[] { "Folder Does Not Exist: The input data folder " + missing + " does not exist." }, Start(form, missing, input, DialogResult.OK));
			CollectionAssert.AreEqual(new[] { "Folder Not Specified: You must specify an output data folder." }, Start(form, input, "", DialogResult.OK));
			string offer = "Folder Does Not Exist: The output data folder " + missing + " does not exist.  Would you like to create it?";
			// Answering No leaves the output folder missing and runs nothing; answering Yes
			// creates it, and the conversion then writes into it.
			CollectionAssert.AreEqual(new[] { offer }, Start(form, input, missing, DialogResult.No));
			Assert.IsFalse(Directory.Exists(missing));

			CollectionAssert.AreEqual(new[] { offer }, Start(form, input, missing, DialogResult.Yes));
			StringAssert.StartsWith("Entity: g\nInputDir: " + input + "\n", Transferred(missing));
		}

		/// <summary>
		/// A conversion whose assembly has gone, whose class is not in its assembly or cannot be
		/// created, whose native DLL has no Transfer export, or whose DLL does not load, gives its
		/// error message.
		/// </summary>
		[TestCase(".net", "Engagement/tpfwwkpg.dll", "pfw", "Assembly Not Found: Unable to find the .NET assembly ")]
		[TestCase(".net", "Engagement/tpfwwkpg.dll", "xyz", "Invalid Type: Error: Could not create a class instance from the assembly ")]
		[TestCase(".net", "Tests.dll", "thr", "Error Creating Class: Unable to create the class tthrwkpg.thr in ")]
		[TestCase("dll", "libuser32.so", "nat", "Error Executing DLL: Unable to transfer in ")]
		[TestCase("dll", "config_schema.xsd", "nat", "Error Loading DLL: Unable to load ")]
		public void StartReportsAConversionThatFails(string type, string copied, string code, string message)
		{
			// The app file is copied into the new conversion folder. In order, the cases are: an
			// assembly deleted later, an assembly without the coded class, this assembly whose thr
			// constructor throws, a library without Transfer, and a file that is not a library.
			string app = Path.GetFileName(copied);
			string folder = AddConversion("Failing", Conversion("Failing", "g", Competitor("Failing Sample", type, app, code)));
			string appPath = Path.Combine(folder, app);
			File.Copy(Path.Combine(Bin, copied), appPath);
			DriverDWForm form = Show();
			Choose(form, "Failing", "Failing Sample");
			// The file is deleted only after Load, so the conversion is still listed when its
			// assembly is missing at Start.
			if (code == "pfw") File.Delete(appPath);

			List<string> said = Start(form, _Temp, _Temp, DialogResult.OK);
			Assert.AreEqual(1, said.Count);
			StringAssert.StartsWith(message, said[0]);
			// Every message is expected to name the app's full path in the conversion folder.
			StringAssert.Contains(appPath, said[0]);
		}

		[Test]
		public void StartEnablesTheFormAgainWhenTheConversionThrows()
		{
			string folder = AddConversion("Failing", Conversion("Failing", "g", Competitor("Failing Sample", ".net", "broken.dll", "pfw")));
			// A file that is not an assembly makes loading throw. The exception is expected to
			// escape Start, yet the form must be enabled again with the default cursor.
			File.WriteAllText(Path.Combine(folder, "broken.dll"), "not an assembly");
			DriverDWForm form = Show();
			Choose(form, "Failing", "Failing Sample");

			Assert.Throws<System.Reflection.TargetInvocationException>(delegate { Start(form, _Temp, _Temp, DialogResult.OK); });
			Assert.IsTrue(form.Enabled);
			Assert.AreEqual(Cursors.Default, form.Cursor);
		}

		[Test]
		public void MainWarnsOfASecondInstance()
		{
			bool createdNew;
			// Holding the named mutex first makes Main find another instance running, and it is
			// expected to show a single warning.
			using (Mutex first = new Mutex(true, "CyvaVioDriverDW", out createdNew))
			{
				List<string> said = Ui.Answer(DialogResult.OK, delegate { typeof(DriverDWForm).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null); });

				CollectionAssert.AreEqual(new[] { "CS Professional Suite Conversions: Only one instance of CS Professional Suite Conversions is allowed to execute at any time." }, said);
				// The mutex is released by the thread that acquired it, before it is disposed.
				first.ReleaseMutex();
			}
		}
	}
}

namespace tPADwkpM
{
	/// <summary>
	/// An entity M conversion for competitor PAD: Transfer writes the ProgramID it was given.
	/// </summary>
	public class PAD
	{
		/// <summary>
		/// Writes only the ProgramID, so the test can tell which ProgramID Start passed.
		/// </summary>
		public int Transfer(string Entity, string InputDir, string OutputDir, string ArchiveDir, string UserID, string ProgramID)
		{
			File.WriteAllText(Path.Combine(OutputDir, "ProgramID.txt"), ProgramID);
			return 0;
		}
	}
}

namespace tabcwkpM
{
	/// <summary>
	/// An entity M conversion for another competitor.
	/// </summary>
	public class abc : tPADwkpM.PAD
	{
	}
}

namespace tthrwkpg
{
	/// <summary>
	/// A conversion whose constructor throws.
	/// </summary>
	public class thr
	{
		public thr()
		{
			// A throwing constructor gives the Error Creating Class case.
			throw new IOException("The conversion's data folder is missing.");
		}
	}
}
