/*
 * Runs the ConvertWorkpapersCS Driver form through reflection and the Ui helpers. The tests check
 * what Main opens, what Start writes into the destination, and which messages appear for a missing
 * destination or a failing converter. SetUp points the ConverterFolder setting at a converter
 * folder and creates a fresh temporary destination. TearDown puts the saved setting back and
 * deletes that destination.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using ConvertWorkpapersCS;
using Microsoft.CSharp;
using NUnit.Framework;

namespace Tests
{
	[TestFixture]
	public class ConvertWorkpapersCSTests
	{
		/// <summary>
		/// A unique temporary folder for each test; TearDown deletes it with everything inside it.
		/// </summary>
		string _Dest;
		SettingsBase _Settings;
		/// <summary>
		/// The ConverterFolder value as it was before the test, restored in TearDown.
		/// </summary>
		object _Folder;
		// Each converter built here gets its own version, so that Mono loads it beside the others.
		static int _Built;

		[SetUp]
		public void SetUp()
		{
			_Dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(_Dest);
			// The Settings class is reached by name through reflection, and its indexer reads and
			// writes the live ConverterFolder value.
			_Settings = (SettingsBase)typeof(Driver).Assembly.GetType("ConvertWorkpapersCS.Properties.Settings").GetProperty("Default").GetValue(null, null);
			// The value is saved before SetUp or a test changes it, so TearDown can put it back.
			_Folder = _Settings["ConverterFolder"];
			// The folder of the stand-in tpfwwkpg.dll, as the start command here sets it.
			_Settings["ConverterFolder"] = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Driver).Assembly.Location), "../../../stubs/tpfwwkpg/bin/Debug"));
		}

		[TearDown]
		public void TearDown()
		{
			_Settings["ConverterFolder"] = _Folder;
			Directory.Delete(_Dest, true);
		}

		/// <summary>
		/// Presses Start conversion on a Driver form, as Program.Main creates it, with the
		/// destination typed in; returns what the message boxes said.
		/// </summary>
		List<string> Start(Driver driver, string dest)
		{
			((TextBox)Ui.Get(driver, "txtDestDir")).Text = dest;
			// Every message box that btnStart_Click opens is answered OK, and the returned list
			// holds one text per box, or is empty when none opened.
			return Ui.Answer(DialogResult.OK, delegate { Ui.Call(driver, "btnStart_Click", driver, EventArgs.Empty); });
		}

		[Test]
		public void MainOpensDriverWithProSystemFxAndDocumentsFolder()
		{
			string competitor = null, dest = null, title = null;
			// Main blocks in its message loop, so a timer on this thread inspects the open form
			// after 100 ms and presses Exit, which lets Invoke return.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				timer.Stop();
				Form driver = Application.OpenForms[0];
				title = driver.Text;
				competitor = ((ComboBox)Ui.Get(driver, "cbCompetitors")).SelectedItem.ToString();
				dest = ((TextBox)Ui.Get(driver, "txtDestDir")).Text;
				Ui.Call(driver, "btnExit_Click", driver, EventArgs.Empty);
			};
			timer.Start();
			typeof(Driver).Assembly.GetType("ConvertWorkpapersCS.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
			timer.Dispose();

			Assert.AreEqual("Engagement conversions into Workpapers CS", title);
			Assert.AreEqual("ProSystem fx", competitor);
			Assert.AreEqual(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dest);
			// Once Main returns, no form may remain open.
			Assert.AreEqual(0, Application.OpenForms.Count);
		}

		[Test]
		public void StartRunsTheConverterIntoTheDestinationAndCloses()
		{
			Driver driver = new Driver();
			driver.Show();
			List<string> said = Start(driver, _Dest);

			CollectionAssert.IsEmpty(said);
			// Transfer receives entity L, input "not applicable", the destination as both output
			// and archive folder, and ProgramID ConvertEgmt.
			Assert.AreEqual("Entity: L\nInputDir: not applicable\nOutputDir: " + _Dest + "\nArchiveDir: " + _Dest +
				"\nUserID: UserID\nProgramID: ConvertEgmt\nInput files:\n", File.ReadAllText(Path.Combine(_Dest, "Transfer.txt")));
			Assert.IsTrue(driver.IsDisposed);
		}

		[Test]
		public void StartOnAMissingDestinationSaysSoAndStaysOpen()
		{
			Driver driver = new Driver();
			driver.Show();
			// This subfolder of the fresh destination is never created, so it cannot exist.
			string missing = Path.Combine(_Dest, "missing");
			List<string> said = Start(driver, missing);

			Assert.AreEqual(1, said.Count);
			StringAssert.Contains("The directory \"" + missing + "\" does not exist.", said[0]);
			Assert.IsFalse(driver.IsDisposed);
			driver.Dispose();
		}

		/// <summary>
		/// A converter folder that lacks tpfwwkpg.dll, or whose tpfwwkpg.Pfw cannot be created or
		/// has no Transfer, gives its error message, and the form still closes.
		/// </summary>
		[TestCase(null, "Assembly Not Found", "Could not find the specified assembly")]
		[TestCase("public Pfw() { throw new System.Exception(); }", "Invalid Type", "An unspecified error occurred when creating a class instance of type \"tpfwwkpg.Pfw\"")]
		[TestCase("", "Missing Method", "Unable to invoke the specified function \"Transfer\"")]
		public void StartReportsAConverterThatFails(string pfwBody, string caption, string message)
		{
			string folder = Path.Combine(_Dest, "converter");
			Directory.CreateDirectory(folder);
			// A null body leaves the folder empty, so no tpfwwkpg.dll is found. Otherwise a Pfw
			// class with that body is compiled into the folder.
			if (pfwBody != null)
			{
				CompilerParameters options = new CompilerParameters();
				options.OutputAssembly = Path.Combine(folder, "tpfwwkpg.dll");
				CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
					"[assembly: System.Reflection.AssemblyVersion(\"1.0.0." + (++_Built) + "\")] namespace tpfwwkpg { public class Pfw { " + pfwBody + " } }");
				CollectionAssert.IsEmpty(built.Errors);
			}
			_Settings["ConverterFolder"] = folder;
			Driver driver = new Driver();
			driver.Show();
			List<string> said = Start(driver, _Dest);

			// The message argument shows every recorded text if the count is wrong.
			Assert.AreEqual(2, said.Count, string.Join("\n", said));
			StringAssert.StartsWith(caption + ": ", said[0]);
			StringAssert.Contains(message, said[0]);
			// The second box is the exit notice; after it the form is expected to close even
			// though the converter failed.
			Assert.AreEqual(": Exiting ConvertEgmt ... .", said[1]);
			Assert.IsTrue(driver.IsDisposed);
		}

		[Test]
		public void BrowseSetsTheDestinationOnOKAndKeepsItOnCancel()
		{
			Driver driver = new Driver();
			driver.Show();
			TextBox dest = (TextBox)Ui.Get(driver, "txtDestDir");
			dest.Text = _Dest;

			// Cancel keeps the typed destination, while ChooseDocuments selects the first node
			// under the tree root and presses OK.
			Ui.Answer(DialogResult.Cancel, delegate { Ui.Call(driver, "btnBrowse_Click", driver, EventArgs.Empty); });
			Assert.AreEqual(_Dest, dest.Text);
			Ui.Answer(Ui.ChooseDocuments, delegate { Ui.Call(driver, "btnBrowse_Click", driver, EventArgs.Empty); });
			Assert.AreEqual(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dest.Text);
			driver.Dispose();
		}
	}
}
