/*
 * Bridges a mixed native and managed module. It declares entry points into the C and C++ runtimes,
 * Windows, CoreFoundation and the module's own native batch code, and implements the managed half
 * of startup and shutdown. Startup counts app domains, keeps a GCHandle-backed error message
 * naming the stage that failed, and builds encoded at-exit lists guarded by a reference-counted
 * lock. Shutdown runs exit callbacks and tears down the default domain only when the last domain
 * leaves. Native batch code reaches WinForms dialogs through GCHandles stored as integers in its
 * structures, and preference helpers read and write a CoreFoundation dictionary held inside a
 * preferences object.
 */
using CrtImplementationDetails;
using Microsoft.VisualC;
using DortaLin;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

internal partial class Module1
{
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();

	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	/// <summary>
	/// Win32 Sleep: the argument is a wait in milliseconds, and 0 gives up the rest of the current
	/// time slice.
	/// </summary>
	[DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint _0);

	/// <summary>
	/// The two hv overloads differ only in whether an Exception accompanies the message;
	/// InitializeLanguageSupport passes the stored error text plus the caught exception, or only
	/// the text with null.
	/// </summary>
	[DllImport("msvcm80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void hv(string _0, Exception _1);

	[DllImport("msvcm80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void hv(string _0);

	[DllImport("msvcm80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void hw();

	/// <summary>
	/// CleanupLanguageSupport passes the exception that started the cleanup first and the one
	/// raised during cleanup second, or null when the second is not an Exception.
	/// </summary>
	[DllImport("msvcm80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void hx(Exception _0, Exception _1);

	/// <summary>
	/// RegisterDomainUnload hands DomainUnload to this as an EventHandler.
	/// </summary>
	[DllImport("msvcm80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void hy(EventHandler _0);

	/// <summary>
	/// Runs the C runtime's exit-time cleanup without ending the process;
	/// UninitializeDefaultDomainCallback calls it only while bn is set.
	/// </summary>
	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	[DllImport("msvcp80.dll", EntryPoint="??0?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAE@ABU?$_Node@V?$exception@D@std@@X@01@@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.StdString* ia(std.StdString* _0, std.StdString* _1);

	[DllImport("msvcp80.dll", EntryPoint="??1?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAE@XZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ib(std.StdString* _0);

	[DllImport("msvcp80.dll", EntryPoint="?_Myval@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAEPADXZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* ic(std.StdString* _0);

	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void id(void* p0);

	/// <summary>
	/// Raw allocation from the C runtime. GetBachProcess checks its result for null and releases it
	/// with delete if construction of the object placed there throws.
	/// </summary>
	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	[DllImport("msvcp80.dll", EntryPoint="??0exception@std@@QAE@ABV01@@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* ie(std.exception* _0, std.exception* _1);

	[DllImport("msvcp80.dll", EntryPoint="??1exception@std@@UAE@XZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ig(std.exception* _0);

	/// <summary>
	/// _encode_pointer and _decode_pointer are inverses. The at-exit list pointers stored by the
	/// initializers below are kept encoded and must pass through _decode_pointer before being
	/// dereferenced.
	/// </summary>
	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _decode_pointer(void* p0);

	/// <summary>
	/// Gives the encoded form of a null pointer, which need not be zero, so an encoded pointer is
	/// compared with this value rather than with null.
	/// </summary>
	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	[DllImport("msvcr80.dll", EntryPoint="__FrameUnwindFilter", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* _0);

	[DllImport("msvcp80.dll", EntryPoint="??0_Node@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAE@XZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.StdString* ia(std.StdString* _0);

	[DllImport("msvcp80.dll", EntryPoint="?insert@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAE@PADI@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.StdString* ih(std.StdString* _0, sbyte* _1);

	[DllImport("msvcp80.dll", EntryPoint="?erase@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAE?AV?$_Node@V?$exception@D@std@@X@12@II@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.StdString* ii(std.StdString* _0, uint _1, uint _2);

	[DllImport("msvcp80.dll", EntryPoint="?_Buynode@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAEXXZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ij(std.StdString* _0);

	[DllImport("msvcp80.dll", EntryPoint="?_Freenode@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAEXPADZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ik(std.StdString* _0, sbyte _1);

	[DllImport("msvcp80.dll", EntryPoint="?_Erase@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAEIPAU_Node@012@0@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint il(std.StdString* _0);

	[DllImport("msvcp80.dll", EntryPoint="?_Eqrange@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAE?AU?$pair@PAU_Node@01@PADII@xutility@2@ABV?$exception@D@2@@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint im(std.StdString* _0);

	[DllImport("msvcp80.dll", EntryPoint="?copy@?$_Node@V?$exception@D@std@@X@?$_Tree@V?$_Tmap_traits@V?$exception@D@std@@V?$allocator@V?$exception@D@std@@@2@U?$less@V?$exception@D@std@@@2@$0A@@std@@QAEXABV1234@@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void io(std.StdString* _0, uint _1);

	[DllImport("msvcr80.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("msvcr80.dll", EntryPoint="??_R1A@?0A@EA@type_info@@8", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ip(BatchSettings* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int iq(BatchSettings* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe BatchSettings.BatchNaming* ir(BatchSettings* _0, int _1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe BatchSettings.BatchNaming* it(BatchSettings* _0, int _1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void iu(BatchSettings* _0, int _1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void iv(BatchSettings* _0, std.StdString* path);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool iw(BatchSettings* _0, sbyte** path, uint* byteCountNeeded);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ix(BatchSettings* _0, sbyte* path, uint isSubBatch);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool iy(BatchSettings* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool iz(BatchSettings* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe BatchProgress* ja(BatchProgress* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void jb(BatchProgress* _0);

	/// <summary>
	/// Raises a C++ exception from an exception object and its throw-description table.
	/// </summary>
	[DllImport("msvcr80.dll", EntryPoint="_CxxThrowException", SetLastError=true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* _0, _s__ThrowInfo* _1);

	/// <summary>
	/// Copies string resource _1 from module _0 into buffer _2, holding at most _3 characters
	/// including the terminator. Returns the number of characters copied without the terminator, or
	/// 0 when the resource is missing.
	/// </summary>
	[DllImport("user32.dll", EntryPoint="LoadStringA", SetLastError=true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LoadStringA(HINSTANCE__* _0, uint _1, sbyte* _2, int _3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int jc(BatchLog* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int jd(BatchLog* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int je(BatchLog* _0);

	/// <summary>
	/// getDirectoriesOnly is marshalled as a one-byte bool, matching a C++ bool rather than a
	/// four-byte BOOL; the same U1 marshalling applies to every bool return in this class.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool GetFolderContentsFullPaths(std.StdString* filesFolder, std.aa* filePaths, [MarshalAs(UnmanagedType.U1)] bool getDirectoriesOnly, sbyte* filenameSpecifier);

	[DllImport("msvcr80.dll", EntryPoint="__CxxUnregisterExceptionObject", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* _0, int _1);

	[DllImport("msvcr80.dll", EntryPoint="__CxxExceptionFilter", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* _0, void* _1, int _2, void* _3);

	[DllImport("msvcr80.dll", EntryPoint="_invalid_parameter_noinfo", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe HINSTANCE__* GetDLLInstance(SPPlugin* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void GetStackPresetFolderPath(std.StdString* stackPresetPath);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void GetBatchPresetFolderPath(std.StdString* batchPresetPath);

	[DllImport("msvcr80.dll", EntryPoint="__CxxRegisterExceptionObject", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* _0, void* _1);

	/// <summary>
	/// On success the result, read as an integer, is greater than 32; a value of 32 or less is an
	/// error code. After the window come the operation, file, parameters, directory and show
	/// command.
	/// </summary>
	[DllImport("shell32.dll", EntryPoint="ShellExecuteA", SetLastError=true, CallingConvention=CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe HINSTANCE__* ShellExecuteA(HWND__* _0, sbyte* _1, sbyte* _2, sbyte* _3, sbyte* _4, int _5);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* jf(uint p0);

	[DllImport("msvcp80.dll", EntryPoint="??R?$exception@D@std@@UBEPBDXZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* jg(std.exception* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void jh(BatchSettings.BatchNaming* _0, int _1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool ji(BatchSettings.BatchNaming* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe double jj(BatchSettings.ResizeOptions* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe double jk(BatchSettings.ResizeOptions* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool jl(BatchSettings.ResizeOptions* _0, double* size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool jm(BatchSettings.ResizeOptions* _0, double* size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe double jn(BatchSettings.ResizeOptions* _0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool jo(BatchSettings.ResizeOptions* _0, double* width);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void GetICCProfileList(std.aa* profiles);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void jp(BatchLog* _0);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFPreferencesCopyAppValue", SetLastError=true, CallingConvention=CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.StdString* ih(std.StdString* _0, std.StdString* _1);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFPropertyListCreateDeepCopy", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* CFPropertyListCreateDeepCopy(__CFAllocator* _0, void* _1, uint _2);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFURLCreateDataAndPropertiesFromResource", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte CFURLCreateDataAndPropertiesFromResource(__CFAllocator* _0, __CFURL* _1, __CFData** _2, __CFDictionary** _3, __CFArray* _4, int* _5);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void jq(int _0, sbyte* _1, int _2);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFURLCreateWithFileSystemPath", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFURL* CFURLCreateWithFileSystemPath(__CFAllocator* _0, __CFString* _1, int _2, byte _3);

	/// <summary>
	/// Adds or replaces the value for a key in a mutable dictionary; SetPreferenceValue uses it for
	/// non-null values and CFDictionaryRemoveValue for null ones.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFDictionarySetValue", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void CFDictionarySetValue(__CFDictionary* _0, void* _1, void* _2);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFStringCreateWithCharacters", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFString* CFStringCreateWithCharacters(__CFAllocator* _0, ushort* _1, int _2);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="__CFStringMakeConstantString", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFString* __CFStringMakeConstantString(sbyte* _0);

	/// <summary>
	/// Returns nonzero only when the whole string, terminator included, fits into the _2-byte
	/// buffer in encoding _3.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFStringGetCString", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte CFStringGetCString(__CFString* _0, sbyte* _1, int _2, uint _3);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFStringCreateCopy", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFString* CFStringCreateCopy(__CFAllocator* _0, __CFString* _1);

	/// <summary>
	/// _1 is a CFNumberType code that says how the bytes at _2 are read; CFNumberGetValue takes the
	/// same kind of code for its output.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFNumberCreate", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFNumber* CFNumberCreate(__CFAllocator* _0, int _1, void* _2);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFStringGetTypeID", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern uint CFStringGetTypeID();

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFNumberGetValue", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte CFNumberGetValue(__CFNumber* _0, int _1, void* _2);

	/// <summary>
	/// Returns null when the key is absent and does not hand over ownership of the value;
	/// GetPreferenceBoolean relies on that null to detect a missing key.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFDictionaryGetValue", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* CFDictionaryGetValue(__CFDictionary* _0, void* _1);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFURLCreateCopyAppendingPathComponent", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFURL* CFURLCreateCopyAppendingPathComponent(__CFAllocator* _0, __CFURL* _1, __CFString* _2, byte _3);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFPropertyListCreateXMLData", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFData* CFPropertyListCreateXMLData(__CFAllocator* _0, void* _1);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFGetTypeID", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint CFGetTypeID(void* _0);

	/// <summary>
	/// Returns nonzero for true and zero for false.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFBooleanGetValue", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte CFBooleanGetValue(__CFBoolean* _0);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFPropertyListCreateFromXMLData", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* CFPropertyListCreateFromXMLData(__CFAllocator* _0, __CFData* _1, uint _2, __CFString** _3);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFURLWriteDataAndPropertiesToResource", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte CFURLWriteDataAndPropertiesToResource(__CFURL* _0, __CFData* _1, __CFDictionary* _2, int* _3);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFStringAppend", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void CFStringAppend(__CFString* _0, __CFString* _1);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFDictionaryRemoveValue", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void CFDictionaryRemoveValue(__CFDictionary* _0, void* _1);

	/// <summary>
	/// A capacity of 0 means no limit; the callback structures decide how keys and values are
	/// retained and released.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFDictionaryCreateMutable", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFDictionary* CFDictionaryCreateMutable(__CFAllocator* _0, int _1, CFDictionaryKeyCallBacks* _2, CFDictionaryValueCallBacks* _3);

	/// <summary>
	/// Balances each CoreFoundation Create or Copy call, whose results belong to the caller;
	/// CoreFoundation does not accept a null argument here.
	/// </summary>
	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFRelease", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void CFRelease(void* _0);

	[DllImport("CoreFoundation.framework/CoreFoundation", EntryPoint="CFStringCreateMutableCopy", SetLastError=true, CallingConvention=CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern unsafe __CFString* CFStringCreateMutableCopy(__CFAllocator* _0, int _1, __CFString* _2);

	/// <summary>
	/// Reports whether managed code may run under the current loader state, judged from the
	/// recorded DllMain and initialization-routine reasons.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		// The maximum value means no DllMain reason is recorded, so managed code is allowed.
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}

		// A recorded initialization-routine reason also allows it, whatever the DllMain reason is.
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}

		// Otherwise only process detach (0) and process attach (1) are refused; reason 2 or 3,
		// thread attach or detach, returns true.
		return (__native_dllmain_reason != 1 && __native_dllmain_reason != 0);
	}

	/// <summary>
	/// Has the int-returning, cookie-taking shape of UninitializeDefaultDomainCallback; it ignores
	/// the cookie and always returns 0.
	/// </summary>
	internal static unsafe int DoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when per-process work exists but has not run, or when native work exists, has not run,
	/// and native startup is still uninitialized. A native startup already in progress or finished
	/// makes the second half false even while initializedNative is false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		return (HasPerProcess() && !initializedPerProcess) || (HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized);
	}

	/// <summary>
	/// Puts domainInitialized back to 0, the value that makes DomainUnload skip its teardown.
	/// </summary>
	internal static void ew()
	{
		domainInitialized = 0;
	}

	/// <summary>
	/// Clears the once-only flag, so the next DomainUnload can run its body again.
	/// </summary>
	internal static void ex()
	{
		domainUninitialized = 0;
	}

	internal static void ey()
	{
		au = false;
	}

	/// <summary>
	/// ez, fa, fb and fc each put one Progress.State field back to Uninitialized: ez resets bc, fa
	/// resets ax, fb resets bf and fc resets ar.
	/// </summary>
	internal static void ez()
	{
		bc = Progress.State.Uninitialized;
	}

	internal static void fa()
	{
		ax = Progress.State.Uninitialized;
	}

	internal static void fb()
	{
		bf = Progress.State.Uninitialized;
	}

	internal static void fc()
	{
		ar = Progress.State.Uninitialized;
	}

	/// <summary>
	/// Sets the error text before calling ev, so a failure inside ev is reported with a message
	/// naming default-domain initialization. The next stage that sets text on this holder replaces
	/// the message.
	/// </summary>
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* language)
	{
		SetHandleText(&language->errorText, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		ev();
	}

	/// <summary>
	/// Records this stage's message, then passes DomainUnload to hy. DomainUnload guards itself, so
	/// extra invocations after the first do nothing.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void RegisterDomainUnload(LanguageSupport* language)
	{
		SetHandleText(&language->errorText, "The C++ module failed to load during registration for the unload events.\n");
		hy(DomainUnload);
	}

	/// <summary>
	/// Runs the per-domain exit callback; CleanupLanguageSupport calls it for every domain, ahead
	/// of any default-domain teardown.
	/// </summary>
	internal static void UninitializeAppDomain()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Tears down process-wide state and clears the initialization flags that NeedsInitialization
	/// checks.
	/// </summary>
	internal static unsafe int UninitializeDefaultDomainCallback(void* cookie)
	{
		// Process-wide exit callbacks run first, while native state is still in place.
		_exit_callback();
		initializedPerProcess = false;
		// bn gates the native runtime shutdown, so _cexit runs at most once per startup. Resetting
		// the startup state and the flags lets NeedsInitialization report true again for a later
		// load.
		if (bn)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			bn = false;
		}
		initializedNative = false;
		return 0;
	}

	/// <summary>
	/// The Exchange lets the body run at most once per domain, even if the unload event fires
	/// again, and only after domainInitialized was set. With two domains loaded, the first unload
	/// takes domainCount from 2 to 1 and runs only the per-domain callback; the second reaches 0
	/// and also tears down the default domain.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		if (domainInitialized != 0 && Interlocked.Exchange(ref domainUninitialized, 1) == 0)
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			_app_exit_callback();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes the domain count that InitializeLanguageSupport added when initialization fails
	/// partway. Any exception from the teardown is caught and passed to hx together with the
	/// original failure, so cleanup never surfaces in place of the first exception; the untyped
	/// catch covers thrown objects that are not Exception.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void CleanupLanguageSupport(LanguageSupport* language, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			UninitializeAppDomain();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			hx(innerException, nestedException);
		}
		catch
		{
			hx(innerException, null);
		}
	}

	/// <summary>
	/// Counts this domain, runs InitializeLanguageSupportCore, and on any failure rolls back the
	/// count before passing the current error text and the exception to hv.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void InitializeLanguageSupport(LanguageSupport* language)
	{
		bool counted = false;
		// Prepared constrained regions let the finally blocks run without being interrupted by
		// asynchronous exceptions such as thread aborts.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleText(&language->errorText, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try with the work in its finally keeps the increment and the counted flag
			// together. No abort can land between them, so counted is true exactly when
			// domainCount was raised.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				counted = true;
			}
			InitializeLanguageSupportCore(language);
		}
		catch (Exception innerException)
		{
			// The count is undone only if it was taken; otherwise cleanup would remove a share
			// belonging to another domain.
			if (counted)
			{
				CleanupLanguageSupport(language, innerException);
			}
			// GetHandleText returns whatever message the last stage stored. For example, it
			// returns the default-appdomain text if InitializeDefaultAppDomain set it on this
			// holder and then failed.
			hv(GetHandleText(&language->errorText), innerException);
		}
		catch
		{
			if (counted)
			{
				CleanupLanguageSupport(language, null);
			}
			hv(GetHandleText(&language->errorText), null);
		}
	}

	/// <summary>
	/// Allocates the error-text handle. This must happen before InitializeLanguageSupport, because
	/// SetHandleText and GetHandleText cast holder-&gt;handle back to a GCHandle;
	/// DestructLanguageSupport frees it.
	/// </summary>
	internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* language)
	{
		AllocTextHandle(&language->errorText);
		return language;
	}

	internal static unsafe void DestructLanguageSupport(LanguageSupport* language)
	{
		FreeTextHandle(&language->errorText);
	}

	/// <summary>
	/// Allocates a normal, strong GCHandle with no target and keeps its value as a 32-bit int, so
	/// native structures can hold it; SetHandleText fills in the target later.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe TextHandle* AllocTextHandle(TextHandle* holder)
	{
		holder->handle = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
		return holder;
	}

	/// <summary>
	/// Frees the handle and zeroes the field. Casting 0 back to a GCHandle and freeing it throws
	/// InvalidOperationException, so each holder is freed only once.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeTextHandle(TextHandle* holder)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(holder->handle);
		gcHandle.Free();
		holder->handle = 0;
	}

	/// <summary>
	/// Replaces only the handle's target, so the stored message changes without reallocating the
	/// handle; returns the holder for chaining.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe TextHandle* SetHandleText(TextHandle* holder, string text)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(holder->handle);
		gcHandle.Target = text;
		return holder;
	}

	/// <summary>
	/// Returns null if no text has been set since AllocTextHandle.
	/// </summary>
	internal static unsafe string GetHandleText(TextHandle* holder)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(holder->handle);
		return (string)gcHandle.Target;
	}

	/// <summary>
	/// Returns the lock's GCHandle boxed as a ValueType, or null when atExitLockHandle is null, so
	/// callers can test for absence without a separate flag.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe ValueType GetAtExitLockHandle()
	{
		if (atExitLockHandle != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(atExitLockHandle));
		}
		return null;
	}

	/// <summary>
	/// True once GetAtExitLock yields a non-null object.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAtExitLockInitialized()
	{
		return GetAtExitLock() != null;
	}

	/// <summary>
	/// The first call creates the lock object and starts the count at 0 before incrementing, so one
	/// call leaves the count at 1 and three calls leave it at 3. Later calls only increment.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void AddAtExitLockRef()
	{
		if (!IsAtExitLockInitialized())
		{
			object value = new object();
			atExitLockHandle = null;
			SetAtExitLock(value);
			atExitLockRefCount = 0;
		}
		atExitLockRefCount++;
	}

	/// <summary>
	/// Takes one reference and reports whether the lock now exists; RemoveAtExitLockRef releases
	/// each reference taken here.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeAtExitLock()
	{
		AddAtExitLockRef();
		return IsAtExitLockInitialized();
	}

	/// <summary>
	/// Drops one reference. When the count falls to 0, for example on the second removal after two
	/// adds, ClearAtExitLock releases the lock, and the next AddAtExitLockRef creates a fresh one.
	/// </summary>
	[DebuggerStepThrough]
	internal static void RemoveAtExitLockRef()
	{
		atExitLockRefCount--;
		if (atExitLockRefCount == 0)
		{
			ClearAtExitLock();
		}
	}

	/// <summary>
	/// Sets up the process-wide exit list: a 128-byte unmanaged block whose begin pointer is stored
	/// encoded, with __exit_list_size recording 32 slots. Returns 1 only when the lock could be
	/// initialized; returning 0 leaves the list pointers untouched.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (InitializeAtExitLock())
		{
			// AllocHGlobal throws OutOfMemoryException rather than returning zero, so no null
			// check follows.
			IntPtr value = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(value.ToPointer());
			// End is copied from the already encoded begin, so both stay encoded, and end equal to
			// begin means the list holds no entries.
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Performs the same setup for the per-domain exit list with its own size and pointer fields,
	/// but returns 1 whether or not the lock was initialized.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		if (InitializeAtExitLock())
		{
			IntPtr value = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(value.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Uses the ThisModule type only to reach the module that contains it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer's value as a metadata method token of this module; for example,
	/// 0x06000012 names row 0x12 of the MethodDef table. It resolves that token and returns the
	/// method's native entry point; the int cast keeps the low 32 bits, where a token lives.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
	{
		RuntimeMethodHandle runtimeMethodHandle = GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken);
		nint functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)(void*)functionPointer;
	}

	internal static unsafe void delete(void* pointer, void* __unnamed001)
	{
	}

	/// <summary>
	/// progress-&gt;dialog holds a GCHandle value whose target is a BatchProgressDialogWin; the
	/// dialog's bool result goes back to the native caller as a one-byte bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BatchProgressObjectSetSubProgress(BatchProgressObject* progress, int percent)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(progress->dialog);
		return ((BatchProgressDialogWin)gcHandle.Target).SetSubProgress(percent);
	}

	/// <summary>
	/// Passes the number of items done together with the total stored in the progress object, so
	/// the dialog receives both numbers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BatchProgressObjectSetProgress(BatchProgressObject* progress, int done)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(progress->dialog);
		return ((BatchProgressDialogWin)gcHandle.Target).SetProgress(done, progress->total);
	}

	/// <summary>
	/// Forwards the native name pointer unchanged to the dialog.
	/// </summary>
	internal static unsafe void BatchProgressObjectSetDocumentName(BatchProgressObject* progress, std.StdString* name)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(progress->dialog);
		((BatchProgressDialogWin)gcHandle.Target).SetDocumentName(name);
	}

	/// <summary>
	/// Ignores progress and shows a modal conflict dialog for path; the dialog's integer result
	/// goes back to the native batch code.
	/// </summary>
	internal static unsafe int BatchProgressObjectAskNamingConflict(BatchProgressObject* progress, std.StdString* path)
	{
		BatchNamingConflictDialogWin batchNamingConflictDialogWin = new BatchNamingConflictDialogWin(path);
		batchNamingConflictDialogWin.ShowDialog();
		batchNamingConflictDialogWin.Dispose();
		return batchNamingConflictDialogWin.GetResult();
	}

	/// <summary>
	/// Hides the progress window, then shows the summary modally; the using block disposes the
	/// summary dialog once it closes, and the progress window is not shown again here.
	/// </summary>
	internal static unsafe void BatchProgressObjectShowSummary(BatchProgressObject* progress, BatchLog* summary)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(progress->dialog);
		((Control)gcHandle.Target).Hide();
		using (BatchSummaryDialogWin batchSummaryDialogWin = new BatchSummaryDialogWin(summary))
		{
			batchSummaryDialogWin.ShowDialog();
		}
	}

	/// <summary>
	/// Creates the progress dialog and a 16-byte native BatchProgressObject bound to it, returning
	/// the object as a BatchProgress. If the allocation returns null the result is null; if
	/// BatchProgressObjectInitialize throws, constructed stays false and the finally block deletes
	/// the raw memory before the exception propagates.
	/// </summary>
	internal static unsafe BatchProgress* GetBachProcess()
	{
		BatchProgressDialogWin batchProgressDialogWin = new BatchProgressDialogWin();
		BatchProgressObject* ptr = (BatchProgressObject*)(void*)@new(16u);
		BatchProgress* result;
		// constructed is set right after initialization, which lets the finally block tell success
		// from a throw.
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				result = (BatchProgress*)BatchProgressObjectInitialize(ptr, batchProgressDialogWin);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)ptr);
			}
		}
		return result;
	}

	/// <summary>
	/// Loads the last-used values into settings before the dialog reads them, and saves them after
	/// it closes, whether the user confirmed or cancelled. Returns 0 for OK and 1 for any other
	/// result, such as Cancel.
	/// </summary>
	internal static unsafe int DoPhotoFrameBatch(BatchSettings* settings, [MarshalAs(UnmanagedType.U1)] bool isHavingCurrentSettings)
	{
		settings->ReadLastUsed();
		BatchDialogWin batchDialogWin = new BatchDialogWin(settings, isHavingCurrentSettings);
		batchDialogWin.ShowDialog();
		settings->WriteLastUsed();
		batchDialogWin.Dispose();
		return (batchDialogWin.DialogResult == DialogResult.OK) ? 0 : 1;
	}

	/// <summary>
	/// Releases dialog holders the same way FreeTextHandle releases text holders: free once, after
	/// which the field is 0.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeDialogHandle(DialogHandle* holder)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(holder->handle);
		gcHandle.Free();
		holder->handle = 0;
	}

	/// <summary>
	/// Reads the first 4 bytes of _0 as a pointer and deletes the object it points to, not _0
	/// itself.
	/// </summary>
	internal static unsafe void gz(std.ad* _0)
	{
		delete((void*)*(int*)_0);
	}

	/// <summary>
	/// Deletes the node _Ptr; the container and count arguments are not used.
	/// </summary>
	internal static unsafe void hc(std.af* _0, std.ae._Node* _Ptr, uint _2)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Reads the dictionary pointer as a 4-byte value 36 bytes into the preferences object. A
	/// non-null value adds or replaces the key, a null value removes it, and a missing dictionary
	/// makes the call do nothing; applicationID is not consulted.
	/// </summary>
	internal static unsafe void SetPreferenceValue(BridaTixPreferences* preferences, __CFString* key, void* value, __CFString* applicationID)
	{
		__CFDictionary* dictionary = (__CFDictionary*)*(int*)((nint)preferences + 36L);
		if (dictionary != null)
		{
			if (value != null)
			{
				CFDictionarySetValue(dictionary, key, value);
			}
			else
			{
				CFDictionaryRemoveValue(dictionary, key);
			}
		}
	}

	/// <summary>
	/// Looks the key up in the same dictionary at offset 36 and returns false when it is missing.
	/// If keyExistsAndHasValidFormat is supplied, it is set to whether a value was found.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetPreferenceBoolean(BridaTixPreferences* preferences, __CFString* key, __CFString* applicationID, bool* keyExistsAndHasValidFormat)
	{
		__CFBoolean* boolean = (__CFBoolean*)CFDictionaryGetValue((__CFDictionary*)*(int*)((nint)preferences + 36L), key);
		bool result = false;
		if (boolean != null)
		{
			if (keyExistsAndHasValidFormat != null)
			{
				*keyExistsAndHasValidFormat = true;
			}
			// Converts CoreFoundation's byte result to bool, where any nonzero value means true.
			result = (0 != CFBooleanGetValue(boolean));
		}
		else if (keyExistsAndHasValidFormat != null)
		{
			*keyExistsAndHasValidFormat = false;
		}
		return result;
	}

	/// <summary>
	/// Once-only flag for DomainUnload: it is 0 until the first unload swaps in 1, and ex resets
	/// it. FixedAddressValueType keeps each of these static value-type fields at one address for
	/// its lifetime, so native code can hold pointers to them.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainUninitialized;

	/// <summary>
	/// Reset to Uninitialized by fc.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State ar;

	/// <summary>
	/// Reset to false by ey.
	/// </summary>
	[FixedAddressValueType]
	internal static bool au;

	/// <summary>
	/// Reset to Uninitialized by fa.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State ax;

	/// <summary>
	/// Must be nonzero for DomainUnload to act; ew puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	/// <summary>
	/// Reset to Uninitialized by ez.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State bc;

	/// <summary>
	/// Reset to Uninitialized by fb.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State bf;

	/// <summary>
	/// Capacity in slots of the per-domain exit list, set to 32 by _initatexit_app_domain.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Encoded start of the per-domain exit list; it is passed through _decode_pointer before use.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Encoded end of the per-domain exit list; it equals the begin pointer while the list is
	/// empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value of the at-exit lock, or null when there is none; GetAtExitLockHandle
	/// turns it back into a GCHandle.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* atExitLockHandle;

	/// <summary>
	/// Number of outstanding references taken through AddAtExitLockRef; when it drops to 0,
	/// RemoveAtExitLockRef clears the lock.
	/// </summary>
	[FixedAddressValueType]
	internal static int atExitLockRefCount;
}
