// Module1's second part: the C++ runtime's start-up state that the first part's start-up and
// shut-down code reads, each in its plainest form, and BatchProgressObjectInitialize, which builds
// the progress object.
using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;
using DortaLin;

internal partial class Module1
{
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool initializedPerProcess;
	internal static bool initializedNative;
	internal static int domainCount;
	internal static bool bn;
	internal static unsafe delegate*<void>* __onexitbegin_m;
	internal static unsafe delegate*<void>* __onexitend_m;
	internal static uint __exit_list_size;
	private static object sAtExitLock;

	internal static bool HasPerProcess()
	{
		return false;
	}

	internal static bool HasNative()
	{
		return false;
	}

	internal static void ev()
	{
	}

	internal static unsafe void InitializeLanguageSupportCore(LanguageSupport* language)
	{
	}

	internal static void UninitializeDefaultDomain()
	{
	}

	internal static object GetAtExitLock()
	{
		return sAtExitLock;
	}

	internal static void SetAtExitLock(object value)
	{
		sAtExitLock = value;
	}

	internal static void ClearAtExitLock()
	{
		sAtExitLock = null;
	}

	internal static void _app_exit_callback()
	{
	}

	internal static void _exit_callback()
	{
	}

	// The progress object: no total yet, and a handle that keeps the progress dialog.
	internal static unsafe BatchProgressObject* BatchProgressObjectInitialize(BatchProgressObject* progress, BatchProgressDialogWin dialog)
	{
		progress->total = 0;
		progress->dialog = ((IntPtr)GCHandle.Alloc(dialog)).ToInt32();
		return progress;
	}
}
