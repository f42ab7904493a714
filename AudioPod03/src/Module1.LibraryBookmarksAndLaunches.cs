/*
 * The player's native members that only its forms call: the library manager, the bookmark file,
 * the library-card test, the drag object, the launches of the browser and the community page,
 * and the ebook helpers of the reader.
 *
 * Bookmarks.xml in the workspace:
 *   <BOOKMARKS><NAME>..</NAME><DESCRIPTION>..</DESCRIPTION>
 *     <BOOKMARK><NOLOT>..</NOLOT><AUDIO>seconds</AUDIO><EBOOK>seconds</EBOOK><TITLE>..</TITLE><SNIPPET>..</SNIPPET></BOOKMARK> ...
 *   </BOOKMARKS>
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// A new file manager for the settings: properties at +12 and an FTP manager at +32 set to
    /// the first of the servers, fetching into Books/ of the workspace.
    /// </summary>
    internal static apFileManager* CreateLibraryAccessManager(apProperties* properties, apServerManager* servers)
    {
        apFileManager* manager = (apFileManager*)NewZeroed(36u);
        *(int*)((nint)manager + 20) = -1;
        apFtpManager* ftp = (apFtpManager*)NewZeroed(52u);
        *(int*)((nint)ftp + 28) = 30;
        *(int*)((nint)ftp + 48) = 1;
        *(int*)((nint)manager + 32) = (int)ftp;
        *(byte*)((nint)manager + 16) = 1;
        SetLibraryAccess(manager, properties, servers);
        return manager;
    }

    /// <summary>
    /// Points the manager at the settings, and its FTP manager at the first of the servers and at
    /// Books/ of the settings' workspace; a running transfer ends on the old ones first.
    /// </summary>
    internal static void SetLibraryAccess(apFileManager* manager, apProperties* properties, apServerManager* servers)
    {
        lock (FtpLock)
        {
            apFtpManager* ftp = (apFtpManager*)*(int*)((nint)manager + 32);
            *(int*)((nint)manager + 12) = (int)properties;
            apArrayList* list = servers == null ? null : (apArrayList*)*(int*)((nint)servers + 12);
            *(int*)((nint)ftp + 12) = list == null ? 0 : (int)GetArrayItem(list, 0);
            free((void*)*(int*)((nint)ftp + 16));
            *(int*)((nint)ftp + 16) = (int)NativeText(System.IO.Path.Combine(WorkspaceFolder(manager), "Books"));
        }
    }

    /// <summary>Frees the manager and its FTP manager; returns null for the caller's field.</summary>
    internal static apFileManager* DeleteLibraryAccessManager(apFileManager* manager)
    {
        if (manager != null)
        {
            apFtpManager* ftp = (apFtpManager*)*(int*)((nint)manager + 32);
            if (ftp != null)
            {
                free((void*)*(int*)((nint)ftp + 16));
                delete(ftp);
            }
            delete(manager);
        }
        return null;
    }

    /// <summary>The path of the update file at url, fetched into Updates/ of the workspace; null when it can't be had.</summary>
    internal static apString* GetUpdateFile(apFileManager* manager, sbyte* url)
    {
        apFtpManager* ftp = manager == null ? null : (apFtpManager*)*(int*)((nint)manager + 32);
        apString* page = GetWebPage(url);
        if (page == null)
        {
            return null;
        }
        string name = System.IO.Path.GetFileName(new Uri(ManagedText(url)).LocalPath);
        string folder = System.IO.Path.Combine(WorkspaceFolder(manager), "Updates");
        System.IO.Directory.CreateDirectory(folder);
        apString* path = NewStringFrom(System.IO.Path.Combine(folder, name.Length > 0 ? name : "update"));
        bool written = WriteBufferToFile(path, page);
        DestroyString(page);
        delete(page);
        if (ftp != null)
        {
            *(double*)((nint)ftp + 32) = 1.0;
        }
        if (!written)
        {
            DestroyString(path);
            delete(path);
            return null;
        }
        return path;
    }

    internal static string BookmarkFileName(apFileManager* manager)
    {
        return System.IO.Path.Combine(WorkspaceFolder(manager), "Bookmarks.xml");
    }

    private static string Escape(string text)
    {
        return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
    }

    private static string Unescape(string text)
    {
        return text == null ? null : text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
    }

    /// <summary>
    /// Reads Bookmarks.xml of the workspace into a new set, the first bookmark of the file at
    /// index 0; a missing or malformed file gives an empty set.
    /// </summary>
    internal static apBookmarkSet* LoadBookmarks(apFileManager* manager)
    {
        return LoadBookmarks(BookmarkFileName(manager));
    }

    /// <summary>The bookmarks of a bookmark file in the workspace's form; empty where it is missing or malformed.</summary>
    internal static apBookmarkSet* LoadBookmarks(string file)
    {
        apBookmarkSet* set = (apBookmarkSet*)NewZeroed(40u);
        apXmlDoc* document = LoadXmlFile(file);
        if (document == null)
        {
            return set;
        }
        apXmlNode* root = GetRootNode(document);
        if (root != null && TextOf(GetNodeName(root)) == "BOOKMARKS")
        {
            string name = Unescape(ChildText(root, "NAME"));
            string description = Unescape(ChildText(root, "DESCRIPTION"));
            if (name != null)
            {
                *(int*)((nint)set + 28) = (int)NewStringFrom(name);
            }
            if (description != null)
            {
                *(int*)((nint)set + 32) = (int)NewStringFrom(description);
            }
            apArrayList* children = (apArrayList*)*(int*)((nint)root + 24);
            for (int index = (children == null ? 0 : *(int*)((nint)children + 12)) - 1; index >= 0; index--)
            {
                apXmlNode* child = GetChildNode(root, index);
                string nolot = ChildText(child, "NOLOT");
                if (TextOf(GetNodeName(child)) != "BOOKMARK" || string.IsNullOrEmpty(nolot))
                {
                    continue;
                }
                apBookmark* bookmark = (apBookmark*)NewZeroed(44u);
                *(double*)((nint)bookmark + 16) = ChildTime(child, "AUDIO");
                *(double*)((nint)bookmark + 24) = ChildTime(child, "EBOOK");
                *(int*)((nint)bookmark + 32) = (int)NewStringFrom(Unescape(nolot));
                *(int*)((nint)bookmark + 36) = (int)NewStringFrom(Unescape(ChildText(child, "TITLE")));
                *(int*)((nint)bookmark + 40) = (int)NewStringFrom(Unescape(ChildText(child, "SNIPPET")));
                AppendArrayItem((apArrayList*)set, (apObject*)bookmark);
            }
        }
        FreeXmlFile(document);
        return set;
    }

    /// <summary>Writes the set to Bookmarks.xml of the workspace and clears its modified flag.</summary>
    internal static void SaveBookmarks(apFileManager* manager, apBookmarkSet* bookmarks)
    {
        SaveBookmarks(BookmarkFileName(manager), bookmarks);
    }

    /// <summary>Writes the set to a bookmark file and clears its modified flag.</summary>
    internal static void SaveBookmarks(string file, apBookmarkSet* bookmarks)
    {
        if (bookmarks == null)
        {
            return;
        }
        System.Text.StringBuilder text = new System.Text.StringBuilder("<BOOKMARKS>\n");
        text.Append("<NAME>").Append(Escape(TextOf(GetName(bookmarks)))).Append("</NAME>\n");
        text.Append("<DESCRIPTION>").Append(Escape(TextOf(GetDescription(bookmarks)))).Append("</DESCRIPTION>\n");
        int count = *(int*)((nint)bookmarks + 12);
        for (int index = 0; index < count; index++)
        {
            apBookmark* bookmark = (apBookmark*)GetArrayItem((apArrayList*)bookmarks, index);
            text.Append("<BOOKMARK><NOLOT>").Append(Escape(TextOf(GetBookmarkNolot(bookmark)))).Append("</NOLOT>")
                .Append("<AUDIO>").Append(GetBookmarkAudioTime(bookmark).ToString("0.000", CultureInfo.InvariantCulture)).Append("</AUDIO>")
                .Append("<EBOOK>").Append(GetBookmarkEbookTime(bookmark).ToString("0.000", CultureInfo.InvariantCulture)).Append("</EBOOK>")
                .Append("<TITLE>").Append(Escape(TextOf(GetTitleText(bookmark)))).Append("</TITLE>")
                .Append("<SNIPPET>").Append(Escape(TextOf(GetSnippet(bookmark)))).Append("</SNIPPET></BOOKMARK>\n");
        }
        text.Append("</BOOKMARKS>\n");
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
        sbyte* path = NativeText(file);
        sbyte* buffer = NativeText(text.ToString());
        if (WriteBufferToFile(path, buffer))
        {
            ClearModifiedFlag(bookmarks);
        }
        free(buffer);
        free(path);
    }

    /// <summary>
    /// The settings of AudioPod.ini in folder (one name=value a line, # starts a comment) as a
    /// new name/value list; a missing file is first written with the defaults.
    /// </summary>
    internal static apProperties* LoadSettings(string folder)
    {
        string path = System.IO.Path.Combine(folder, "AudioPod.ini");
        if (!System.IO.File.Exists(path))
        {
            System.IO.Directory.CreateDirectory(folder);
            sbyte* file = NativeText(path);
            sbyte* defaults = NativeText("Workspace=" + folder + "\nVolume=50\nReadSpeed=1.0\nLibraryCard=\nSocialSpace=\nServerHost=\nServerPort=21\nServerFolder=/\nUpdate=\n");
            WriteBufferToFile(file, defaults);
            free(defaults);
            free(file);
        }
        apProperties* properties = (apProperties*)NewZeroed(28u);
        sbyte* name = NativeText(path);
        sbyte* buffer = ImportFileAsBuffer(name);
        free(name);
        foreach (string line in ManagedText(buffer).Split('\n'))
        {
            int equals = line.IndexOf('=');
            if (line.TrimStart().StartsWith("#") || equals <= 0)
            {
                continue;
            }
            sbyte* key = NativeText(line.Substring(0, equals).Trim());
            sbyte* value = NativeText(line.Substring(equals + 1).Trim());
            SetProperty(properties, key, value);
            free(key);
            free(value);
        }
        if (buffer != null)
        {
            free(buffer);
        }
        return properties;
    }

    /// <summary>Writes the settings to AudioPod.ini in folder, one name=value a line, in their order.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SaveSettings(apProperties* properties, string folder)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        for (int index = *(int*)((nint)properties + 12) - 1; index >= 0; index--)
        {
            apNameValuePair* pair = (apNameValuePair*)GetArrayItem((apArrayList*)properties, index);
            text.Append(TextOf(GetNameValueName(pair))).Append('=').Append(TextOf(GetNameValueValue(pair))).Append('\n');
        }
        System.IO.Directory.CreateDirectory(folder);
        sbyte* file = NativeText(System.IO.Path.Combine(folder, "AudioPod.ini"));
        sbyte* buffer = NativeText(text.ToString());
        bool written = WriteBufferToFile(file, buffer);
        free(buffer);
        free(file);
        return written;
    }

    /// <summary>Frees the settings: each pair's name and value, the pairs, the list.</summary>
    internal static void DestroyProperties(apProperties* properties)
    {
        for (int index = *(int*)((nint)properties + 12) - 1; index >= 0; index--)
        {
            apNameValuePair* pair = (apNameValuePair*)GetArrayItem((apArrayList*)properties, index);
            FreeString((nint)pair + 12);
            FreeString((nint)pair + 16);
            delete(pair);
        }
        DestroyArrayList((apArrayList*)properties);
        delete(properties);
    }

    /// <summary>
    /// The library servers of the settings (ServerHost, ServerPort, ServerFolder): a manager
    /// with its server list at +12 and their count at +16; no server where no host is set.
    /// </summary>
    internal static apServerManager* CreateServerManager(apProperties* properties)
    {
        apServerManager* manager = (apServerManager*)NewZeroed(20u);
        apArrayList* servers = (apArrayList*)NewZeroed(28u);
        *(int*)((nint)manager + 12) = (int)servers;
        sbyte* name = NativeText("ServerHost");
        sbyte* host = GetProperty(properties, name);
        free(name);
        if (host != null && *host != 0)
        {
            apServer* server = (apServer*)NewZeroed(48u);
            ResetServer(server);
            SetDnsName(server, host);
            name = NativeText("ServerPort");
            sbyte* port = GetProperty(properties, name);
            free(name);
            SetPort(server, port != null && 0 < atoi(port) ? atoi(port) : 21);
            name = NativeText("ServerFolder");
            SetRootDir(server, GetProperty(properties, name));
            free(name);
            AppendArrayItem(servers, (apObject*)server);
        }
        *(int*)((nint)manager + 16) = *(int*)((nint)servers + 12);
        return manager;
    }

    internal static void DestroyServerManager(apServerManager* manager)
    {
        apArrayList* servers = (apArrayList*)*(int*)((nint)manager + 12);
        for (int index = *(int*)((nint)servers + 12) - 1; index >= 0; index--)
        {
            apServer* server = (apServer*)GetArrayItem(servers, index);
            FreeString((nint)server + 16);
            FreeString((nint)server + 24);
            delete(server);
        }
        DestroyArrayList(servers);
        delete(servers);
        delete(manager);
    }

    /// <summary>True while no library card is held (the LibraryCard setting is empty).</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GuestID(apProperties* properties)
    {
        sbyte* name = NativeText("LibraryCard");
        sbyte* card = properties == null ? null : GetProperty(properties, name);
        free(name);
        return card == null || *card == 0;
    }

    /// <summary>Opens url with the system's opener.</summary>
    internal static void LaunchBrowser(sbyte* url)
    {
        if (url != null && *url != 0)
        {
            sbyte* verb = NativeText("open");
            ShellExecuteA(null, verb, url, null, null, 1);
            free(verb);
        }
    }

    /// <summary>Opens the community page that the SocialSpace setting names.</summary>
    internal static void LaunchSocialSpace(apProperties* properties)
    {
        sbyte* name = NativeText("SocialSpace");
        LaunchBrowser(properties == null ? null : GetProperty(properties, name));
        free(name);
    }

    /// <summary>
    /// The ad set of the workspace, Ads/ads.xml: its NAME (the folder of its pictures, Ads/NAME)
    /// and its ADs, each with ID, WIDTH, SECONDS (shown at the end of each minute), TITLE, LINK,
    /// TARGET and IMAGE, the first at index 0; null where the workspace has none.
    /// </summary>
    internal static apAdSet* LoadAdSet(apFileManager* manager)
    {
        apXmlDoc* document = LoadXmlFile(System.IO.Path.Combine(WorkspaceFolder(manager), "Ads", "ads.xml"));
        if (document == null)
        {
            return null;
        }
        apXmlNode* root = GetRootNode(document);
        apAdSet* set = null;
        if (root != null)
        {
            set = (apAdSet*)NewZeroed(40u);
            *(int*)((nint)set + 36) = (int)NewStringFrom(ChildText(root, "NAME"));
            apArrayList* children = (apArrayList*)*(int*)((nint)root + 24);
            for (int index = (children == null ? 0 : *(int*)((nint)children + 12)) - 1; index >= 0; index--)
            {
                apXmlNode* child = GetChildNode(root, index);
                if (TextOf(GetNodeName(child)) != "AD")
                {
                    continue;
                }
                apAdvert* advert = (apAdvert*)NewZeroed(40u);
                *(int*)((nint)advert + 12) = (int)ChildTime(child, "ID");
                *(int*)((nint)advert + 16) = (int)ChildTime(child, "WIDTH");
                *(int*)((nint)advert + 20) = (int)ChildTime(child, "SECONDS");
                string[] texts = { "TITLE", "LINK", "TARGET", "IMAGE" };
                for (int field = 0; field < texts.Length; field++)
                {
                    *(int*)((nint)advert + 24 + 4 * field) = (int)NewStringFrom(ChildText(child, texts[field]));
                }
                AppendArrayItem((apArrayList*)set, (apObject*)advert);
            }
        }
        FreeXmlFile(document);
        return set;
    }

    /// <summary>Frees the ad set, its adverts and its name.</summary>
    internal static void DestroyAdSet(apAdSet* set)
    {
        for (int index = *(int*)((nint)set + 12) - 1; index >= 0; index--)
        {
            DeleteAdvert((apAdvert*)GetArrayItem((apArrayList*)set, index), 1u);
        }
        DestroyArrayList((apArrayList*)set);
        FreeString((nint)set + 36);
        delete(set);
    }

    /// <summary>A drag object in mem for the book at position: its number, the time and its title as tagline.</summary>
    internal static apDragObject* ConstructDragObject(apDragObject* mem, apProfile* book, double position)
    {
        *(int*)mem = 0;
        *(int*)((nint)mem + 4) = 0;
        *(int*)((nint)mem + 8) = 0;
        ResetDragState(mem);
        if (book != null)
        {
            SetDragNolot(mem, ParseNumber(book));
            SetDragTimecode(mem, position);
            apString* title = GetTitle(book);
            if (title != null)
            {
                SetDragTagline(mem, GetCString(title));
            }
        }
        return mem;
    }

    /// <summary>Frees the tagline and context line; the object too where bit 0 of flags is set.</summary>
    internal static void* DeleteDragObject(apDragObject* c, uint flags)
    {
        for (int offset = 24; offset <= 28; offset += 4)
        {
            sbyte* line = (sbyte*)*(int*)((nint)c + offset);
            if (line != null)
            {
                free(line);
            }
            *(int*)((nint)c + offset) = 0;
        }
        if ((flags & 1u) != 0u)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>The text that carries the drag object out: its drag tags and, where set, a CONTEXT and a TITLE tag.</summary>
    internal static apString* CreateExternalDragBuffer(apDragObject* c)
    {
        sbyte* nolot = NativeText(GetDragNolot(c).ToString(CultureInfo.InvariantCulture));
        apString* buffer = CreateDragTags(nolot, 0, GetDragContextLine(c), GetDragTimecode(c));
        free(nolot);
        sbyte* tagline = GetDragTagline(c);
        if (tagline != null)
        {
            sbyte* tag = NativeText("TITLE");
            apString* title = CreateXMLTag(tag, tagline);
            free(tag);
            Append(buffer, title);
            DestroyString(title);
            delete(title);
        }
        return buffer;
    }

    /// <summary>The drag file for the object: Drag/NOLOT.apd in the workspace.</summary>
    internal static apString* CreateDragFileName(apProperties* properties, apDragObject* c)
    {
        string folder = System.IO.Path.Combine(WorkspaceFolder(properties), "Drag");
        System.IO.Directory.CreateDirectory(folder);
        return NewStringFrom(System.IO.Path.Combine(folder, GetDragNolot(c).ToString(CultureInfo.InvariantCulture) + ".apd"));
    }

    /// <summary>The path of chapter number (from 0) of the book's text: chapterN.txt, N from 1.</summary>
    internal static apString* cGetFileName(apFileManager* manager, apProfile* book, int chapter)
    {
        return book == null ? null : BookFile(manager, book, "chapter" + (chapter + 1).ToString(CultureInfo.InvariantCulture) + ".txt");
    }

    internal static apEbookChapter* iGetCurrentChapter(apEbook* c)
    {
        return iGetChapter(c, GetCurrentChapterIndex(c));
    }

    /// <summary>Empties the paragraph's line list (offset 72), making it where there is none.</summary>
    internal static void iInitializeParagraph(apEbookPara* para)
    {
        apArrayList* lines = (apArrayList*)*(int*)((nint)para + 72);
        if (lines == null)
        {
            lines = (apArrayList*)NewZeroed(28u);
            *(int*)((nint)para + 72) = (int)lines;
        }
        while (0 < *(int*)((nint)lines + 12))
        {
            apString* line = (apString*)GetArrayItem(lines, 0);
            RemoveAt(lines, 0);
            DestroyString(line);
            delete(line);
        }
        RecalculateLineStep(para);
    }

    /// <summary>
    /// Makes the chapter that UpdateTitleAndChapter named (ebook +60) from its text: a chapter
    /// record in that slot of the chapter list, covering its even share of the book's time, with
    /// its paragraphs (blank lines part them) at +52 in order, whose times split the chapter's by
    /// their length.
    /// </summary>
    internal static void cGenerateParagraphs(apEbook* ebook, sbyte* text, apProfile* book)
    {
        int number = *(int*)((nint)ebook + 60);
        int count = *(int*)((nint)ebook + 76);
        apArrayList* chapters = (apArrayList*)*(int*)((nint)ebook + 68);
        if (text == null || chapters == null || number < 0 || number >= count)
        {
            return;
        }
        apEbookChapter* chapter = (apEbookChapter*)NewZeroed(68u);
        SetChapterNumber(chapter, number);
        double span = (*(double*)((nint)ebook + 24) - *(double*)((nint)ebook + 16)) / count;
        SetChapterStart(chapter, *(double*)((nint)ebook + 16) + span * number);
        SetChapterEnd(chapter, *(double*)((nint)ebook + 16) + span * (number + 1));
        *(int*)((nint)chapter + 52) = (int)NewZeroed(28u);
        System.Collections.Generic.List<string> paragraphs = new System.Collections.Generic.List<string>();
        foreach (string block in System.Text.RegularExpressions.Regex.Split(ManagedText(text).Replace("\r", ""), "\n[ \t]*\n"))
        {
            string paragraph = block.Replace('\n', ' ').Trim();
            if (paragraph.Length > 0)
            {
                paragraphs.Add(paragraph);
            }
        }
        // Lists add at their head, so the paragraphs go in last first.
        for (int index = paragraphs.Count - 1; index >= 0; index--)
        {
            apEbookPara* para = (apEbookPara*)NewZeroed(76u);
            ResetParagraph(para);
            SetId(para, index);
            sbyte* words = NativeText(paragraphs[index]);
            SetText(para, words);
            free(words);
            AppendArrayItem((apArrayList*)*(int*)((nint)chapter + 52), (apObject*)para);
        }
        *(int*)((nint)chapter + 56) = 0;
        *(int*)((nint)chapter + 60) = paragraphs.Count - 1;
        SpreadParagraphTimes(chapter);
        _arraypart* slot = (_arraypart*)*(int*)((nint)chapters + 24);
        for (int step = 0; step < number; step++)
        {
            slot = (_arraypart*)*(int*)((nint)slot + 4);
        }
        *(int*)slot = (int)chapter;
    }

    /// <summary>Splits the chapter's time among its paragraphs by their length.</summary>
    internal static void SpreadParagraphTimes(apEbookChapter* chapter)
    {
        apArrayList* paragraphs = (apArrayList*)*(int*)((nint)chapter + 52);
        int count = *(int*)((nint)paragraphs + 12);
        double total = 0.0;
        for (int index = 0; index < count; index++)
        {
            total += ManagedText(GetCString(GetText(GetParagraph(chapter, index)))).Length;
        }
        double start = GetChapterStart(chapter);
        double length = GetChapterEnd(chapter) - start;
        for (int index = 0; index < count; index++)
        {
            apEbookPara* para = GetParagraph(chapter, index);
            double share = total > 0.0 ? ManagedText(GetCString(GetText(para))).Length / total : 0.0;
            SetStartTime(para, start);
            start += length * share;
            SetEndTime(para, index == count - 1 ? GetChapterEnd(chapter) : start);
        }
    }

    /// <summary>
    /// The chapter's line (numbered through the chapter) read at offset seconds: in the
    /// paragraph whose time holds it, the line its share of that time gives; the first line
    /// before the chapter's time, the last after it, -1 for a chapter without lines.
    /// </summary>
    internal static int iFindLineForTimeOffset(apEbookChapter* chapter, double offset)
    {
        int line = -1;
        apArrayList* paragraphs = chapter == null ? null : (apArrayList*)*(int*)((nint)chapter + 52);
        int count = paragraphs == null ? 0 : *(int*)((nint)paragraphs + 12);
        for (int index = 0; index < count; index++)
        {
            apEbookPara* para = GetParagraph(chapter, index);
            int lines = GetLineCount(para, 0);
            if (lines == 0)
            {
                continue;
            }
            if (offset < GetStartTime(para))
            {
                if (line < 0)
                {
                    line = GetFirstLineNumber(para);
                }
                break;
            }
            double step = GetLineStep(para);
            int within = step > 0.0 ? (int)((offset - GetStartTime(para)) / step) : 0;
            line = GetFirstLineNumber(para) + Math.Min(lines - 1, within);
            if (offset < GetEndTime(para))
            {
                break;
            }
        }
        return line;
    }
}
