/*
 * Checks BatchSettings on its own: naming rows handed out as BatchNaming pointers, file names
 * composed from those rows, presets written and read back, and the folder and ICC profile lookups.
 * Text fields are std.StdString values converted through StdInterop. The tests expect row pointers
 * to stay valid while other rows are inserted or removed.
 */
using System;
using System.Globalization;
using System.IO;
using DortaLin;
using Xunit;

public unsafe class BatchSettingsTests : UiTest
{
	private static string Text(std.StdString* text)
	{
		return StdInterop.StdToSystemString(text);
	}

	[Fact]
	public void NamingRowsKeepTheirAddressesAndOrder()
	{
		BatchSettings settings = new BatchSettings();
		// A new BatchSettings has two rows. Inserting at 1 places the new row between them without
		// moving either of the existing rows.
		BatchSettings.BatchNaming* first = settings.GetNaming(0);
		BatchSettings.BatchNaming* last = settings.GetNaming(1);
		BatchSettings.BatchNaming* middle = settings.InsertNaming(1);
		Assert.True(first == settings.GetNaming(0) && middle == settings.GetNaming(1) && last == settings.GetNaming(2));

		// Removing row 0 shifts the others down in order while their addresses stay the same.
		settings.RemoveNaming(0);
		Assert.True(middle == settings.GetNaming(0) && last == settings.GetNaming(1));

		// Six rows is the limit; a seventh InsertNaming returns null.
		while (settings.GetNamingCount() < 6) {
			Assert.True(settings.InsertNaming(0) != null);
		}
		Assert.True(settings.InsertNaming(0) == null);
		while (settings.GetNamingCount() > 1) {
			settings.RemoveNaming(0);
		}
		// The last remaining row cannot be removed, and the survivor is the row that was last from
		// the start.
		settings.RemoveNaming(0);
		Assert.Equal(1, settings.GetNamingCount());
		Assert.True(last == settings.GetNaming(0));
	}

	[Fact]
	public void ComposedNameFollowsEachRowType()
	{
		BatchSettings settings = new BatchSettings();
		settings.file.type = 2;
		// Rows become: name, type 2 (date), text "_v_", type 3 (serial), then the original
		// extension row.
		BatchSettings.SetNamingType(settings.InsertNaming(1), 2);
		BatchSettings.BatchNaming* text = settings.InsertNaming(2);
		StdInterop.SystemToStdString("_v_", &text->text);
		BatchSettings.SetNamingType(settings.InsertNaming(3), 3);
		Assert.True(BatchSettings.IsNamingEditable(text) && BatchSettings.IsNamingEditable(settings.GetNaming(3)));
		// Text and serial rows are editable, while the name and date rows are not.
		Assert.False(BatchSettings.IsNamingEditable(settings.GetNaming(0)) || BatchSettings.IsNamingEditable(settings.GetNaming(1)));

		string date = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
		// The serial row starts at 001 and adds the index, so index 4 gives 005. The extension
		// follows file.type: 2 gives .tif and 3 gives .jpg.
		Assert.Equal("photo" + date + "_v_005.tif", settings.ComposeFileName("photo", 4));
		settings.file.type = 3;
		Assert.Equal("photo" + date + "_v_001.jpg", settings.ComposeFileName("photo", 0));
	}

	[Fact]
	public void SerialNumberKeepsTheWidthOfItsText()
	{
		BatchSettings settings = new BatchSettings();
		while (settings.GetNamingCount() > 1) {
			settings.RemoveNaming(0);
		}
		BatchSettings.BatchNaming* serial = settings.GetNaming(0);
		// Only the original extension row is left; turned into a serial it yields the whole name,
		// with no document name or extension.
		BatchSettings.SetNamingType(serial, 3);
		StdInterop.SystemToStdString("0098", &serial->text);
		Assert.Equal("0098", settings.ComposeFileName("x", 0));
		// The number is the row text plus the index, zero-padded to the text's width: 98 + 2 = 100
		// becomes "0100".
		Assert.Equal("0100", settings.ComposeFileName("x", 2));
		StdInterop.SystemToStdString("9", &serial->text);
		// With text "9", 9 + 3 = 12 becomes "12"; the width grows rather than the number being
		// cut.
		Assert.Equal("12", settings.ComposeFileName("x", 3));
	}

	[Fact]
	public void PresetIsReadBackEqual()
	{
		BatchSettings saved = new BatchSettings();
		saved.stackRecord.eventIndex = 6;
		// The '=' and the Cyrillic path check that separators and non-ASCII text survive the
		// preset format.
		StdInterop.SystemToStdString("Sepia = warm", &saved.stackRecord.eventName);
		saved.src.folders = true;
		StdInterop.SystemToStdString("/in/Фото", &saved.src.path);
		saved.dst.type = 1;
		StdInterop.SystemToStdString("/out", &saved.dst.path);
		saved.file.type = 2;
		saved.file.flatten = true;
		saved.file.quality = 3;
		saved.file.compression = 0;
		saved.file.resize.resize = true;
		saved.file.resize.width = 12.5;
		saved.file.resize.heightUnits = 3;
		saved.file.resize.resolution = 300;
		saved.file.resize.resolutionUnits = 1;
		saved.file.resize.convertProfile = true;
		saved.file.resize.embedProfile = false;
		StdInterop.SystemToStdString("sRGB", &saved.file.resize.profileName);
		saved.jpeg.enable = true;
		saved.jpeg.quality = 11;
		saved.jpeg.resize.widthUnits = 2;
		saved.watermark.enable = true;
		saved.watermark.jpegOnly = true;
		saved.watermark.position = 4;
		StdInterop.SystemToStdString("/marks/logo.png", &saved.watermark.path);
		BatchSettings.SetNamingType(saved.InsertNaming(1), 3);
		string path = Path.Combine(Home, "preset.txt");
		Assert.True(saved.Write(path));

		BatchSettings read = new BatchSettings();
		Assert.True(read.Read(path));
		Assert.Equal(6, read.stackRecord.eventIndex);
		Assert.Equal("Sepia = warm", Text(&read.stackRecord.eventName));
		Assert.True(read.src.folders);
		Assert.Equal("/in/Фото", Text(&read.src.path));
		Assert.Equal(1, read.dst.type);
		Assert.Equal("/out", Text(&read.dst.path));
		Assert.Equal(new object[] { 2, true, 3, 0 }, new object[] { read.file.type, read.file.flatten, read.file.quality, read.file.compression });
		BatchSettings.ResizeOptions options = read.file.resize;
		// height was never set, so 768 is the default of ResizeOptions carried through the round
		// trip.
		Assert.Equal(new object[] { true, 12.5, 768.0, 300.0, (byte)0, (byte)3, (byte)1, true, false },
			new object[] { options.resize, options.width, options.height, options.resolution, options.widthUnits, options.heightUnits, options.resolutionUnits, options.convertProfile, options.embedProfile });
		Assert.Equal("sRGB", Text(&read.file.resize.profileName));
		Assert.Equal(new object[] { true, 11, (byte)2 }, new object[] { read.jpeg.enable, read.jpeg.quality, read.jpeg.resize.widthUnits });
		Assert.Equal(new object[] { true, true, 4 }, new object[] { read.watermark.enable, read.watermark.jpegOnly, read.watermark.position });
		Assert.Equal("/marks/logo.png", Text(&read.watermark.path));
		Assert.Equal(3, read.GetNamingCount());
		Assert.Equal(new[] { 0, 3, 4 }, new[] { read.GetNaming(0)->type, read.GetNaming(1)->type, read.GetNaming(2)->type });
		Assert.Equal("001", Text(&read.GetNaming(1)->text));

		// Reading a missing file returns false and leaves the previously read values in place.
		Assert.False(read.Read(Path.Combine(Home, "missing.txt")));
		Assert.Equal(4, read.watermark.position);
	}

	[Fact]
	public void QualityTextThatIsNoNumberLeavesTheValue()
	{
		int quality = 7;
		// Text that is not a whole number leaves the target unchanged.
		NativeGlobals.SystemStringToInt("9x", &quality);
		Assert.Equal(7, quality);
		NativeGlobals.SystemStringToInt("11", &quality);
		Assert.Equal(11, quality);
	}

	[Fact]
	public void FolderFilesAndProfiles()
	{
		Directory.CreateDirectory(Path.Combine(Home, "in", "sub"));
		File.WriteAllText(Path.Combine(Home, "in", "b.jpg"), "b");
		File.WriteAllText(Path.Combine(Home, "in", "sub", "a.jpg"), "a");
		// Without recursion only the top-level file is listed. Entries are full paths, hence the
		// GetFileName conversion.
		Assert.Equal(new[] { "b.jpg" }, Array.ConvertAll(BatchSettings.GetFolderFiles(Path.Combine(Home, "in"), false), Path.GetFileName));
		Assert.Equal(2, BatchSettings.GetFolderFiles(Path.Combine(Home, "in"), true).Length);
		// The batch preset folder lies under Home, which UiTest sets as XDG_CONFIG_HOME.
		Assert.StartsWith(Home, BatchSettings.GetBatchPresetFolder());
		Assert.True(Directory.Exists(BatchSettings.GetStackPresetFolder()));
		Assert.NotEmpty(BatchSettings.GetICCProfileNames());
	}
}
