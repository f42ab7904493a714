/*
 * Accessors and small helpers that read and write native records through fixed byte offsets:
 * bookmarks, bookmark sets, a drag object, ebooks, chapters, pages and paragraphs. String fields
 * hold apString pointers whose characters are found either inline or behind a pointer, depending
 * on a capacity word. The string setters allocate a 40-byte block, build a copy with
 * ConstructString and store it in the slot. A bookmark set keeps a singly linked list of 8-byte
 * nodes, newest first, plus a count that the search walk relies on. Chapter and page times are
 * truncated to whole milliseconds, and -1 marks an unset or rejected value, which the validity
 * checks then treat as invalid.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Replaces the title at offset 36 with a new copy of the buffer text. A null buffer is passed
    /// straight to ConstructString, and a failed allocation stores a null title.
    /// </summary>
    internal static unsafe void SetTitleText(apBookmark* c, sbyte* buffer)
    {
        apString* s = null;
        bool releaseOnFail2 = false;
        apString* t = (apString*)@new(40U);
        // releaseOnFail2 becomes true on both normal paths, so the finally block deletes the fresh
        // 40-byte block only when ConstructString throws before the flag is set; the exception
        // still propagates and the old title is left in place.
        try
        {
            if (t == (apString*)null)
            {
                s = (apString*)null;
                releaseOnFail2 = true;
            }
            else
            {
                s = ConstructString(t, buffer);
                releaseOnFail2 = true;
            }
        }
        finally
        {
            if (!releaseOnFail2)
            {
                delete((void*)t);
            }
        }

        // The old title is handed to FreeString by the address of its slot, and only then is the
        // new pointer written, so the title is swapped only after the copy has been built.
        FreeString((nint)c + 36);
        *(apString**)((byte*)c + 36) = s;
    }

    internal static unsafe apString* GetTitleText(apBookmark* c)
    {
        return *(apString**)((byte*)c + 36);
    }

    /// <summary>
    /// Copies the text of a freshly created timestamp string into the snippet, then destroys and
    /// deletes the temporary; if CreateTimestampString returns null the snippet is left unchanged.
    /// </summary>
    internal static unsafe void SetSnippetFromTimestamp(apBookmark* c)
    {
        apString* temporary = CreateTimestampString();
        if (temporary != null)
        {
            // The string data starts at offset 12. When the word at data offset 24 is 16 or more,
            // the characters live behind a pointer at data offset 4; otherwise they are stored
            // inline starting at data offset 4. The same test is repeated wherever text is read
            // from an apString below.
            NativeStringData* data = (NativeStringData*)((byte*)temporary + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            // The snippet gets its own copy of the text, so deleting the temporary right after is
            // allowed.
            SetSnippetFromText(c, text);
            DestroyString(temporary);
            delete((void*)temporary);
        }
    }

    /// <summary>
    /// Takes the characters out of an apString and forwards them to SetSnippetFromText; a null
    /// apString leaves the snippet as it is.
    /// </summary>
    internal static unsafe void SetSnippetFromString(apBookmark* c, apString* buffer)
    {
        if (buffer != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)buffer + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            SetSnippetFromText(c, text);
        }
    }

    /// <summary>
    /// Replaces the snippet at offset 40 with a copy of the text. A null buffer leaves the existing
    /// snippet untouched rather than clearing it.
    /// </summary>
    internal static unsafe void SetSnippetFromText(apBookmark* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            // The old snippet is destroyed and the slot is nulled before the copy is built, so if
            // ConstructString throws the bookmark holds null rather than a pointer to freed
            // memory.
            apString* old = *(apString**)((byte*)c + 40);
            if (old != null)
            {
                DestroyString(old);
                delete((void*)old);
            }

            *(apString**)((byte*)c + 40) = null;

            apString* id = null;
            bool releaseOnFail2 = false;
            apString* t = (apString*)@new(40U);
            try
            {
                if (t == (apString*)null)
                {
                    id = (apString*)null;
                    releaseOnFail2 = true;
                }
                else
                {
                    id = ConstructString(t, buffer);
                    releaseOnFail2 = true;
                }
            }
            finally
            {
                if (!releaseOnFail2)
                {
                    delete((void*)t);
                }
            }

            *(apString**)((byte*)c + 40) = id;
        }
    }

    /// <summary>
    /// The returned pointer stays owned by the bookmark; the next snippet set destroys it, so
    /// callers must not keep it across that call.
    /// </summary>
    internal static unsafe apString* GetSnippet(apBookmark* c)
    {
        return *(apString**)((byte*)c + 40);
    }

    /// <summary>
    /// Returns true only when title (offset 36), the string at offset 32 and snippet (offset 40)
    /// are all present and non-empty. A null pointer and an empty string count the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasAllTextFields(apBookmark* c)
    {
        int i = 0;

        apString* title = *(apString**)((byte*)c + 36);
        if (title != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)title + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            if (text != null && *text != 0)
            {
                i = 1;
            }
        }

        // Offset 32 is the same slot that FindBookmarkByText compares ids against.
        apString* tagline = *(apString**)((byte*)c + 32);
        if (tagline != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)tagline + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            if (text != null && *text != 0)
            {
                i = i + 1;
            }
        }

        apString* snippet = *(apString**)((byte*)c + 40);
        if (snippet != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)snippet + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            if (text != null && *text != 0)
            {
                i = i + 1;
            }
        }

        // Example: title "A", an empty string at offset 32 and snippet "B" give i = 2, so the
        // result is false.
        if (i == 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Pulls the characters out of an apString and forwards them to SetNameFromText; a null name
    /// does nothing.
    /// </summary>
    internal static unsafe void SetNameFromString(apBookmarkSet* c, apString* name)
    {
        if (name != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)name + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            SetNameFromText(c, text);
        }
    }

    /// <summary>
    /// Builds a copy of the name first and then swaps it into offset 28 through FreeString, so the
    /// old name survives if construction throws. A null name leaves the set's name as it was.
    /// </summary>
    internal static unsafe void SetNameFromText(apBookmarkSet* c, sbyte* name)
    {
        if (name != null)
        {
            apString* copy = null;
            bool releaseOnFail2 = false;
            apString* t = (apString*)@new(40U);
            try
            {
                if (t == (apString*)null)
                {
                    copy = (apString*)null;
                    releaseOnFail2 = true;
                }
                else
                {
                    copy = ConstructString(t, name);
                    releaseOnFail2 = true;
                }
            }
            finally
            {
                if (!releaseOnFail2)
                {
                    delete((void*)t);
                }
            }

            FreeString((nint)c + 28);
            *(apString**)((byte*)c + 28) = copy;
        }
    }

    internal static unsafe apString* GetName(apBookmarkSet* c)
    {
        return *(apString**)((byte*)c + 28);
    }

    /// <summary>
    /// Extracts the characters and forwards them to SetDescriptionFromText; a null apString leaves
    /// the description unchanged.
    /// </summary>
    internal static unsafe void SetDescriptionFromString(apBookmarkSet* c, apString* buffer)
    {
        if (buffer != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)buffer + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            SetDescriptionFromText(c, text);
        }
    }

    /// <summary>
    /// Replaces the description at offset 32. The old string is destroyed and the slot nulled
    /// before the copy is made, so a throwing constructor leaves null there. A null buffer changes
    /// nothing.
    /// </summary>
    internal static unsafe void SetDescriptionFromText(apBookmarkSet* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            apString* old = *(apString**)((byte*)c + 32);
            if (old != null)
            {
                DestroyString(old);
                delete((void*)old);
            }

            *(apString**)((byte*)c + 32) = null;

            apString* title = null;
            bool releaseOnFail2 = false;
            apString* t = (apString*)@new(40U);
            try
            {
                if (t == (apString*)null)
                {
                    title = (apString*)null;
                    releaseOnFail2 = true;
                }
                else
                {
                    title = ConstructString(t, buffer);
                    releaseOnFail2 = true;
                }
            }
            finally
            {
                if (!releaseOnFail2)
                {
                    delete((void*)t);
                }
            }

            *(apString**)((byte*)c + 32) = title;
        }
    }

    internal static unsafe apString* GetDescription(apBookmarkSet* c)
    {
        return *(apString**)((byte*)c + 32);
    }

    /// <summary>
    /// Prepends the bookmark to the set's list: the head pointer is at offset 24 and the count at
    /// offset 12. The set does not copy the bookmark; the node stores the caller's pointer.
    /// </summary>
    internal static unsafe void AddBookmark(apBookmarkSet* c, apBookmark* bkmk)
    {
        if (bkmk != null)
        {
            // When the set is not empty, the bookmark is first passed to RemoveArrayItem with the
            // set treated as an apArrayList, before the new node is linked.
            if (*(int*)((byte*)c + 12) > 0)
            {
                RemoveArrayItem((apArrayList*)c, (void*)bkmk);
            }

            // Each node is 8 bytes: the bookmark pointer at offset 0 and the next-node pointer at
            // offset 4. If malloc returns null, the bookmark is silently not added and the count
            // stays the same.
            _arraypart* node = (_arraypart*)malloc(8U);
            if (node != (_arraypart*)null)
            {
                *(apBookmark**)node = bkmk;
                *(_arraypart**)((byte*)node + 4) = *(_arraypart**)((byte*)c + 24);
                *(_arraypart**)((byte*)c + 24) = node;
                *(int*)((byte*)c + 12) = *(int*)((byte*)c + 12) + 1;
            }
        }
    }

    /// <summary>
    /// Reads the characters of id and searches with them; id is read without a null check, so it
    /// must not be null.
    /// </summary>
    internal static unsafe apBookmark* FindBookmarkByString(apBookmarkSet* c, apString* id)
    {
        NativeStringData* data = (NativeStringData*)((byte*)id + 12);
        sbyte* text;
        if (16U <= *(uint*)((byte*)data + 24))
        {
            text = *(sbyte**)((byte*)data + 4);
        }
        else
        {
            text = (sbyte*)((byte*)data + 4);
        }

        return FindBookmarkByText(c, text);
    }

    /// <summary>
    /// Returns the first bookmark in list order (newest added first) whose string at offset 32
    /// equals id exactly, or null when none matches or id is null.
    /// </summary>
    internal static unsafe apBookmark* FindBookmarkByText(apBookmarkSet* c, sbyte* id)
    {
        int count = *(int*)((byte*)c + 12);
        // Each pass walks again from the head to node i, so a search over n bookmarks takes about
        // n squared over 2 link steps. The walk trusts the count at offset 12 to match the list
        // length.
        for (int i = 0; i < count; i = i + 1)
        {
            _arraypart* node = *(_arraypart**)((byte*)c + 24);
            for (int step = 0; step < i; step = step + 1)
            {
                node = *(_arraypart**)((byte*)node + 4);
            }

            apBookmark* bookmark = *(apBookmark**)node;
            if (bookmark != null && id != null)
            {
                apString* key = *(apString**)((byte*)bookmark + 32);
                if (key != null)
                {
                    NativeStringData* data = (NativeStringData*)((byte*)key + 12);
                    sbyte* text;
                    if (16U <= *(uint*)((byte*)data + 24))
                    {
                        text = *(sbyte**)((byte*)data + 4);
                    }
                    else
                    {
                        text = (sbyte*)((byte*)data + 4);
                    }

                    if (text != null)
                    {
                        sbyte* left = id;
                        sbyte* right = text;
                        // Byte-by-byte comparison that succeeds only when both strings reach their
                        // terminator together. Example: id "ab" against "abc" matches twice, then
                        // 0 differs from 'c', so the loop exits and the search moves on.
                        while (*left == *right)
                        {
                            if (*left == 0)
                            {
                                return bookmark;
                            }

                            left = left + 1;
                            right = right + 1;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The byte at offset 36 is the modified flag that IsModified reads.
    /// </summary>
    internal static unsafe void ClearModifiedFlag(apBookmarkSet* c)
    {
        *(byte*)((byte*)c + 36) = 0;
    }

    /// <summary>
    /// Sets the modified flag and then overwrites the description with a copy of a new timestamp
    /// string. If no timestamp is produced, the flag is still set and the description is kept.
    /// </summary>
    internal static unsafe void MarkModifiedFromTimestamp(apBookmarkSet* c)
    {
        *(byte*)((byte*)c + 36) = 1;
        apString* temporary = CreateTimestampString();
        if (temporary != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)temporary + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            SetDescriptionFromText(c, text);
            DestroyString(temporary);
            delete((void*)temporary);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsModified(apBookmarkSet* c)
    {
        return *(byte*)((byte*)c + 36) != 0;
    }

    /// <summary>
    /// Positive infinity is larger than every finite double, so it is the starting value for taking
    /// a minimum.
    /// </summary>
    internal static void ResetMinimumTimecode()
    {
        MinimumTimecode = double.PositiveInfinity;
    }

    /// <summary>
    /// Copies the current MinimumTimecode into SavedMinimumTimecode; the two are independent
    /// afterwards.
    /// </summary>
    internal static void SaveMinimumTimecode()
    {
        SavedMinimumTimecode = MinimumTimecode;
    }

    /// <summary>
    /// Sets the nolot to 0, timecode to 0.0 and both string pointers to null, and sets the origin
    /// to (-1, -1). With a negative origin, HasDraggedBeyondThreshold returns false until
    /// SetDragOrigin is called. The string pointers are overwritten here, not passed to free.
    /// </summary>
    internal static unsafe void ResetDragState(apDragObject* c)
    {
        *(int*)((byte*)c + 12) = 0;
        *(sbyte**)((byte*)c + 24) = null;
        *(sbyte**)((byte*)c + 28) = null;
        *(double*)((byte*)c + 16) = 0.0;
        *(int*)((byte*)c + 32) = -1;
        *(int*)((byte*)c + 36) = -1;
    }

    internal static unsafe void SetDragNolot(apDragObject* c, int nolot)
    {
        *(int*)((byte*)c + 12) = nolot;
    }

    internal static unsafe int GetDragNolot(apDragObject* c)
    {
        return *(int*)((byte*)c + 12);
    }

    internal static unsafe void SetDragTimecode(apDragObject* c, double timecode)
    {
        *(double*)((byte*)c + 16) = timecode;
    }

    internal static unsafe double GetDragTimecode(apDragObject* c)
    {
        return *(double*)((byte*)c + 16);
    }

    /// <summary>
    /// Frees any previous tagline at offset 24 and stores a malloc'd copy of the new one. A null or
    /// empty argument leaves the field null.
    /// </summary>
    internal static unsafe void SetDragTagline(apDragObject* c, sbyte* tagline)
    {
        void* old = *(void**)((byte*)c + 24);
        if (old != null)
        {
            free(old);
            *(void**)((byte*)c + 24) = null;
        }

        // The length is counted by hand: s stops on the terminator. Example: "abc" leaves s three
        // bytes past the start, so x = 3.
        if (tagline != null)
        {
            sbyte* s = tagline;
            if (*tagline != 0)
            {
                do
                {
                    s = s + 1;
                }
                while (*s != 0);
            }

            int x = (int)(s - tagline);
            if (x > 0)
            {
                // x + 1 bytes hold the characters plus the terminator. The do-while copies the
                // terminator as its last byte, so "abc" writes 'a', 'b', 'c', 0 into 4 bytes.
                sbyte* copy = (sbyte*)malloc((uint)(x + 1));
                *(sbyte**)((byte*)c + 24) = copy;
                sbyte* source = tagline;
                sbyte* target = copy;
                sbyte character;
                do
                {
                    character = *source;
                    *target = character;
                    source = source + 1;
                    target = target + 1;
                }
                while (character != 0);
            }
        }
    }

    internal static unsafe sbyte* GetDragTagline(apDragObject* c)
    {
        return *(sbyte**)((byte*)c + 24);
    }

    /// <summary>
    /// Same ownership and copy rules as SetDragTagline, applied to the context line at offset 28.
    /// </summary>
    internal static unsafe void SetDragContextLine(apDragObject* c, sbyte* contextline)
    {
        void* old = *(void**)((byte*)c + 28);
        if (old != null)
        {
            free(old);
            *(void**)((byte*)c + 28) = null;
        }

        if (contextline != null)
        {
            sbyte* s = contextline;
            if (*contextline != 0)
            {
                do
                {
                    s = s + 1;
                }
                while (*s != 0);
            }

            int x = (int)(s - contextline);
            if (x > 0)
            {
                sbyte* copy = (sbyte*)malloc((uint)(x + 1));
                *(sbyte**)((byte*)c + 28) = copy;
                sbyte* source = contextline;
                sbyte* target = copy;
                sbyte character;
                do
                {
                    character = *source;
                    *target = character;
                    source = source + 1;
                    target = target + 1;
                }
                while (character != 0);
            }
        }
    }

    internal static unsafe sbyte* GetDragContextLine(apDragObject* c)
    {
        return *(sbyte**)((byte*)c + 28);
    }

    internal static unsafe void SetDragOrigin(apDragObject* c, int x, int y)
    {
        *(int*)((byte*)c + 32) = x;
        *(int*)((byte*)c + 36) = y;
    }

    /// <summary>
    /// Returns true once the point has moved more than 2 units from the stored origin on either
    /// axis. It returns false while either origin coordinate is negative, which is the state
    /// ResetDragState leaves.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasDraggedBeyondThreshold(apDragObject* c, int x, int y)
    {
        bool result = false;
        int v1 = *(int*)((byte*)c + 32);
        if (v1 >= 0)
        {
            int v2 = *(int*)((byte*)c + 36);
            if (v2 >= 0)
            {
                // Example: origin (10, 10) and point (12, 13) give dx = 2, which is not over the
                // limit, and dy = 3, which is, so the result is true.
                int i = Math.Abs((int)(v2 - y));
                if (Math.Abs((int)(v1 - x)) > 2)
                {
                    result = true;
                }

                if (i > 2)
                {
                    result = true;
                }
            }
        }

        return result;
    }

    internal static unsafe int GetDragOriginX(apDragObject* c)
    {
        return *(int*)((byte*)c + 32);
    }

    internal static unsafe int GetDragOriginY(apDragObject* c)
    {
        return *(int*)((byte*)c + 36);
    }

    /// <summary>
    /// Every check is applied without early return. The ebook is valid only if the flag at offset
    /// 68 is nonzero, the current chapter index is 0 or more, the chapter count is positive, the
    /// ints at 56 and 60 are 0 or more, and start, end, total duration and the double at 40 are all
    /// 0 or more.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEbookValid(apEbook* c)
    {
        bool valid = true;
        if (0 == *(int*)((byte*)c + 68))
        {
            valid = false;
        }

        if (*(double*)((byte*)c + 16) < 0.0)
        {
            valid = false;
        }

        if (*(int*)((byte*)c + 72) < 0)
        {
            valid = false;
        }

        if (*(int*)((byte*)c + 76) <= 0)
        {
            valid = false;
        }

        if (*(double*)((byte*)c + 24) < 0.0)
        {
            valid = false;
        }

        if (*(double*)((byte*)c + 32) < 0.0)
        {
            valid = false;
        }

        if (*(double*)((byte*)c + 40) < 0.0)
        {
            valid = false;
        }

        if (*(int*)((byte*)c + 56) < 0)
        {
            valid = false;
        }

        if (*(int*)((byte*)c + 60) < 0)
        {
            valid = false;
        }

        return valid;
    }

    /// <summary>
    /// Accepts only 0 to count minus 1, using the count at offset 76; any other value is ignored
    /// without an error. Example: with 5 chapters, 5 and -1 are both ignored and the old index
    /// stays.
    /// </summary>
    internal unsafe static void SetCurrentChapterIndex(apEbook* c, int num)
    {
        if (num < 0)
        {
            return;
        }

        if (num >= *(int*)((byte*)c + 76))
        {
            return;
        }

        *(int*)((byte*)c + 72) = num;
    }

    internal unsafe static int GetCurrentChapterIndex(apEbook* c)
    {
        return *(int*)((byte*)c + 72);
    }

    /// <summary>
    /// A zero or negative duration is stored as -1, which IsEbookValid rejects. It also makes
    /// SetPlaybackOffset refuse every offset, because any offset of 0 or more is at least -1.
    /// </summary>
    internal unsafe static void SetTotalDuration(apEbook* c, double delta)
    {
        if (delta > 0.0)
        {
            *(double*)((byte*)c + 32) = delta;
        }
        else
        {
            *(double*)((byte*)c + 32) = -1.0;
        }
    }

    internal unsafe static double GetTotalDuration(apEbook* c)
    {
        return *(double*)((byte*)c + 32);
    }

    /// <summary>
    /// Accepts offsets in the half-open range from 0 up to, but not including, the total duration;
    /// anything else is dropped silently. Example: with a duration of 100, 99.9 is stored and 100
    /// is ignored.
    /// </summary>
    internal unsafe static void SetPlaybackOffset(apEbook* c, double offset)
    {
        if ((offset < 0.0) || (offset >= *(double*)((byte*)c + 32)))
        {
            return;
        }

        *(double*)((byte*)c + 48) = offset;
    }

    internal unsafe static double GetPlaybackOffset(apEbook* c)
    {
        return *(double*)((byte*)c + 48);
    }

    /// <summary>
    /// Compares the new offset with the stored playback offset at 48: forward or equal gives 1,
    /// backward gives -1. It has to run before SetPlaybackOffset stores the new value, or the
    /// comparison is with itself and always gives 1.
    /// </summary>
    internal unsafe static void SetDirectionFromOffset(apEbook* c, double offset)
    {
        if (offset >= *(double*)((byte*)c + 48))
        {
            *(int*)((byte*)c + 64) = 1;
        }
        else
        {
            *(int*)((byte*)c + 64) = -1;
        }
    }

    internal unsafe static void SetDirection(apEbook* c, int direction)
    {
        *(int*)((byte*)c + 64) = direction;
    }

    internal unsafe static int GetDirection(apEbook* c)
    {
        return *(int*)((byte*)c + 64);
    }

    /// <summary>
    /// Returns null unless the flag at 68 is set and the offset lies within the ebook's start
    /// (inclusive) and end (exclusive).
    /// </summary>
    internal static unsafe apEbookChapter* FindChapterAtOffset(apEbook* c, double offset)
    {
        apEbookChapter* found = null;
        int index = 0;
        if (0 != *(int*)((byte*)c + 68) && offset >= *(double*)((byte*)c + 16) && offset < *(double*)((byte*)c + 24))
        {
            int count = *(int*)((byte*)c + 76);
            if (0 < count)
            {
                while (found == null)
                {
                    apEbookChapter* chapter = iGetChapter(c, index);
                    // Each chapter covers start inclusive to end exclusive, and the first match in
                    // index order wins. Example: with chapters 0 to 60 and 60 to 120, offset 60
                    // selects the second chapter. Null chapters are skipped.
                    if (chapter != null &&
                        (*(double*)((byte*)chapter + 24) <= offset) &&
                        (offset < *(double*)((byte*)chapter + 32)))
                    {
                        found = chapter;
                    }

                    index = index + 1;
                    if (index >= count)
                    {
                        break;
                    }
                }
            }
        }

        return found;
    }

    /// <summary>
    /// Uses a closed range that includes the chapter end, unlike FindChapterAtOffset. With chapter
    /// 0 to 60 current, offset 60 counts as inside here even though FindChapterAtOffset would pick
    /// the next chapter. A negative current index gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsOffsetInCurrentChapter(apEbook* c, double offset)
    {
        bool inside = false;
        int index = *(int*)((byte*)c + 72);
        if (index >= 0)
        {
            apEbookChapter* chapter = iGetChapter(c, index);
            if (*(double*)((byte*)chapter + 24) <= offset && offset <= *(double*)((byte*)chapter + 32))
            {
                inside = true;
            }
        }

        return inside;
    }

    internal unsafe static int GetChapterCount(apEbook* c)
    {
        return *(int*)((byte*)c + 76);
    }

    internal unsafe static void SetStartTime(apEbook* c, double t)
    {
        *(double*)((byte*)c + 16) = t;
    }

    /// <summary>
    /// Parses the text with atof, which yields 0 for text that does not start with a number. A null
    /// buffer stores -1, which IsEbookValid then rejects.
    /// </summary>
    internal unsafe static void SetStartTimeFromText(apEbook* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            *(double*)((byte*)c + 16) = atof(buffer);
        }
        else
        {
            *(double*)((byte*)c + 16) = -1.0;
        }
    }

    internal unsafe static double GetStartTime(apEbook* c)
    {
        return *(double*)((byte*)c + 16);
    }

    internal unsafe static void SetEndTime(apEbook* c, double t)
    {
        *(double*)((byte*)c + 24) = t;
    }

    /// <summary>
    /// Same parsing rule as SetStartTimeFromText, applied to the end time at offset 24.
    /// </summary>
    internal unsafe static void SetEndTimeFromText(apEbook* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            *(double*)((byte*)c + 24) = atof(buffer);
        }
        else
        {
            *(double*)((byte*)c + 24) = -1.0;
        }
    }

    internal unsafe static double GetEndTime(apEbook* c)
    {
        return *(double*)((byte*)c + 24);
    }

    /// <summary>
    /// Extracts the characters and forwards them to SetTitleFromText only when both the apString
    /// and its text pointer are non-null.
    /// </summary>
    internal unsafe static void SetTitleFromString(apEbook* c, apString* buffer)
    {
        if (buffer != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)buffer + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            if (text != null)
            {
                SetTitleFromText(c, text);
            }
        }
    }

    internal unsafe static void EbookNoOp(apEbook* c)
    {
    }

    internal unsafe static void SetChapterNumber(apEbookChapter* c, int num)
    {
        *(int*)((byte*)c + 12) = num;
    }

    internal unsafe static int GetChapterNumber(apEbookChapter* c)
    {
        return *(int*)((byte*)c + 12);
    }

    /// <summary>
    /// Positive values are stored as given, zero becomes 0.5, and any negative value becomes -1.
    /// </summary>
    internal unsafe static void SetChapterScale(apEbookChapter* c, double delta)
    {
        if (delta > 0.0)
        {
            *(double*)((byte*)c + 40) = delta;
        }
        else
        {
            if (delta == 0.0)
            {
                *(double*)((byte*)c + 40) = 0.5;
            }
            else
            {
                *(double*)((byte*)c + 40) = -1.0;
            }
        }
    }

    internal unsafe static double GetChapterScale(apEbookChapter* c)
    {
        return *(double*)((byte*)c + 40);
    }

    internal unsafe static double GetUnusedChapterOffset(apEbookChapter* c, int num)
    {
        return (0);
    }

    /// <summary>
    /// Looks up paragraph num, and if it has no lines moves to paragraph num + 1 before reading its
    /// start time. It returns -1 when no usable paragraph is found.
    /// </summary>
    internal unsafe static double GetParagraphStartSeconds(apEbookChapter* c, int num)
    {
        double seconds = -1.0;
        int index = num;
        apEbookPara* paragraph = GetParagraph(c, num);
        if (paragraph != null)
        {
            if (GetLineCount(paragraph, num) <= 0)
            {
                index = num + 1;
                paragraph = GetParagraph(c, index);
            }

            if (paragraph != null)
            {
                seconds = GetLineStartTime(paragraph, index);
            }
        }

        // Truncates toward zero to whole milliseconds. Example: 12.34567 becomes 12345.67, then
        // int 12345, then 12.345; -1 stays -1.
        return (double)((int)(seconds * 1000.0)) / 1000.0;
    }

    /// <summary>
    /// Returns -1 when the int at chapter offset 20 is zero or the page lookup fails; otherwise
    /// returns the page's stored start time unchanged.
    /// </summary>
    internal unsafe static double GetPageStartTime(apEbookChapter* c, int num)
    {
        double start = -1.0;
        if (*(int*)((byte*)c + 20) != 0)
        {
            apEbookPage* page = iGetPage(c, num);
            if (page != null)
            {
                start = *(double*)((byte*)page + 24);
            }
        }

        return (start);
    }

    internal unsafe static void SetFirstParagraphIndex(apEbookChapter* c, int num)
    {
        *(int*)((byte*)c + 56) = num;
    }

    internal unsafe static int GetFirstParagraphIndex(apEbookChapter* c)
    {
        return *(int*)((byte*)c + 56);
    }

    internal unsafe static void SetLastParagraphIndex(apEbookChapter* c, int num)
    {
        *(int*)((byte*)c + 60) = num;
    }

    internal unsafe static int GetLastParagraphIndex(apEbookChapter* c)
    {
        return *(int*)((byte*)c + 60);
    }

    /// <summary>
    /// Truncates to milliseconds before storing: 1.23456 is stored as 1.234.
    /// </summary>
    internal unsafe static void SetChapterStart(apEbookChapter* c, double t)
    {
        *(double*)((byte*)c + 24) = (double)((int)(t * 1000.0)) / 1000.0;
    }

    /// <summary>
    /// Parses with atof, then applies the same millisecond truncation; a null buffer stores -1.
    /// </summary>
    internal unsafe static void SetChapterStartFromText(apEbookChapter* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            *(double*)((byte*)c + 24) = (double)((int)(atof(buffer) * 1000.0)) / 1000.0;
        }
        else
        {
            *(double*)((byte*)c + 24) = -1.0;
        }
    }

    internal unsafe static double GetChapterStart(apEbookChapter* c)
    {
        return *(double*)((byte*)c + 24);
    }

    internal unsafe static void SetChapterEnd(apEbookChapter* c, double t)
    {
        *(double*)((byte*)c + 32) = (double)((int)(t * 1000.0)) / 1000.0;
    }

    /// <summary>
    /// Parses and truncates like SetChapterStartFromText, for the end time at offset 32.
    /// </summary>
    internal unsafe static void SetChapterEndFromText(apEbookChapter* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            *(double*)((byte*)c + 32) = (double)((int)(atof(buffer) * 1000.0)) / 1000.0;
        }
        else
        {
            *(double*)((byte*)c + 32) = -1.0;
        }
    }

    internal unsafe static double GetChapterEnd(apEbookChapter* c)
    {
        return *(double*)((byte*)c + 32);
    }

    internal unsafe static int GetChapterEntryCount(apEbookChapter* c)
    {
        return *(int*)((byte*)c + 64);
    }

    /// <summary>
    /// Returns the first page whose start (inclusive) to end (exclusive) contains the offset, or
    /// null. GetPageCount is called again on every loop pass.
    /// </summary>
    internal unsafe static apEbookPage* FindPageAtOffset(apEbookChapter* c, double offset)
    {
        apEbookPage* found = null;
        int index = 0;

        while (index < GetPageCount(c))
        {
            apEbookPage* page = iGetPage(c, index);
            if ((page != null) &&
                (*(double*)((byte*)page + 24) <= offset) &&
                (offset < *(double*)((byte*)page + 32)))
            {
                found = page;
            }

            index = index + 1;
            if (found != null)
            {
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Same scan as FindPageAtOffset, but against the page's first and last line numbers as a
    /// closed range, so a line equal to the last line matches.
    /// </summary>
    internal unsafe static apEbookPage* FindPageAtLine(apEbookChapter* c, int line)
    {
        apEbookPage* found = null;
        int index = 0;

        while (index < GetPageCount(c))
        {
            apEbookPage* page = iGetPage(c, index);
            if (page != null && *(int*)((byte*)page + 16) <= line && line <= *(int*)((byte*)page + 20))
            {
                found = page;
            }

            index = index + 1;
            if (found != null)
            {
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Puts every numeric field at -1 and nulls the tags pointer without destroying it. A page in
    /// this state has duration -1 until both start and end are set to usable values.
    /// </summary>
    internal unsafe static void ResetPage(apEbookPage* c)
    {
        *(int*)((byte*)c + 12) = -1;
        *(double*)((byte*)c + 24) = -1.0;
        *(double*)((byte*)c + 32) = -1.0;
        *(double*)((byte*)c + 40) = -1.0;

        *(int*)((byte*)c + 16) = -1;
        *(int*)((byte*)c + 20) = -1;

        *(apString**)((byte*)c + 48) = null;
    }

    /// <summary>
    /// Stores the start truncated to milliseconds and recomputes the duration from it and the
    /// current end. Example: start 10.0 and end 12.5 give 2.5. While the end is still -1, the
    /// duration stays -1, so start and end may be set in either order.
    /// </summary>
    internal unsafe static void SetPageStartTime(apEbookPage* c, double offset)
    {
        double start = (double)((int)(offset * 1000.0)) / 1000.0;
        *(double*)((byte*)c + 24) = start;
        double end = *(double*)((byte*)c + 32);
        if ((start >= 0.0) && (end > 0.0) && (start <= end))
        {
            *(double*)((byte*)c + 40) = (double)((int)((end - start) * 1000.0)) / 1000.0;
        }
        else
        {
            *(double*)((byte*)c + 40) = -1.0;
        }
    }

    /// <summary>
    /// A null buffer becomes -1, which also marks the duration as -1.
    /// </summary>
    internal unsafe static void SetPageStartTimeFromText(apEbookPage* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            double value = atof(buffer);
            SetPageStartTime(c, value);
        }
        else
        {
            SetPageStartTime(c, -1.0);
        }
    }

    internal unsafe static double GetPageStartTimeValue(apEbookPage* c)
    {
        return *(double*)((byte*)c + 24);
    }

    /// <summary>
    /// Mirror of SetPageStartTime: stores the truncated end and recomputes the duration with the
    /// same rule.
    /// </summary>
    internal unsafe static void SetPageEndTime(apEbookPage* c, double offset)
    {
        double end = (double)((int)(offset * 1000.0)) / 1000.0;
        *(double*)((byte*)c + 32) = end;
        double start = *(double*)((byte*)c + 24);

        if ((start >= 0.0) && (end > 0.0) && (start <= end))
        {
            *(double*)((byte*)c + 40) = (double)((int)((end - start) * 1000.0)) / 1000.0;
        }
        else
        {
            *(double*)((byte*)c + 40) = -1.0;
        }
    }

    internal unsafe static void SetPageEndTimeFromText(apEbookPage* c, sbyte* buffer)
    {
        if (buffer != null)
        {
            double value = atof(buffer);
            SetPageEndTime(c, value);
        }
        else
        {
            SetPageEndTime(c, -1.0);
        }
    }

    internal unsafe static double GetPageEndTime(apEbookPage* c)
    {
        return *(double*)((byte*)c + 32);
    }

    /// <summary>
    /// Applies the duration rule shared by both time setters: start at least 0, end above 0 and
    /// start not after end; otherwise -1.
    /// </summary>
    internal unsafe static void RecalculatePageDuration(apEbookPage* c)
    {
        double start = *(double*)((byte*)c + 24);
        double end = *(double*)((byte*)c + 32);
        if ((start >= 0.0) &&
            (end > 0.0) && (start <= end))
        {
            *(double*)((byte*)c + 40) = (double)((int)((end - start) * 1000.0)) / 1000.0;
        }
        else
        {
            *(double*)((byte*)c + 40) = -1.0;
        }
    }

    /// <summary>
    /// Truncates the stored duration to milliseconds again on read; -1 comes back as -1.
    /// </summary>
    internal unsafe static double GetPageDuration(apEbookPage* c)
    {
        return (int)(*(double*)((byte*)c + 40) * 1000.0) / 1000.0;
    }

    internal unsafe static void SetPageFirstLine(apEbookPage* c, int num)
    {
        *(int*)((byte*)c + 16) = num;
    }

    internal unsafe static int GetPageFirstLine(apEbookPage* c)
    {
        return *(int*)((byte*)c + 16);
    }

    internal unsafe static void SetPageLastLine(apEbookPage* c, int num)
    {
        *(int*)((byte*)c + 20) = num;
    }

    internal unsafe static int GetPageLastLine(apEbookPage* c)
    {
        return *(int*)((byte*)c + 20);
    }

    internal unsafe static void SetPageNumber(apEbookPage* c, int num)
    {
        *(int*)((byte*)c + 12) = num;
    }

    internal unsafe static int GetPageNumber(apEbookPage* c)
    {
        return *(int*)((byte*)c + 12);
    }

    /// <summary>
    /// Clears the current tags even when buffer is null, so passing null removes the tags. This
    /// differs from the snippet and description setters, which keep the old value on null.
    /// </summary>
    internal unsafe static void SetPageTagsFromString(apEbookPage* c, apString* buffer)
    {
        apString* old = *(apString**)((byte*)c + 48);
        if (old != null)
        {
            DestroyString(old);
            delete((void*)old);
        }

        *(apString**)((byte*)c + 48) = null;
        // SetPageTagsFromText clears the slot again, which is harmless because it is already null
        // here.
        if (buffer != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)buffer + 12);
            sbyte* text;
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }

            if (text != null)
            {
                SetPageTagsFromText(c, text);
            }
        }
    }

    /// <summary>
    /// Destroys the old tags, nulls the slot, then stores a new copy built from buffer; a null
    /// buffer leaves the page with no tags.
    /// </summary>
    internal unsafe static void SetPageTagsFromText(apEbookPage* c, sbyte* buffer)
    {
        apString* old = *(apString**)((byte*)c + 48);
        if (old != null)
        {
            DestroyString(old);
            delete((void*)old);
        }

        *(apString**)((byte*)c + 48) = null;
        if (buffer != null)
        {
            apString* tagstr = (apString*)null;
            bool releaseOnFail2 = false;
            apString* t = (apString*)@new(40U);
            try
            {
                if (t == (apString*)null)
                {
                    tagstr = (apString*)null;
                    releaseOnFail2 = true;
                }
                else
                {
                    tagstr = ConstructString(t, buffer);
                    releaseOnFail2 = true;
                }
            }
            finally
            {
                if (!releaseOnFail2)
                {
                    delete((void*)t);
                }
            }

            *(apString**)((byte*)c + 48) = tagstr;
        }
    }

    internal unsafe static apString* GetPageTags(apEbookPage* c)
    {
        return *(apString**)((byte*)c + 48);
    }

    /// <summary>
    /// Sets ids and times to -1 and the count at 72 to 0. The content pointer is nulled without
    /// being destroyed, so a reset paragraph has no text and IsParagraphComplete reports false for
    /// it at every level.
    /// </summary>
    internal unsafe static void ResetParagraph(apEbookPara* c)
    {
        *(int*)((byte*)c + 12) = -1;
        *(apString**)((byte*)c + 16) = null;
        *(double*)((byte*)c + 32) = -1.0;
        *(double*)((byte*)c + 24) = -1.0;
        *(double*)((byte*)c + 40) = -1.0;
        *(double*)((byte*)c + 48) = -1.0;
        *(double*)((byte*)c + 56) = -1.0;
        *(int*)((byte*)c + 64) = -1;
        *(int*)((byte*)c + 68) = -1;
        *(int*)((byte*)c + 72) = 0;
    }

    /// <summary>
    /// Checks completeness in levels: level 0 or below requires only that the content text exists;
    /// a positive level also requires the numeric fields to be 0 or more.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsParagraphComplete(apEbookPara* c, int level)
    {
        bool complete = true;

        sbyte* text = null;
        apString* content = *(apString**)((byte*)c + 16);
        if (content != null)
        {
            NativeStringData* data = (NativeStringData*)((byte*)content + 12);
            if (16U <= *(uint*)((byte*)data + 24))
            {
                text = *(sbyte**)((byte*)data + 4);
            }
            else
            {
                text = (sbyte*)((byte*)data + 4);
            }
        }

        if (text == null)
        {
            complete = false;
        }

        // Each check only clears the flag and never sets it back, so a single negative field makes
        // the paragraph incomplete.
        if (level > 0)
        {
            if (*(int*)((byte*)c + 12) < 0)
            {
                complete = false;
            }
            if (*(double*)((byte*)c + 24) < 0.0)
            {
                complete = false;
            }
            if (*(double*)((byte*)c + 40) < 0.0)
            {
                complete = false;
            }
            if (*(double*)((byte*)c + 48) < 0.0)
            {
                complete = false;
            }
            if (*(double*)((byte*)c + 56) < 0.0)
            {
                complete = false;
            }
            if (*(int*)((byte*)c + 64) < 0)
            {
                complete = false;
            }
            if (*(int*)((byte*)c + 68) < 0)
            {
                complete = false;
            }
        }

        return complete;
    }
}
