// The C++ runtime's details that Module1's start-up and shut-down code names. Nothing here does any
// work of its own.
namespace CrtImplementationDetails
{
	// The language support holder: the handle to the current error text.
	public struct LanguageSupport
	{
		public TextHandle errorText;
	}

	// A GCHandle (as an int) to a string, as AllocTextHandle, FreeTextHandle, SetHandleText and
	// GetHandleText read and write it.
	public struct TextHandle
	{
		public int handle;
	}

	// A GCHandle (as an int) to the progress dialog, as FreeDialogHandle frees it.
	public struct DialogHandle
	{
		public int handle;
	}

	public class Progress
	{
		public enum State
		{
			Uninitialized,
			Started,
			Completed
		}
	}

	public enum __enative_startup_state
	{
		__uninitialized,
		__initializing,
		__initialized
	}

	// Stands for the module itself: GetThisModuleHandle() asks its type for the module's handle.
	public class ThisModule
	{
	}
}
