// The C++ runtime's details that Module1's start-up and shut-down code names (namespace b of the
// decompiled module). Nothing here does any work of its own.
using System;

namespace b
{
	// The language support holder: one GCHandle (as an int) to the current error text.
	public struct LanguageSupport
	{
		public int handle;
	}

	// A GCHandle holder, as fs, ft, fu and fv read and write it.
	public struct c
	{
		public int handle;
	}

	// A GCHandle holder, as FreeDialogHandle frees it.
	public struct z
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

	// Stands for the module itself: gl() asks its type for the module's handle.
	public class ThisModule
	{
	}
}
