/*
 * The C++ library's stream and locale helpers, the string overloads, the record destructors, the
 * ebook lists, the spooler's file list, and the file manager that finds a book's files in the
 * workspace.
 *
 * Workspace layout (the folder named by the Workspace setting):
 *   AudioPod.ini              the settings, one name=value a line
 *   Bookmarks.xml             the bookmarks
 *   Books/NOLOT/Profile.xml   a book's profile; beside it its audio parts (as the profile names
 *                             them), cover.png, illustrationN.png, chapterN.txt, index.xml
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>ios_base::clear: stores the state; a state bit that the exception mask holds throws.</summary>
    internal static void SetState(std.ios_base* stream, int _State, [MarshalAs(UnmanagedType.U1)] bool _Reraise)
    {
        *(int*)((nint)stream + 8) = _State & 0x17;
        if ((_State & *(int*)((nint)stream + 12)) != 0)
        {
            throw new System.IO.IOException(_Reraise ? "ios_base::failure (reraised)" : "ios_base::failure");
        }
    }

    /// <summary>streambuf::_Init: points the six slots at the buffer's own pointers and empties them.</summary>
    internal static void InitBufferPointers(NarrowCharTraits* c)
    {
        for (int offset = 8; offset <= 44; offset += 4)
        {
            *(int*)((nint)c + offset) = 0;
        }
        SetBufferPointers(c, (sbyte**)((nint)c + 8), (sbyte**)((nint)c + 24), (int*)((nint)c + 40), (sbyte**)((nint)c + 12), (sbyte**)((nint)c + 28), (int*)((nint)c + 44));
    }

    /// <summary>filebuf::_Endwrite: with no conversion pending (offset 68) only the file is flushed.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EndFileWrite(std.FileBuffer* c)
    {
        _iobuf* file = (_iobuf*)*(int*)((nint)c + 76);
        return file == null || fflush(file) == 0;
    }

    /// <summary>The character pointer of a string iterator (its word at offset 4).</summary>
    internal static sbyte* GetIteratorPointer(std.rr* iterator)
    {
        return (sbyte*)*(int*)((nint)iterator + 4);
    }

    /// <summary>Binds a string iterator to its container (offset 0) and character (offset 4).</summary>
    internal static void BindIterator(std.rr* iterator, sbyte* _Ptr, std._Container_base* _Pstring)
    {
        *(int*)iterator = (int)_Pstring;
        *(int*)((nint)iterator + 4) = (int)_Ptr;
    }

    /// <summary>basic_ios::widen for narrow characters: the character itself.</summary>
    internal static sbyte WidenChar(std.cz* c, sbyte _Byte)
    {
        return _Byte;
    }

    /// <summary>facet::_Incref: one more user (count at offset 4).</summary>
    internal static void IncrementFacetReference(std.locale.facet* facet)
    {
        *(int*)((nint)facet + 4) = *(int*)((nint)facet + 4) + 1;
    }

    /// <summary>facet::_Decref: one user fewer; the last one frees the facet.</summary>
    internal static void DecrementFacetReference(std.locale.facet* facet)
    {
        int users = *(int*)((nint)facet + 4) - 1;
        *(int*)((nint)facet + 4) = users;
        if (users == 0)
        {
            delete(facet);
        }
    }

    /// <summary>codecvt ctor: a facet with _Refs users.</summary>
    internal static std.CodeConverter* ConstructCodeConverter(std.CodeConverter* c, uint _Refs)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = (int)_Refs;
        return c;
    }

    /// <summary>ctype&lt;char&gt; ctor: a facet with _Refs users, its table and whether it owns it.</summary>
    internal static std.CharConverter* ConstructCharConverter(std.CharConverter* c, int _Table, [MarshalAs(UnmanagedType.U1)] bool _Deletetable, uint _Refs)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = (int)_Refs;
        *(int*)((nint)c + 8) = _Table;
        *(int*)((nint)c + 12) = _Deletetable ? 1 : 0;
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 0;
        return c;
    }

    /// <summary>string::assign(_Count, _Ch).</summary>
    internal static NativeStringData* AssignRepeatedChar(NativeStringData* c, uint _Count, sbyte _Ch)
    {
        EraseRange(c, 0u, uint.MaxValue);
        return Append(c, _Count, _Ch);
    }

    /// <summary>_Mutex ctor: its critical section.</summary>
    internal static void ConstructMutex(std._Mutex* mutex)
    {
        _Mtxinit((_RTL_CRITICAL_SECTION*)mutex);
    }

    /// <summary>string::assign(_Ptr, _Count); text from inside this string keeps its place.</summary>
    internal static NativeStringData* AssignCString(NativeStringData* c, sbyte* _Ptr, uint _Count)
    {
        sbyte* text = GetStringPointer(c);
        uint length = (uint)*(int*)((nint)c + 20);
        if (text <= _Ptr && _Ptr < text + length)
        {
            uint offset = (uint)(_Ptr - text);
            EraseRange(c, offset + Math.Min(_Count, length - offset), uint.MaxValue);
            return EraseRange(c, 0u, offset);
        }
        EraseRange(c, 0u, uint.MaxValue);
        return Append(c, _Ptr, _Count);
    }

    /// <summary>A new string with the local date and time, "YYYY-MM-DD HH:MM:SS".</summary>
    internal static apString* CreateTimestampString()
    {
        long now = GetCurrentUnixTime(null);
        tm* local = ToLocalTime(&now);
        if (local == null)
        {
            return null;
        }
        int* field = (int*)local;
        sbyte* text = stackalloc sbyte[20];
        int[] values = { field[5] + 1900, field[4] + 1, field[3], field[2], field[1], field[0] };
        int[] widths = { 4, 2, 2, 2, 2, 2 };
        int at = 0;
        for (int part = 0; part < 6; part++)
        {
            for (int digit = widths[part] - 1; digit >= 0; digit--)
            {
                int value = values[part];
                for (int step = 0; step < digit; step++)
                {
                    value /= 10;
                }
                text[at++] = (sbyte)('0' + value % 10);
            }
            if (part < 5)
            {
                text[at++] = (sbyte)(part < 2 ? '-' : part == 2 ? ' ' : ':');
            }
        }
        text[at] = 0;
        return NewString(text);
    }


    internal static void SetAudioSource(apAudioPart* c, sbyte* e)
    {
        FreeString((nint)c + 12);
        *(int*)((nint)c + 12) = (int)NewString(e);
    }

    internal static void SetNumber(apProfile* c, sbyte* e)
    {
        FreeString((nint)c + 12);
        *(int*)((nint)c + 12) = (int)NewString(e);
    }

    /// <summary>The book's comment (offset 100), null where it has none.</summary>
    internal static apString* GetCommentOrDefault(apProfile* c, double offset)
    {
        return GetComment(c);
    }

    /// <summary>Frees each bookmark of the set, its nodes, its name and description.</summary>
    internal static void DestroyBookmarkSet(apBookmarkSet* c)
    {
        while (0 < *(int*)((nint)c + 12))
        {
            apBookmark* bookmark = (apBookmark*)GetArrayItem((apArrayList*)c, 0);
            RemoveAt((apArrayList*)c, 0);
            ReleaseBookmark(bookmark, 1u);
        }
        DestroyArrayList((apArrayList*)c);
        FreeString((nint)c + 28);
        FreeString((nint)c + 32);
        *(byte*)((nint)c + 36) = 0;
    }

    /// <summary>Frees the advert's title (+24), link (+28), target (+32) and image name (+36).</summary>
    internal static void DestroyAdvert(apAdvert* c)
    {
        for (int offset = 24; offset <= 36; offset += 4)
        {
            FreeString((nint)c + offset);
        }
    }

    internal static void DestroyNetConnection(apNetConnection* c)
    {
        CloseNetConnection(c);
    }

    internal static apNameValuePair* ConstructNameValuePair(apNameValuePair* c)
    {
        for (int offset = 0; offset < 20; offset += 4)
        {
            *(int*)((nint)c + offset) = 0;
        }
        return c;
    }

    internal static apEbookChapter* iGetChapter(apEbook* c, int index)
    {
        apArrayList* chapters = (apArrayList*)*(int*)((nint)c + 68);
        return chapters == null ? null : (apEbookChapter*)GetArrayItem(chapters, index);
    }

    internal static apEbookPage* iGetPage(apEbookChapter* c, int index)
    {
        apArrayList* pages = (apArrayList*)*(int*)((nint)c + 20);
        return pages == null ? null : (apEbookPage*)GetArrayItem(pages, index);
    }

    /// <summary>The chapter's page count.</summary>
    internal static int GetPageCount(apEbookChapter* c)
    {
        apArrayList* pages = (apArrayList*)*(int*)((nint)c + 20);
        return pages == null ? 0 : *(int*)((nint)pages + 12);
    }

    /// <summary>Paragraph index of the chapter.</summary>
    internal static apEbookPara* GetParagraph(apEbookChapter* c, int index)
    {
        apArrayList* paragraphs = (apArrayList*)*(int*)((nint)c + 52);
        return paragraphs == null ? null : (apEbookPara*)GetArrayItem(paragraphs, index);
    }

    /// <summary>The paragraph's line count (0 when it has no lines, so no time of its own).</summary>
    internal static int GetLineCount(apEbookPara* para, int index)
    {
        apArrayList* lines = (apArrayList*)*(int*)((nint)para + 72);
        return lines == null ? 0 : *(int*)((nint)lines + 12);
    }

    /// <summary>Start seconds of line index within the paragraph.</summary>
    internal static double GetLineStartTime(apEbookPara* para, int index)
    {
        return *(double*)((nint)para + 24) + GetOffsetForIndex(para, index < GetLineCount(para, index) ? index : 0);
    }

    /// <summary>The time a line takes: the paragraph's duration over its line count (0 without lines).</summary>
    internal static void RecalculateLineStep(apEbookPara* para)
    {
        int count = GetLineCount(para, 0);
        double duration = *(double*)((nint)para + 48);
        *(double*)((nint)para + 56) = (0 < count && 0.0 < duration) ? duration / count : 0.0;
    }

    /// <summary>The ebook's title (offset 12), a copy of text.</summary>
    internal static void SetTitleFromText(apEbook* c, sbyte* text)
    {
        FreeString((nint)c + 12);
        *(int*)((nint)c + 12) = (int)NewString(text);
    }

    /// <summary>
    /// Adds the file at path: its book number is the name of its folder, its sequence the number
    /// in its name, its size the file's; type 1 audio part (.wav, .mp3), 2 profile (.xml),
    /// 3 cover or illustration (.png, .jpg, .bmp, .gif), 5 chapter text (.txt), 7 any other.
    /// </summary>
    internal static void AddFileFromPath(apFileListType* filelist, sbyte* path)
    {
        string full = ManagedText(path);
        string name = System.IO.Path.GetFileName(full);
        string folder = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(full));
        string extension = System.IO.Path.GetExtension(name).ToLowerInvariant();
        apFileEntryType* entry = (apFileEntryType*)@new(32u);
        *(int*)entry = (int)NativeText(full);
        int nolot;
        int.TryParse(folder, out nolot);
        *(int*)((nint)entry + 4) = nolot;
        *(int*)((nint)entry + 8) = FileNumber(name);
        *(int*)((nint)entry + 12) = System.IO.File.Exists(full) ? (int)new System.IO.FileInfo(full).Length : 0;
        int type = 7;
        if (extension == ".wav" || extension == ".mp3")
        {
            type = 1;
        }
        else if (extension == ".xml")
        {
            type = 2;
        }
        else if (extension == ".png" || extension == ".jpg" || extension == ".bmp" || extension == ".gif")
        {
            type = 3;
        }
        else if (extension == ".txt")
        {
            type = 5;
        }
        *(int*)((nint)entry + 16) = type;
        *(sbyte*)((nint)entry + 20) = 0;
        *(int*)((nint)entry + 24) = 0;
        *(int*)((nint)entry + 28) = 0;
        AddFile(filelist, entry);
    }

    /// <summary>The number that the digits of a file's name make ("part2.wav" gives 2), 0 where it has none.</summary>
    private static int FileNumber(string name)
    {
        int number = 0;
        foreach (char ch in System.IO.Path.GetFileNameWithoutExtension(name))
        {
            if (char.IsDigit(ch))
            {
                number = number * 10 + (ch - '0');
            }
        }
        return number;
    }

    /// <summary>
    /// Commits the visibility set by the callers: a hidden audio part's entry leaves the spool and
    /// is freed (its file stays in the workspace); every other entry stays.
    /// </summary>
    internal static void UnlinkHiddenParts(apFileListType* filelist)
    {
        apFileEntryType* file = (apFileEntryType*)*(int*)((nint)filelist + 4);
        while (file != null)
        {
            apFileEntryType* next = (apFileEntryType*)*(int*)((nint)file + 24);
            if (*(byte*)((nint)file + 20) != 0 && *(int*)((nint)file + 16) == 1)
            {
                apFileEntryType* newer = (apFileEntryType*)*(int*)((nint)file + 28);
                if (newer == null)
                {
                    *(int*)((nint)filelist + 4) = (int)next;
                }
                else
                {
                    *(int*)((nint)newer + 24) = (int)next;
                }
                if (next != null)
                {
                    *(int*)((nint)next + 28) = (int)newer;
                }
                ReleaseFileEntry(file, 1u);
            }
            file = next;
        }
    }

    /// <summary>The index of the book's part whose file carries this sequence number (parts are
    /// numbered from 1 in their file names), or the part count when none does.</summary>
    internal static int FindPartIndexOfSequence(apProfile* book, uint sequence)
    {
        int count = *(int*)((nint)book + 64);
        apArrayList* parts = (apArrayList*)*(int*)((nint)book + 88);
        for (int index = 0; parts != null && index < count; index++)
        {
            apAudioPart* part = (apAudioPart*)GetArrayItem(parts, index);
            apString* source = part == null ? null : (apString*)*(int*)((nint)part + 12);
            if (source != null && (uint)FileNumber(ManagedText(GetCString(source))) == sequence)
            {
                return index;
            }
        }
        return count;
    }

    /// <summary>True when the spool holds the given part of the book, visible.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPartSpooled(apFileListType* filelist, apProfile* book, int part)
    {
        int nolot = ParseNumber(book);
        for (apFileEntryType* file = (apFileEntryType*)*(int*)((nint)filelist + 4); file != null; file = (apFileEntryType*)*(int*)((nint)file + 24))
        {
            if (*(int*)((nint)file + 16) == 1 && *(int*)((nint)file + 4) == nolot && *(byte*)((nint)file + 20) == 0
                && FindPartIndexOfSequence(book, (uint)*(int*)((nint)file + 8)) == part)
            {
                return true;
            }
        }
        return false;
    }

    private static string BookFolder(apFileManager* manager, apProfile* profile)
    {
        return System.IO.Path.Combine(WorkspaceFolder(manager), "Books", ParseNumber(profile).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The apString of a book file's path, fetched from the library server where the workspace
    /// lacks it; null where neither has it.
    /// </summary>
    private static apString* BookFile(apFileManager* manager, apProfile* profile, string name)
    {
        if (profile == null || string.IsNullOrEmpty(name))
        {
            return null;
        }
        string path = System.IO.Path.Combine(BookFolder(manager, profile), name);
        if (!System.IO.File.Exists(path))
        {
            FetchMissing(manager, ParseNumber(profile).ToString(System.Globalization.CultureInfo.InvariantCulture), name);
        }
        return System.IO.File.Exists(path) ? NewStringFrom(path) : null;
    }

    /// <summary>The path of audio part number (from 0) of the book.</summary>
    internal static apString* GetPartFileName(apFileManager* manager, apProfile* profile, int number)
    {
        apArrayList* parts = profile == null ? null : (apArrayList*)*(int*)((nint)profile + 88);
        apAudioPart* part = parts == null ? null : (apAudioPart*)GetArrayItem(parts, number);
        apString* source = part == null ? null : (apString*)*(int*)((nint)part + 12);
        return source == null ? null : BookFile(manager, profile, ManagedText(GetCString(source)));
    }

    /// <summary>The path of the book's current part (offset 104) when number is -1, else of that part.</summary>
    internal static apString* GetCurrentPartFileName(apFileManager* manager, apProfile* profile, int number)
    {
        return GetPartFileName(manager, profile, number < 0 && profile != null ? *(int*)((nint)profile + 104) : number);
    }

    /// <summary>The path of the book's cover, cover.png.</summary>
    internal static apString* GetCoverFileName(apFileManager* manager, apProfile* profile)
    {
        return BookFile(manager, profile, "cover.png");
    }

    /// <summary>The path of an illustration's picture, illustrationN.png (N its index from 1).</summary>
    internal static apString* GetIllustrationFileName(apFileManager* manager, apProfile* profile, apIllustration* illustration)
    {
        if (illustration == null)
        {
            return null;
        }
        return BookFile(manager, profile, "illustration" + (*(int*)((nint)illustration + 16) + 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + ".png");
    }

    /// <summary>The path of advert number of the set: Ads/NAME/adN.png (or .txt where text is false).</summary>
    internal static apString* GetAdvertFileName(apFileManager* manager, apAdSet* adSet, int number, [MarshalAs(UnmanagedType.U1)] bool graphic)
    {
        apString* name = adSet == null ? null : (apString*)*(int*)((nint)adSet + 36);
        string folder = System.IO.Path.Combine(WorkspaceFolder(manager), "Ads", name == null ? "" : ManagedText(GetCString(name)));
        string path = System.IO.Path.Combine(folder, "ad" + number.ToString(System.Globalization.CultureInfo.InvariantCulture) + (graphic ? ".png" : ".txt"));
        return System.IO.File.Exists(path) ? NewStringFrom(path) : null;
    }

    /// <summary>
    /// Loads a book's index, Books/NOLOT/index.xml: ENTRY elements with LEVEL, NAME, KEY (a
    /// position) under one root; null when the book has no index.
    /// </summary>
    internal static apIndex* LoadIndexFile(apFileManager* manager, sbyte* nolot)
    {
        string path = System.IO.Path.Combine(WorkspaceFolder(manager), "Books", ManagedText(nolot).Trim(), "index.xml");
        if (!System.IO.File.Exists(path))
        {
            FetchMissing(manager, ManagedText(nolot).Trim(), "index.xml");
        }
        apXmlDoc* document = LoadXmlFile(path);
        if (document == null)
        {
            return null;
        }
        apXmlNode* root = GetRootNode(document);
        apIndex* index = null;
        if (root != null)
        {
            index = (apIndex*)NewZeroed(48u);
            *(int*)((nint)index + 40) = (int)NewString(nolot);
            apArrayList* children = (apArrayList*)*(int*)((nint)root + 24);
            for (int position = (children == null ? 0 : *(int*)((nint)children + 12)) - 1; position >= 0; position--)
            {
                apXmlNode* child = GetChildNode(root, position);
                apIndexEntry* entry = (apIndexEntry*)@new(24u);
                *(int*)entry = 0;
                *(int*)((nint)entry + 4) = 0;
                *(int*)((nint)entry + 8) = 0;
                *(int*)((nint)entry + 12) = (int)ChildTime(child, "LEVEL");
                *(int*)((nint)entry + 16) = (int)NewStringFrom(ChildText(child, "NAME"));
                *(int*)((nint)entry + 20) = (int)NewStringFrom(ChildText(child, "KEY"));
                AppendArrayItem((apArrayList*)index, (apObject*)entry);
            }
        }
        FreeXmlFile(document);
        return index;
    }

}
