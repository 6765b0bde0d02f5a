// The host's stand-in: not the image editor that loads the plug-in, only the part of the host that
// this plug-in's code needs. It opens the batch dialog on the host's settings and, on Apply with a
// source folder, runs the host's batch loop over the folder's files, driving the progress object,
// the naming-conflict question and the summary. The renderer is not rebuilt: each file's bytes are
// copied to the name the settings compose.
using System;
using System.IO;
using System.Windows.Forms;
using DortaLin;

internal static class Program
{
	[STAThread]
	private static unsafe int Main()
	{
		BatchSettings settings = new BatchSettings();
		int result = Module1.DoPhotoFrameBatch(&settings, true);
		if (result == 0 && settings.src.type == 0) {
			RunBatch(&settings);
		}
		settings.Dispose();
		return result;
	}

	private static unsafe void RunBatch(BatchSettings* settings)
	{
		string srcFolder = StdInterop.StdToSystemString(&settings->src.path);
		string dstFolder = StdInterop.StdToSystemString(&settings->dst.path);
		string[] files = BatchSettings.GetFolderFiles(srcFolder, settings->src.folders);

		BatchLog log = new BatchLog();
		log.numFiles = files.Length;
		string logPath = Path.Combine(Path.GetTempPath(), "Batch Log.txt");
		File.WriteAllText(logPath, "Batch of " + srcFolder + Environment.NewLine);
		StdInterop.SystemToStdString(logPath, &log.logPath);

		BatchProgress* progress = Module1.GetBachProcess();
		progress->SetTotal(files.Length);
		bool renameAll = false;
		bool overwriteAll = false;
		int done;
		for (done = 0; done < files.Length; ++done) {
			string file = files[done];
			if (!progress->SetProgress(done)) {
				break;
			}
			std.StdString name = default(std.StdString);
			StdInterop.SystemToStdString(Path.GetFileName(file), &name);
			progress->SetDocumentName(&name);
			StdInterop.StdClear(&name);
			Application.DoEvents();

			string folder = (settings->dst.type == 0 && dstFolder.Length > 0) ? dstFolder : Path.GetDirectoryName(file);
			if (settings->dst.type == 0 && settings->dst.folders) {
				folder = Path.Combine(folder, Path.GetDirectoryName(file).Substring(srcFolder.Length).TrimStart(Path.DirectorySeparatorChar));
			}
			string target = Path.Combine(folder, settings->ComposeFileName(Path.GetFileNameWithoutExtension(file), done));
			if (File.Exists(target) && !overwriteAll) {
				int answer = 2;
				if (!renameAll) {
					std.StdString path = default(std.StdString);
					StdInterop.SystemToStdString(target, &path);
					answer = progress->AskNamingConflict(&path);
					StdInterop.StdClear(&path);
				}
				if (answer != 2 && answer != 3 && answer != 4 && answer != 5) {
					log.AddResult(file + ": aborted, " + target + " exists", false);
					break;
				}
				renameAll |= (answer == 3);
				overwriteAll |= (answer == 5);
				if (answer == 2 || answer == 3) {
					target = NumberedPath(target);
				}
			}
			if (!progress->SetSubProgress(50)) {
				break;
			}
			Application.DoEvents();
			try {
				Directory.CreateDirectory(folder);
				File.Copy(file, target, true);
				log.AddResult(file + " -> " + target, true);
			} catch (Exception e) {
				log.AddResult(file + ": " + e.Message, false);
			}
			Application.DoEvents();
		}
		if (done == files.Length) {
			progress->SetProgress(done);
		}
		progress->ShowSummary(&log);
		BatchProgress.Delete(progress);
		StdInterop.StdClear(&log.logPath);
	}

	// "name (2).ext", "name (3).ext", ... : the first that does not exist.
	private static string NumberedPath(string path)
	{
		string stem = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
		string candidate = path;
		for (int number = 2; File.Exists(candidate); ++number) {
			candidate = stem + " (" + number + ")" + Path.GetExtension(path);
		}
		return candidate;
	}
}
