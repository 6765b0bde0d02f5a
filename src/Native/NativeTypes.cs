// Opaque native types: they stand in Module1's signatures (the unused externs and the C++ runtime's
// helpers) and are never read or written through.

namespace std
{
	public struct exception { }
	public struct aa { }
	public struct ad { }
	public struct af { }

	public struct ae
	{
		public struct _Node { }
	}
}

public struct _EXCEPTION_POINTERS { }
public struct _s__ThrowInfo { }
public struct HINSTANCE__ { }
public struct HWND__ { }
public struct SPPlugin { }
public struct BridaTixPreferences { }
public struct __CFAllocator { }
public struct __CFArray { }
public struct __CFBoolean { }
public struct __CFData { }
public struct __CFDictionary { }
public struct __CFNumber { }
public struct __CFString { }
public struct __CFURL { }
public struct CFDictionaryKeyCallBacks { }
public struct CFDictionaryValueCallBacks { }
