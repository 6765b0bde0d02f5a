// The host's record of a batch: how many files it took, how many succeeded and failed, and the
// log file that the summary's Show Log opens.
using System;
using System.IO;
using DortaLin;

public unsafe struct BatchLog
{
	public int numFiles;
	public int numSucceeded;
	public int numFailed;
	public std.StdString logPath;

	// Counts one file's result and adds its line to the log file.
	public void AddResult(string line, bool succeeded)
	{
		if (succeeded) {
			numSucceeded++;
		} else {
			numFailed++;
		}
		fixed (std.StdString* path = &logPath) {
			File.AppendAllText(StdInterop.StdToSystemString(path), line + Environment.NewLine);
		}
	}
}
