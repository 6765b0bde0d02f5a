/*
 * Wires the batch dialog to the settings struct it edits in place through the pointer mSettings.
 * Each sub-view gets a pointer straight into one field of the settings: the file resize, file
 * quality, file compression, JPEG resize or JPEG quality. Their edits therefore land in the
 * settings without being copied back. The stack popup writes the chosen index and name into the
 * stack record, and the naming sample is recomposed from the current rows. Save writes the whole
 * struct to a preset text file, and Load reads one back and then refreshes every control.
 */
namespace DortaLin
{
using System;
using System.IO;
using System.Windows.Forms;

// The members of the batch dialog that InitializeComponent and the constructor call:
// the sub-views, the stack popup, the naming sample and the buttons.

public partial class BatchDialogWin {

	// ******** 《 Sub-views and tooltips 》 ********

	unsafe private void InitializeDialog() {
		AddToolTipsFromControl(this, toolTip);

		// The file and JPEG sections each get their own resize view on their own ResizeOptions,
		// while the TIFF view shares the file options pane with the file JPEG view.
		mFileResizeView = new BatchResizeViewWin(&mSettings->file.resize);
		fileResizePane.Controls.Add(mFileResizeView);
		mFileJpegOptionsView = new BatchJpegOptionsViewWin(&mSettings->file.quality);
		fileOptionsPane.Controls.Add(mFileJpegOptionsView);
		mFileTiffOptionsView = new BatchTiffOptionsViewWin(&mSettings->file.compression);
		fileOptionsPane.Controls.Add(mFileTiffOptionsView);
		mJpegResizeView = new BatchResizeViewWin(&mSettings->jpeg.resize);
		jpegResizePane.Controls.Add(mJpegResizeView);
		mJpegJpegOptionsView = new BatchJpegOptionsViewWin(&mSettings->jpeg.quality);
		jpegOptionsPane.Controls.Add(mJpegJpegOptionsView);

		// Runs only after all five views exist, passing each view together with the ToolTip that
		// the view itself returns.
		AddToolTipsFromControl(mFileResizeView, mFileResizeView.GetToolTip());
		AddToolTipsFromControl(mFileJpegOptionsView, mFileJpegOptionsView.GetToolTip());
		AddToolTipsFromControl(mFileTiffOptionsView, mFileTiffOptionsView.GetToolTip());
		AddToolTipsFromControl(mJpegResizeView, mJpegResizeView.GetToolTip());
		AddToolTipsFromControl(mJpegJpegOptionsView, mJpegJpegOptionsView.GetToolTip());

		// the stack presets follow the fixed items, by name
		foreach (string file in BatchSettings.GetFolderFiles(BatchSettings.GetStackPresetFolder(), false)) {
			// Preset files appear by name only, sorted by path, after the items the popup already
			// holds.
			stackPopup.Items.Add(Path.GetFileNameWithoutExtension(file));
		}
	}

	// ******** 《 Processing stack 》 ********

	// the name lets InitializeControls find the choice again when the presets have changed
	unsafe private void stackPopup_SelectedIndexChanged(object sender, System.EventArgs e) {
		int index = stackPopup.SelectedIndex;
		mSettings->stackRecord.eventIndex = index;
		// Index 0, and -1 when nothing is selected, clears the stored name; any higher index
		// stores the item's text as UTF-8, and SystemToStdString frees the old text first.
		if (index > 0) {
			StdInterop.SystemToStdString(stackPopup.Items[index].ToString(), &mSettings->stackRecord.eventName);
		} else {
			StdInterop.StdClear(&mSettings->stackRecord.eventName);
		}
	}

	// ******** 《 File naming 》 ********

	unsafe public void UpdateNamingSampleText() {
		// The sample uses "Document" as the document name and 0 as the file index, so a serial row
		// with text "001" shows as 001.
		namingSampleText.Text = mSettings->ComposeFileName("Document", 0);
	}

	// ******** 《 Buttons 》 ********

	private void applyButton_Click(object sender, System.EventArgs e) {
		// Setting DialogResult on a modal form closes it with OK.
		DialogResult = DialogResult.OK;
	}

	unsafe private void saveButton_Click(object sender, System.EventArgs e) {
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.InitialDirectory = BatchSettings.GetBatchPresetFolder();
		dialog.Filter = "Batch presets (*.txt)|*.txt";
		if (dialog.ShowDialog() == DialogResult.OK) {
			mSettings->Write(dialog.FileName);
		}
	}

	unsafe private void loadButton_Click(object sender, System.EventArgs e) {
		OpenFileDialog dialog = new OpenFileDialog();
		dialog.InitialDirectory = BatchSettings.GetBatchPresetFolder();
		dialog.Filter = "Batch presets (*.txt)|*.txt";
		// Read changes only the settings the file names, so every control is reloaded from the
		// struct, and only when the read succeeded.
		if (dialog.ShowDialog() == DialogResult.OK && mSettings->Read(dialog.FileName)) {
			InitializeControls();
		}
	}

	private void helpButton_Click(object sender, System.EventArgs e) {
		// The help page is looked for in a Help folder beside the assembly's own file.
		string folder = Path.GetDirectoryName(typeof(BatchDialogWin).Assembly.Location);
		NativeGlobals.OpenWithShell(Path.Combine(Path.Combine(folder, "Help"), "BatchHelp.html"));
	}
}
}
