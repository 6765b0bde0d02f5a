// The progress object that GetBachProcess hands to the host: 16 bytes from `new`, the total at +8
// and the progress dialog's GCHandle at +12. The host's calls reach Module1's BatchProgressObject functions.
using System.Runtime.InteropServices;
using CrtImplementationDetails;
using DortaLin;

[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct BatchProgressObject
{
	[FieldOffset(8)] public int total;
	[FieldOffset(12)] public int dialog;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct BatchProgress
{
	[FieldOffset(8)] public int total;

	public void SetTotal(int count)
	{
		total = count;
	}

	public bool SetProgress(int done)
	{
		fixed (BatchProgress* self = &this) {
			return Module1.BatchProgressObjectSetProgress((BatchProgressObject*)self, done);
		}
	}

	public bool SetSubProgress(int percent)
	{
		fixed (BatchProgress* self = &this) {
			return Module1.BatchProgressObjectSetSubProgress((BatchProgressObject*)self, percent);
		}
	}

	public void SetDocumentName(std.StdString* name)
	{
		fixed (BatchProgress* self = &this) {
			Module1.BatchProgressObjectSetDocumentName((BatchProgressObject*)self, name);
		}
	}

	public int AskNamingConflict(std.StdString* path)
	{
		fixed (BatchProgress* self = &this) {
			return Module1.BatchProgressObjectAskNamingConflict((BatchProgressObject*)self, path);
		}
	}

	public void ShowSummary(BatchLog* log)
	{
		fixed (BatchProgress* self = &this) {
			Module1.BatchProgressObjectShowSummary((BatchProgressObject*)self, log);
		}
	}

	// Frees the dialog's handle and the object's memory.
	public static void Delete(BatchProgress* progress)
	{
		Module1.FreeDialogHandle((DialogHandle*)&((BatchProgressObject*)progress)->dialog);
		Module1.delete(progress);
	}
}
