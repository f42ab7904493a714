/*
 * Reads and writes fields of native paragraph, file-entry, file-list, exception and file-manager
 * records at fixed byte offsets, plus small wrappers over C runtime and locale helpers. Paragraph
 * times are cut to whole milliseconds as they are stored, and each change to text, start or end
 * also refreshes the duration at offset 48 and then calls RecalculateLineStep. File entries form a
 * doubly linked list: the head is at list offset 4, next is at offset 24, previous at 28, and a
 * hidden byte sits at offset 20. Every visibility routine sets or clears that byte across the list
 * and then hands the list to UnlinkHiddenParts. Text is read from apString objects through one
 * layout: if the capacity at offset 24 of the inner data is 16 or more, the characters are behind
 * a pointer at offset 4; otherwise they sit inline from offset 4.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Pulls the character pointer out of the apString (heap pointer when capacity is 16 or more,
    /// inline buffer otherwise) and forwards it to the char overload. A null apString leaves the
    /// paragraph's text untouched instead of clearing it.
    /// </summary>
    internal static unsafe void SetText(apEbookPara* para, apString* buffer)
    {
        std.NativeStringData* str;
        sbyte* text;
        if ((buffer != null))
        {
            str = (std.NativeStringData*)((nint)buffer + 12);
            if ((16U <= (uint)*(int*)((nint)str + 24)))
                text = (sbyte*)*(int*)((nint)str + 4);
            else
                text = (sbyte*)((nint)str + 4);
            if ((text != null))
                SetText(para, text);
        }
        return;
    }

    /// <summary>
    /// Replaces the paragraph's text at offset 16. The old string is destroyed and deleted, and the
    /// slot is zeroed before anything else, so a null or empty buffer leaves the paragraph with no
    /// text. RecalculateLineStep runs on every path, including the cleared one.
    /// </summary>
    internal static unsafe void SetText(apEbookPara* para, sbyte* buffer)
    {
        sbyte* p;
        sbyte* q;
        apString* msgstr;
        int ch_3;
        apString* tmpstr_4;
        apString* old_text;
        old_text = (apString*)*(int*)((nint)para + 16);
        if ((old_text != null))
        {
            DestroyString(old_text);
            delete((void*)old_text);
        }
        *(int*)((nint)para + 16) = 0;
        if ((buffer != null))
        {
            p = buffer;
            // Skips leading bytes below 32, so tabs and line breaks go but spaces stay. For
            // example, "\t\r\nHi" starts at 'H'. Bytes are read unsigned, so characters of 128 and
            // above are never skipped. A buffer of only control bytes leaves p on the terminator.
            if ((*buffer != 0))
            {
                ch_3 = (int)*(byte*)buffer;
                while ((ch_3 < 32))
                {
                    p = (&p[1]);
                    ch_3 = (int)*(byte*)p;
                    if ((ch_3 == 0))
                        break;
                }
            }
            StripTrailingWhiteSpace(p);
            q = p;
            // Walks q to the terminator, so q - p is the trimmed length. A zero length stores no
            // string and the slot stays 0.
            if ((*p != 0))
            {
                do
                {
                    q = (&q[1]);
                } while ((*q != 0));
            }
            if (((nint)q - (nint)p != 0))
            {
                // If ConstructString throws, the 40-byte block is deleted before the exception is
                // rethrown so it does not leak. A failed allocation stores null.
                msgstr = (apString*)@new(40U);
                try
                {
                    if ((msgstr != null))
                    {
                        tmpstr_4 = ConstructString(msgstr, p);
                    }
                    else
                    {
                        tmpstr_4 = null;
                    }
                }
                catch
                {
                    delete((void*)msgstr);
                    throw;
                }
                *(int*)((nint)para + 16) = (int)tmpstr_4;
            }
        }
        RecalculateLineStep(para);
        return;
    }

    internal static unsafe apString* GetText(apEbookPara* para)
    {
        return (apString*)*(int*)((nint)para + 16);
    }

    internal static unsafe void SetStartTime(apEbookPara* para, double t)
    {
        double begin_2;
        // Truncates toward zero to millisecond precision. For example, 1.23456 becomes 1234 and
        // then 1.234, and -1 stays -1. Values beyond about ±2,147,483 seconds do not fit the int
        // cast.
        begin_2 = (((double)(int)(t * 1000d)) / 1000d);
        *(double*)((nint)para + 24) = begin_2;
        // A duration is computed only when start is at least 0, end is above 0 and start is no
        // later than end. For example, start 1.5 and end 4.25 give 2.75. Any other combination,
        // such as an unset end, stores -1.
        if (((begin_2 >= 0d) && (*(double*)((nint)para + 40) > 0d) && (begin_2 <= *(double*)((nint)para + 40))))
        {
            *(double*)((nint)para + 48) = (((double)(int)((*(double*)((nint)para + 40) - begin_2) * 1000d)) / 1000d);
        }
        else
        {
            *(double*)((nint)para + 48) = -1d;
        }
        RecalculateLineStep(para);
        return;
    }

    /// <summary>
    /// Parses the text with atof. A null buffer stores -1, which also forces the duration to -1.
    /// </summary>
    internal static unsafe void SetStartTime(apEbookPara* para, sbyte* buffer)
    {
        if ((buffer != null))
            SetStartTime(para, atof(buffer));
        else
            SetStartTime(para, -1d);
        return;
    }

    internal static unsafe double GetStartTime(apEbookPara* para)
    {
        return *(double*)((nint)para + 24);
    }

    internal static unsafe void SetEndTime(apEbookPara* para, double t)
    {
        double end_2;
        // Same millisecond truncation as SetStartTime. The duration rule is shared, so start and
        // end can be set in either order and the second call produces the final duration.
        end_2 = (((double)(int)(t * 1000d)) / 1000d);
        *(double*)((nint)para + 40) = end_2;
        if (((*(double*)((nint)para + 24) >= 0d) && (end_2 > 0d) && (*(double*)((nint)para + 24) <= end_2)))
        {
            *(double*)((nint)para + 48) = (((double)(int)((end_2 - *(double*)((nint)para + 24)) * 1000d)) / 1000d);
        }
        else
        {
            *(double*)((nint)para + 48) = -1d;
        }
        RecalculateLineStep(para);
        return;
    }

    /// <summary>
    /// Null text means "unset" and stores -1, so the duration becomes -1 until both ends are valid
    /// again.
    /// </summary>
    internal static unsafe void SetEndTime(apEbookPara* para, sbyte* buffer)
    {
        if ((buffer != null))
            SetEndTime(para, atof(buffer));
        else
            SetEndTime(para, -1d);
        return;
    }

    internal static unsafe double GetEndTime(apEbookPara* para)
    {
        return *(double*)((nint)para + 40);
    }

    /// <summary>
    /// Applies the same start/end validity rule as the setters without changing either time. Call
    /// it after changing offsets 24 or 40 by other means, so that the duration and the line step
    /// follow.
    /// </summary>
    internal static unsafe void RecalculateDuration(apEbookPara* para)
    {
        if ((((*(double*)((nint)para + 24) >= 0d) && (*(double*)((nint)para + 40) > 0d) && (*(double*)((nint)para + 24) <= *(double*)((nint)para + 40)))))
            *(double*)((nint)para + 48) = (((double)(int)((*(double*)((nint)para + 40) - *(double*)((nint)para + 24)) * 1000d)) / 1000d);
        else
            *(double*)((nint)para + 48) = -1d;
        RecalculateLineStep(para);
        return;
    }

    internal static unsafe double GetDuration(apEbookPara* para)
    {
        // Truncates the stored duration to milliseconds again on read, so -1 comes back as -1.
        return (((double)(int)(*(double*)((nint)para + 48) * 1000d)) / 1000d);
    }

    internal static unsafe double GetLineStep(apEbookPara* para)
    {
        return *(double*)((nint)para + 56);
    }

    /// <summary>
    /// Gives the time offset of line indx within the paragraph: line step times indx, clamped to
    /// the duration. For example, step 0.5 and indx 4 give 2.0, and with a duration of 1.5 the
    /// result is 1.5. Index 0 or below gives 0 before the clamp. When the duration is -1, every
    /// index yields -1 because 0 is above -1.
    /// </summary>
    internal static unsafe double GetOffsetForIndex(apEbookPara* para, int indx)
    {
        double t;
        double x;
        t = 0d;
        if ((indx > 0))
            t = (*(double*)((nint)para + 56) * indx);
        x = t;
        if ((x > *(double*)((nint)para + 48)))
            x = *(double*)((nint)para + 48);
        return x;
    }

    internal static unsafe void SetFirstLineNumber(apEbookPara* para, int num)
    {
        *(int*)((nint)para + 64) = num;
    }

    internal static unsafe int GetFirstLineNumber(apEbookPara* para)
    {
        return *(int*)((nint)para + 64);
    }

    internal static unsafe void SetLastLineNumber(apEbookPara* para, int num)
    {
        *(int*)((nint)para + 68) = num;
    }

    internal static unsafe int GetLastLineNumber(apEbookPara* para)
    {
        return *(int*)((nint)para + 68);
    }

    internal static unsafe void SetId(apEbookPara* para, int num)
    {
        *(int*)((nint)para + 12) = num;
    }

    internal static unsafe int GetId(apEbookPara* para)
    {
        return *(int*)((nint)para + 12);
    }

    /// <summary>
    /// Current time lives at offset 32 and, unlike start and end, does not touch the duration or
    /// the line step.
    /// </summary>
    internal static unsafe void SetCurrentTime(apEbookPara* para, double t)
    {
        *(double*)((nint)para + 32) = (((double)(int)(t * 1000d)) / 1000d);
        return;
    }

    /// <summary>
    /// Null text resets the current time to 0, not to -1 as the start and end setters do.
    /// </summary>
    internal static unsafe void SetCurrentTime(apEbookPara* para, sbyte* buffer)
    {
        if ((buffer != null))
            *(double*)((nint)para + 32) = (((double)(int)(atof(buffer) * 1000d)) / 1000d);
        else
            *(double*)((nint)para + 32) = 0d;
        return;
    }

    internal static unsafe void ResetCurrentTime(apEbookPara* para)
    {
        *(double*)((nint)para + 32) = 0d;
        return;
    }

    internal static unsafe double GetCurrentTime(apEbookPara* para)
    {
        return *(double*)((nint)para + 32);
    }

    /// <summary>
    /// Extracts the characters from the apString as the other overloads do and appends them through
    /// the char overload. A null line adds nothing.
    /// </summary>
    internal static unsafe void AddLine(apEbookPara* para, apString* line)
    {
        std.NativeStringData* str;
        sbyte* text;
        if ((line != null))
        {
            str = (std.NativeStringData*)((nint)line + 12);
            if ((16U <= (uint)*(int*)((nint)str + 24)))
                text = (sbyte*)*(int*)((nint)str + 4);
            else
                text = (sbyte*)((nint)str + 4);
            if ((text != null))
                AddLine(para, text);
        }
        return;
    }

    /// <summary>
    /// Appends a new apString to the array list at paragraph offset 72. The text is first copied
    /// into a malloc buffer of length plus one, so trailing-space stripping works on the copy and
    /// not on the caller's buffer. The copy is freed afterwards.
    /// </summary>
    internal static unsafe void AddLine(apEbookPara* para, sbyte* line)
    {
        sbyte* p;
        sbyte* src;
        sbyte ch;
        apString* tmpstr;
        sbyte* msgstr;
        sbyte* content;
        nint cmp;
        apString* lineString;
        std.NativeStringData* str;
        if ((line != null))
        {
            p = line;
            if ((*line != 0))
            {
                do
                {
                    p = (&p[1]);
                } while ((*p != 0));
            }
            msgstr = (sbyte*)malloc((uint)((nint)p - (nint)line + 1));
            src = line;
            // The copy loop uses the distance between the two buffers as an offset. Each source
            // byte, including the final terminator, is written to the same position in msgstr.
            cmp = (nint)msgstr - (nint)line;
            do
            {
                ch = *src;
                *(sbyte*)(cmp + (nint)src) = ch;
                src = (&src[1]);
            } while ((ch != 0));
            StripTrailingWhiteSpace(msgstr);
            tmpstr = (apString*)@new(40U);
            // Deletes the 40-byte block and rethrows if the string constructor throws.
            try
            {
                if ((tmpstr != null))
                {
                    lineString = ConstructString(tmpstr, msgstr);
                }
                else
                {
                    lineString = null;
                }
            }
            catch
            {
                delete((void*)tmpstr);
                throw;
            }
            // The string is appended only when it was built and its character pointer is non-null.
            if ((lineString != null))
            {
                str = (std.NativeStringData*)((nint)lineString + 12);
                if ((16U <= (uint)*(int*)((nint)str + 24)))
                    content = (sbyte*)*(int*)((nint)str + 4);
                else
                    content = (sbyte*)((nint)str + 4);
                if ((content != null))
                    AppendArrayItem((apArrayList*)*(int*)((nint)para + 72), (apObject*)lineString);
            }
            if ((msgstr != null))
                free((void*)msgstr);
        }
        return;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ContainsLine(apEbookPara* para, int number)
    {
        bool rstate;
        rstate = false;
        if ((((*(int*)((nint)para + 64) <= number) && (number <= *(int*)((nint)para + 68)))))
            rstate = true;
        return rstate;
    }

    /// <summary>
    /// Drops the cached locale facet pointer. The Level, Value and Mark variants below do exactly
    /// the same.
    /// </summary>
    internal static unsafe void ResetLocaleFacet()
    {
        CachedLocaleFacet = null;
        return;
    }

    internal static unsafe void ResetCtypeFacet()
    {
        CachedCtypeFacet = null;
        return;
    }

    /// <summary>
    /// The error code is at offset 12 and the subcode at offset 16 of the exception record.
    /// </summary>
    internal static unsafe int GetErrorCode(apException* except)
    {
        return *(int*)((nint)except + 12);
    }

    internal static unsafe int GetErrorSubcode(apException* except)
    {
        return *(int*)((nint)except + 16);
    }

    internal static unsafe void ResetLocaleFacetValue()
    {
        CachedLocaleFacet = null;
        return;
    }

    internal static unsafe void ResetCtypeFacetValue()
    {
        CachedCtypeFacet = null;
        return;
    }

    /// <summary>
    /// Releases the entry's name buffer, held at offset 0, with free when it is set.
    /// </summary>
    internal static unsafe void FreeName(apFileEntryType* entry)
    {
        uint old_fname;
        old_fname = (uint)*(int*)entry;
        if ((old_fname != 0U))
            free((void*)old_fname);
        return;
    }

    internal static unsafe sbyte* GetName(apFileEntryType* entry)
    {
        return (sbyte*)*(int*)entry;
    }

    internal static unsafe int GetSize(apFileEntryType* entry)
    {
        return *(int*)((nint)entry + 12);
    }

    /// <summary>
    /// Counts 1024-byte blocks, rounding any size up by one whole block. For example, size 0 gives
    /// 1, 1023 gives 1, 1024 gives 2 and 3000 gives 3.
    /// </summary>
    internal static unsafe int GetBlockCount(apFileEntryType* entry)
    {
        return *(int*)((nint)entry + 12) / 1024 + 1;
    }

    internal static unsafe int GetBookNumber(apFileEntryType* entry)
    {
        return *(int*)((nint)entry + 4);
    }

    internal static unsafe int GetSequenceNumber(apFileEntryType* entry)
    {
        return *(int*)((nint)entry + 8);
    }

    /// <summary>
    /// Each of the type tests below compares the int type code at entry offset 16 with one value:
    /// 1, 2, 3, 4, 5, 6, 9, 8 and 7 in order.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsAudioPartFile(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 1) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsProfileFile(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 2) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPictureFile(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 3) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTypeFour(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 4) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTextFile(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 5) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTypeSix(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 6) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTypeNine(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 9) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsTypeEight(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 8) ? 1 : 0) != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOtherFile(apFileEntryType* entry)
    {
        return ((byte)((*(int*)((nint)entry + 16) == 7) ? 1 : 0) != 0);
    }

    /// <summary>
    /// The hidden flag is a single byte at offset 20. CountVisibleBlocks, CountBlocksForBook and
    /// the visibility routines all read or write that byte.
    /// </summary>
    internal static unsafe void SetHidden(apFileEntryType* entry, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool state)
    {
        *(bool*)((nint)entry + 20) = state;
        return;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsHidden(apFileEntryType* entry)
    {
        return *(byte*)((nint)entry + 20) != 0;
    }

    internal static unsafe void ResetLocaleFacetLevel()
    {
        CachedLocaleFacet = null;
        return;
    }

    internal static unsafe void ResetCtypeFacetLevel()
    {
        CachedCtypeFacet = null;
        return;
    }

    internal static unsafe sbyte* FindLastChar(sbyte* _Str, int _Ch)
    {
        return strrchr(_Str, _Ch);
    }

    /// <summary>
    /// Walks the entries from the head, reading each next link before the entry is deleted so the
    /// walk can continue. It frees each entry's name, then frees the list's own name at offset 0.
    /// The head and name slots keep their old values, so the list must not be walked again
    /// afterwards.
    /// </summary>
    internal static unsafe void FreeFileList(apFileListType* filelist)
    {
        sbyte* fname;
        apFileEntryType* ptr;
        apFileEntryType* next;
        ptr = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((ptr != null))
        {
            do
            {
                next = (apFileEntryType*)*(int*)((nint)ptr + 24);
                fname = (sbyte*)*(int*)ptr;
                if ((fname != null))
                    free((void*)fname);
                delete((void*)ptr);
                ptr = next;
            } while ((next != null));
        }
        fname = (sbyte*)*(int*)filelist;
        if ((fname != null))
            free((void*)fname);
        return;
    }

    /// <summary>
    /// Frees the entry's name, then deletes the entry itself only when the low bit of is_delete is
    /// set. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* ReleaseFileEntry(apFileEntryType* file, uint is_delete)
    {
        sbyte* fname;
        fname = (sbyte*)*(int*)file;
        if ((fname != null))
            free((void*)fname);
        if (((is_delete & 1U) != 0U))
            delete((void*)file);
        return (void*)file;
    }

    /// <summary>
    /// Passes the path characters of a non-null apString to AddFileFromPath.
    /// </summary>
    internal static unsafe void AddFile(apFileListType* filelist, apString* pathname)
    {
        std.NativeStringData* str;
        sbyte* p;
        if ((pathname != null))
        {
            str = (std.NativeStringData*)((nint)pathname + 12);
            if ((16U <= (uint)*(int*)((nint)str + 24)))
                p = (sbyte*)*(int*)((nint)str + 4);
            else
                p = (sbyte*)((nint)str + 4);
            AddFileFromPath(filelist, p);
        }
    }

    /// <summary>
    /// Prepends newfile: it becomes the head, the old head's previous link (offset 28) points back
    /// to it, and its next link (offset 24) points to the old head. On an empty list only the head
    /// is set. Every walk stops on a null next link, so a new entry's next field should already be
    /// null.
    /// </summary>
    internal static unsafe void AddFile(apFileListType* filelist, apFileEntryType* newfile)
    {
        apFileEntryType* file;
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file == null))
        {
            *(int*)((nint)filelist + 4) = (int)newfile;
            return;
        }
        *(int*)((nint)filelist + 4) = (int)newfile;
        *(int*)((nint)file + 28) = (int)newfile;
        *(int*)((nint)newfile + 24) = (int)file;
        return;
    }

    internal static unsafe sbyte* GetFileListName(apFileListType* filelist)
    {
        return (sbyte*)*(int*)filelist;
    }

    /// <summary>
    /// Sums the block counts of entries whose hidden byte is 0, using the GetBlockCount formula.
    /// For example, visible sizes of 500 and 2048 give 1 + 3 = 4.
    /// </summary>
    internal static unsafe int CountVisibleBlocks(apFileListType* filelist)
    {
        apFileEntryType* file;
        int pnum;
        pnum = 0;
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file != null))
        {
            do
            {
                if ((*(byte*)((nint)file + 20) == 0))
                    pnum = *(int*)((nint)file + 12) / 1024 + pnum + 1;
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        return pnum;
    }

    /// <summary>
    /// The book number is parsed with atoi from the string object pointed to by profile offset 12.
    /// Only visible entries with that number at entry offset 4 are counted.
    /// </summary>
    internal static unsafe int CountBlocksForBook(apFileListType* filelist, apProfile* book)
    {
        apFileEntryType* file;
        int pnum;
        std.NativeStringData* file_148;
        sbyte* text;
        int num;
        file_148 = (std.NativeStringData*)(*(int*)((nint)book + 12) + 12);
        if ((16U <= (uint)*(int*)((nint)file_148 + 24)))
            text = (sbyte*)*(int*)((nint)file_148 + 4);
        else
            text = (sbyte*)((nint)file_148 + 4);
        num = atoi(text);
        pnum = 0;
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file != null))
        {
            do
            {
                if ((*(int*)((nint)file + 4) == num) && (*(byte*)((nint)file + 20) == 0))
                {
                    pnum = *(int*)((nint)file + 12) / 1024 + pnum + 1;
                }
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        return pnum;
    }

    /// <summary>
    /// Scans part indices from the profile's current index (offset 104) up to but not including the
    /// total (offset 64). It returns the first index that IsPartSpooled reports as not spooled. The
    /// result is -1 when the book is null, when the current index is already at or past the total,
    /// or when every remaining part is spooled. For example, with current 3, total 6, and parts 3
    /// and 4 spooled, the result is 5.
    /// </summary>
    internal static unsafe int FindFreeIndex(apFileListType* filelist, apProfile* book)
    {
        int total;
        int current;
        int current_page;
        current_page = -1;
        if ((book != null))
        {
            total = *(int*)((nint)book + 64);
            current = *(int*)((nint)book + 104);
            if ((current < total))
            {
                while ((current_page < 0))
                {
                    if ((!IsPartSpooled(filelist, book, current)))
                    {
                        current_page = current;
                    }
                    current = current + 1;
                    if ((current >= total))
                        break;
                }
            }
        }
        return current_page;
    }

    /// <summary>
    /// Returns the double at offset 16 of the part at the first unspooled index, less the double at
    /// offset 32 of the part at the current index. The parts come from the list at profile offset
    /// 88. When nothing is free, the last index (total minus one) is used instead.
    /// </summary>
    internal static unsafe double GetPartDuration(apFileListType* filelist, apProfile* book)
    {
        int n;
        uint tmp;
        double era_start;
        apAudioPart* part;
        apAudioPart* start;
        int current_time;
        current_time = *(int*)((nint)book + 104);
        n = FindFreeIndex(filelist, book);
        if ((n < 0))
        {
            n = *(int*)((nint)book + 64) - 1;
        }
        start = null;
        if ((current_time >= 0))
        {
            tmp = (uint)*(int*)((nint)book + 88);
            if ((tmp != 0U))
            {
                start = (apAudioPart*)GetArrayItem((apArrayList*)tmp, current_time);
            }
        }
        // A missing current part makes the subtracted value 0. A missing target part makes the
        // whole result 0.
        era_start = (start != null) ? *(double*)((nint)start + 32) : 0.0;
        part = null;
        if ((n >= 0))
        {
            tmp = (uint)*(int*)((nint)book + 88);
            if ((tmp != 0U))
            {
                part = (apAudioPart*)GetArrayItem((apArrayList*)tmp, n);
            }
        }
        return (part != null) ? *(double*)((nint)part + 16) - era_start : 0.0;
    }

    /// <summary>
    /// Marks every entry hidden, then lets UnlinkHiddenParts act on the list.
    /// </summary>
    internal static unsafe void HideAllFiles(apFileListType* filelist)
    {
        apFileEntryType* file;
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file != null))
        {
            do
            {
                *(sbyte*)((nint)file + 20) = 1;
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        UnlinkHiddenParts(filelist);
        return;
    }

    /// <summary>
    /// Parses the book number to keep from the apString with atoi. A null string or null text
    /// leaves -1, which disables the keep pass in the int overload.
    /// </summary>
    internal static unsafe void ApplyBookmarks(apFileListType* filelist, apBookmarkSet* bookmarks, apString* keepNolot)
    {
        int num;
        std.NativeStringData* file_181;
        sbyte* text;
        num = -1;
        if ((keepNolot != null))
        {
            file_181 = (std.NativeStringData*)((nint)keepNolot + 12);
            if ((16U <= (uint)*(int*)((nint)file_181 + 24)))
                text = (sbyte*)*(int*)((nint)file_181 + 4);
            else
                text = (sbyte*)((nint)file_181 + 4);
            if ((text != null))
                num = atoi(text);
        }
        ApplyBookmarks(filelist, bookmarks, num);
        return;
    }

    /// <summary>
    /// Rebuilds visibility in four passes over the list. First it hides everything. Then it shows
    /// entries of the kept book number when that number is 0 or more, and shows entries whose book
    /// number matches any bookmark. Finally it always shows entries with type code 2 or 7. The
    /// result goes to UnlinkHiddenParts.
    /// </summary>
    internal static unsafe void ApplyBookmarks(apFileListType* filelist, apBookmarkSet* bookmarks, int keepNolot)
    {
        int index;
        int total;
        int nolot;
        int type;
        apFileEntryType* file;
        std.NativeStringData* file_182;
        sbyte* text;
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file != null))
        {
            do
            {
                *(sbyte*)((nint)file + 20) = 1;
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        if ((keepNolot >= 0))
        {
            file = (apFileEntryType*)*(int*)((nint)filelist + 4);
            if ((file != null))
            {
                do
                {
                    if ((*(int*)((nint)file + 4) == keepNolot))
                    {
                        *(sbyte*)((nint)file + 20) = 0;
                    }
                    file = (apFileEntryType*)*(int*)((nint)file + 24);
                } while ((file != null));
            }
        }
        if ((bookmarks != null))
        {
            index = 0;
            // The bookmark count at offset 12 is re-read after each step, so the loop runs until
            // the index reaches the current count.
            total = *(int*)((nint)bookmarks + 12);
            if ((0 < total))
            {
                do
                {
                    apBookmark* bookmark;
                    if ((index >= 0) && (index < total))
                    {
                        _arraypart* array;
                        uint i;
                        // Bookmarks sit in a singly linked chain of array parts starting at offset
                        // 24. Each lookup steps index links from the start, so bookmark k costs k
                        // hops.
                        array = (_arraypart*)*(int*)((nint)bookmarks + 24);
                        if ((0 < index))
                        {
                            i = (uint)index;
                            do
                            {
                                array = (_arraypart*)*(int*)((nint)array + 4);
                                i = i - 1U;
                            } while ((i > 0U));
                        }
                        bookmark = (apBookmark*)*(int*)array;
                    }
                    else
                    {
                        bookmark = null;
                    }
                    // The bookmark's number is parsed with atoi from the string object pointed to
                    // at bookmark offset 32.
                    file_182 = (std.NativeStringData*)(*(int*)((nint)bookmark + 32) + 12);
                    if ((16U <= (uint)*(int*)((nint)file_182 + 24)))
                        text = (sbyte*)*(int*)((nint)file_182 + 4);
                    else
                        text = (sbyte*)((nint)file_182 + 4);
                    nolot = atoi(text);
                    file = (apFileEntryType*)*(int*)((nint)filelist + 4);
                    if ((file != null))
                    {
                        do
                        {
                            if ((*(int*)((nint)file + 4) == nolot))
                            {
                                *(sbyte*)((nint)file + 20) = 0;
                            }
                            file = (apFileEntryType*)*(int*)((nint)file + 24);
                        } while ((file != null));
                    }
                    index = index + 1;
                    total = *(int*)((nint)bookmarks + 12);
                } while ((index < total));
            }
        }
        // This pass runs after the bookmark passes, so entries with type codes 2 and 7 end up
        // visible whatever the bookmarks say.
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file != null))
        {
            do
            {
                type = *(int*)((nint)file + 16);
                if (((byte)((type == 2) ? 1 : 0) != 0))
                {
                    *(sbyte*)((nint)file + 20) = 0;
                }
                if (((byte)((type == 7) ? 1 : 0) != 0))
                {
                    *(sbyte*)((nint)file + 20) = 0;
                }
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        UnlinkHiddenParts(filelist);
        return;
    }

    /// <summary>
    /// Hides only entries with type code 2 or 7 and leaves every other hidden flag as it was.
    /// </summary>
    internal static unsafe void HideSpecialFiles(apFileListType* filelist)
    {
        apFileEntryType* file;
        int type;
        file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        if ((file != null))
        {
            do
            {
                type = *(int*)((nint)file + 16);
                if (((byte)((type == 2) ? 1 : 0) != 0))
                {
                    *(sbyte*)((nint)file + 20) = 1;
                }
                if (((byte)((type == 7) ? 1 : 0) != 0))
                {
                    *(sbyte*)((nint)file + 20) = 1;
                }
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        UnlinkHiddenParts(filelist);
    }

    /// <summary>
    /// Hides the audio entries (type code 1) of this profile's book that fall outside a window of
    /// part indices. The window is as wide as the number of such entries, and it is placed at their
    /// lowest part index unless the current index lies outside it. This routine only ever hides
    /// entries and never shows them.
    /// </summary>
    internal static unsafe void UpdateFileVisibility(apFileListType* filelist, apProfile* book)
    {
        int n;
        int nolot;
        int total;
        int num;
        int last;
        apFileEntryType* file;
        apFileEntryType* hit_first;
        std.NativeStringData* file_185;
        sbyte* text;
        num = 0;
        total = *(int*)((nint)book + 64);
        // Nothing changes when FindFreeIndex finds no unspooled part, so visibility is kept once
        // every remaining part is spooled.
        if ((FindFreeIndex(filelist, book) < 0))
            return;
        file_185 = (std.NativeStringData*)(*(int*)((nint)book + 12) + 12);
        if ((16U <= (uint)*(int*)((nint)file_185 + 24)))
            text = (sbyte*)*(int*)((nint)file_185 + 4);
        else
            text = (sbyte*)((nint)file_185 + 4);
        nolot = atoi(text);
        hit_first = (apFileEntryType*)*(int*)((nint)filelist + 4);
        file = hit_first;
        if ((file != null))
        {
            do
            {
                // First pass: counts the matching audio entries in num and lowers total to the
                // smallest part index found with FindPartIndexOfSequence, using each entry's
                // sequence number at offset 8.
                if ((((byte)((*(int*)((nint)file + 16) == 1) ? 1 : 0) != 0)) && (*(int*)((nint)file + 4) == nolot))
                {
                    num = num + 1;
                    n = FindPartIndexOfSequence(book, (uint)*(int*)((nint)file + 8));
                    if ((n < total))
                        total = n;
                }
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        n = *(int*)((nint)book + 104);
        // If the current index lies outside the window from total to total+num-1, the window is
        // moved to start at the current index. For example, entries at indices 4, 5 and 6 with
        // current 5 keep the window 4 to 6, while current 8 moves it to 8 to 10.
        if (((n < total) || (n > ((num + total) - 1))))
        {
            total = n;
        }
        last = ((num + total) - 1);
        file = hit_first;
        if ((file != null))
        {
            do
            {
                // Second pass: each matching audio entry whose part index lies outside the window
                // has its hidden byte set.
                if ((((byte)((*(int*)((nint)file + 16) == 1) ? 1 : 0) != 0)) && (*(int*)((nint)file + 4) == nolot))
                {
                    n = FindPartIndexOfSequence(book, (uint)*(int*)((nint)file + 8));
                    if (((n < total) || (n > last)))
                    {
                        *(sbyte*)((nint)file + 20) = 1;
                    }
                }
                file = (apFileEntryType*)*(int*)((nint)file + 24);
            } while ((file != null));
        }
        UnlinkHiddenParts(filelist);
        return;
    }

    internal static unsafe void ResetLocaleFacetMark()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetMark()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Builds the mutex in place and returns the same pointer so the call can be chained.
    /// </summary>
    internal static unsafe std._Mutex* InitializeMutex(std._Mutex* mutex)
    {
        ConstructMutex(mutex);
        return mutex;
    }

    internal static unsafe sbyte* FindFirstChar(sbyte* _Str, int _Ch)
    {
        return strchr(_Str, _Ch);
    }

    /// <summary>
    /// Turns -1 into 0 and returns any other value unchanged.
    /// </summary>
    internal static unsafe int NormalizeMetaValue(int* _Meta)
    {
        int value;
        int result;
        value = *_Meta;
        if ((value == -1))
            result = 0;
        else
            result = value;
        return result;
    }

    internal static unsafe std._Iterator_base* ResetIterator(std._Iterator_base* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    internal static unsafe std.locale.LocaleId* SetLocaleId(std.locale.LocaleId* id, uint _Val)
    {
        *(int*)id = (int)_Val;
        return id;
    }

    /// <summary>
    /// Lazily gives a locale id a process-wide number using double-checked locking. A zero id is
    /// tested without the lock and again after LockitCtor, so two threads racing here cannot both
    /// take a counter value. Ids start at one past the counter's current value.
    /// </summary>
    internal static unsafe uint GetOrCreateLocaleId(std.locale.LocaleId* id)
    {
        int lockKind;
        bool locked;
        if ((*(int*)id == 0))
        {
            lockKind = 0;
            locked = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                // The lock is taken inside a finally block so acquisition completes even if the
                // thread is interrupted. The locked flag then tells the outer finally whether
                // LockitDtor must run.
                try
                {
                }
                finally
                {
                    LockitCtor(lockKind);
                    locked = true;
                }
                if ((*(int*)id == 0))
                {
                    *LocaleIdCounter = *LocaleIdCounter + 1;
                    *(int*)id = *LocaleIdCounter;
                }
            }
            finally
            {
                if ((locked))
                    LockitDtor(lockKind);
            }
        }
        return (uint)*(int*)id;
    }

    internal static unsafe void ReleaseFacet(std.locale.facet* facet)
    {
        DecrementFacetReference(facet);
    }

    /// <summary>
    /// Stores the result of InitLocale in the locale's first field and raises the reference count
    /// on the global locale.
    /// </summary>
    internal static unsafe std.locale* InitializeLocale(std.locale* locale)
    {
        *(int*)locale = (int)InitLocale();
        IncrementFacetReference((std.locale.facet*)GetGlobalLocale());
        return locale;
    }

    /// <summary>
    /// Fills an empty facet slot with a new 24-byte char converter. An occupied slot or a null slot
    /// pointer is left alone. If construction throws, the memory is deleted and the exception
    /// rethrown. The return value is 2 on every path.
    /// </summary>
    internal static unsafe uint EnsureFacet(std.locale.facet** _Ppf)
    {
        std.CharConverter* converter;
        std.CharConverter* created;
        if ((_Ppf != null) && (*(int*)_Ppf == 0))
        {
            converter = (std.CharConverter*)@new(24U);
            try
            {
                if ((converter != null))
                    created = ConstructCharConverter(converter, 0, false, 0U);
                else
                    created = null;
            }
            catch
            {
                delete((void*)converter);
                throw;
            }
            *(int*)_Ppf = (int)created;
        }
        return 2U;
    }

    internal static unsafe void SetState(std.ios_base* stream, int _State)
    {
        SetState(stream, _State, false);
    }

    /// <summary>
    /// Reads the stream state word at offset 8.
    /// </summary>
    internal static unsafe int GetState(std.ios_base* stream)
    {
        return *(int*)((nint)stream + 8);
    }

    /// <summary>
    /// Zeroes the stream fields, stores the fixed values 513 and 6 at offsets 16 and 20, and clears
    /// the state. It then attaches a newly allocated 4-byte locale at offset 36. A failed
    /// allocation leaves that slot null.
    /// </summary>
    internal static unsafe void InitializeStream(std.ios_base* stream)
    {
        std.locale* loc;
        std.locale* created;
        *(int*)((nint)stream + 36) = 0;
        *(int*)((nint)stream + 12) = 0;
        *(int*)((nint)stream + 16) = 513;
        *(int*)((nint)stream + 20) = 6;
        *(int*)((nint)stream + 24) = 0;
        *(int*)((nint)stream + 28) = 0;
        *(int*)((nint)stream + 32) = 0;
        SetState(stream, 0, false);
        loc = (std.locale*)@new(4U);
        if ((loc != null))
            created = InitializeLocale(loc);
        else
            created = null;
        *(int*)((nint)stream + 36) = (int)created;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReadByte(sbyte* _Byte, _iobuf* _File)
    {
        // fgetc returns -1 at end of file or on error. The byte is then left untouched and false
        // is returned.
        int ch;
        ch = fgetc(_File);
        if ((ch == -1))
            return false;
        *_Byte = (sbyte)ch;
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WriteByte(sbyte _Byte, _iobuf* _File)
    {
        // fputc returns -1 (EOF) on failure, so any other result counts as success.
        return (fputc(_Byte, _File) != -1);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UnreadByte(sbyte* _Byte, _iobuf* _File)
    {
        // The byte is widened as unsigned, so a stored 0xFF goes to ungetc as 255 rather than as
        // -1, which would look like EOF.
        return (ungetc((byte)*_Byte, _File) != -1);
    }

    /// <summary>
    /// Extracts the name's characters with the usual inline/heap rule and forwards them to
    /// LoadIndexFile. The name must not be null, because it is dereferenced without a check.
    /// </summary>
    internal static unsafe apIndex* LoadIndex(apFileManager* manager, apString* name)
    {
        std.NativeStringData* str;
        sbyte* text;
        str = (std.NativeStringData*)((nint)name + 12);
        if ((16U <= (uint)*(int*)((nint)str + 24)))
            text = (sbyte*)*(int*)((nint)str + 4);
        else
            text = (sbyte*)((nint)str + 4);
        return LoadIndexFile(manager, text);
    }

    /// <summary>
    /// Same extraction as LoadIndex, forwarded to the char overload of LoadProfile. A null name is
    /// not checked.
    /// </summary>
    internal static unsafe apProfile* LoadProfile(apFileManager* manager, apString* name)
    {
        std.NativeStringData* str;
        sbyte* text;
        str = (std.NativeStringData*)((nint)name + 12);
        if ((16U <= (uint)*(int*)((nint)str + 24)))
            text = (sbyte*)*(int*)((nint)str + 4);
        else
            text = (sbyte*)((nint)str + 4);
        return LoadProfile(manager, text);
    }

    /// <summary>
    /// Looks up the illustration at position number in the list at profile offset 96. A negative
    /// number or a missing list passes a null illustration to the three-argument overload.
    /// </summary>
    internal static unsafe apString* GetIllustrationFileName(apFileManager* manager, apProfile* profile, int number)
    {
        uint illustrations;
        apIllustration* illustration;
        illustration = null;
        if ((number >= 0))
        {
            illustrations = (uint)*(int*)((nint)profile + 96);
            if ((illustrations != 0U))
                illustration = (apIllustration*)GetArrayItem((apArrayList*)illustrations, number);
        }
        return GetIllustrationFileName(manager, profile, illustration);
    }

    /// <summary>
    /// Picks the illustration that FindIllustrationAt finds for the time stored at profile offset
    /// 120.
    /// </summary>
    internal static unsafe apString* GetIllustrationFileName(apFileManager* manager, apProfile* profile)
    {
        apIllustration* illustration;
        illustration = FindIllustrationAt(profile, *(double*)((nint)profile + 120));
        return GetIllustrationFileName(manager, profile, illustration);
    }

    internal static unsafe apString* GetCurrentPartFileName(apFileManager* manager, apProfile* profile)
    {
        return GetCurrentPartFileName(manager, profile, -1);
    }

    internal static unsafe apString* GetAdvertFileName(apFileManager* manager, apAdSet* adSet, int sequenceNumber)
    {
        return GetAdvertFileName(manager, adSet, sequenceNumber, true);
    }

    /// <summary>
    /// The manager keeps two byte flags: a ready flag at offset 16 and a signaled flag at offset
    /// 17.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsReady(apFileManager* manager)
    {
        return *(byte*)((nint)manager + 16) != 0;
    }

    internal static unsafe void SetReady(apFileManager* manager, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool state)
    {
        *(bool*)((nint)manager + 16) = state;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSignaled(apFileManager* manager)
    {
        return *(byte*)((nint)manager + 17) != 0;
    }

    internal static unsafe void SetSignaled(apFileManager* manager, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool state)
    {
        *(bool*)((nint)manager + 17) = state;
    }

    internal static unsafe void SetPendingIndex(apFileManager* manager, int index)
    {
        *(int*)((nint)manager + 20) = index;
    }

    internal static unsafe void SetPendingProfile(apFileManager* manager, apProfile* profile)
    {
        *(int*)((nint)manager + 24) = (int)profile;
    }

    /// <summary>
    /// Sets the signaled flag and then sets the event whose handle is stored at offset 28, so the
    /// flag is already set when the event fires.
    /// </summary>
    internal static unsafe void Signal(apFileManager* manager)
    {
        *(sbyte*)((nint)manager + 17) = 1;
        SetEvent((void*)*(int*)((nint)manager + 28));
    }

    /// <summary>
    /// Stores the profile at offset 24 and the index at offset 20 first, then raises the signaled
    /// flag and the event. The request is therefore in place before the signal goes out.
    /// </summary>
    internal static unsafe void RequestProfile(apFileManager* manager, apProfile* profile, int index)
    {
        *(int*)((nint)manager + 24) = (int)profile;
        *(int*)((nint)manager + 20) = index;
        *(sbyte*)((nint)manager + 17) = 1;
        SetEvent((void*)*(int*)((nint)manager + 28));
    }

    /// <summary>
    /// The size given to strcpy_s is the source length plus its terminator, so the destination must
    /// hold at least that many bytes. CopyStringChecked below does the same.
    /// </summary>
    internal static unsafe void CopyString(sbyte* source, sbyte* destination)
    {
        sbyte* p;
        uint size;
        p = source;
        if ((*source != 0))
        {
            do
            {
                p = (&p[1]);
            } while ((*p != 0));
        }
        size = (uint)((nint)p - (nint)source) + 1U;
        strcpy_s(destination, size, source);
    }

    internal static unsafe void CopyStringChecked(sbyte* source, sbyte* destination)
    {
        sbyte* p;
        uint size;
        p = source;
        if ((*source != 0))
        {
            do
            {
                p = (&p[1]);
            } while ((*p != 0));
        }
        size = (uint)((nint)p - (nint)source) + 1U;
        strcpy_s(destination, size, source);
    }

    /// <summary>
    /// Acts only when an FTP manager is attached at offset 32. If the int at its offset 20 is
    /// nonzero, AbortFtpTransfer is called at once. Otherwise the int at offset 24 is set to 1
    /// instead.
    /// </summary>
    internal static unsafe void CancelFtpTransfer(apFileManager* manager)
    {
        apFtpManager* ftp;
        ftp = (apFtpManager*)*(int*)((nint)manager + 32);
        if ((ftp != null))
        {
            if ((*(int*)((nint)ftp + 20) != 0))
                AbortFtpTransfer(ftp, 1);
            else
                *(int*)((nint)ftp + 24) = 1;
        }
    }
}
