// Stand-in for the tpfwwkpg.dll conversion that ConvertWorkpapersCS and DriverDW's .NET sample
// conversion load. It converts nothing: Transfer writes Transfer.txt into the output folder,
// naming the arguments it was given and the files it found in the input folder.
using System.IO;
using System.Text;

namespace tpfwwkpg
{
	public class Pfw
	{
		public int Transfer(string Entity, string InputDir, string OutputDir, string ArchiveDir,
			string UserID, string ProgramID)
		{
			StringBuilder text = new StringBuilder();
			text.AppendFormat("Entity: {0}\nInputDir: {1}\nOutputDir: {2}\nArchiveDir: {3}\nUserID: {4}\nProgramID: {5}\nInput files:\n",
				Entity, InputDir, OutputDir, ArchiveDir, UserID, ProgramID);
			if (Directory.Exists(InputDir))
				foreach (string file in Directory.GetFileSystemEntries(InputDir))
					text.Append(Path.GetFileName(file) + "\n");
			File.WriteAllText(Path.Combine(OutputDir, "Transfer.txt"), text.ToString());
			return 0;
		}
	}
}
