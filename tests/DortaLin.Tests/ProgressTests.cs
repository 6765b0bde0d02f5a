/*
 * Tests the BatchProgress object returned by Module1.GetBachProcess. Its progress calls drive a
 * BatchProgressDialogWin and return false once cancelled. AskNamingConflict returns a code for
 * each button of a modal conflict dialog. ShowSummary shows counts taken from a BatchLog and can
 * open its log file. Each test frees the object with BatchProgress.Delete.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DortaLin;
using Xunit;

public unsafe class ProgressTests : UiTest
{
	[Fact]
	public void ProgressCallsMoveTheBarAndStopAfterCancel()
	{
		BatchProgress* progress = Module1.GetBachProcess();
		progress->SetTotal(4);
		Assert.True(progress->SetProgress(1));
		std.StdString name = default(std.StdString);
		StdInterop.SystemToStdString("beach.jpg", &name);
		progress->SetDocumentName(&name);
		// Each file counts 100 on the bar: total 4 gives a maximum of 400, and progress 1 plus
		// sub-progress 50 gives 1 × 100 + 50 = 150.
		Assert.True(progress->SetSubProgress(50));

		// Last takes the most recently opened progress form.
		BatchProgressDialogWin dialog = Application.OpenForms.OfType<BatchProgressDialogWin>().Last();
		ProgressBar bar = Field<ProgressBar>(dialog, "progressBar");
		Assert.Equal(new[] { 150, 400 }, new[] { bar.Value, bar.Maximum });
		Assert.Contains("1", Field<Label>(dialog, "progressText").Text);
		Assert.Contains("4", Field<Label>(dialog, "progressText").Text);
		Assert.Contains("beach.jpg", Field<Label>(dialog, "progressTitle").Text);

		Field<Button>(dialog, "cancelButton").PerformClick();
		// After Cancel, both progress calls return false.
		Assert.False(progress->SetSubProgress(60));
		Assert.False(progress->SetProgress(2));
		BatchProgress.Delete(progress);
		dialog.Close();
	}

	[Fact]
	public void ConflictDialogGivesTheCodeOfEachButton()
	{
		BatchProgress* progress = Module1.GetBachProcess();
		std.StdString path = default(std.StdString);
		StdInterop.SystemToStdString("/out/beach.jpg", &path);
		string[] buttons = { "abortButton", "renameThisButton", "renameAllButton", "overwriteThisButton", "overwriteAllButton" };
		// Codes 1 to 5 follow the button order in buttons.
		for (int code = 1; code <= 5; ++code) {
			string message = null;
			WhenShown<BatchNamingConflictDialogWin>(dialog => {
				message = Field<Label>(dialog, "titleText").Text;
				Field<Button>(dialog, buttons[code - 1]).PerformClick();
			});
			Assert.Equal(code, progress->AskNamingConflict(&path));
			Assert.False(LeftOpen);
			Assert.Contains("/out/beach.jpg", message);
		}
		// Closing the dialog without a button gives code 0.
		WhenShown<BatchNamingConflictDialogWin>(dialog => dialog.Close());
		Assert.Equal(0, progress->AskNamingConflict(&path));
		BatchProgress.Delete(progress);
	}

	[Fact]
	public void SummaryShowsTheCountsAndOpensTheLog()
	{
		BatchLog log = new BatchLog();
		log.numFiles = 5;
		string logPath = Path.Combine(Home, "batch.log");
		StdInterop.SystemToStdString(logPath, &log.logPath);
		for (int x = 0; x < 5; ++x) {
			// x != 2 records four successes and one failure, one log line each.
			log.AddResult("file " + x, x != 2);
		}
		Assert.Equal(5, File.ReadAllLines(logPath).Length);

		BatchProgress* progress = Module1.GetBachProcess();
		progress->SetTotal(5);
		progress->SetProgress(5);
		string message = null;
		WhenShown<BatchSummaryDialogWin>(dialog => {
			message = Field<Label>(dialog, "titleText").Text;
			Field<Button>(dialog, "showLogButton").PerformClick();
			Field<Button>(dialog, "okButton").PerformClick();
		});
		progress->ShowSummary(&log);
		Assert.False(LeftOpen);
		BatchProgress.Delete(progress);
		// The show-log button hands the log path to xdg-open.
		Assert.Equal(logPath, Opened());
		foreach (string count in new[] { "4", "1", "5" }) {
			Assert.Contains(count, message);
		}
		// The counts 4, 1 and 5 appear in that order, the order in which they were recorded:
		// successes, failures, then files.
		Assert.True(message.IndexOf("4") < message.IndexOf("1") && message.IndexOf("1") < message.IndexOf("5"));
	}
}
