// The host's batch settings: an unmanaged struct that the host keeps (on its stack) and the dialogs
// edit through a pointer. It holds the naming rows, writes and reads presets as plain text, and
// knows the folders the dialogs list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using DortaLin;

/// <summary>
/// Edited in place through pointers. The naming rows and every std::string field are unmanaged
/// allocations, so Dispose must run once the settings are no longer needed.
/// </summary>
public unsafe struct BatchSettings
{
	/// <summary>
	/// Cap on naming rows: once six exist, InsertNaming returns null, and the row pointer array is
	/// sized for exactly this many.
	/// </summary>
	public const int kMaxNamings = 6;
	/// <summary>
	/// Indexed by file.type in ComposeFileName, so the constructor's file type 3 yields ".jpg".
	/// </summary>
	private static readonly string[] sExtensions = { ".psd", ".png", ".tif", ".jpg" };

	public struct StackRecord
	{
		public int eventIndex;
		public std.StdString eventName;
	}

	public struct FolderRecord
	{
		public int type;
		public std.StdString path;
		public bool folders;
	}

	// Units: width and height 0 pixels, 1 percent, 2 inches, 3 cm; resolution 0 pixels/inch, 1 pixels/cm.
	[StructLayout(LayoutKind.Explicit)]
	public struct ResizeOptions
	{
		[FieldOffset(0)] public bool resize;
		[FieldOffset(8)] public double width;
		[FieldOffset(16)] public double height;
		[FieldOffset(24)] public double resolution;
		[FieldOffset(32)] public byte widthUnits;
		[FieldOffset(33)] public byte heightUnits;
		[FieldOffset(34)] public byte resolutionUnits;
		[FieldOffset(36)] public bool convertProfile;
		[FieldOffset(37)] public bool embedProfile;
		[FieldOffset(40)] public std.StdString profileName;
	}

	public struct FileRecord
	{
		public int type;
		public bool flatten;
		public ResizeOptions resize;
		public int quality;
		public int compression;
	}

	public struct JpegRecord
	{
		public bool enable;
		public ResizeOptions resize;
		public int quality;
	}

	public struct WatermarkRecord
	{
		public bool enable;
		public bool jpegOnly;
		public int position;
		public std.StdString path;
	}

	// Types: 0 document name, 1 text, 2 date, 3 serial number, 4 extension of the chosen file type.
	[StructLayout(LayoutKind.Explicit)]
	public struct BatchNaming
	{
		[FieldOffset(0)] public int type;
		[FieldOffset(8)] public std.StdString text;
	}

	public StackRecord stackRecord;
	public FolderRecord src;
	public FolderRecord dst;
	public FileRecord file;
	public JpegRecord jpeg;
	public WatermarkRecord watermark;
	// Each row is allocated on its own, so the views keep its address across inserts and removes.
	private BatchNaming** mNamings;
	/// <summary>
	/// Number of live rows; slots of mNamings at or past this count may hold stale pointers and are
	/// never read.
	/// </summary>
	private int mNamingCount;

	public BatchSettings()
	{
		// A fixed array of six row pointers; the rows themselves are allocated one by one in
		// InsertNaming.
		mNamings = (BatchNaming**)Marshal.AllocHGlobal(sizeof(BatchNaming*) * kMaxNamings);
		file.type = 3;
		file.quality = 10;
		file.compression = 1;
		SetResizeDefaults(ref file.resize);
		jpeg.quality = 8;
		SetResizeDefaults(ref jpeg.resize);
		// Two rows, document name then extension, so a document "Photo" composes as "Photo" plus
		// sExtensions[3], giving "Photo.jpg".
		SetNamingType(InsertNaming(0), 0);
		SetNamingType(InsertNaming(1), 4);
	}

	private static void SetResizeDefaults(ref ResizeOptions options)
	{
		// Only these four fields get values; resize, convertProfile and every unit byte stay 0 or
		// false, so the sizes are in unit 0.
		options.width = 1024;
		options.height = 768;
		options.resolution = 72;
		options.embedProfile = true;
	}

	public void Dispose()
	{
		// Frees the rows from the last one down, leaving the count at 0. A second Dispose
		// therefore finds no rows, passes a null pointer to FreeHGlobal and clears strings that
		// are already empty.
		while (mNamingCount > 0) {
			FreeNaming(mNamings[--mNamingCount]);
		}
		Marshal.FreeHGlobal((IntPtr)mNamings);
		mNamings = null;
		// In a struct method `this` is a managed reference, and pinning it gives the nested
		// std::string fields stable addresses for StdClear.
		fixed (BatchSettings* self = &this) {
			StdInterop.StdClear(&self->stackRecord.eventName);
			StdInterop.StdClear(&self->src.path);
			StdInterop.StdClear(&self->dst.path);
			StdInterop.StdClear(&self->file.resize.profileName);
			StdInterop.StdClear(&self->jpeg.resize.profileName);
			StdInterop.StdClear(&self->watermark.path);
		}
	}

	// ******** Naming rows ********

	public int GetNamingCount()
	{
		return mNamingCount;
	}

	public BatchNaming* GetNaming(int index)
	{
		// There is no bounds check, so the index must lie in 0 to count minus 1.
		return mNamings[index];
	}

	public BatchNaming* InsertNaming(int index)
	{
		// A full list returns null without allocating; Read tests for this null.
		if (mNamingCount >= kMaxNamings) {
			return null;
		}
		BatchNaming* naming = (BatchNaming*)Marshal.AllocHGlobal(sizeof(BatchNaming));
		// A new row starts as a text row with an empty string that has no allocation.
		naming->type = 1;
		naming->text = default(std.StdString);
		// Shifts the rows at index and above up by one, from the top down so that none is
		// overwritten. For example, with count 2 and index 0, slot 2 takes slot 1, slot 1 takes
		// slot 0, and slot 0 gets the new row.
		for (int x = mNamingCount; x > index; --x) {
			mNamings[x] = mNamings[x - 1];
		}
		mNamings[index] = naming;
		mNamingCount++;
		return naming;
	}

	public void RemoveNaming(int index)
	{
		// Keeps at least one row: a request to remove the only remaining row is ignored.
		if (mNamingCount <= 1) {
			return;
		}
		FreeNaming(mNamings[index]);
		// Shifts the later rows down over the freed slot; for example, rows A, B, C with index 0
		// removed leave B, C and a count of 2.
		for (int x = index + 1; x < mNamingCount; ++x) {
			mNamings[x - 1] = mNamings[x];
		}
		mNamingCount--;
	}

	private static void FreeNaming(BatchNaming* naming)
	{
		StdInterop.StdClear(&naming->text);
		Marshal.FreeHGlobal((IntPtr)naming);
	}

	public static bool IsNamingEditable(BatchNaming* naming)
	{
		// Only these two types hold user text: literal text and the starting number of a serial.
		return naming->type == 1 || naming->type == 3;
	}

	public static void SetNamingType(BatchNaming* naming, int type)
	{
		naming->type = type;
		// Changing the type discards the old text; a serial starts at "001", whose length sets the
		// zero padding, and every other type gets an empty string.
		StdInterop.SystemToStdString((type == 3) ? "001" : "", &naming->text);
	}

	// The output file's name for a document (its name without extension) and the file's index
	// in the batch (0 for the first): the rows' parts one after another.
	public string ComposeFileName(string documentName, int fileIndex)
	{
		StringBuilder name = new StringBuilder();
		for (int x = 0; x < mNamingCount; ++x) {
			BatchNaming* naming = mNamings[x];
			// Read for every row, but used only by types 1 and 3.
			string text = StdInterop.StdToSystemString(&naming->text);
			switch (naming->type) {
				case 0:
					name.Append(documentName);
					break;
				case 1:
					name.Append(text);
					break;
				case 2:
					// The local date at the moment of composing, as eight digits in year, month,
					// day order; the invariant culture keeps the digits and calendar fixed.
					name.Append(DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
					break;
				case 3:
					long start;
					// If parsing fails, start stays 0, and NumberStyles.None rejects signs and
					// spaces. For example, text "001" with index 4 gives 5, written as "005"; text
					// "98" with index 5 gives 103, which is longer than the padding width and is
					// kept whole.
					long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out start);
					name.Append((start + fileIndex).ToString(CultureInfo.InvariantCulture).PadLeft(text.Length, '0'));
					break;
				case 4:
					// A type outside 0 to 4 appends nothing.
					name.Append(sExtensions[file.type]);
					break;
			}
		}
		return name.ToString();
	}

	// ******** Presets: one "key=value" line a setting ********

	public bool Write(string path)
	{
		StringBuilder text = new StringBuilder();
		fixed (BatchSettings* self = &this) {
			Put(text, "stack.index", self->stackRecord.eventIndex);
			Put(text, "stack.name", &self->stackRecord.eventName);
			PutFolder(text, "src", &self->src);
			PutFolder(text, "dst", &self->dst);
			Put(text, "file.type", self->file.type);
			Put(text, "file.flatten", self->file.flatten ? 1 : 0);
			PutResize(text, "file.resize", &self->file.resize);
			Put(text, "file.quality", self->file.quality);
			Put(text, "file.compression", self->file.compression);
			Put(text, "jpeg.enable", self->jpeg.enable ? 1 : 0);
			PutResize(text, "jpeg.resize", &self->jpeg.resize);
			Put(text, "jpeg.quality", self->jpeg.quality);
			Put(text, "watermark.enable", self->watermark.enable ? 1 : 0);
			Put(text, "watermark.jpegOnly", self->watermark.jpegOnly ? 1 : 0);
			Put(text, "watermark.position", self->watermark.position);
			Put(text, "watermark.path", &self->watermark.path);
			// Each row becomes its own "naming" line, in order, as "type,text"; the text may
			// contain commas, because Read splits only at the first one.
			for (int x = 0; x < mNamingCount; ++x) {
				Put(text, "naming", mNamings[x]->type + "," + StdInterop.StdToSystemString(&mNamings[x]->text));
			}
		}
		try {
			// GetFullPath gives a bare file name a directory to create. Any exception, from
			// creating the folder or from writing, becomes a false result.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			// Written as UTF-8 without a byte order mark, and Read decodes the file as UTF-8.
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
			return true;
		} catch (Exception) {
			return false;
		}
	}

	private static void Put(StringBuilder text, string key, string value)
	{
		// Lines end with '\n' alone, which ReadAllLines splits on just as it does on "\r\n".
		text.Append(key).Append('=').Append(value).Append('\n');
	}

	/// <summary>
	/// Ints, bytes and 0/1 flags also reach this method by implicit conversion. "R" writes whole
	/// numbers without a decimal point, for example 10 as "10", so int.TryParse in Get reads them
	/// back.
	/// </summary>
	private static void Put(StringBuilder text, string key, double value)
	{
		// The round-trip format with the invariant culture lets Read recover the exact double on
		// any locale.
		Put(text, key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	private static void Put(StringBuilder text, string key, std.StdString* value)
	{
		Put(text, key, StdInterop.StdToSystemString(value));
	}

	private static void PutFolder(StringBuilder text, string key, FolderRecord* folder)
	{
		Put(text, key + ".type", folder->type);
		Put(text, key + ".path", &folder->path);
		Put(text, key + ".folders", folder->folders ? 1 : 0);
	}

	private static void PutResize(StringBuilder text, string key, ResizeOptions* options)
	{
		// The resize flag is stored under the bare key, and the other fields under the key plus a
		// suffix.
		Put(text, key, options->resize ? 1 : 0);
		Put(text, key + ".width", options->width);
		Put(text, key + ".height", options->height);
		Put(text, key + ".resolution", options->resolution);
		Put(text, key + ".widthUnits", options->widthUnits);
		Put(text, key + ".heightUnits", options->heightUnits);
		Put(text, key + ".resolutionUnits", options->resolutionUnits);
		Put(text, key + ".convertProfile", options->convertProfile ? 1 : 0);
		Put(text, key + ".embedProfile", options->embedProfile ? 1 : 0);
		Put(text, key + ".profileName", &options->profileName);
	}

	// Settings the file does not name keep their values; a file that cannot be read changes nothing.
	public bool Read(string path)
	{
		string[] lines;
		try {
			// A missing or unreadable file returns false before any setting changes.
			lines = File.ReadAllLines(path, Encoding.UTF8);
		} catch (Exception) {
			return false;
		}
		Dictionary<string, string> values = new Dictionary<string, string>();
		List<string> namings = new List<string>();
		foreach (string line in lines) {
			int equals = line.IndexOf('=');
			// Only lines with a key before their first '=' count; lines without '=' or starting
			// with '=' are skipped, and the value may itself contain '='.
			if (equals > 0) {
				string key = line.Substring(0, equals);
				string value = line.Substring(equals + 1);
				if (key == "naming") {
					namings.Add(value);
				} else {
					// A repeated key keeps its last value, while "naming" lines are collected in
					// file order instead.
					values[key] = value;
				}
			}
		}
		fixed (BatchSettings* self = &this) {
			Get(values, "stack.index", ref self->stackRecord.eventIndex);
			Get(values, "stack.name", &self->stackRecord.eventName);
			GetFolder(values, "src", &self->src);
			GetFolder(values, "dst", &self->dst);
			Get(values, "file.type", ref self->file.type);
			Get(values, "file.flatten", ref self->file.flatten);
			GetResize(values, "file.resize", &self->file.resize);
			Get(values, "file.quality", ref self->file.quality);
			Get(values, "file.compression", ref self->file.compression);
			Get(values, "jpeg.enable", ref self->jpeg.enable);
			GetResize(values, "jpeg.resize", &self->jpeg.resize);
			Get(values, "jpeg.quality", ref self->jpeg.quality);
			Get(values, "watermark.enable", ref self->watermark.enable);
			Get(values, "watermark.jpegOnly", ref self->watermark.jpegOnly);
			Get(values, "watermark.position", ref self->watermark.position);
			Get(values, "watermark.path", &self->watermark.path);
		}
		// The rows are replaced only when the file has at least one naming line; otherwise the
		// existing rows stay.
		if (namings.Count > 0) {
			while (mNamingCount > 0) {
				FreeNaming(mNamings[--mNamingCount]);
			}
			foreach (string value in namings) {
				int comma = value.IndexOf(',');
				int type;
				// A naming line without a comma, or with a type that is not a plain number, is
				// dropped.
				if (comma > 0 && int.TryParse(value.Substring(0, comma), NumberStyles.None, CultureInfo.InvariantCulture, out type)) {
					// Appends at the end so the rows follow file order; past six rows InsertNaming
					// returns null and the extra lines are dropped.
					BatchNaming* naming = InsertNaming(mNamingCount);
					if (naming != null) {
						naming->type = type;
						StdInterop.SystemToStdString(value.Substring(comma + 1), &naming->text);
					}
				}
			}
			// If every naming line was rejected, a single document-name row keeps the rule of at
			// least one row.
			if (mNamingCount == 0) {
				SetNamingType(InsertNaming(0), 0);
			}
		}
		// Returns true even when no key in the file matched.
		return true;
	}

	private static void Get(Dictionary<string, string> values, string key, ref int value)
	{
		string text;
		int number;
		// An unparsable value leaves the field unchanged; for example, "file.quality=high" keeps
		// the current quality.
		if (values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
			value = number;
		}
	}

	private static void Get(Dictionary<string, string> values, string key, ref byte value)
	{
		// Starts from the current value, so a missing key writes the same byte back; the cast
		// keeps the low byte, so 256 becomes 0.
		int number = value;
		Get(values, key, ref number);
		value = (byte)number;
	}

	private static void Get(Dictionary<string, string> values, string key, ref bool value)
	{
		// Any non-zero number reads as true; for example, "2" sets the flag.
		int number = value ? 1 : 0;
		Get(values, key, ref number);
		value = (number != 0);
	}

	private static void Get(Dictionary<string, string> values, string key, ref double value)
	{
		string text;
		double number;
		if (values.TryGetValue(key, out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
			value = number;
		}
	}

	private static void Get(Dictionary<string, string> values, string key, std.StdString* value)
	{
		string text;
		// A key that is present sets the string even when its value is empty.
		if (values.TryGetValue(key, out text)) {
			StdInterop.SystemToStdString(text, value);
		}
	}

	private static void GetFolder(Dictionary<string, string> values, string key, FolderRecord* folder)
	{
		Get(values, key + ".type", ref folder->type);
		Get(values, key + ".path", &folder->path);
		Get(values, key + ".folders", ref folder->folders);
	}

	private static void GetResize(Dictionary<string, string> values, string key, ResizeOptions* options)
	{
		Get(values, key, ref options->resize);
		Get(values, key + ".width", ref options->width);
		Get(values, key + ".height", ref options->height);
		Get(values, key + ".resolution", ref options->resolution);
		Get(values, key + ".widthUnits", ref options->widthUnits);
		Get(values, key + ".heightUnits", ref options->heightUnits);
		Get(values, key + ".resolutionUnits", ref options->resolutionUnits);
		Get(values, key + ".convertProfile", ref options->convertProfile);
		Get(values, key + ".embedProfile", ref options->embedProfile);
		Get(values, key + ".profileName", &options->profileName);
	}

	// The settings the user left last time, in the batch preset folder.
	public static string GetLastUsedPath()
	{
		return Path.Combine(GetBatchPresetFolder(), "Last Used.txt");
	}

	public bool ReadLastUsed()
	{
		// A missing file returns false without calling Read, so the defaults stay.
		return File.Exists(GetLastUsedPath()) && Read(GetLastUsedPath());
	}

	public bool WriteLastUsed()
	{
		return Write(GetLastUsedPath());
	}

	// ******** Folders ********

	public static string GetStackPresetFolder()
	{
		return GetPresetFolder("Stack Presets");
	}

	public static string GetBatchPresetFolder()
	{
		return GetPresetFolder("Batch Presets");
	}

	private static string GetPresetFolder(string name)
	{
		// A per-user application data folder with a DortaLin subfolder, created on every call so
		// callers can list or save into it at once.
		string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DortaLin"), name);
		Directory.CreateDirectory(folder);
		return folder;
	}

	// The files of a folder, sorted by path; none when the folder does not exist.
	public static string[] GetFolderFiles(string folder, bool subfolders)
	{
		if (!Directory.Exists(folder)) {
			return new string[0];
		}
		string[] files = Directory.GetFiles(folder, "*", subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
		// An ordinal sort makes the order independent of culture and of enumeration order;
		// uppercase letters sort before lowercase ones.
		Array.Sort(files, StringComparer.Ordinal);
		return files;
	}

	// The names of the system's ICC profiles (their file names without extension).
	public static string[] GetICCProfileNames()
	{
		// On Unix this is a fixed system folder, and elsewhere it is spool\drivers\color under the
		// system directory; subfolders are searched too.
		string folder = (Environment.OSVersion.Platform == PlatformID.Unix)
			? "/usr/share/color/icc"
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"spool\drivers\color");
		List<string> names = new List<string>();
		foreach (string file in GetFolderFiles(folder, true)) {
			string extension = Path.GetExtension(file).ToLowerInvariant();
			// The extension is compared case-insensitively, but the duplicate test is
			// case-sensitive. A name found as both .icc and .icm, or in two subfolders, is listed
			// once only when it matches exactly.
			if ((extension == ".icc" || extension == ".icm") && !names.Contains(Path.GetFileNameWithoutExtension(file))) {
				names.Add(Path.GetFileNameWithoutExtension(file));
			}
		}
		// The case-insensitive sort sets the order in which the names appear in the profile popup.
		names.Sort(StringComparer.OrdinalIgnoreCase);
		return names.ToArray();
	}
}
