/*
 * Reads and writes fields of native records at fixed byte offsets. The records cover
 * standard-stream and file-buffer state, short strings with an inline buffer, file positions, FTP
 * transfer status, illustration timing, index lists, library card strings, name/value pairs and
 * socket handles. Most methods take the record pointer c and touch one offset, so each getter and
 * setter pair must agree on offset and width, and every offset assumes 32-bit pointers. String
 * setters allocate a 40-byte apString, construct it with ConstructString inside try/finally, and store the
 * pointer only after construction returns. Illustration end time and duration are derived from the
 * stored start time, so the start time must be set before either of them.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStreamReady(apFileManager* c)
    {
        bool result;
        uint num;
        apFtpManager* ptr;
        bool result2 = false;
        num = (uint)((int*)((IntPtr)c + 32))[0];
        if ((int)num != 0)
        {
            ptr = (apFtpManager*)num;
            result = true;
            if (((int*)((IntPtr)ptr + 20))[0] == 0)
            {
                result = false;
            }
            if (((int*)((IntPtr)ptr + 48))[0] == 0)
            {
                result = false;
            }
            result2 = result;
        }
        return result2;
    }

    /// <summary>
    /// Puts a string record into its empty inline state: capacity 15 at offset 24, length 0 at
    /// offset 20, and a terminating zero in the inline buffer that starts at offset 4. While the
    /// capacity stays below 16, readers such as CopyStringTo take the text from offset 4 itself.
    /// </summary>
    internal unsafe static NativeStringData* InitStringBuffer(NativeStringData* c)
    {
        ((int*)((IntPtr)c + 24))[0] = 15;
        ((int*)((IntPtr)c + 20))[0] = 0;
        ((sbyte*)((IntPtr)c + 4))[0] = 0;
        return c;
    }

    /// <summary>
    /// Merges _State into the current state word at offset 8 and passes the result to SetState. A
    /// zero _State returns without calling SetState at all, so nothing is re-raised.
    /// </summary>
    internal static unsafe void SetStreamState(std.cz* c, int _State, [MarshalAs(UnmanagedType.U1)] bool _Reraise)
    {
        if (_State != 0)
        {
            // 4 is also ORed in whenever the buffer pointer at offset 40 is null, so a stream
            // without a buffer never loses that bit. Example: current state 0, _State 2 and a null
            // buffer give mask 6.
            int mask = (((int*)((IntPtr)c + 8))[0] | _State) | ((((int*)((IntPtr)c + 40))[0] != 0) ? 0 : 4);
            SetState((std.ios_base*)c, mask, _Reraise);
        }
    }

    /// <summary>
    /// Changes the buffering of the open file stored at offset 76 through setvbuf. Returns c on
    /// success, and null when no file is open or setvbuf reports failure.
    /// </summary>
    internal static unsafe NarrowCharTraits* SetFileBuffer(std.FileBuffer* c, sbyte* _Buffer, int _Count)
    {
        uint num = (uint)((int*)((IntPtr)c + 76))[0];
        if ((int)num != 0)
        {
            // Mode 4 is chosen only for a null buffer together with a zero count; any other
            // combination passes mode 0 with the caller's buffer and size.
            int num2 = ((_Buffer == null && _Count == 0) ? 4 : 0);
            if (setvbuf((_iobuf*)num, _Buffer, num2, (uint)_Count) == 0)
            {
                // After setvbuf, the get and put slots are re-pointed at the file's fields by
                // running AttachFile again with _Openfl, which also sets the flag at offset 72
                // back to 1.
                AttachFile(c, (_iobuf*)((int*)((IntPtr)c + 76))[0], std.FileBuffer._Initfl._Openfl);
                return (NarrowCharTraits*)c;
            }
        }
        return null;
    }

    /// <summary>
    /// Applies the same empty initialisation as InitStringBuffer, so AssignRepeatedChar starts from an empty
    /// record when it fills it with _Count copies of _Ch.
    /// </summary>
    internal unsafe static NativeStringData* InitStringBufferFill(NativeStringData* c, uint _Count, sbyte _Ch)
    {
        ((int*)((IntPtr)c + 24))[0] = 15;
        ((int*)((IntPtr)c + 20))[0] = 0;
        ((sbyte*)((IntPtr)c + 4))[0] = 0;
        AssignRepeatedChar(c, _Count, _Ch);
        return c;
    }

    /// <summary>
    /// Binds _Iterator to the first character of the string, with the string record itself as its
    /// container, and returns the iterator for chaining.
    /// </summary>
    internal static unsafe std.rp* CopyStringTo(NativeStringData* c, std.rp* _Iterator)
    {
        sbyte* ptr;
        // A capacity of 16 or more means the text lives in a separate block whose pointer is
        // stored at offset 4; below that, offset 4 is the inline buffer. Example: capacity 15
        // reads inline, while capacity 31 follows the pointer.
        if (16u <= (uint)((int*)((IntPtr)c + 24))[0])
        {
            ptr = ((sbyte**)((IntPtr)c + 4))[0];
        }
        else
        {
            ptr = (sbyte*)((IntPtr)c + 4);
        }
        BindIterator((std.rr*)(void*)_Iterator, ptr, (std._Container_base*)c);
        return _Iterator;
    }

    /// <summary>
    /// Unlike SetStreamState, the current state at offset 8 is not merged in and a zero _State
    /// still calls SetState, so this replaces the state. The value 4 is again added when the buffer
    /// pointer at offset 40 is null.
    /// </summary>
    internal static unsafe void ApplyStreamState(std.cz* c, int _State, [MarshalAs(UnmanagedType.U1)] bool _Reraise)
    {
        int mask = _State | ((((int*)((IntPtr)c + 40))[0] != 0) ? 0 : 4);
        SetState((std.ios_base*)c, mask, _Reraise);
    }

    /// <summary>
    /// Closes the attached file and resets the buffer to its detached state in every case. The
    /// result is c only when a file was open, EndFileWrite succeeded and fclose returned 0; otherwise it is
    /// null.
    /// </summary>
    internal static unsafe std.FileBuffer* CloseFile(std.FileBuffer* c)
    {
        std.FileBuffer* result = c;
        if (((int*)((IntPtr)c + 76))[0] == 0)
        {
            result = null;
        }
        else
        {
            // fclose is still called when EndFileWrite fails, so the file is closed even after the first
            // step reports failure.
            if (!EndFileWrite((std.FileBuffer*)c))
            {
                result = null;
            }
            if (fclose((_iobuf*)((int*)((IntPtr)c + 76))[0]) != 0)
            {
                result = null;
            }
        }
        ((sbyte*)((IntPtr)c + 72))[0] = 0;
        ((sbyte*)((IntPtr)c + 65))[0] = 0;
        // The flags at offsets 72 and 65 are cleared before InitBufferPointers. The file pointer at 76, offset 68
        // (set to InitialConversionState) and offset 60 are reset after it, in the same order AttachFile uses.
        InitBufferPointers((NarrowCharTraits*)c);
        ((int*)((IntPtr)c + 76))[0] = 0;
        ((int*)((IntPtr)c + 68))[0] = InitialConversionState;
        ((int*)((IntPtr)c + 60))[0] = 0;
        return result;
    }

    /// <summary>
    /// Connects the buffer to a C file. Offset 72 records whether _Which is _Openfl, offset 65 is
    /// cleared, and InitBufferPointers runs before any pointer slot is written.
    /// </summary>
    internal static unsafe void AttachFile(std.FileBuffer* c, _iobuf* _File, std.FileBuffer._Initfl _Which)
    {
        int datum = ((_Which == std.FileBuffer._Initfl._Openfl) ? 1 : 0);
        ((sbyte*)((IntPtr)c + 72))[0] = (sbyte)datum;
        ((sbyte*)((IntPtr)c + 65))[0] = 0;
        InitBufferPointers((NarrowCharTraits*)c);
        // For a non-null file, the get and put slots alias fields inside the file record itself:
        // _File+8 backs offsets 16 and 20, _File backs 32 and 36, and _File+4 backs 48 and 52.
        // This is the same slot layout SetBufferPointers writes. With a null file, those slots
        // keep whatever InitBufferPointers left in them.
        if (_File != null)
        {
            sbyte** value = (sbyte**)((IntPtr)_File + 8);
            ((int*)((IntPtr)c + 16))[0] = (int)value;
            ((int*)((IntPtr)c + 20))[0] = (int)value;
            ((int*)((IntPtr)c + 32))[0] = (int)_File;
            ((int*)((IntPtr)c + 36))[0] = (int)_File;
            _iobuf* value2 = (_iobuf*)((IntPtr)_File + 4);
            ((int*)((IntPtr)c + 48))[0] = (int)value2;
            ((int*)((IntPtr)c + 52))[0] = (int)value2;
        }
        ((int*)((IntPtr)c + 76))[0] = (int)_File;
        ((int*)((IntPtr)c + 68))[0] = InitialConversionState;
        ((int*)((IntPtr)c + 60))[0] = 0;
    }

    /// <summary>
    /// Builds a position record: offset 0 is zeroed, the 64-bit position goes to offset 8 and
    /// _State to offset 16. The three getters below read the same offsets.
    /// </summary>
    internal static unsafe FilePosition* InitFilePosition(FilePosition* c, int _State, long _Fileposition)
    {
        ((int*)(void*)((IntPtr)(void*)c))[0] = 0;
        ((long*)((IntPtr)c + 8))[0] = _Fileposition;
        ((int*)((IntPtr)c + 16))[0] = _State;
        return c;
    }

    internal static unsafe int GetFilePositionState(FilePosition* c)
    {
        return ((int*)((IntPtr)c + 16))[0];
    }

    internal static unsafe long GetFilePositionOffset(FilePosition* c)
    {
        return ((long*)((IntPtr)c + 8))[0];
    }

    /// <summary>
    /// Adds the low 32 bits of the stored position to the int at offset 0, which InitFilePosition
    /// sets to 0. Example: a stored position of 5,000,000,000 yields 705,032,704, because the cast
    /// keeps only the low 32 bits.
    /// </summary>
    internal static unsafe int GetFilePositionValue(FilePosition* c)
    {
        return (int)((long*)((IntPtr)c + 8))[0] + ((int*)(void*)c)[0];
    }

    /// <summary>
    /// Reports that nothing was converted: both mid pointers are left at the start of their ranges
    /// and 3 is returned. ConvertPassThrough behaves identically.
    /// </summary>
    internal static unsafe int ConvertNoConversion(std.CodeConverter* c, int* _State, sbyte* _First1, sbyte* _Last1, sbyte** _Mid1, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
    {
        ((int*)(void*)_Mid1)[0] = (int)_First1;
        ((int*)(void*)_Mid2)[0] = (int)_First2;
        return 3;
    }

    internal static unsafe int ConvertPassThrough(std.CodeConverter* c, int* _State, sbyte* _First1, sbyte* _Last1, sbyte** _Mid1, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
    {
        ((int*)(void*)_Mid1)[0] = (int)_First1;
        ((int*)(void*)_Mid2)[0] = (int)_First2;
        return 3;
    }

    /// <summary>
    /// Works like ConvertNoConversion but with only an output range: _Mid2 is set to _First2 and 3
    /// is returned.
    /// </summary>
    internal static unsafe int ConvertSecondOnly(std.CodeConverter* c, int* _State, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
    {
        ((int*)(void*)_Mid2)[0] = (int)_First2;
        return 3;
    }

    /// <summary>
    /// Returns the smaller of _Count and the byte length of the range from _First1 to _Last1.
    /// Example: a 10-byte range with _Count 4 gives 4; with _Count 20 it gives 10.
    /// </summary>
    internal static unsafe int CalcCopyLength(std.CodeConverter* c, int* _State, sbyte* _First1, sbyte* _Last1, uint _Count)
    {
        uint num = (uint)(int)(_Last1 - _First1);
        uint result = ((_Count >= num) ? num : _Count);
        return (int)result;
    }

    internal unsafe static sbyte* GetStringData(std.rp* _Iterator)
    {
        return GetIteratorPointer((std.rr*)(void*)_Iterator);
    }

    /// <summary>
    /// Sets up a stream over _Strbuf. InitializeStream runs first, then the buffer pointer goes to
    /// offset 40, zero to offset 44, and the byte WidenChar returns for 32 to offset 48.
    /// </summary>
    internal unsafe static void InitStreamBuffer(std.cz* c, NarrowCharTraits* _Strbuf, [MarshalAs(UnmanagedType.U1)] bool _Isstd)
    {
        InitializeStream((std.ios_base*)c);
        ((int*)((IntPtr)c + 40))[0] = (int)_Strbuf;
        ((int*)((IntPtr)c + 44))[0] = 0;
        ((sbyte*)((IntPtr)c + 48))[0] = WidenChar((std.cz*)c, (sbyte)32);
        // With a null buffer, 4 is ORed into the state at offset 8 without re-raising.
        if (((int*)((IntPtr)c + 40))[0] == 0)
        {
            int mask = ((int*)((IntPtr)c + 8))[0] | 4;
            SetState((std.ios_base*)c, mask, false);
        }
        // Only a standard stream goes through AddStandardStream; any other stream has offset 4
        // cleared instead.
        if (_Isstd)
        {
            AddStandardStream((std.ios_base*)c);
        }
        else
        {
            ((int*)((IntPtr)c + 4))[0] = 0;
        }
    }

    /// <summary>
    /// Stores the addresses of six caller-owned variables, not their values: get first, next and
    /// count at offsets 16, 32 and 48, and put first, next and count at 20, 36 and 52. The buffer
    /// refers to them through these addresses afterwards.
    /// </summary>
    internal static unsafe void SetBufferPointers(NarrowCharTraits* c, sbyte** _Gf, sbyte** _Gn, int* _Gc, sbyte** _Pf, sbyte** _Pn, int* _Pc)
    {
        ((int*)((IntPtr)c + 16))[0] = (int)_Gf;
        ((int*)((IntPtr)c + 20))[0] = (int)_Pf;
        ((int*)((IntPtr)c + 32))[0] = (int)_Gn;
        ((int*)((IntPtr)c + 36))[0] = (int)_Pn;
        ((int*)((IntPtr)c + 48))[0] = (int)_Gc;
        ((int*)((IntPtr)c + 52))[0] = (int)_Pc;
    }

    /// <summary>
    /// Binds iterator c to _Ptr within the container _Pstring through BindIterator and returns c.
    /// CopyStringTo makes the same call with the string's own data.
    /// </summary>
    internal unsafe static std.rp* AssignStringPointer(std.rp* c, sbyte* _Ptr, std._Container_base* _Pstring)
    {
        BindIterator((std.rr*)(void*)c, _Ptr, _Pstring);
        return c;
    }

    internal unsafe static std.rs* ResetCounter(std.rs* c)
    {
        ((int*)(void*)((IntPtr)(void*)c))[0] = 0;
        return c;
    }

    /// <summary>
    /// Installs an object into the slot *_Ppf only when the slot exists and still holds zero, so
    /// repeated calls keep the first object. The return value is 2 in every case, including a null
    /// or already-filled slot.
    /// </summary>
    internal static unsafe uint EnsureFacetInstalled(std.locale.facet** _Ppf)
    {
        if (_Ppf != null && ((int*)((IntPtr)_Ppf))[0] == 0)
        {
            std.CodeConverter* ptr = null;
            bool flag = false;
            // flag is set on both paths through the try, so the finally deletes the 8-byte block
            // only when ConstructCodeConverter throws. In that case the exception propagates and the slot stays zero.
            try
            {
                if ((ptr = (std.CodeConverter*)@new(8u)) != null)
                {
                    ptr = ConstructCodeConverter(ptr, 0u);
                    flag = true;
                }
                else
                {
                    ptr = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                {
                    delete(ptr);
                }
            }
            ((int*)((IntPtr)_Ppf))[0] = (int)ptr;
        }
        return 2u;
    }

    internal unsafe static void InitLocaleInfo(std.CodeConverter* c, std._Locinfo* _Lobj)
    {
    }

    /// <summary>
    /// Every ResetLocaleFacetSlot method clears CachedLocaleFacet and every ResetCtypeFacetSlot
    /// method clears CachedCtypeFacet; the numbered copies all have the same effect.
    /// </summary>
    internal unsafe static void ResetLocaleFacetSlotOne()
    {
        CachedLocaleFacet = null;
    }

    internal unsafe static void ResetCtypeFacetSlotOne()
    {
        CachedCtypeFacet = null;
    }

    internal unsafe static void ResetCoqSlot()
    {
        coq = null;
    }

    /// <summary>
    /// When the int at offset 20 is non-zero, the work goes to AbortFtpTransfer with 1. Otherwise only the
    /// status at offset 24 is set to 1, which GetFtpStatus then returns.
    /// </summary>
    internal unsafe static void SetFtpPendingState(apFtpManager* c)
    {
        if (((int*)((IntPtr)c + 20))[0] != 0)
        {
            AbortFtpTransfer(c, 1);
        }
        else
        {
            ((int*)((IntPtr)c + 24))[0] = 1;
        }
    }

    /// <summary>
    /// Forwards to FtpRetrieve with a fixed final argument of 3; callers cannot change that value through
    /// this method.
    /// </summary>
    internal unsafe static int FtpRetrieveWithRetries(apFtpManager* c, sbyte* directory, sbyte* fileName)
    {
        return FtpRetrieve(c, directory, fileName, 3);
    }

    internal unsafe static void FtpNoOp(apFtpManager* c, int v1, int v2)
    {
    }

    /// <summary>
    /// Raises the value at offset 28 to seconds but never lowers it. Example: a stored 10 stays 10
    /// when seconds is 5 and becomes 30 when seconds is 30.
    /// </summary>
    internal static unsafe void ExtendFtpTimeout(apFtpManager* c, int seconds)
    {
        if (seconds > ((int*)((IntPtr)c + 28))[0])
        {
            ((int*)((IntPtr)c + 28))[0] = seconds;
        }
    }

    /// <summary>
    /// Lowers the value at offset 28 by one per call and returns the new value; a negative value is
    /// reset to 0 instead. Example: 2, 1, 0, -1, then 0 again, so the value never stays below zero
    /// for more than one call.
    /// </summary>
    internal static unsafe int DecrementFtpTimeout(apFtpManager* c)
    {
        int num = ((int*)((IntPtr)c + 28))[0];
        if (num < 0)
        {
            ((int*)((IntPtr)c + 28))[0] = 0;
        }
        else
        {
            ((int*)((IntPtr)c + 28))[0] = num - 1;
        }
        return ((int*)((IntPtr)c + 28))[0];
    }

    /// <summary>
    /// Offset 24 is the same status field that SetFtpPendingState and SetFtpStatus write.
    /// </summary>
    internal static unsafe int GetFtpStatus(apFtpManager* c)
    {
        return ((int*)((IntPtr)c + 24))[0];
    }

    internal static unsafe void SetFtpStatus(apFtpManager* c, int status)
    {
        ((int*)((IntPtr)c + 24))[0] = status;
    }

    /// <summary>
    /// Both the int at offset 20 and the one at offset 48 must be non-zero. IsStreamReady applies
    /// this same test through the file manager's link.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsFtpReady(apFtpManager* c)
    {
        bool result = true;
        if (((int*)((IntPtr)c + 20))[0] == 0)
        {
            result = false;
        }
        if (((int*)((IntPtr)c + 48))[0] == 0)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Scales the double at offset 32 by 100. Example: a stored 0.25 returns 25.0.
    /// </summary>
    internal static unsafe double GetFtpPercentComplete(apFtpManager* c)
    {
        return ((double*)((IntPtr)c + 32))[0] * 100.0;
    }

    /// <summary>
    /// Sets the byte at offset 40 that IsFtpCancelled and IsFtpNotCancelled read; nothing in this
    /// class clears it again.
    /// </summary>
    internal static unsafe void MarkFtpCancelled(apFtpManager* c)
    {
        ((sbyte*)((IntPtr)c + 40))[0] = 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsFtpCancelled(apFtpManager* c)
    {
        return ((uint)((byte*)((IntPtr)c + 40))[0] != 0) ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsFtpNotCancelled(apFtpManager* c)
    {
        return ((uint)((byte*)((IntPtr)c + 40))[0] == 0) ? true : false;
    }

    /// <summary>
    /// Spins until clock() exceeds its first reading plus mseconds, keeping the CPU busy the whole
    /// time; an mseconds of 0 returns at once. The value is added to clock ticks directly, so it
    /// counts milliseconds only where clock() ticks in milliseconds.
    /// </summary>
    internal static unsafe void WaitFtpMilliseconds(apFtpManager* c, uint mseconds)
    {
        int num = clock() + (int)mseconds;
        while (num > clock())
        {
        }
    }

    /// <summary>
    /// Copies into the 32-byte FixedString32 with strncpy_s and returns its error code. The copy
    /// always ends with a terminator, and the call fails rather than write past 32 bytes when the
    /// copied text plus terminator does not fit.
    /// </summary>
    internal unsafe static int CopyFixedString(FixedString32* _Dest, sbyte* _Source, uint _Count)
    {
        return strncpy_s((sbyte*)_Dest, 32u, _Source, _Count);
    }

    internal unsafe static void ResetLocaleFacetSlotTwo()
    {
        CachedLocaleFacet = null;
    }

    internal unsafe static void ResetCtypeFacetSlotTwo()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Marks the illustration as unset: book number, index, start time and duration become -1,
    /// which IsIllustrationValid rejects. The end time at offset 32 keeps its previous value.
    /// </summary>
    internal static unsafe void ResetIllustrationIds(apIllustration* c)
    {
        ((int*)((IntPtr)c + 12))[0] = -1;
        ((int*)((IntPtr)c + 16))[0] = -1;
        ((double*)((IntPtr)c + 24))[0] = -1.0;
        ((double*)((IntPtr)c + 40))[0] = -1.0;
    }

    internal static unsafe void SetIllustrationBookNo(apIllustration* c, int bookNolot)
    {
        ((int*)((IntPtr)c + 12))[0] = bookNolot;
    }

    internal static unsafe int GetIllustrationBookNo(apIllustration* c)
    {
        return ((int*)((IntPtr)c + 12))[0];
    }

    internal static unsafe void SetIllustrationIndex(apIllustration* c, int index)
    {
        ((int*)((IntPtr)c + 16))[0] = index;
    }

    internal static unsafe int GetIllustrationIndex(apIllustration* c)
    {
        return ((int*)((IntPtr)c + 16))[0];
    }

    /// <summary>
    /// Stores the start time as given and updates neither end time nor duration, so the start must
    /// be set before calling either end or duration setter.
    /// </summary>
    internal static unsafe void SetIllustrationStartTime(apIllustration* c, int startTime)
    {
        ((double*)((IntPtr)c + 24))[0] = (double)startTime;
    }

    internal static unsafe void SetIllustrationStartTime(apIllustration* c, double startTime)
    {
        ((double*)((IntPtr)c + 24))[0] = startTime;
    }

    internal static unsafe double GetIllustrationStartTime(apIllustration* c)
    {
        return ((double*)((IntPtr)c + 24))[0];
    }

    /// <summary>
    /// Stores the end time and derives duration as end minus the current start. Example: start 10
    /// and end 25 give duration 15; with the start still at -1 after a reset, end 25 gives 26.
    /// </summary>
    internal static unsafe void SetIllustrationEndTime(apIllustration* c, int tm)
    {
        double num = tm;
        ((double*)((IntPtr)c + 32))[0] = num;
        ((double*)((IntPtr)c + 40))[0] = num - ((double*)((IntPtr)c + 24))[0];
    }

    internal static unsafe void SetIllustrationEndTime(apIllustration* c, double tm)
    {
        ((double*)((IntPtr)c + 32))[0] = tm;
        ((double*)((IntPtr)c + 40))[0] = tm - ((double*)((IntPtr)c + 24))[0];
    }

    internal static unsafe double GetIllustrationEndTime(apIllustration* c)
    {
        return ((double*)((IntPtr)c + 32))[0];
    }

    /// <summary>
    /// Stores the duration and derives end as start plus duration, the inverse of
    /// SetIllustrationEndTime. Example: start 10 and duration 5 give end 15.
    /// </summary>
    internal static unsafe void SetIllustrationDuration(apIllustration* c, int duration)
    {
        double num = duration;
        ((double*)((IntPtr)c + 40))[0] = num;
        ((double*)((IntPtr)c + 32))[0] = ((double*)((IntPtr)c + 24))[0] + num;
    }

    internal static unsafe void SetIllustrationDuration(apIllustration* c, double duration)
    {
        ((double*)((IntPtr)c + 40))[0] = duration;
        ((double*)((IntPtr)c + 32))[0] = ((double*)((IntPtr)c + 24))[0] + duration;
    }

    internal static unsafe double GetIllustrationDuration(apIllustration* c)
    {
        return ((double*)((IntPtr)c + 40))[0];
    }

    /// <summary>
    /// Validity requires a book number, start time and index that are all 0 or more. End time and
    /// duration are not checked, so a zero or negative duration still passes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsIllustrationValid(apIllustration* c)
    {
        bool result = true;
        if (((int*)((IntPtr)c + 12))[0] < 0)
        {
            result = false;
        }
        if (((double*)((IntPtr)c + 24))[0] < 0.0)
        {
            result = false;
        }
        if (((int*)((IntPtr)c + 16))[0] < 0)
        {
            result = false;
        }
        return result;
    }

    internal static unsafe void ResetLocaleFacetSlotThree()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetSlotThree()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// The index record keeps four string pointers: primary at offset 36, secondary at 40, tertiary
    /// at 28 and quaternary at 32. The getters return the stored pointer without copying.
    /// </summary>
    internal unsafe static apString* GetIndexPrimaryString(apIndex* c)
    {
        return ((apString**)((IntPtr)c + 36))[0];
    }

    /// <summary>
    /// Copies the text of name into a newly allocated 40-byte apString and stores that new pointer
    /// at offset 36; name itself is not stored.
    /// </summary>
    internal unsafe static void SetIndexPrimaryString(apIndex* c, apString* name)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                // An apString embeds a string record at offset 12, so its text sits inline at +16,
                // or behind the pointer stored there when the capacity at +36 is 16 or more, the
                // same rule CopyStringTo uses.
                value = ConstructString(ptr, (sbyte*)((16u <= (uint)((int*)((IntPtr)name + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)name + 12 + 4))[0] : ((IntPtr)name + 12 + 4)));
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            // flag is set on both paths before leaving the try, so the block is deleted only when
            // ConstructString throws; the exception then propagates and offset 36 is left unchanged.
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 36))[0] = (int)value;
    }

    /// <summary>
    /// Follows the same steps as the apString overload but builds the copy straight from the
    /// character pointer name.
    /// </summary>
    internal unsafe static void SetIndexPrimaryString(apIndex* c, sbyte* name)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, name);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 36))[0] = (int)value;
    }

    internal unsafe static apString* GetIndexNolot(apIndex* c)
    {
        return ((apString**)((IntPtr)c + 40))[0];
    }

    /// <summary>
    /// Uses the same allocate, construct and store pattern as SetIndexPrimaryString, copying the
    /// text of desc and writing the new pointer to offset 40.
    /// </summary>
    internal unsafe static void SetIndexNolot(apIndex* c, apString* desc)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, (sbyte*)((16u <= (uint)((int*)((IntPtr)desc + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)desc + 12 + 4))[0] : ((IntPtr)desc + 12 + 4)));
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 40))[0] = (int)value;
    }

    /// <summary>
    /// Builds the copy from the character pointer desc and stores it at offset 40.
    /// </summary>
    internal unsafe static void SetIndexNolot(apIndex* c, sbyte* desc)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, desc);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 40))[0] = (int)value;
    }

    internal unsafe static apString* GetIndexTertiaryString(apIndex* c)
    {
        return ((apString**)((IntPtr)c + 28))[0];
    }

    /// <summary>
    /// Uses the same pattern, copying the text of filename into a new apString stored at offset 28.
    /// </summary>
    internal unsafe static void SetIndexTertiaryString(apIndex* c, apString* filename)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, (sbyte*)((16u <= (uint)((int*)((IntPtr)filename + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)filename + 12 + 4))[0] : ((IntPtr)filename + 12 + 4)));
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 28))[0] = (int)value;
    }

    /// <summary>
    /// Builds the copy from the character pointer filename and stores it at offset 28.
    /// </summary>
    internal unsafe static void SetIndexTertiaryString(apIndex* c, sbyte* filename)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, filename);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 28))[0] = (int)value;
    }

    internal unsafe static apString* GetIndexQuaternaryString(apIndex* c)
    {
        return ((apString**)((IntPtr)c + 32))[0];
    }

    /// <summary>
    /// Uses the same pattern, copying the text of tags into a new apString stored at offset 32.
    /// </summary>
    internal unsafe static void SetIndexQuaternaryString(apIndex* c, apString* tags)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, (sbyte*)((16u <= (uint)((int*)((IntPtr)tags + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)tags + 12 + 4))[0] : ((IntPtr)tags + 12 + 4)));
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 32))[0] = (int)value;
    }

    /// <summary>
    /// Builds the copy from the character pointer tags and stores it at offset 32.
    /// </summary>
    internal unsafe static void SetIndexQuaternaryString(apIndex* c, sbyte* tags)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, tags);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 32))[0] = (int)value;
    }

    /// <summary>
    /// Offset 44 holds a zero-based position in the entry list. SetIndexCurrentPosition stores any
    /// value, and the two readers below compare it with the count at offset 12.
    /// </summary>
    internal unsafe static int GetIndexCurrentPosition(apIndex* c)
    {
        return ((int*)((IntPtr)c + 44))[0];
    }

    internal unsafe static void SetIndexCurrentPosition(apIndex* c, int id)
    {
        ((int*)((IntPtr)c + 44))[0] = id;
    }

    /// <summary>
    /// Finds the entry at the current position and converts its name text with atoi. Example: with
    /// position 2 and 5 entries, the walk starts at the head node at offset 24 and follows the link
    /// at node offset 4 twice. The third node's word at offset 0 is the entry, and its name at
    /// offset 16 holding "12" yields 12; non-numeric text, or a position with no entry, yields 0.
    /// </summary>
    internal unsafe static int ParseIndexCurrentNumber(apIndex* c)
    {
        int num = ((int*)((IntPtr)c + 44))[0];
        apIndexEntry* value;
        // The position must lie between 0 and the count at offset 12, exclusive of the count.
        // Position 0 uses the head node with no hops.
        if (num >= 0 && num < ((int*)((IntPtr)c + 12))[0])
        {
            _arraypart* ptr = ((_arraypart**)((IntPtr)c + 24))[0];
            if (0 < num)
            {
                uint num2 = (uint)num;
                do
                {
                    ptr = ((_arraypart**)((IntPtr)ptr + 4))[0];
                }
                while (--num2 > 0);
            }
            value = (apIndexEntry*)(void*)((IntPtr*)(void*)ptr)[0];
        }
        else
        {
            return 0;
        }
        apString* entry = ((apString**)((IntPtr)value + 16))[0];
        return atoi((sbyte*)((16u <= (uint)((int*)((IntPtr)entry + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)entry + 12 + 4))[0] : ((IntPtr)entry + 12 + 4)));
    }

    /// <summary>
    /// Performs the same list walk as ParseIndexCurrentNumber, but returns the entry's name
    /// apString pointer at offset 16 instead of parsing it (null for a position with no entry).
    /// </summary>
    internal unsafe static apString* GetIndexCurrentString(apIndex* c)
    {
        int num = ((int*)((IntPtr)c + 44))[0];
        apIndexEntry* value;
        if (num >= 0 && num < ((int*)((IntPtr)c + 12))[0])
        {
            _arraypart* ptr = ((_arraypart**)((IntPtr)c + 24))[0];
            if (0 < num)
            {
                uint num2 = (uint)num;
                do
                {
                    ptr = ((_arraypart**)((IntPtr)ptr + 4))[0];
                }
                while (--num2 > 0);
            }
            value = (apIndexEntry*)(void*)((IntPtr*)(void*)ptr)[0];
        }
        else
        {
            return null;
        }
        return ((apString**)((IntPtr)value + 16))[0];
    }

    internal unsafe static void ResetLocaleFacetSlotFour()
    {
        CachedLocaleFacet = null;
    }

    internal unsafe static void ResetCtypeFacetSlotFour()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// An index entry stores its level at offset 12, its name pointer at 16 and its sort key
    /// pointer at 20.
    /// </summary>
    internal static unsafe void SetIndexEntryLevel(apIndexEntry* c, int type)
    {
        ((int*)((IntPtr)c + 12))[0] = type;
    }

    internal static unsafe int GetIndexEntryLevel(apIndexEntry* c)
    {
        return ((int*)((IntPtr)c + 12))[0];
    }

    /// <summary>
    /// Copies the text of artistEntry into a new 40-byte apString and stores it at offset 16. If
    /// ConstructString throws, the new block is deleted and offset 16 is left unchanged.
    /// </summary>
    internal static unsafe void SetIndexEntryName(apIndexEntry* c, apString* artistEntry)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, (sbyte*)((16u <= (uint)((int*)((IntPtr)artistEntry + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)artistEntry + 12 + 4))[0] : ((IntPtr)artistEntry + 12 + 4)));
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 16))[0] = (int)value;
    }

    /// <summary>
    /// Builds the name copy from the character pointer artistEntry and stores it at offset 16.
    /// </summary>
    internal static unsafe void SetIndexEntryName(apIndexEntry* c, sbyte* artistEntry)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, artistEntry);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 16))[0] = (int)value;
    }

    internal static unsafe apString* GetIndexEntryName(apIndexEntry* c)
    {
        return ((apString**)((IntPtr)c + 16))[0];
    }

    /// <summary>
    /// Uses the same pattern for the sort key, copying the text of albumEntry into a new apString
    /// stored at offset 20.
    /// </summary>
    internal static unsafe void SetIndexEntryKey(apIndexEntry* c, apString* albumEntry)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, (sbyte*)((16u <= (uint)((int*)((IntPtr)albumEntry + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)albumEntry + 12 + 4))[0] : ((IntPtr)albumEntry + 12 + 4)));
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 20))[0] = (int)value;
    }

    /// <summary>
    /// Builds the sort key copy from the character pointer albumEntry and stores it at offset 20.
    /// </summary>
    internal static unsafe void SetIndexEntryKey(apIndexEntry* c, sbyte* albumEntry)
    {
        apString* ptr = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr != null)
            {
                value = ConstructString(ptr, albumEntry);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr);
            }
        }
        ((int*)((IntPtr)c + 20))[0] = (int)value;
    }

    internal static unsafe apString* GetIndexEntryKey(apIndexEntry* c)
    {
        return ((apString**)((IntPtr)c + 20))[0];
    }

    internal unsafe static void ResetLocaleFacetSlotFive()
    {
        CachedLocaleFacet = null;
    }

    internal unsafe static void ResetCtypeFacetSlotFive()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Complete means the barcode (offset 12), PIN (16), holder name (20) and note (28) pointers
    /// are all non-null. The active and verified flags at offsets 24 and 25 play no part.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsLibraryCardComplete(apLibraryCard* c)
    {
        bool result = true;
        if (((int*)((IntPtr)c + 12))[0] == 0)
        {
            result = false;
        }
        if (((int*)((IntPtr)c + 16))[0] == 0)
        {
            result = false;
        }
        if (((int*)((IntPtr)c + 20))[0] == 0)
        {
            result = false;
        }
        if (((int*)((IntPtr)c + 28))[0] == 0)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Takes the apString's text by the same inline-or-pointer rule as CopyStringTo and stores a
    /// new copy from StringAssign as the barcode. A null str or null text leaves the barcode
    /// unchanged.
    /// </summary>
    internal static unsafe void SetLibraryCardBarcode(apLibraryCard* c, apString* str)
    {
        if (str != null)
        {
            sbyte* ptr = (sbyte*)(void*)((16u <= (uint)((int*)((IntPtr)str + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)str + 12 + 4))[0] : ((IntPtr)str + 12 + 4));
            if (ptr != null)
            {
                // The old barcode is released with free and the slot zeroed before StringAssign
                // runs, so the slot never holds a freed pointer while the new copy is being made.
                uint num = (uint)((int*)((IntPtr)c + 12))[0];
                if (num != 0)
                {
                    free((void*)num);
                }
                ((int*)((IntPtr)c + 12))[0] = 0;
                ((int*)((IntPtr)c + 12))[0] = (int)StringAssign(ptr);
            }
        }
    }

    /// <summary>
    /// Follows the same free, zero and StringAssign steps using the character pointer directly; a
    /// null str leaves the barcode unchanged.
    /// </summary>
    internal unsafe static void SetLibraryCardBarcode(apLibraryCard* c, sbyte* str)
    {
        if (str != null)
        {
            uint num = (uint)((int*)((IntPtr)c + 12))[0];
            if (num != 0)
            {
                free((void*)num);
            }
            ((int*)((IntPtr)c + 12))[0] = 0;
            ((int*)((IntPtr)c + 12))[0] = (int)StringAssign(str);
        }
    }

    internal unsafe static sbyte* GetLibraryCardBarcode(apLibraryCard* c)
    {
        return ((sbyte**)((IntPtr)c + 12))[0];
    }

    /// <summary>
    /// Applies the same steps as SetLibraryCardBarcode to the PIN at offset 16.
    /// </summary>
    internal static unsafe void SetLibraryCardPin(apLibraryCard* c, apString* str)
    {
        if (str != null)
        {
            sbyte* ptr = (sbyte*)(void*)((16u <= (uint)((int*)((IntPtr)str + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)str + 12 + 4))[0] : ((IntPtr)str + 12 + 4));
            if (ptr != null)
            {
                uint num = (uint)((int*)((IntPtr)c + 16))[0];
                if (num != 0)
                {
                    free((void*)num);
                }
                ((int*)((IntPtr)c + 16))[0] = 0;
                ((int*)((IntPtr)c + 16))[0] = (int)StringAssign(ptr);
            }
        }
    }

    /// <summary>
    /// Applies the character-pointer steps to the PIN at offset 16; a null str leaves it unchanged.
    /// </summary>
    internal unsafe static void SetLibraryCardPin(apLibraryCard* c, sbyte* str)
    {
        if (str != null)
        {
            uint num = (uint)((int*)((IntPtr)c + 16))[0];
            if (num != 0)
            {
                free((void*)num);
            }
            ((int*)((IntPtr)c + 16))[0] = 0;
            ((int*)((IntPtr)c + 16))[0] = (int)StringAssign(str);
        }
    }

    internal unsafe static sbyte* GetLibraryCardPin(apLibraryCard* c)
    {
        return ((sbyte**)((IntPtr)c + 16))[0];
    }

    /// <summary>
    /// Applies the same steps to the holder name at offset 20.
    /// </summary>
    internal static unsafe void SetLibraryCardHolderName(apLibraryCard* c, apString* str)
    {
        if (str != null)
        {
            sbyte* ptr = (sbyte*)(void*)((16u <= (uint)((int*)((IntPtr)str + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)str + 12 + 4))[0] : ((IntPtr)str + 12 + 4));
            if (ptr != null)
            {
                uint num = (uint)((int*)((IntPtr)c + 20))[0];
                if (num != 0)
                {
                    free((void*)num);
                }
                ((int*)((IntPtr)c + 20))[0] = 0;
                ((int*)((IntPtr)c + 20))[0] = (int)StringAssign(ptr);
            }
        }
    }

    /// <summary>
    /// Applies the character-pointer steps to the holder name at offset 20; a null str leaves it
    /// unchanged.
    /// </summary>
    internal unsafe static void SetLibraryCardHolderName(apLibraryCard* c, sbyte* str)
    {
        if (str != null)
        {
            uint num = (uint)((int*)((IntPtr)c + 20))[0];
            if (num != 0)
            {
                free((void*)num);
            }
            ((int*)((IntPtr)c + 20))[0] = 0;
            ((int*)((IntPtr)c + 20))[0] = (int)StringAssign(str);
        }
    }

    internal unsafe static sbyte* GetLibraryCardHolderName(apLibraryCard* c)
    {
        return ((sbyte**)((IntPtr)c + 20))[0];
    }

    /// <summary>
    /// Parses the apString's text with boolTest into the byte at offset 24. A null str or null text
    /// leaves the flag unchanged.
    /// </summary>
    internal static unsafe void SetLibraryCardActive(apLibraryCard* c, apString* str)
    {
        if (str != null)
        {
            sbyte* buf = (sbyte*)(void*)((16u <= (uint)((int*)((IntPtr)str + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)str + 12 + 4))[0] : ((IntPtr)str + 12 + 4));
            if (buf != null)
            {
                ((bool*)((IntPtr)c + 24))[0] = boolTest(buf);
            }
        }
    }

    internal unsafe static void SetLibraryCardActive(apLibraryCard* c, sbyte* str)
    {
        if (str != null)
        {
            ((bool*)((IntPtr)c + 24))[0] = boolTest(str);
        }
    }

    /// <summary>
    /// Stores the flag as 1 or 0; IsLibraryCardActive treats any non-zero byte as true.
    /// </summary>
    internal static unsafe void SetLibraryCardActive(apLibraryCard* c, [MarshalAs(UnmanagedType.U1)] bool b)
    {
        ((sbyte*)((IntPtr)c + 24))[0] = (b ? ((sbyte)1) : ((sbyte)0));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsLibraryCardActive(apLibraryCard* c)
    {
        return ((uint)((byte*)((IntPtr)c + 24))[0] != 0) ? true : false;
    }

    /// <summary>
    /// Parses the apString's text with boolTest into the verified byte at offset 25. A null str or
    /// null text leaves the flag unchanged.
    /// </summary>
    internal static unsafe void SetLibraryCardVerified(apLibraryCard* c, apString* str)
    {
        if (str != null)
        {
            sbyte* buf = (sbyte*)(void*)((16u <= (uint)((int*)((IntPtr)str + 12 + 24))[0]) ? ((IntPtr*)((IntPtr)str + 12 + 4))[0] : ((IntPtr)str + 12 + 4));
            if (buf != null)
            {
                ((bool*)((IntPtr)c + 25))[0] = boolTest(buf);
            }
        }
    }

    internal unsafe static void SetLibraryCardVerified(apLibraryCard* c, sbyte* str)
    {
        if (str != null)
        {
            ((bool*)((IntPtr)c + 25))[0] = boolTest(str);
        }
    }

    /// <summary>
    /// Stores the verified flag as 1 or 0, which IsLibraryCardVerified tests as any non-zero byte.
    /// </summary>
    internal static unsafe void SetLibraryCardVerified(apLibraryCard* c, [MarshalAs(UnmanagedType.U1)] bool b)
    {
        ((sbyte*)((IntPtr)c + 25))[0] = (b ? ((sbyte)1) : ((sbyte)0));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsLibraryCardVerified(apLibraryCard* c)
    {
        return ((uint)((byte*)((IntPtr)c + 25))[0] != 0) ? true : false;
    }

    /// <summary>
    /// Returns the note pointer at offset 28, one of the four fields IsLibraryCardComplete
    /// requires.
    /// </summary>
    internal static unsafe sbyte* GetLibraryCardNote(apLibraryCard* c)
    {
        return ((sbyte**)((IntPtr)c + 28))[0];
    }

    internal unsafe static void ResetLocaleFacetSlotSix()
    {
        CachedLocaleFacet = null;
    }

    internal unsafe static void ResetCtypeFacetSlotSix()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Replaces the name at offset 12. An existing apString is first passed to DestroyString and deleted,
    /// then a new 40-byte apString built from str by ConstructString takes its place.
    /// </summary>
    internal static unsafe void SetNameValueName(apNameValuePair* c, sbyte* str)
    {
        uint num = (uint)((int*)((IntPtr)c + 12))[0];
        if (num != 0)
        {
            apString* ptr = (apString*)(void*)num;
            DestroyString(ptr);
            delete(ptr);
        }
        apString* ptr2 = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr2 != null)
            {
                value = ConstructString(ptr2, str);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr2);
            }
        }
        ((int*)((IntPtr)c + 12))[0] = (int)value;
    }

    internal unsafe static apString* GetNameValueName(apNameValuePair* c)
    {
        return ((apString**)((IntPtr)c + 12))[0];
    }

    /// <summary>
    /// Applies the same replace-and-rebuild steps as SetNameValueName to the value at offset 16.
    /// </summary>
    internal static unsafe void SetNameValueValue(apNameValuePair* c, sbyte* str)
    {
        uint num = (uint)((int*)((IntPtr)c + 16))[0];
        if (num != 0)
        {
            apString* ptr = (apString*)(void*)num;
            DestroyString(ptr);
            delete(ptr);
        }
        apString* ptr2 = (apString*)@new(40u);
        bool flag = false;
        apString* value;
        try
        {
            if (ptr2 != null)
            {
                value = ConstructString(ptr2, str);
                flag = true;
            }
            else
            {
                value = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr2);
            }
        }
        ((int*)((IntPtr)c + 16))[0] = (int)value;
    }

    internal unsafe static apString* GetNameValueValue(apNameValuePair* c)
    {
        return ((apString**)((IntPtr)c + 16))[0];
    }

    internal static unsafe void ResetLocaleFacetSlotSeven()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetSlotSeven()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Sets the static apNetConnections to 0; no socket is closed by this method.
    /// </summary>
    internal static void ResetNetConnections()
    {
        apNetConnections = 0;
    }

    /// <summary>
    /// Closes the socket at offset 12 when its value is 0 or more, then always stores -1. Because
    /// -1 marks a closed connection, a second call skips closesocket.
    /// </summary>
    internal static unsafe void CloseNetConnection(apNetConnection* c)
    {
        int num = ((int*)((IntPtr)c + 12))[0];
        if (num >= 0)
        {
            closesocket((uint)num);
        }
        ((int*)((IntPtr)c + 12))[0] = -1;
    }

    internal unsafe static int GetNetConnectionSocket(apNetConnection* c)
    {
        return ((int*)((IntPtr)c + 12))[0];
    }

    /// <summary>
    /// Open means the socket value at offset 12 is 0 or more, the same test CloseNetConnection uses
    /// before closing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static
    unsafe bool IsNetConnectionOpen(apNetConnection* c)
    {
        int num;
        if (((int*)((IntPtr)c + 12))[0] >= 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    internal static unsafe void SetNetConnectionHandle(apNetConnection* c, int socket)
    {
        ((int*)((IntPtr)c + 12))[0] = socket;
    }
}
