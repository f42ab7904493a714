/*
 * Reads and writes native records through raw byte offsets: a small-buffer string whose text sits
 * inline at offset 4 or behind a heap pointer stored there, chosen by the word at offset 24. It
 * also holds character-trait routines, critical-section locks, and field accessors for adverts, ad
 * sets, a linked item list, audio parts and bookmarks. Setters that take an apString pull its text
 * from the NativeStringData at its offset 12 and copy it into a newly built 40-byte apString.
 * Pointers are stored in 4-byte int slots, so every layout assumes a 32-bit process. The audio
 * duration and end setters recompute the value at offset 32 from each other.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns the string to its empty inline state. A heap buffer is freed only when the word at
    /// offset 24 is 16 or more. That word then becomes 15, so later reads take the inline buffer at
    /// offset 4. The count at offset 20 becomes 0, and the first inline byte becomes the
    /// terminator.
    /// </summary>
    internal static unsafe void ResetStringBuffer(NativeStringData* c)
    {
        if (16u <= (uint)*((int*)((byte*)c + 24)))
        {
            @delete((void*)*((int*)((byte*)c + 4)));
        }
        *((int*)((byte*)c + 24)) = 15;
        *((int*)((byte*)c + 20)) = 0;
        *((sbyte*)((byte*)c + 4)) = 0;
    }

    /// <summary>
    /// Returns the start of the text. When the word at offset 24 is 16 or more, offset 4 holds a
    /// heap pointer and that pointer is returned. Otherwise the 16-byte area at offset 4 holds the
    /// text itself. GetStringBuffer, GetStringPointer and every FromString setter below use the
    /// same rule.
    /// </summary>
    internal static unsafe sbyte* GetStringData(NativeStringData* c)
    {
        char* e;
        if (16u <= (uint)*((int*)((byte*)c + 24)))
        {
            e = (char*)(void*)(*((int*)((byte*)c + 4)));
        }
        else
        {
            e = (char*)((byte*)c + 4);
        }
        return (sbyte*)(void*)e;
    }

    /// <summary>
    /// Returns the word at offset 20. ReallocateString and ResetStringBuffer write this count, and
    /// IsPointerInString uses it as the text's extent. It is not the heap-switch value at offset
    /// 24.
    /// </summary>
    internal static unsafe uint GetStringLength(NativeStringData* c)
    {
        return (uint)(*((int*)((byte*)c + 20)));
    }

    /// <summary>
    /// Ignores both arguments and always returns -1. The backward scan and the EOF helper also
    /// return a fixed value whatever they are given.
    /// </summary>
    internal static unsafe int ScanNarrowForward(NarrowCharTraits* c, int e)
    {
        return -1;
    }

    internal static unsafe int ScanNarrowBackward(NarrowCharTraits* c, int e)
    {
        return -1;
    }

    /// <summary>
    /// Always 0, like the other state-size and max-length helpers in this file.
    /// </summary>
    internal static unsafe int GetNarrowMaxLength(NarrowCharTraits* c)
    {
        return 0;
    }

    internal static unsafe int GetNarrowEofValue(NarrowCharTraits* c)
    {
        return -1;
    }

    /// <summary>
    /// Writes the value read through BadOffset into the first word, a zero 64-bit value at offset 8
    /// and a zero int at offset 16. The arguments p, s and t are not used. All six fpos
    /// initializers here write the same three fields; SetFposOffset differs only by storing a
    /// caller-given offset.
    /// </summary>
    internal static unsafe FilePosition* InitNarrowFpos(NarrowCharTraits* c, FilePosition* e, int p, int s, int t)
    {
        *((int*)e) = *BadOffFunc();
        *((long*)((byte*)e + 8)) = 0L;
        *((int*)((byte*)e + 16)) = 0;
        return e;
    }

    /// <summary>
    /// Same three writes as InitNarrowFpos; the incoming position p and the int s are not read.
    /// </summary>
    internal static unsafe FilePosition* InitNarrowFposFromState(NarrowCharTraits* c, FilePosition* e, FilePosition p, int s)
    {
        *((int*)e) = *BadOffFunc();
        *((long*)((byte*)e + 8)) = 0L;
        *((int*)((byte*)e + 16)) = 0;
        return e;
    }

    /// <summary>
    /// Copies nothing and returns c unchanged; the wide and unsigned variants do the same.
    /// </summary>
    internal static unsafe NarrowCharTraits* CopyNarrowSequence(NarrowCharTraits* c, sbyte* e, int p)
    {
        return c;
    }

    internal static unsafe int GetNarrowStateSize(NarrowCharTraits* c)
    {
        return 0;
    }

    /// <summary>
    /// Empty body: the locale pointer is never read.
    /// </summary>
    internal static unsafe void InitNarrowLocale(NarrowCharTraits* c, std.locale* e)
    {
    }

    /// <summary>
    /// Returns 65535 for every e, which is the same value GetWideEofValue reports, not a
    /// case-mapped character.
    /// </summary>
    internal static unsafe ushort ToWideUpper(WideCharTraits* c, ushort e)
    {
        return 65535;
    }

    internal static unsafe ushort ToWideLower(WideCharTraits* c, ushort e)
    {
        return 65535;
    }

    internal static unsafe int GetWideStateSize(WideCharTraits* c)
    {
        return 0;
    }

    internal static unsafe ushort GetWideEofValue(WideCharTraits* c)
    {
        return 65535;
    }

    internal static unsafe FilePosition* InitWideFpos(WideCharTraits* c, FilePosition* e, int p, int s, int t)
    {
        *((int*)e) = *BadOffFunc();
        *((long*)((byte*)e + 8)) = 0L;
        *((int*)((byte*)e + 16)) = 0;
        return e;
    }

    internal static unsafe FilePosition* InitWideFposFromState(WideCharTraits* c, FilePosition* e, FilePosition p, int s)
    {
        *((int*)e) = *BadOffFunc();
        *((long*)((byte*)e + 8)) = 0L;
        *((int*)((byte*)e + 16)) = 0;
        return e;
    }

    internal static unsafe WideCharTraits* CopyWideSequence(WideCharTraits* c, char* e, int p)
    {
        return c;
    }

    internal static unsafe int GetWideMaxLength(WideCharTraits* c)
    {
        return 0;
    }

    internal static unsafe void InitWideLocale(WideCharTraits* c, std.locale* e)
    {
    }

    /// <summary>
    /// Same fixed 65535 result as the wide versions, for both upper and lower.
    /// </summary>
    internal static unsafe ushort ToUnsignedUpper(UnsignedCharTraits* c, ushort e)
    {
        return 65535;
    }

    internal static unsafe ushort ToUnsignedLower(UnsignedCharTraits* c, ushort e)
    {
        return 65535;
    }

    internal static unsafe int GetUnsignedStateSize(UnsignedCharTraits* c)
    {
        return 0;
    }

    internal static unsafe ushort GetUnsignedEofValue(UnsignedCharTraits* c)
    {
        return 65535;
    }

    internal static unsafe FilePosition* InitUnsignedFpos(UnsignedCharTraits* c, FilePosition* e, int p, int s, int t)
    {
        *((int*)e) = *BadOffFunc();
        *((long*)((byte*)e + 8)) = 0L;
        *((int*)((byte*)e + 16)) = 0;
        return e;
    }

    internal static unsafe FilePosition* InitUnsignedFposFromState(UnsignedCharTraits* c, FilePosition* e, FilePosition p, int s)
    {
        *((int*)e) = *BadOffFunc();
        *((long*)((byte*)e + 8)) = 0L;
        *((int*)((byte*)e + 16)) = 0;
        return e;
    }

    internal static unsafe UnsignedCharTraits* CopyUnsignedSequence(UnsignedCharTraits* c, ushort* e, int p)
    {
        return c;
    }

    internal static unsafe int GetUnsignedMaxLength(UnsignedCharTraits* c)
    {
        return 0;
    }

    internal static unsafe void InitUnsignedLocale(UnsignedCharTraits* c, std.locale* e)
    {
    }

    /// <summary>
    /// Measures _Ptr by stepping p until it points at a zero byte, then passes that byte count to
    /// the three-argument AssignCString overload. For "abc", p stops three bytes in, so e is 3; an
    /// empty string skips the loop and passes 0. _Ptr must not be null, because its first byte is
    /// read before any check.
    /// </summary>
    internal static unsafe NativeStringData* AssignCString(NativeStringData* c, sbyte* _Ptr)
    {
        sbyte* p = _Ptr;
        // The first byte is tested before the do loop, so an empty string leaves p equal to _Ptr
        // instead of stepping past its terminator.
        if ((long)(*(_Ptr)) != 0L)
        {
            do
            {
                p = p + (1L);
            }
            while ((long)(*(p)) != 0L);
        }
        uint e = (uint)(int)(p - _Ptr);
        return AssignCString(c, _Ptr, e);
    }

    /// <summary>
    /// Moves a string back into its inline buffer, keeping _Newsize bytes. When _Built is false or
    /// the text is already inline, no bytes are copied; only the two header words and the
    /// terminator are rewritten. Afterwards offset 24 holds 15, offset 20 holds _Newsize, and byte
    /// _Newsize of the inline area is zero.
    /// </summary>
    internal static unsafe void ReallocateString(NativeStringData* c, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        if (_Built && 16u <= (uint)*((int*)((byte*)c + 24)))
        {
            sbyte* e = null;
            NativeStringData* p = (NativeStringData*)((byte*)c + 4);
            // The heap pointer must be read into e before memcpy_s runs. The inline buffer and
            // that pointer share offset 4, so the copy overwrites the pointer.
            e = (sbyte*)*((int*)p);
            if (0u < _Newsize)
            {
                // ResizeString only calls this with a size below 16, which fits the 16-byte
                // destination size given to memcpy_s and leaves room for the terminator.
                memcpy_s((void*)p, 16u, (void*)e, _Newsize);
            }
            // The old heap block is freed only after its bytes are copied inline.
            @delete((void*)e);
        }
        *((int*)((byte*)c + 24)) = 15;
        *((int*)((byte*)c + 20)) = unchecked((int)_Newsize);
        *((sbyte*)((byte*)c + 4 + (int)_Newsize)) = 0;
    }

    internal static unsafe sbyte* GetStringBuffer(NativeStringData* c)
    {
        char* e;
        if (16u <= (uint)*((int*)((byte*)c + 24)))
        {
            e = (char*)(void*)(*((int*)((byte*)c + 4)));
        }
        else
        {
            e = (char*)((byte*)c + 4);
        }
        return (sbyte*)(void*)e;
    }

    /// <summary>
    /// Returns c and never reads _Al. GetAllocatorSelf and SwapAllocator likewise hand back their
    /// first argument without touching any memory.
    /// </summary>
    internal static unsafe AllocatorBinding* BindAllocatorRef(AllocatorBinding* c, NativeValue* _Al)
    {
        return c;
    }

    internal static unsafe NativeValue* GetAllocatorSelf(NativeValue* c)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe NativeValue* SwapAllocator(NativeValue* c, NativeValue* e)
    {
        return c;
    }

    /// <summary>
    /// Stores _Off as the position, zeroes the 64-bit value at offset 8 and the int at offset 16,
    /// and returns c for chaining.
    /// </summary>
    internal static unsafe FilePosition* SetFposOffset(FilePosition* c, int _Off)
    {
        *((int*)c) = _Off;
        *((long*)((byte*)c + 8)) = 0L;
        *((int*)((byte*)c + 16)) = 0;
        return c;
    }

    /// <summary>
    /// Adjusts storage for _Newsize bytes and reports whether the string is non-empty afterwards.
    /// If _Newsize exceeds the word at offset 24, GrowString gets it along with the current count
    /// from offset 20. Otherwise, with _Trim set and a size under 16, the text moves inline.
    /// Otherwise a zero size only sets the end to 0 and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ResizeString(NativeStringData* c, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
    {
        // Sizes above 4294967294, the same bound GetMaxStringSize returns, reach ThrowLengthError
        // before any storage is touched.
        if (4294967294u < _Newsize)
        {
            ThrowLengthError();
        }
        if ((uint)(*((int*)((byte*)c + 24))) < _Newsize)
        {
            GrowString(c, _Newsize, (uint)(*((int*)((byte*)c + 20))));
        }
        else if (_Trim && _Newsize < 16u)
        {
            // The inline copy keeps the smaller of the new size and the current count. With count
            // 10 and _Newsize 5, 5 bytes are kept; with count 3 and _Newsize 12, 3 are kept, so
            // trimming never extends the text.
            uint p = 0u;
            uint s = (uint)(*((int*)((byte*)c + 20)));
            if (_Newsize < s)
            {
                p = _Newsize;
            }
            else
            {
                p = s;
            }
            ReallocateString(c, true, p);
        }
        else if (_Newsize == 0u)
        {
            SetStringEnd(c, 0u);
            return false;
        }
        // Reached after growing or trimming; the result is true exactly when _Newsize is positive,
        // including a trim to 0 that returns false.
        return 0u < _Newsize;
    }

    internal static unsafe sbyte* GetStringPointer(NativeStringData* c)
    {
        char* e;
        if (16u <= (uint)*((int*)((byte*)c + 24)))
        {
            e = (char*)(void*)(*((int*)((byte*)c + 4)));
        }
        else
        {
            e = (char*)((byte*)c + 4);
        }
        return (sbyte*)(void*)e;
    }

    /// <summary>
    /// Frees _Ptr with delete; the allocator pointer and the count play no part.
    /// </summary>
    internal static unsafe void FreeAllocation(NativeValue* c, sbyte* _Ptr, uint __unnamed001)
    {
        @delete((void*)_Ptr);
    }

    /// <summary>
    /// The same limit ResizeString enforces before calling ThrowLengthError.
    /// </summary>
    internal static unsafe uint GetMaxStringSize(NativeStringData* c)
    {
        return 4294967294u;
    }

    /// <summary>
    /// Returns true only when _Ptr lies in the half-open range from the text start to start plus
    /// the count at offset 20. Example: for text at address 1000 with count 5, addresses 1000
    /// through 1004 give true, and 1005, where the terminator sits, gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPointerInString(NativeStringData* c, sbyte* _Ptr)
    {
        NativeStringData* e = null;
        sbyte* p = null;
        sbyte* s = null;
        uint t = (uint)(*((int*)((byte*)c + 24)));
        if (16u <= t)
        {
            e = (NativeStringData*)((byte*)c + 4);
            s = (sbyte*)*((int*)e);
        }
        else
        {
            e = (NativeStringData*)((byte*)c + 4);
            s = (sbyte*)e;
        }
        // The lower bound is checked first. The start is then recomputed with the same
        // heap-or-inline rule before the upper-bound test.
        if (_Ptr >= s)
        {
            if (16u <= t)
            {
                p = (sbyte*)*((int*)e);
            }
            else
            {
                p = (sbyte*)e;
            }
            if (p + *((int*)((byte*)c + 20)) > _Ptr)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns uint.MaxValue, one more than GetMaxStringSize.
    /// </summary>
    internal static unsafe uint GetMaxAllocationSize(NativeValue* c)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Copies _Count bytes from _First2 to _First1 with memcpy_s, which is given _Size as the
    /// destination limit. The two ranges must not overlap; MoveNarrowChars is the variant for
    /// overlapping ranges.
    /// </summary>
    internal static unsafe sbyte* CopyNarrowChars(sbyte* _First1, uint _Size, sbyte* _First2, uint _Count)
    {
        memcpy_s((void*)_First1, _Size, (void*)_First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Sizes and counts are in 2-byte units, so both are doubled before memcpy_s. With _Size 8 and
    /// _Count 3, the limit is 16 bytes and 6 bytes are copied.
    /// </summary>
    internal static unsafe char* CopyWideChars(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        memcpy_s((void*)_First1, _Size * 2u, (void*)_First2, _Count * 2u);
        return _First1;
    }

    /// <summary>
    /// Same doubling as CopyWideChars, applied to ushort units.
    /// </summary>
    internal static unsafe ushort* CopyUnsignedChars(ushort* _First1, uint _Size, ushort* _First2, uint _Count)
    {
        memcpy_s((void*)_First1, _Size * 2u, (void*)_First2, _Count * 2u);
        return _First1;
    }

    /// <summary>
    /// memmove_s tolerates overlapping source and destination, so this is the copy to use when
    /// shifting text inside one buffer.
    /// </summary>
    internal static unsafe sbyte* MoveNarrowChars(sbyte* _First1, uint _Size, sbyte* _First2, uint _Count)
    {
        memmove_s((void*)_First1, _Size, (void*)_First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Clears the shared static CachedLocaleFacet. ResetLocaleFacetB through F write the same
    /// field, so calling any one of them affects every reader.
    /// </summary>
    internal static unsafe void ResetLocaleFacetA()
    {
        CachedLocaleFacet = null;
    }

    /// <summary>
    /// Clears CachedCtypeFacet, the field that ResetCtypeFacetB through F also zero.
    /// </summary>
    internal static unsafe void ResetCtypeFacetA()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Clears bly; nothing else in this file writes it.
    /// </summary>
    internal static unsafe void ResetLockCounter()
    {
        bly = null;
    }

    /// <summary>
    /// Returns a default tag whose only use is to select the secure copy overloads below. Those
    /// overloads never read the tag and behave exactly like their untagged counterparts.
    /// </summary>
    internal static unsafe std._Secure_char_traits_tag CreateSecureTagNarrow()
    {
        std._Secure_char_traits_tag e = default(std._Secure_char_traits_tag);
        return e;
    }

    internal static unsafe sbyte* CopyNarrowCharsSecure(sbyte* _First1, uint _Size, sbyte* _First2, uint _Count, std._Secure_char_traits_tag __unnamed004)
    {
        memcpy_s((void*)_First1, _Size, (void*)_First2, _Count);
        return _First1;
    }

    internal static unsafe std._Secure_char_traits_tag CreateSecureTagWide()
    {
        std._Secure_char_traits_tag e = default(std._Secure_char_traits_tag);
        return e;
    }

    internal static unsafe char* CopyWideCharsSecure(char* _First1, uint _Size, char* _First2, uint _Count, std._Secure_char_traits_tag __unnamed004)
    {
        memcpy_s((void*)_First1, _Size * 2u, (void*)_First2, _Count * 2u);
        return _First1;
    }

    internal static unsafe std._Secure_char_traits_tag CreateSecureTagUnsigned()
    {
        std._Secure_char_traits_tag e = default(std._Secure_char_traits_tag);
        return e;
    }

    internal static unsafe ushort* CopyUnsignedCharsSecure(ushort* _First1, uint _Size, ushort* _First2, uint _Count, std._Secure_char_traits_tag __unnamed004)
    {
        memcpy_s((void*)_First1, _Size * 2u, (void*)_First2, _Count * 2u);
        return _First1;
    }

    internal static unsafe sbyte* MoveNarrowCharsSecure(sbyte* _First1, uint _Size, sbyte* _First2, uint _Count, std._Secure_char_traits_tag __unnamed004)
    {
        memmove_s((void*)_First1, _Size, (void*)_First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Takes the module handle from the Module1 type, so tokens passed to
    /// ResolveMethodPointer are looked up in the module that defines that type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetCurrentModuleHandle()
    {
        return typeof(Module1).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer value as a metadata token. The token is narrowed to int,
    /// resolved to a method handle within this module, and the handle's function pointer is
    /// returned. A value that is not a method token of this module makes ResolveMethodHandle throw
    /// instead of returning.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        System.IntPtr c;
        System.RuntimeMethodHandle e;
        System.ModuleHandle p = GetCurrentModuleHandle();
        e = p.ResolveMethodHandle((int)(void*)methodToken);
        c = e.GetFunctionPointer();
        return (delegate*<void*>)c.ToPointer();
    }

    /// <summary>
    /// Must run before AcquireLock, ReleaseLock or DestroyLock are used on the same critical
    /// section.
    /// </summary>
    internal static unsafe void _Mtxinit(_RTL_CRITICAL_SECTION* _Mtx)
    {
        InitializeCriticalSection(_Mtx);
    }

    /// <summary>
    /// Run only when no thread holds the section. Afterwards it must be initialized again before
    /// any reuse.
    /// </summary>
    internal static unsafe void DestroyLock(_RTL_CRITICAL_SECTION* _Mtx)
    {
        DeleteCriticalSection(_Mtx);
    }

    /// <summary>
    /// Begins thread affinity before entering, because a critical section belongs to the
    /// operating-system thread that entered it. This keeps the runtime from moving this managed
    /// thread while the lock is held. Every call must be matched by ReleaseLock on the same thread.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void AcquireLock(_RTL_CRITICAL_SECTION* _Mtx)
    {
        System.Threading.Thread.BeginThreadAffinity();
        EnterCriticalSection(_Mtx);
    }

    /// <summary>
    /// Leaves the section before ending thread affinity, the reverse of AcquireLock's order, so the
    /// thread stays pinned for the whole time the lock is held.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void ReleaseLock(_RTL_CRITICAL_SECTION* _Mtx)
    {
        LeaveCriticalSection(_Mtx);
        System.Threading.Thread.EndThreadAffinity();
    }

    /// <summary>
    /// Forwards both pointers to strstr and returns its result unchanged.
    /// </summary>
    internal static unsafe sbyte* FindSubstring(sbyte* _Str, sbyte* _SubStr)
    {
        return strstr(_Str, _SubStr);
    }

    /// <summary>
    /// Always runs DestroyBookmarkSet; bit 0 of e decides whether the memory block is also freed.
    /// The returned pointer equals c even after freeing, so it must not be used when that bit was
    /// set. The other Delete helpers follow this pattern with their own cleanup routine.
    /// </summary>
    internal static unsafe void* DeleteBookmarkSet(apBookmarkSet* c, uint e)
    {
        DestroyBookmarkSet(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    internal static unsafe void* DeleteProfile(apProfile* c, uint e)
    {
        DestroyProfile(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    internal static unsafe void* DeleteString(apString* c, uint e)
    {
        DestroyString(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    internal static unsafe void* DeleteArrayList(apArrayList* c, uint e)
    {
        DestroyArrayList(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    /// <summary>
    /// Same pattern as the other Delete helpers, with FreeFileList as the cleanup step.
    /// </summary>
    internal static unsafe void* DeleteFileListType(apFileListType* c, uint e)
    {
        FreeFileList(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    internal static unsafe void* DeleteNetConnection(apNetConnection* c, uint e)
    {
        DestroyNetConnection(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    internal static unsafe void ResetLocaleFacetB()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetB()
    {
        CachedCtypeFacet = null;
    }

    internal static unsafe void* DeleteAdvert(apAdvert* c, uint e)
    {
        DestroyAdvert(c);
        if ((e & 1u) != 0u)
        {
            @delete((void*)c);
        }
        return (void*)c;
    }

    /// <summary>
    /// Slot A is the int at offset 28 of the ad set. Slot B below is at 32, and the name pointer is
    /// at 36.
    /// </summary>
    internal static unsafe void SetAdSetSlotA(apAdSet* c, int e)
    {
        *((int*)((byte*)c + 28)) = e;
    }

    internal static unsafe int GetAdSetSlotA(apAdSet* c)
    {
        return *((int*)((byte*)c + 28));
    }

    internal static unsafe void SetAdSetSlotB(apAdSet* c, int e)
    {
        *((int*)((byte*)c + 32)) = e;
    }

    internal static unsafe int GetAdSetSlotB(apAdSet* c)
    {
        return *((int*)((byte*)c + 32));
    }

    internal static unsafe void SetAdSetName(apAdSet* c, sbyte* e)
    {
        uint p = (uint)(*((int*)((byte*)c + 36)));
        if (0u != p)
        {
            apString* s = (apString*)p;
            DestroyString(s);
            @delete((void*)s);
        }
        *((int*)((byte*)c + 36)) = 0;
        apString* t = (apString*)@new(40u);
        bool x = false;
        try
        {
            if (t != null)
            {
                // p is reused to carry the new string's address as a 32-bit value for the final
                // store.
                p = (uint)ConstructString(t, e);
            }
            else
            {
                p = 0u;
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)t);
            }
        }
        *((int*)((byte*)c + 36)) = (int)p;
    }

    /// <summary>
    /// Takes the text from the NativeStringData at offset 12 of e and passes it to SetAdSetName.
    /// The heap pointer or inline buffer is chosen by the word at that structure's offset 24.
    /// SetAdSetName copies the text, so e is not kept and stays with the caller; e must be
    /// non-null.
    /// </summary>
    internal static unsafe void SetAdSetNameFromString(apAdSet* c, apString* e)
    {
        NativeStringData* p = (NativeStringData*)((byte*)e + 12);
        sbyte* s = null;
        if (16u <= (uint)*((int*)((byte*)p + 24)))
        {
            s = (sbyte*)*((int*)((byte*)p + 4));
        }
        else
        {
            s = (sbyte*)((byte*)p + 4);
        }
        SetAdSetName(c, s);
    }

    internal static unsafe void ResetLocaleFacetC()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetC()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Sets id, width and seconds to -1 and all four string slots to null. A fresh advert therefore
    /// fails IsAdvertValid until its id, width, seconds, title and target have been set.
    /// </summary>
    internal static unsafe void InitAdvert(apAdvert* c)
    {
        *((int*)((byte*)c + 12)) = -1;
        *((int*)((byte*)c + 20)) = -1;
        *((int*)((byte*)c + 16)) = -1;
        *((int*)((byte*)c + 24)) = 0;
        *((int*)((byte*)c + 28)) = 0;
        *((int*)((byte*)c + 32)) = 0;
        *((int*)((byte*)c + 36)) = 0;
    }

    internal static unsafe void SetAdvertId(apAdvert* c, int e)
    {
        *((int*)((byte*)c + 12)) = e;
    }

    internal static unsafe int GetAdvertId(apAdvert* c)
    {
        return *((int*)((byte*)c + 12));
    }

    internal static unsafe void SetAdvertWidth(apAdvert* c, int e)
    {
        *((int*)((byte*)c + 16)) = e;
    }

    internal static unsafe int GetAdvertWidth(apAdvert* c)
    {
        return *((int*)((byte*)c + 16));
    }

    internal static unsafe void SetAdvertSeconds(apAdvert* c, int e)
    {
        *((int*)((byte*)c + 20)) = e;
    }

    internal static unsafe int GetAdvertSeconds(apAdvert* c)
    {
        return *((int*)((byte*)c + 20));
    }

    /// <summary>
    /// Same free, clear, allocate and construct steps as SetAdSetName, applied to the title at
    /// offset 24. The link, target and image setters repeat them for offsets 28, 32 and 36.
    /// </summary>
    internal static unsafe void SetAdvertTitle(apAdvert* c, sbyte* e)
    {
        uint p = (uint)(*((int*)((byte*)c + 24)));
        if (0u != p)
        {
            apString* s = (apString*)p;
            DestroyString(s);
            @delete((void*)s);
        }
        *((int*)((byte*)c + 24)) = 0;
        apString* t = (apString*)@new(40u);
        bool x = false;
        try
        {
            if (t != null)
            {
                p = (uint)ConstructString(t, e);
            }
            else
            {
                p = 0u;
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)t);
            }
        }
        *((int*)((byte*)c + 24)) = (int)p;
    }

    internal static unsafe void SetAdvertTitleFromString(apAdvert* c, apString* e)
    {
        NativeStringData* p = (NativeStringData*)((byte*)e + 12);
        sbyte* s = null;
        if (16u <= (uint)*((int*)((byte*)p + 24)))
        {
            s = (sbyte*)*((int*)((byte*)p + 4));
        }
        else
        {
            s = (sbyte*)((byte*)p + 4);
        }
        SetAdvertTitle(c, s);
    }

    /// <summary>
    /// Returns the stored apString, or null if none was set or allocation returned null. The advert
    /// keeps ownership: the next SetAdvertTitle call destroys and frees this object.
    /// </summary>
    internal static unsafe apString* GetAdvertTitle(apAdvert* c)
    {
        return (apString*)*((int*)((byte*)c + 24));
    }

    internal static unsafe void SetAdvertLink(apAdvert* c, sbyte* e)
    {
        uint p = (uint)(*((int*)((byte*)c + 28)));
        if (0u != p)
        {
            apString* s = (apString*)p;
            DestroyString(s);
            @delete((void*)s);
        }
        *((int*)((byte*)c + 28)) = 0;
        apString* t = (apString*)@new(40u);
        bool x = false;
        try
        {
            if (t != null)
            {
                p = (uint)ConstructString(t, e);
            }
            else
            {
                p = 0u;
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)t);
            }
        }
        *((int*)((byte*)c + 28)) = (int)p;
    }

    internal static unsafe void SetAdvertLinkFromString(apAdvert* c, apString* e)
    {
        NativeStringData* p = (NativeStringData*)((byte*)e + 12);
        sbyte* s = null;
        if (16u <= (uint)*((int*)((byte*)p + 24)))
        {
            s = (sbyte*)*((int*)((byte*)p + 4));
        }
        else
        {
            s = (sbyte*)((byte*)p + 4);
        }
        SetAdvertLink(c, s);
    }

    internal static unsafe apString* GetAdvertLink(apAdvert* c)
    {
        return (apString*)*((int*)((byte*)c + 28));
    }

    internal static unsafe void SetAdvertTarget(apAdvert* c, sbyte* e)
    {
        uint p = (uint)(*((int*)((byte*)c + 32)));
        if (0u != p)
        {
            apString* s = (apString*)p;
            DestroyString(s);
            @delete((void*)s);
        }
        *((int*)((byte*)c + 32)) = 0;
        apString* t = (apString*)@new(40u);
        bool x = false;
        try
        {
            if (t != null)
            {
                p = (uint)ConstructString(t, e);
            }
            else
            {
                p = 0u;
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)t);
            }
        }
        *((int*)((byte*)c + 32)) = (int)p;
    }

    internal static unsafe void SetAdvertTargetFromString(apAdvert* c, apString* e)
    {
        NativeStringData* p = (NativeStringData*)((byte*)e + 12);
        sbyte* s = null;
        if (16u <= (uint)*((int*)((byte*)p + 24)))
        {
            s = (sbyte*)*((int*)((byte*)p + 4));
        }
        else
        {
            s = (sbyte*)((byte*)p + 4);
        }
        SetAdvertTarget(c, s);
    }

    internal static unsafe apString* GetAdvertTarget(apAdvert* c)
    {
        return (apString*)*((int*)((byte*)c + 32));
    }

    internal static unsafe apString* GetAdvertImage(apAdvert* c)
    {
        return (apString*)*((int*)((byte*)c + 36));
    }

    internal static unsafe void SetAdvertImage(apAdvert* c, sbyte* local)
    {
        uint p = (uint)(*((int*)((byte*)c + 36)));
        if (0u != p)
        {
            apString* s = (apString*)p;
            DestroyString(s);
            @delete((void*)s);
        }
        *((int*)((byte*)c + 36)) = 0;
        apString* t = (apString*)@new(40u);
        bool x = false;
        try
        {
            if (t != null)
            {
                p = (uint)ConstructString(t, local);
            }
            else
            {
                p = 0u;
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)t);
            }
        }
        *((int*)((byte*)c + 36)) = (int)p;
    }

    /// <summary>
    /// Evaluates every rule instead of returning early, so the result is the AND of all of them.
    /// The id and width must be at least 0, the seconds at least 1, and the title and target strings
    /// non-null; link and image are not checked. Example: id 4, width 0 and seconds 60 with title
    /// and target set is valid, while seconds 0 is not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAdvertValid(apAdvert* c)
    {
        bool e = true;
        if (*((int*)((byte*)c + 12)) < 0)
        {
            e = false;
        }
        if (*((int*)((byte*)c + 16)) < 0)
        {
            e = false;
        }
        if (*((int*)((byte*)c + 20)) < 1)
        {
            e = false;
        }
        if (*((int*)((byte*)c + 24)) == 0)
        {
            e = false;
        }
        if (*((int*)((byte*)c + 32)) == 0)
        {
            e = false;
        }
        return e;
    }

    internal static unsafe void ResetLocaleFacetD()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetD()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Allocates an 8-byte node: the first word is an item pointer and the second is the next link.
    /// Only the link is cleared, the node is not attached to c, and null is returned when malloc
    /// fails.
    /// </summary>
    internal static unsafe _arraypart* CreateArrayNode(apArrayList* c)
    {
        _arraypart* e = null;
        e = (_arraypart*)malloc(8u);
        if (e != null)
        {
            *((int*)((byte*)e + 4)) = 0;
        }
        return e;
    }

    /// <summary>
    /// The new node goes in at the head. Its link takes the old head from offset 24, offset 24 then
    /// points to the new node, and the count at offset 12 grows by one. Index 0 in GetArrayItem is
    /// therefore the most recently added item. When malloc fails, nothing changes and null is
    /// returned.
    /// </summary>
    internal static unsafe _arraypart* AppendArrayItem(apArrayList* c, apObject* e)
    {
        _arraypart* p = null;
        p = (_arraypart*)malloc(8u);
        if (p != null)
        {
            *((int*)((byte*)p + 4)) = 0;
            *((int*)p) = (int)e;
            *((int*)((byte*)p + 4)) = *((int*)((byte*)c + 24));
            *((int*)((byte*)c + 24)) = (int)p;
            *((int*)((byte*)c + 12)) = *((int*)((byte*)c + 12)) + 1;
        }
        return p;
    }

    /// <summary>
    /// Walks e links from the head and returns that node's item, so the cost grows with the index.
    /// An index below 0, or not below the count at offset 12, returns null, which also covers an
    /// empty list. Example: for index 2 the loop runs twice and ends on the third node.
    /// </summary>
    internal static unsafe apObject* GetArrayItem(apArrayList* c, int e)
    {
        if (e >= 0 && e < *((int*)((byte*)c + 12)))
        {
            uint p = 0u;
            _arraypart* s = (_arraypart*)*((int*)((byte*)c + 24));
            if (0 < e)
            {
                p = (uint)e;
                do
                {
                    s = (_arraypart*)*((int*)((byte*)s + 4));
                    p = p - 1u;
                }
                while (!(p <= 0u));
            }
            return (apObject*)*((int*)s);
        }
        return null;
    }

    internal static unsafe int GetArrayCount(apArrayList* c)
    {
        return *((int*)((byte*)c + 12));
    }

    /// <summary>
    /// Unlinks and frees the first node whose item word equals e, comparing addresses only; the
    /// item itself is not freed. If the head is removed, offset 24 moves to the next node;
    /// otherwise the predecessor s is relinked past it. If the removed node is the one recorded at
    /// offset 20, that word becomes its predecessor, or null for the head.
    /// </summary>
    internal static unsafe void RemoveArrayItem(apArrayList* c, void* e)
    {
        _arraypart* p = null;
        _arraypart* s = null;
        _arraypart* t = null;
        int x = 0;
        int y = *((int*)((byte*)c + 12));
        t = (_arraypart*)*((int*)((byte*)c + 24));
        p = t;
        if (0 < y)
        {
            while (*((int*)p) != (int)e)
            {
                x = x + 1;
                s = p;
                p = (_arraypart*)*((int*)((byte*)p + 4));
                // x counts the nodes passed. Reaching the count means every node was compared
                // without a match, so the list and its count are left untouched.
                if (x >= y)
                {
                    return;
                }
            }
            if (p == t)
            {
                *((int*)((byte*)c + 24)) = *((int*)((byte*)p + 4));
            }
            else if (s != null)
            {
                *((int*)((byte*)s + 4)) = *((int*)((byte*)p + 4));
            }
            if (p == (_arraypart*)*((int*)((byte*)c + 20)))
            {
                *((int*)((byte*)c + 20)) = (int)s;
            }
            @delete((void*)p);
            *((int*)((byte*)c + 12)) = *((int*)((byte*)c + 12)) - 1;
        }
    }

    internal static unsafe void ResetLocaleFacetE()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetE()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Returns the source apString pointer stored at offset 12 of the audio part.
    /// </summary>
    internal static unsafe apString* GetAudioSource(apAudioPart* c)
    {
        return (apString*)*((int*)((byte*)c + 12));
    }

    /// <summary>
    /// Extracts the text of e and hands it to the sbyte* SetAudioSource overload, which receives a
    /// plain char pointer; e must be non-null.
    /// </summary>
    internal static unsafe void SetAudioSource(apAudioPart* c, apString* e)
    {
        NativeStringData* p = (NativeStringData*)((byte*)e + 12);
        sbyte* s = null;
        if (16u <= (uint)*((int*)((byte*)p + 24)))
        {
            s = (sbyte*)*((int*)((byte*)p + 4));
        }
        else
        {
            s = (sbyte*)((byte*)p + 4);
        }
        SetAudioSource(c, s);
    }

    /// <summary>
    /// Offset 32 holds the start time, offset 24 the end time and offset 16 the duration.
    /// </summary>
    internal static unsafe double GetAudioStartTime(apAudioPart* c)
    {
        return *((double*)((byte*)c + 32));
    }

    /// <summary>
    /// A null e or null text leaves the start untouched. atof returns 0 for text with no leading
    /// number, so "abc" sets the start to 0. The start setters never change the end or the
    /// duration.
    /// </summary>
    internal static unsafe void SetAudioStartTimeFromString(apAudioPart* c, apString* e)
    {
        if (e != null)
        {
            sbyte* p = null;
            NativeStringData* s = (NativeStringData*)((byte*)e + 12);
            if (16u <= (uint)*((int*)((byte*)s + 24)))
            {
                p = (sbyte*)*((int*)((byte*)s + 4));
            }
            else
            {
                p = (sbyte*)((byte*)s + 4);
            }
            if (p != null)
            {
                *((double*)((byte*)c + 32)) = atof(p);
            }
        }
    }

    internal static unsafe void SetAudioStartTimeFromText(apAudioPart* c, sbyte* e)
    {
        if (e != null)
        {
            *((double*)((byte*)c + 32)) = atof(e);
        }
    }

    internal static unsafe void SetAudioStartTimeFromInt(apAudioPart* c, int e)
    {
        *((double*)((byte*)c + 32)) = e;
    }

    internal static unsafe void SetAudioStartTime(apAudioPart* c, double e)
    {
        *((double*)((byte*)c + 32)) = e;
    }

    internal static unsafe double GetAudioEndTime(apAudioPart* c)
    {
        return *((double*)((byte*)c + 24));
    }

    /// <summary>
    /// Stores the parsed end time at offset 24. When the duration at offset 16 is positive, it
    /// rewrites offset 32 as duration minus end. Example: duration 300 and end "120" leave 180 at
    /// offset 32; with duration 0, the value at 32 is kept.
    /// </summary>
    internal static unsafe void SetAudioEndTimeFromString(apAudioPart* c, apString* e)
    {
        if (e != null)
        {
            sbyte* p = null;
            NativeStringData* s = (NativeStringData*)((byte*)e + 12);
            if (16u <= (uint)*((int*)((byte*)s + 24)))
            {
                p = (sbyte*)*((int*)((byte*)s + 4));
            }
            else
            {
                p = (sbyte*)((byte*)s + 4);
            }
            if (p != null)
            {
                double t = atof(p);
                *((double*)((byte*)c + 24)) = t;
                if (0.0 < *((double*)((byte*)c + 16)))
                {
                    *((double*)((byte*)c + 32)) = *((double*)((byte*)c + 16)) - t;
                }
            }
        }
    }

    /// <summary>
    /// Same as the string form, without the apString unwrapping; a null e changes nothing.
    /// </summary>
    internal static unsafe void SetAudioEndTimeFromText(apAudioPart* c, sbyte* e)
    {
        if (e != null)
        {
            double p = atof(e);
            *((double*)((byte*)c + 24)) = p;
            if (0.0 < *((double*)((byte*)c + 16)))
            {
                *((double*)((byte*)c + 32)) = *((double*)((byte*)c + 16)) - p;
            }
        }
    }

    internal static unsafe void SetAudioEndTimeFromInt(apAudioPart* c, int e)
    {
        double p = e;
        *((double*)((byte*)c + 24)) = p;
        if (0.0 < *((double*)((byte*)c + 16)))
        {
            *((double*)((byte*)c + 32)) = *((double*)((byte*)c + 16)) - p;
        }
    }

    /// <summary>
    /// This rule is shared by all end setters: offset 32 becomes duration minus e, but only while
    /// the duration is positive.
    /// </summary>
    internal static unsafe void SetAudioEndTime(apAudioPart* c, double e)
    {
        *((double*)((byte*)c + 24)) = e;
        if (0.0 < *((double*)((byte*)c + 16)))
        {
            *((double*)((byte*)c + 32)) = *((double*)((byte*)c + 16)) - e;
        }
    }

    internal static unsafe double GetAudioDuration(apAudioPart* c)
    {
        return *((double*)((byte*)c + 16));
    }

    /// <summary>
    /// Stores the parsed duration at offset 16. When the end time at offset 24 is positive, it sets
    /// offset 32 to duration minus end, the same relation the end setters keep. Example: with end
    /// 45 already set, duration "200" gives 155.
    /// </summary>
    internal static unsafe void SetAudioDurationFromString(apAudioPart* c, apString* e)
    {
        if (e != null)
        {
            sbyte* p = null;
            NativeStringData* s = (NativeStringData*)((byte*)e + 12);
            if (16u <= (uint)*((int*)((byte*)s + 24)))
            {
                p = (sbyte*)*((int*)((byte*)s + 4));
            }
            else
            {
                p = (sbyte*)((byte*)s + 4);
            }
            if (p != null)
            {
                double t = atof(p);
                *((double*)((byte*)c + 16)) = t;
                if (0.0 < *((double*)((byte*)c + 24)))
                {
                    *((double*)((byte*)c + 32)) = t - *((double*)((byte*)c + 24));
                }
            }
        }
    }

    internal static unsafe void SetAudioDurationFromText(apAudioPart* c, sbyte* e)
    {
        if (e != null)
        {
            double p = atof(e);
            *((double*)((byte*)c + 16)) = p;
            if (0.0 < *((double*)((byte*)c + 24)))
            {
                *((double*)((byte*)c + 32)) = p - *((double*)((byte*)c + 24));
            }
        }
    }

    internal static unsafe void SetAudioDurationFromInt(apAudioPart* c, int e)
    {
        double p = e;
        *((double*)((byte*)c + 16)) = p;
        if (0.0 < *((double*)((byte*)c + 24)))
        {
            *((double*)((byte*)c + 32)) = p - *((double*)((byte*)c + 24));
        }
    }

    /// <summary>
    /// The duration setters read the end time and the end setters read the duration. Whichever is
    /// set second produces the value at offset 32. If only one is set, offset 32 keeps what the
    /// start setters left there.
    /// </summary>
    internal static unsafe void SetAudioDuration(apAudioPart* c, double e)
    {
        *((double*)((byte*)c + 16)) = e;
        if (0.0 < *((double*)((byte*)c + 24)))
        {
            *((double*)((byte*)c + 32)) = e - *((double*)((byte*)c + 24));
        }
    }

    internal static unsafe void ResetLocaleFacetF()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetF()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Stores e at offset 16, then gets a string from CreateTimestampString and passes its text to
    /// SetSnippetFromText. The temporary is destroyed and freed right after, so SetSnippetFromText
    /// must copy the text if it keeps it. When CreateTimestampString returns null, only the time is
    /// stored.
    /// </summary>
    internal static unsafe void SetBookmarkAudioTime(apBookmark* c, double e)
    {
        *((double*)((byte*)c + 16)) = e;
        apString* p = CreateTimestampString();
        if (p != null)
        {
            NativeStringData* s = (NativeStringData*)((byte*)p + 12);
            sbyte* t = null;
            if (16u <= (uint)*((int*)((byte*)s + 24)))
            {
                t = (sbyte*)*((int*)((byte*)s + 4));
            }
            else
            {
                t = (sbyte*)((byte*)s + 4);
            }
            SetSnippetFromText(c, t);
            DestroyString(p);
            @delete((void*)p);
        }
    }

    internal static unsafe double GetBookmarkAudioTime(apBookmark* c)
    {
        return *((double*)((byte*)c + 16));
    }

    /// <summary>
    /// Same store-then-snippet sequence as SetBookmarkAudioTime, for the time at offset 24.
    /// </summary>
    internal static unsafe void SetBookmarkEbookTime(apBookmark* c, double e)
    {
        *((double*)((byte*)c + 24)) = e;
        apString* p = CreateTimestampString();
        if (p != null)
        {
            NativeStringData* s = (NativeStringData*)((byte*)p + 12);
            sbyte* t = null;
            if (16u <= (uint)*((int*)((byte*)s + 24)))
            {
                t = (sbyte*)*((int*)((byte*)s + 4));
            }
            else
            {
                t = (sbyte*)((byte*)s + 4);
            }
            SetSnippetFromText(c, t);
            DestroyString(p);
            @delete((void*)p);
        }
    }

    internal static unsafe double GetBookmarkEbookTime(apBookmark* c)
    {
        return *((double*)((byte*)c + 24));
    }

    internal static unsafe void SetBookmarkNolot(apBookmark* c, apString* e)
    {
        apString* p = null;
        NativeStringData* s = (NativeStringData*)((byte*)e + 12);
        sbyte* t = null;
        if (16u <= (uint)*((int*)((byte*)s + 24)))
        {
            t = (sbyte*)*((int*)((byte*)s + 4));
        }
        else
        {
            t = (sbyte*)((byte*)s + 4);
        }
        p = (apString*)@new(40u);
        apString* e1 = null;
        bool x = false;
        try
        {
            if (p != null)
            {
                e1 = ConstructString(p, t);
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)p);
            }
        }
        FreeString((nint)c + 32);
        *((int*)((byte*)c + 32)) = (int)e1;
    }

    /// <summary>
    /// Same allocate, construct and store steps as SetBookmarkNolot, but takes the text pointer
    /// directly.
    /// </summary>
    internal static unsafe void SetBookmarkNolotFromText(apBookmark* c, sbyte* e)
    {
        apString* p = null;
        p = (apString*)@new(40u);
        apString* s = null;
        bool t = false;
        try
        {
            if (p != null)
            {
                s = ConstructString(p, e);
            }
            t = true;
        }
        finally
        {
            if (!t)
            {
                @delete((void*)p);
            }
        }
        FreeString((nint)c + 32);
        *((int*)((byte*)c + 32)) = (int)s;
    }

    internal static unsafe apString* GetBookmarkNolot(apBookmark* c)
    {
        return (apString*)*((int*)((byte*)c + 32));
    }

    /// <summary>
    /// Same copy-and-store steps as SetBookmarkNolot, writing the note's new apString to offset 36.
    /// </summary>
    internal static unsafe void SetBookmarkNote(apBookmark* c, apString* e)
    {
        apString* p = null;
        NativeStringData* s = (NativeStringData*)((byte*)e + 12);
        sbyte* t = null;
        if (16u <= (uint)*((int*)((byte*)s + 24)))
        {
            t = (sbyte*)*((int*)((byte*)s + 4));
        }
        else
        {
            t = (sbyte*)((byte*)s + 4);
        }
        p = (apString*)@new(40u);
        apString* e1 = null;
        bool x = false;
        try
        {
            if (p != null)
            {
                e1 = ConstructString(p, t);
            }
            x = true;
        }
        finally
        {
            if (!x)
            {
                @delete((void*)p);
            }
        }
        FreeString((nint)c + 36);
        *((int*)((byte*)c + 36)) = (int)e1;
    }
}
