// Helpers the dialogs call on native data: the JPEG quality text, the batch log's counts, and
// opening a file through the shell.
using System;
using System.Diagnostics;
using System.Globalization;

namespace DortaLin
{
	public static unsafe class NativeGlobals
	{
		// Text that is no number leaves the value as it was.
		public static void SystemStringToInt(string text, int* value)
		{
			int number;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number)) {
				*value = number;
			}
		}

		public static int BatchLogNumFiles(BatchLog* log)
		{
			return log->numFiles;
		}

		public static int BatchLogNumSucceeded(BatchLog* log)
		{
			return log->numSucceeded;
		}

		public static int BatchLogNumFailed(BatchLog* log)
		{
			return log->numFailed;
		}

		public static void BatchLogShow(BatchLog* log)
		{
			OpenWithShell(StdInterop.StdToSystemString(&log->logPath));
		}

		// Mono on Linux does not hand a document to the desktop by itself, so there xdg-open gets the path.
		public static void OpenWithShell(string path)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix) {
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
			} else {
				Process.Start(path);
			}
		}
	}
}
