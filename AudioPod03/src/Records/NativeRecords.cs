/*
 * The native records that Module1 reads and writes by byte offset, declared with their 32-bit
 * sizes (pointers in 4-byte slots; every ap* record keeps its own fields from offset 12, after the
 * 12-byte apObject header). Only the fields that eBookReader reads by name are declared, at the
 * offsets that the Module1 getters use; everything else is reached through Module1 by offset.
 */
global using NativeStringData = std.NativeStringData;
global using NativeValue = std.NativeValue;
using System.Runtime.InteropServices;

/// <summary>
/// The 12-byte header that every ap* record starts with. An apObject* can point at a record of any
/// type, so list parts store their items as apObject* and callers cast them back.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct apObject { }

/// <summary>
/// An apString is 40 bytes: the 12-byte header, then the 28-byte NativeStringData body at offset
/// 12. No fields are declared, so the body is reached only by offset.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
public unsafe struct apString
{
    /// <summary>The characters of the string body at offset 12 (Module1.GetCString).</summary>
    public sbyte* pString()
    {
        // fixed pins this record so that its address can be handed to Module1.GetCString.
        fixed (apString* self = &this) return Module1.GetCString(self);
    }
}

/// <summary>
/// The list code reads the item count at offset 12 and the first link of the part chain at offset
/// 24. Index 0 is the head, so reaching item n takes n hops.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apArrayList { }
/// <summary>
/// One link of a list chain: the item pointer at offset 0 and the next link at offset 4, each in a
/// 4-byte slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct _arraypart { }
/// <summary>
/// Records with no declared fields keep only their native size. Their contents are read and written
/// by offset through Module1, so each Size must match the 32-bit native layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct apAdSet { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct apAdvert { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct apAudioPart { }
/// <summary>
/// The bookmark checks read a pointer to the profile name string at offset 32 of this record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] public struct apBookmark { }
/// <summary>
/// Handled as a list, with the count at offset 12 and the first link at offset 24, the same as
/// apArrayList.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct apBookmarkSet { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct apDragObject { }

/// <summary>
/// Explicit layout places the three declared fields at their native offsets. Size keeps the record
/// at its full 80 bytes even though the other bytes have no names.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 80)]
public struct apEbook
{
    [FieldOffset(64)] public int pageDirection;  // GetDirection/SetDirection
    [FieldOffset(72)] public int chapterIndex;   // GetCurrentChapterIndex
    [FieldOffset(76)] public int chapterCount;   // GetChapterCount
}

[StructLayout(LayoutKind.Explicit, Size = 68)]
public struct apEbookChapter
{
    /// <summary>
    /// The first field after the 12-byte header.
    /// </summary>
    [FieldOffset(12)] public int chapterNum;     // GetChapterNumber
    [FieldOffset(16)] public int currentPage;
    /// <summary>
    /// A 4-byte slot holding the page list pointer as an int, so zero means there is no list.
    /// </summary>
    [FieldOffset(20)] public int pageList;       // the page list, tested before iGetPage
}

[StructLayout(LayoutKind.Explicit, Size = 52)]
public struct apEbookPage
{
    /// <summary>
    /// An 8-byte double that fills offsets 24 to 31.
    /// </summary>
    [FieldOffset(24)] public double filePosition; // GetPageStartTimeValue
}

[StructLayout(LayoutKind.Explicit, Size = 76)]
public unsafe struct apEbookPara
{
    [FieldOffset(16)] public apString* text;     // GetText
}

[StructLayout(LayoutKind.Sequential, Size = 20)] public struct apException { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct apFileEntryType { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct apFileListType { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct apFileManager { }
[StructLayout(LayoutKind.Sequential, Size = 52)] public struct apFtpManager { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct apIllustration { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct apIndex { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct apIndexEntry { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct apLibraryCard { }
/// <summary>
/// A name/value pair: the name string pointer at offset 12 and the value string pointer at offset
/// 16, as GetProperty reads them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct apNameValuePair { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct apNetConnection { }

/// <summary>
/// Explicit layout lets the two string pointers and the double sit at their native offsets inside
/// the 140-byte record.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 140)]
public unsafe struct apProfile
{
    [FieldOffset(12)] public apString* nolot;    // GetNumber
    [FieldOffset(52)] public apString* title;    // GetTitle
    /// <summary>
    /// An 8-byte double that fills offsets 72 to 79.
    /// </summary>
    [FieldOffset(72)] public double duration;    // GetDuration
}

/// <summary>
/// Handled as a list of apNameValuePair items, with the count at offset 12 and the first link at
/// offset 24.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apProperties { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct apServer { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct apServerManager { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apStack { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apStringTokenizer { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct apTableOfContentPart { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apTimer { }
/// <summary>
/// The argument's value string pointer is at offset 16, where GetNodeArgument reads it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct apXmlArg { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apXmlArgList { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apXmlDoc { }
/// <summary>
/// The node's argument list pointer is at offset 16 and its child list pointer is at offset 24.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct apXmlNode { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct FilePosition { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct FixedString32 { }
[StructLayout(LayoutKind.Sequential, Size = 56)] public struct NarrowCharTraits { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct _iobuf { }

// Win32 and C runtime records, passed by pointer only (their real 32-bit sizes).
[StructLayout(LayoutKind.Sequential, Size = 400)] public struct WSAData { }
/// <summary>
/// On 32-bit Windows this is six 4-byte fields, which gives 24 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct _RTL_CRITICAL_SECTION { }
/// <summary>
/// Eight 16-bit fields: year, month, day of week, day, hour, minute, second and milliseconds, which
/// gives 16 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct _SYSTEMTIME { }
[StructLayout(LayoutKind.Sequential, Size = 296)] public struct _finddata64i32_t { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct _stat64i32 { }
/// <summary>
/// Nine int fields of the C time record, which gives 36 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct tm { }
/// <summary>
/// A 2-byte address family followed by 14 data bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct sockaddr { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct hostent { }
/// <summary>
/// A length, a pointer and a BOOL, each 4 bytes in a 32-bit process.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct _SECURITY_ATTRIBUTES { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct tagACTCTXW { }
/// <summary>
/// Two 4-byte pointers, to the exception record and to the context.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct _EXCEPTION_POINTERS { }

// Compiler and runtime records reached only through pointers or static slots.
public struct AllocatorBinding { }
/// <summary>
/// These types declare no Size and serve only as pointer targets. An empty C# struct has a size of
/// 1, so these types must never be allocated or indexed by sizeof.
/// </summary>
public struct FrameInfo { }
public struct HINSTANCE__ { }
public struct HWND__ { }
public struct PMD { }
public struct UnsignedCharTraits { }
public struct WideCharTraits { }
public struct _Cvtvec { }
public struct __type_info_node { }
public struct _tiddata { }
public struct localeinfo_struct { }
public struct _s__CatchableType { }
public struct _s__RTTIBaseClassDescriptor2 { }
public struct _s__RTTIClassHierarchyDescriptor { }
public struct _s__RTTICompleteObjectLocator { }
public struct _s__ThrowInfo { }
public struct aa { } public struct ab { } public struct k { } public struct m { }
public struct v { } public struct z { } public struct dl { } public struct dm { }
public struct dn { } public struct dp { } public struct dq { } public struct dt { }
public struct dv { } public struct dx { } public struct dz { } public struct ea { }
public struct eb { } public struct ec { } public struct ed { } public struct eh { }
public struct ei { } public struct ej { } public struct jk { } public struct jl { }
public struct jm { } public struct lf { } public struct rt { } public struct ru { }

namespace a
{
    public struct dw { } public struct ef { } public struct ip { } public struct dr { }
    public struct ds { } public struct du { } public struct eg { } public struct w { }
    public struct l { }
}

namespace b
{
    public struct i { }
    public struct Progress { public struct State { } }
}

namespace std
{
    /// <summary>The string body (28 bytes): +4 inline text or pointer, +20 length, +24 capacity.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] public struct NativeStringData { }
    /// <summary>
    /// Holds one 4-byte pointer slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct _Container_base { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct _Iterator_base { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] public struct ios_base { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] public struct cz { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct CharConverter { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct CodeConverter { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct _Mutex { }

    /// <summary>
    /// The 80-byte file stream buffer. Its contents are reached only by offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    public struct FileBuffer
    {
        /// <summary>
        /// The members take the values 0, 1 and 2, in declaration order.
        /// </summary>
        public enum _Initfl { _Newfl, _Openfl, _Closefl }
    }

    /// <summary>
    /// Holds one 4-byte pointer slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct locale
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct LocaleId { }
        public struct _Locimp { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] public struct facet { }
    }

    public struct _Locinfo { } public struct cy { } public struct cv { } public struct cw { }
    public struct db { } public struct rp { } public struct rr { } public struct rs { }
    public struct bad_alloc { } public struct _Secure_char_traits_tag { }
}
