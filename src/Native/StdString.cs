// One C++ std::string: its UTF-8 bytes in unmanaged memory, ended by a zero byte, and their count.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace std
{
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct StdString
	{
		public sbyte* data;
		public long size;
	}
}

namespace DortaLin
{
	// The std::string helpers that the dialogs and the settings call.
	public static unsafe class StdInterop
	{
		private static readonly sbyte* sEmpty = (sbyte*)Marshal.AllocHGlobal(1);

		static StdInterop()
		{
			*sEmpty = 0;
		}

		public static sbyte* StdCStr(std.StdString* str)
		{
			return (str->data != null) ? str->data : sEmpty;
		}

		public static uint StdSize(std.StdString* str)
		{
			return (uint)str->size;
		}

		public static void StdClear(std.StdString* str)
		{
			if (str->data != null) {
				Marshal.FreeHGlobal((IntPtr)str->data);
			}
			str->data = null;
			str->size = 0;
		}

		public static void SystemToStdString(string text, std.StdString* str)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
			StdClear(str);
			sbyte* data = (sbyte*)Marshal.AllocHGlobal(bytes.Length + 1);
			Marshal.Copy(bytes, 0, (IntPtr)data, bytes.Length);
			data[bytes.Length] = 0;
			str->data = data;
			str->size = bytes.Length;
		}

		public static string StdToSystemString(std.StdString* str)
		{
			return new string(StdCStr(str), 0, (int)StdSize(str), new UTF8Encoding(true, true));
		}
	}
}
