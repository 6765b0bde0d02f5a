/*
 * Drives the batch dialog, either modally through Module1.DoPhotoFrameBatch or by building
 * BatchDialogWin directly on a local BatchSettings, and checks that its controls and that settings
 * struct follow each other. For a modal opening, UiTest.WhenShown arms a timer that acts on the
 * dialog from inside its modal loop. It therefore has to be called before the blocking call that
 * shows the form. Private controls and handlers are reached by name through Field and Call, so
 * renaming one breaks these tests only at run time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DortaLin;
using Xunit;

/// <summary>
/// Unsafe because the dialog is handed the address of a local BatchSettings and writes through it,
/// so that local must outlive every use of the dialog.
/// </summary>
public unsafe class BatchDialogTests : UiTest
{
	[Fact]
	public void EntryPointGivesZeroForApplyAndOneForCancel()
	{
		BatchSettings settings = new BatchSettings();
		WhenShown<BatchDialogWin>(dialog => Field<Button>(dialog, "applyButton").PerformClick());
		Assert.Equal(0, Module1.DoPhotoFrameBatch(&settings, true));
		// LeftOpen false means the click itself closed the dialog, rather than WhenShown closing
		// it after its 60 ticks of 50 ms.
		Assert.False(LeftOpen);
		WhenShown<BatchDialogWin>(dialog => Field<Button>(dialog, "cancelButton").PerformClick());
		Assert.Equal(1, Module1.DoPhotoFrameBatch(&settings, true));
		Assert.False(LeftOpen);
	}

	[Fact]
	public void SecondOpeningShowsTheSettingsLeftLastTime()
	{
		BatchSettings first = new BatchSettings();
		// The first run is cancelled, yet the test expects its popup choices to carry over to the
		// next opening.
		WhenShown<BatchDialogWin>(dialog => {
			Field<ComboBox>(dialog, "watermarkPositionPopup").SelectedIndex = 3;
			Field<ComboBox>(dialog, "fileTypePopup").SelectedIndex = 1;
			Field<Button>(dialog, "cancelButton").PerformClick();
		});
		Module1.DoPhotoFrameBatch(&first, true);

		BatchSettings second = new BatchSettings();
		// Starting at -1 makes the asserts fail if the second WhenShown action never ran.
		int position = -1, fileType = -1;
		WhenShown<BatchDialogWin>(dialog => {
			position = Field<ComboBox>(dialog, "watermarkPositionPopup").SelectedIndex;
			fileType = Field<ComboBox>(dialog, "fileTypePopup").SelectedIndex;
			Field<Button>(dialog, "cancelButton").PerformClick();
		});
		Module1.DoPhotoFrameBatch(&second, true);
		Assert.Equal(3, position);
		Assert.Equal(1, fileType);
		// The remembered position is also written into the fresh struct passed to the second call,
		// not only shown in the popup.
		Assert.Equal(3, second.watermark.position);
	}

	[Fact]
	public void StackPresetIsStoredByNameAndFoundAgain()
	{
		// An empty .atn file in the stack preset folder is enough to add an entry named after the
		// file, here at index 5.
		File.WriteAllText(Path.Combine(BatchSettings.GetStackPresetFolder(), "Sharpen.atn"), "");
		BatchSettings settings = new BatchSettings();
		BatchDialogWin dialog = new BatchDialogWin(&settings, true);
		ComboBox stack = Field<ComboBox>(dialog, "stackPopup");
		Assert.Equal("Sharpen", stack.Items[5]);
		stack.SelectedIndex = 5;
		Assert.Equal(5, settings.stackRecord.eventIndex);
		Assert.Equal("Sharpen", StdInterop.StdToSystemString(&settings.stackRecord.eventName));

		// Blur.atn lists ahead of Sharpen, so Sharpen moves from 5 to 6. The dialog finds it again
		// by its stored name and updates eventIndex to match.
		File.WriteAllText(Path.Combine(BatchSettings.GetStackPresetFolder(), "Blur.atn"), "");
		dialog = new BatchDialogWin(&settings, true);
		Assert.Equal("Sharpen", Field<ComboBox>(dialog, "stackPopup").SelectedItem);
		Assert.Equal(6, settings.stackRecord.eventIndex);

		// Once the stored name has no file, the popup falls back to index 0 and the stored name is
		// emptied.
		File.Delete(Path.Combine(BatchSettings.GetStackPresetFolder(), "Sharpen.atn"));
		dialog = new BatchDialogWin(&settings, true);
		Assert.Equal(0, Field<ComboBox>(dialog, "stackPopup").SelectedIndex);
		Assert.Equal(0, (int)StdInterop.StdSize(&settings.stackRecord.eventName));
	}

	[Fact]
	public void NamingRowsChangeTheSettingsAndTheSample()
	{
		BatchSettings settings = new BatchSettings();
		BatchDialogWin dialog = new BatchDialogWin(&settings, true);
		Label sample = Field<Label>(dialog, "namingSampleText");
		// A default BatchSettings has two naming rows, which yield this sample.
		Assert.Equal("Document.jpg", sample.Text);

		// Call picks the handler by name and parameter count, so (null, EventArgs.Empty) matches
		// the (sender, e) signature. Adding after row 0 inserts the new row at index 1.
		Call(Field<BatchNamingViewWin[]>(dialog, "mNamingViews")[0], "addButton_Click", null, EventArgs.Empty);
		Assert.Equal(3, settings.GetNamingCount());
		Assert.Equal(3, dialog.CountNamingViews());
		BatchNamingViewWin row = Field<BatchNamingViewWin[]>(dialog, "mNamingViews")[1];
		// The new row is a text row, so its text goes between name and extension, and letters pass
		// its KeyPress.
		Field<TextBox>(row, "nameEdit").Text = "_x";
		Assert.Equal("Document_x.jpg", sample.Text);
		Assert.True(Types(row, "nameEdit", Keys.A, 'a'));

		// Type 3 turns the row into a serial number: the sample shows 001, and only digits pass
		// the key filter.
		Field<ComboBox>(row, "nameType").SelectedIndex = 3;
		Assert.Equal(3, settings.GetNaming(1)->type);
		Assert.Equal("Document001.jpg", sample.Text);
		Assert.False(Types(row, "nameEdit", Keys.A, 'a'));
		Assert.True(Types(row, "nameEdit", Keys.D7, '7'));

		// Deleting the row takes it out of both the settings and the sample.
		Call(row, "delButton_Click", null, EventArgs.Empty);
		Assert.Equal(2, settings.GetNamingCount());
		Assert.Equal("Document.jpg", sample.Text);
	}

	[Fact]
	public void LoadedPresetRestoresTheControls()
	{
		BatchSettings saved = new BatchSettings();
		saved.file.type = 2;
		saved.file.compression = 0;
		saved.jpeg.enable = true;
		saved.jpeg.resize.width = 640;
		StdInterop.SystemToStdString("/pictures", &saved.src.path);
		// The extra type 3 row makes three rows. With file type 2 the sample is expected to end in
		// .tif.
		BatchSettings.SetNamingType(saved.InsertNaming(1), 3);
		string path = Path.Combine(BatchSettings.GetBatchPresetFolder(), "mine.txt");
		saved.Write(path);

		BatchSettings settings = new BatchSettings();
		BatchDialogWin dialog = new BatchDialogWin(&settings, true);
		// Read fills the struct the dialog already points at. InitializeControls is then called so
		// that the controls show the values read.
		Assert.True(settings.Read(path));
		Call(dialog, "InitializeControls");
		Assert.Equal(2, Field<ComboBox>(dialog, "fileTypePopup").SelectedIndex);
		Assert.True(Field<CheckBox>(dialog, "jpegAdditionalCheckbox").Checked);
		Assert.Equal("/pictures", Field<Label>(dialog, "srcPathText").Text);
		// compression 0 is expected to show as the LZW box unchecked.
		Assert.False(Field<CheckBox>(Field<BatchTiffOptionsViewWin>(dialog, "mFileTiffOptionsView"), "lzwCheckbox").Checked);
		Assert.Equal("640", Field<TextBox>(Field<BatchResizeViewWin>(dialog, "mJpegResizeView"), "widthEdit").Text);
		Assert.Equal(3, dialog.CountNamingViews());
		// namingViewPane has to hold one control per naming row, not only the mNamingViews array.
		Assert.Equal(3, Field<Control>(dialog, "namingViewPane").Controls.Count);
		Assert.Equal("Document001.tif", Field<Label>(dialog, "namingSampleText").Text);
	}

	[Fact]
	public void TabsFollowTheEnablingRules()
	{
		BatchSettings settings = new BatchSettings();
		BatchDialogWin dialog = new BatchDialogWin(&settings, true);
		Func<string, bool> enabled = name => Field<Control>(dialog, name).Enabled;
		// The dialog is shown so that Visible on child controls reports real state.
		dialog.Show();
		Field<TabControl>(dialog, "tab").SelectedIndex = 4;

		// Source type 1 disables the source choices, the whole destination part and the file
		// group.
		Field<ComboBox>(dialog, "srcTypePopup").SelectedIndex = 1;
		Assert.False(enabled("srcChooseButton") || enabled("srcFoldersCheckbox") || enabled("dstTypePopup") || enabled("dstChooseButton") || enabled("fileGroupbox"));
		Field<ComboBox>(dialog, "srcTypePopup").SelectedIndex = 0;
		// Destination type 1 disables only the destination path controls.
		Field<ComboBox>(dialog, "dstTypePopup").SelectedIndex = 1;
		Assert.True(enabled("srcChooseButton") && enabled("dstTypePopup"));
		Assert.False(enabled("dstChooseButton") || enabled("dstPathText"));
		Field<ComboBox>(dialog, "dstTypePopup").SelectedIndex = 0;
		Assert.True(enabled("dstChooseButton") && enabled("fileGroupbox"));

		Field<ComboBox>(dialog, "fileTypePopup").SelectedIndex = 3;
		Assert.False(enabled("fileFlattenCheckbox"));
		// Comparing with != asserts that exactly one of the JPEG and TIFF option views is visible
		// for file type 3.
		Assert.True(Field<Control>(dialog, "mFileJpegOptionsView").Visible != Field<Control>(dialog, "mFileTiffOptionsView").Visible);
		Field<ComboBox>(dialog, "fileTypePopup").SelectedIndex = 2;
		Assert.True(enabled("fileFlattenCheckbox") && settings.file.type == 2);

		Assert.False(Field<Control>(dialog, "mJpegResizeView").Enabled);
		Field<CheckBox>(dialog, "jpegAdditionalCheckbox").Checked = true;
		Assert.True(Field<Control>(dialog, "mJpegResizeView").Enabled && Field<Control>(dialog, "mJpegJpegOptionsView").Enabled);

		// The watermark controls stay disabled until the watermark box is checked.
		Assert.False(enabled("watermarkPositionPopup") || enabled("watermarkChooseButton") || enabled("watermarkJpegOnlyCheckbox"));
		Field<CheckBox>(dialog, "watermarkEnableCheckbox").Checked = true;
		Assert.True(enabled("watermarkPositionPopup") && enabled("watermarkChooseButton") && enabled("watermarkJpegOnlyCheckbox"));
		// "JPEG only" also needs the additional-JPEG box, so unchecking that box disables it
		// again.
		Field<CheckBox>(dialog, "jpegAdditionalCheckbox").Checked = false;
		Assert.False(enabled("watermarkJpegOnlyCheckbox"));
		dialog.Close();
	}

	[Fact]
	public void HoveredControlShowsItsTipInTheDescription()
	{
		BatchSettings settings = new BatchSettings();
		BatchDialogWin dialog = new BatchDialogWin(&settings, true);
		Label description = Field<Label>(dialog, "descriptionText");
		// These controls include some inside nested views, so the views must feed the dialog's
		// single description label.
		Control[] hovered = {
			Field<Control>(dialog, "srcChooseButton"),
			Field<Control>(Field<BatchResizeViewWin>(dialog, "mFileResizeView"), "widthEdit"),
			Field<Control>(Field<BatchJpegOptionsViewWin>(dialog, "mJpegJpegOptionsView"), "qualitySlider"),
			Field<Control>(Field<BatchNamingViewWin[]>(dialog, "mNamingViews")[0], "nameType")
		};
		foreach (Control control in hovered) {
			// Call walks up base types, which is how it reaches OnMouseEnter declared on Control.
			Call(control, "OnMouseEnter", EventArgs.Empty);
			Assert.NotEqual("", description.Text);
			// The description shows the control's own tooltip text and is cleared again on leave.
			Assert.Equal(Field<ToolTip>(dialog, "toolTip").GetToolTip(control), description.Text);
			Call(control, "OnMouseLeave", EventArgs.Empty);
			Assert.Equal("", description.Text);
		}
	}

	[Fact]
	public void HelpOpensThePage()
	{
		BatchSettings settings = new BatchSettings();
		BatchDialogWin dialog = new BatchDialogWin(&settings, true);
		Call(Field<Button>(dialog, "helpButton"), "OnClick", EventArgs.Empty);
		// Opened reads the path that UiTest's xdg-open script recorded, so no browser is started.
		string opened = Opened();
		Assert.EndsWith("BatchHelp.html", opened);
		Assert.Contains("Watermark", File.ReadAllText(opened));
	}
}
