/*
 * String growth, construction and destruction, the XML tag writers and parser, file import and
 * write, and the list removal, which both programs call. The loader compiles this file too, so it
 * uses only the externs of Module1.cs and members that both programs hold.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>std::length_error: the request is longer than a string can hold.</summary>
    internal static void ThrowLengthError()
    {
        throw new OverflowException("string too long");
    }

    /// <summary>std::out_of_range: a position past the end of a string.</summary>
    internal static void ThrowOutOfRange()
    {
        throw new ArgumentOutOfRangeException(null, "invalid string position");
    }

    /// <summary>
    /// Moves the text to a new heap buffer of at least _Newsize characters (rounded up to a
    /// multiple of 16 less one, or half as much again as the old capacity when that is larger),
    /// keeping the first _Oldlen characters, and frees the old buffer.
    /// </summary>
    internal static void GrowString(NativeStringData* c, uint _Newsize, uint _Oldlen)
    {
        uint capacity = (uint)*(int*)((byte*)c + 24);
        uint newCapacity = _Newsize | 15u;
        if (newCapacity == uint.MaxValue)
        {
            newCapacity = _Newsize;
        }
        else if (newCapacity / 3u < capacity / 2u && capacity <= 4294967294u - capacity / 2u)
        {
            newCapacity = capacity + capacity / 2u;
        }
        sbyte* buffer = (sbyte*)@new(newCapacity + 1u);
        sbyte* old = (16u <= capacity) ? (sbyte*)*(int*)((byte*)c + 4) : (sbyte*)((byte*)c + 4);
        if (0u < _Oldlen)
        {
            memcpy_s(buffer, newCapacity + 1u, old, _Oldlen);
        }
        if (16u <= capacity)
        {
            delete(old);
        }
        *(int*)((byte*)c + 4) = (int)buffer;
        *(int*)((byte*)c + 24) = (int)newCapacity;
        SetStringEnd(c, _Oldlen);
    }

    /// <summary>Sets the length at offset 20 and writes the terminator after it.</summary>
    internal static void SetStringEnd(NativeStringData* c, uint _Newsize)
    {
        *(int*)((byte*)c + 20) = (int)_Newsize;
        GetStringData(c)[_Newsize] = 0;
    }

    /// <summary>
    /// Makes room for _Newsize characters plus the terminator, keeping the text; false when the
    /// new size is 0.
    /// </summary>
    private static bool Reserve(NativeStringData* c, uint _Newsize)
    {
        if (4294967294u < _Newsize)
        {
            ThrowLengthError();
        }
        if ((uint)*(int*)((byte*)c + 24) < _Newsize)
        {
            GrowString(c, _Newsize, (uint)*(int*)((byte*)c + 20));
        }
        else if (_Newsize == 0u)
        {
            SetStringEnd(c, 0u);
        }
        return 0u < _Newsize;
    }

    /// <summary>
    /// Removes _Count characters from _Off (clamped to the end); the storage is kept. An offset
    /// past the length throws.
    /// </summary>
    internal static NativeStringData* EraseRange(NativeStringData* c, uint _Off, uint _Count)
    {
        uint length = (uint)*(int*)((byte*)c + 20);
        if (length < _Off)
        {
            ThrowOutOfRange();
        }
        if (length - _Off < _Count)
        {
            _Count = length - _Off;
        }
        if (0u < _Count)
        {
            sbyte* text = GetStringData(c);
            uint after = length - _Off - _Count;
            if (0u < after)
            {
                memmove_s(text + _Off, (uint)*(int*)((byte*)c + 24) - _Off, text + _Off + _Count, after);
            }
            SetStringEnd(c, length - _Count);
        }
        return c;
    }

    /// <summary>
    /// Appends _Count characters of _Ptr. Text that lies inside this string is clamped to its end
    /// and found again after the buffer grows.
    /// </summary>
    internal static NativeStringData* Append(NativeStringData* c, sbyte* _Ptr, uint _Count)
    {
        sbyte* text = GetStringData(c);
        uint length = (uint)*(int*)((byte*)c + 20);
        bool inside = text <= _Ptr && _Ptr < text + length;
        uint offset = (uint)(_Ptr - text);
        if (inside && length - offset < _Count)
        {
            _Count = length - offset;
        }
        if (uint.MaxValue - length <= _Count)
        {
            ThrowLengthError();
        }
        if (0u < _Count && Reserve(c, length + _Count))
        {
            text = GetStringData(c);
            memcpy_s(text + length, (uint)*(int*)((byte*)c + 24) - length, inside ? text + offset : _Ptr, _Count);
            SetStringEnd(c, length + _Count);
        }
        return c;
    }

    /// <summary>Appends _Count copies of _Ch.</summary>
    internal static NativeStringData* Append(NativeStringData* c, uint _Count, sbyte _Ch)
    {
        uint length = (uint)*(int*)((byte*)c + 20);
        if (uint.MaxValue - length <= _Count)
        {
            ThrowLengthError();
        }
        if (0u < _Count && Reserve(c, length + _Count))
        {
            sbyte* text = GetStringData(c);
            for (uint index = 0u; index < _Count; index++)
            {
                text[length + index] = _Ch;
            }
            SetStringEnd(c, length + _Count);
        }
        return c;
    }

    /// <summary>
    /// Builds a string in mem (40 bytes from @new): a zeroed object header, an empty inline body,
    /// then the characters of text (none when text is null). Returns mem.
    /// </summary>
    internal static apString* ConstructString(apString* mem, sbyte* text)
    {
        *(int*)mem = 0;
        *(int*)((byte*)mem + 4) = 0;
        *(int*)((byte*)mem + 8) = 0;
        NativeStringData* body = (NativeStringData*)((byte*)mem + 12);
        *(int*)((byte*)body + 24) = 15;
        *(int*)((byte*)body + 20) = 0;
        *(sbyte*)((byte*)body + 4) = 0;
        if (text != null)
        {
            sbyte* end = text;
            while (*end != 0)
            {
                end++;
            }
            Append(body, text, (uint)(end - text));
        }
        return mem;
    }

    /// <summary>Frees the string's heap buffer, if any, and leaves it empty; mem itself stays.</summary>
    internal static void DestroyString(apString* text)
    {
        NativeStringData* body = (NativeStringData*)((byte*)text + 12);
        if (16u <= (uint)*(int*)((byte*)body + 24))
        {
            delete((void*)*(int*)((byte*)body + 4));
        }
        *(int*)((byte*)body + 24) = 15;
        *(int*)((byte*)body + 20) = 0;
        *(sbyte*)((byte*)body + 4) = 0;
    }

    /// <summary>A new string holding text (null when text is null); freed by DestroyString and delete.</summary>
    private static apString* NewStringFrom(sbyte* text, int length)
    {
        apString* result = ConstructString((apString*)@new(40u), null);
        if (text != null)
        {
            Append((NativeStringData*)((byte*)result + 12), text, (uint)length);
        }
        return result;
    }

    /// <summary>A malloc'd copy of "&lt;" + tag + "&gt;" (or "&lt;/" for an end tag); null for a null tag.</summary>
    private static sbyte* FormatTag(sbyte* tag, bool end)
    {
        if (tag == null)
        {
            return null;
        }
        int length = 0;
        while (tag[length] != 0)
        {
            length++;
        }
        int prefix = end ? 2 : 1;
        sbyte* result = (sbyte*)malloc((uint)(length + prefix + 2));
        if (result != null)
        {
            result[0] = (sbyte)'<';
            if (end)
            {
                result[1] = (sbyte)'/';
            }
            for (int index = 0; index < length; index++)
            {
                result[prefix + index] = tag[index];
            }
            result[prefix + length] = (sbyte)'>';
            result[prefix + length + 1] = 0;
        }
        return result;
    }

    internal static sbyte* formatStartTag(sbyte* tag)
    {
        return FormatTag(tag, false);
    }

    internal static sbyte* formatEndTag(sbyte* tag)
    {
        return FormatTag(tag, true);
    }

    /// <summary>Appends indent spaces, "&lt;tag attributes&gt;" and, when newLine is set, a line break.</summary>
    internal static void AppendXmlOpenTag(apString* output, int indent, [MarshalAs(UnmanagedType.U1)] bool newLine, sbyte* tagName, sbyte* attributes)
    {
        NativeStringData* body = (NativeStringData*)((byte*)output + 12);
        if (0 < indent)
        {
            Append(body, (uint)indent, (sbyte)' ');
        }
        Append(body, 1u, (sbyte)'<');
        Append(output, tagName);
        if (attributes != null && *attributes != 0)
        {
            Append(body, 1u, (sbyte)' ');
            Append(output, attributes);
        }
        Append(body, 1u, (sbyte)'>');
        if (newLine)
        {
            Append(body, 1u, (sbyte)'\n');
        }
    }

    /// <summary>Appends indent spaces, "&lt;/tag&gt;" and, when newLine is set, a line break.</summary>
    internal static void AppendXmlCloseTag(apString* output, int indent, [MarshalAs(UnmanagedType.U1)] bool newLine, sbyte* tagName)
    {
        NativeStringData* body = (NativeStringData*)((byte*)output + 12);
        if (0 < indent)
        {
            Append(body, (uint)indent, (sbyte)' ');
        }
        Append(body, 2u, (sbyte)0);
        sbyte* text = GetStringData(body);
        uint length = (uint)*(int*)((byte*)body + 20);
        text[length - 2] = (sbyte)'<';
        text[length - 1] = (sbyte)'/';
        Append(output, tagName);
        Append(body, 1u, (sbyte)'>');
        if (newLine)
        {
            Append(body, 1u, (sbyte)'\n');
        }
    }

    /// <summary>"&lt;tag&gt;value&lt;/tag&gt;" as a new string; null when either is null.</summary>
    internal static apString* CreateXMLTag(sbyte* tag, sbyte* value)
    {
        if (tag == null || value == null)
        {
            return null;
        }
        apString* result = ConstructString((apString*)@new(40u), null);
        AppendXmlOpenTag(result, 0, false, tag, null);
        Append(result, value);
        AppendXmlCloseTag(result, 0, false, tag);
        return result;
    }

    /// <summary>"&lt;meta name=\"tag\" content=\"value\" /&gt;" as a new string; null when either is null.</summary>
    internal static apString* CreateMetaTag(sbyte* tag, sbyte* value)
    {
        if (tag == null || value == null)
        {
            return null;
        }
        sbyte* text = NativeText("<meta name=\"" + ManagedText(tag) + "\" content=\"" + ManagedText(value) + "\" />");
        apString* result = ConstructString((apString*)@new(40u), text);
        free(text);
        return result;
    }

    /// <summary>
    /// The whole file as a malloc'd, zero-terminated buffer (the caller frees it), or null when
    /// the file can't be read.
    /// </summary>
    internal static sbyte* ImportFileAsBuffer(sbyte* filename)
    {
        if (filename == null)
        {
            return null;
        }
        sbyte* mode = NativeText("rb");
        _iobuf* file = fopen(filename, mode);
        free(mode);
        if (file == null)
        {
            return null;
        }
        sbyte* buffer = null;
        if (fseek(file, 0, 2) == 0)
        {
            int size = ftell(file);
            if (0 <= size && fseek(file, 0, 0) == 0)
            {
                buffer = (sbyte*)malloc((uint)size + 1u);
                if (buffer != null)
                {
                    uint read = fread(buffer, 1u, (uint)size, file);
                    buffer[read] = 0;
                }
            }
        }
        fclose(file);
        return buffer;
    }

    /// <summary>Writes the zero-terminated buffer as the whole file; false when it can't.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WriteBufferToFile(sbyte* filename, sbyte* buffer)
    {
        if (filename == null || buffer == null)
        {
            return false;
        }
        sbyte* mode = NativeText("wb");
        _iobuf* file = fopen(filename, mode);
        free(mode);
        if (file == null)
        {
            return false;
        }
        uint length = 0u;
        while (buffer[length] != 0)
        {
            length++;
        }
        bool written = fwrite(buffer, 1u, length, file) == length;
        return fclose(file) == 0 && written;
    }

    /// <summary>
    /// Unlinks and frees the node at index (the item itself is kept); the count drops by one.
    /// An index outside the list changes nothing.
    /// </summary>
    internal static void RemoveAt(apArrayList* list, int index)
    {
        int count = *(int*)((byte*)list + 12);
        if (index < 0 || count <= index)
        {
            return;
        }
        _arraypart* previous = null;
        _arraypart* part = (_arraypart*)*(int*)((byte*)list + 24);
        for (int step = 0; step < index; step++)
        {
            previous = part;
            part = (_arraypart*)*(int*)((byte*)part + 4);
        }
        if (previous == null)
        {
            *(int*)((byte*)list + 24) = *(int*)((byte*)part + 4);
        }
        else
        {
            *(int*)((byte*)previous + 4) = *(int*)((byte*)part + 4);
        }
        if (*(int*)((byte*)list + 20) == (int)part)
        {
            *(int*)((byte*)list + 20) = (int)previous;
        }
        free(part);
        *(int*)((byte*)list + 12) = count - 1;
    }

    /// <summary>A new, empty 28-byte list record (apArrayList, apXmlArgList).</summary>
    private static apArrayList* NewList()
    {
        return (apArrayList*)NewZeroed(28u);
    }

    /// <summary>size bytes from @new, all zero (size a multiple of 4).</summary>
    internal static void* NewZeroed(uint size)
    {
        int* memory = (int*)@new(size);
        for (uint index = 0u; index < size / 4u; index++)
        {
            memory[index] = 0;
        }
        return memory;
    }

    /// <summary>Parses the XML file at path into a new document (its text at +12, its root at +24);
    /// null when the file can't be read. FreeXmlFile frees it.</summary>
    internal static apXmlDoc* LoadXmlFile(string path)
    {
        sbyte* file = NativeText(path);
        sbyte* buffer = ImportFileAsBuffer(file);
        free(file);
        if (buffer == null)
        {
            return null;
        }
        apString* raw = NewStringFrom(buffer);
        free(buffer);
        apXmlDoc* document = (apXmlDoc*)NewZeroed(28u);
        LoadRawData(document, raw);
        return document;
    }

    /// <summary>Frees a document of LoadXmlFile: its nodes, its text and itself.</summary>
    internal static void FreeXmlFile(apXmlDoc* document)
    {
        apXmlNode* root = GetRootNode(document);
        if (root != null)
        {
            DestroyXmlNode(root);
        }
        FreeString((nint)document + 12);
        delete(document);
    }

    private static bool IsXmlSpace(sbyte c)
    {
        return c == ' ' || c == '\t' || c == '\r' || c == '\n';
    }

    private static bool IsXmlNameChar(sbyte c)
    {
        return c != 0 && !IsXmlSpace(c) && c != '>' && c != '/' && c != '=' && c != '<';
    }

    /// <summary>
    /// Parses the raw text at offset 12 into a tree of nodes whose root goes at offset 24 (null
    /// when the text holds no element, or is not well formed). A node holds its name (+12), its
    /// arguments (+16, each a name and a value), its text (+20, only where it has no child
    /// element) and its children (+24). Lists hold their items in document order from index 0.
    /// Declarations, comments and processing instructions are skipped; entities are kept as written.
    /// </summary>
    internal static void Parse(apXmlDoc* document)
    {
        *(int*)((byte*)document + 24) = 0;
        apString* raw = (apString*)*(int*)((byte*)document + 12);
        if (raw == null)
        {
            return;
        }
        sbyte* cursor = GetCString(raw);
        apXmlNode* root = ParseElement(ref cursor);
        *(int*)((byte*)document + 24) = (int)root;
    }

    /// <summary>Skips white space, declarations and comments up to the next '&lt;' of an element.</summary>
    private static sbyte* SkipToElement(sbyte* p)
    {
        while (*p != 0)
        {
            if (*p != '<')
            {
                p++;
            }
            else if (p[1] == '?' || p[1] == '!')
            {
                bool comment = p[1] == '!' && p[2] == '-' && p[3] == '-';
                p += 2;
                while (*p != 0 && !(comment ? (p[0] == '-' && p[1] == '-' && p[2] == '>') : *p == '>'))
                {
                    p++;
                }
                if (*p != 0)
                {
                    p += comment ? 3 : 1;
                }
            }
            else
            {
                return p;
            }
        }
        return p;
    }

    private static apXmlNode* ParseElement(ref sbyte* cursor)
    {
        sbyte* p = SkipToElement(cursor);
        if (*p != '<' || p[1] == '/')
        {
            return null;
        }
        p++;
        sbyte* name = p;
        while (IsXmlNameChar(*p))
        {
            p++;
        }
        if (p == name)
        {
            return null;
        }
        apXmlNode* node = (apXmlNode*)NewZeroed(28u);
        *(int*)((byte*)node + 12) = (int)NewStringFrom(name, (int)(p - name));
        apArrayList* args = NewList();
        *(int*)((byte*)node + 16) = (int)args;
        apXmlArg* lastArg = null;
        while (true)
        {
            while (IsXmlSpace(*p))
            {
                p++;
            }
            if (*p == '/' && p[1] == '>')
            {
                cursor = p + 2;
                ReverseList(args);
                return node;
            }
            if (*p == '>')
            {
                p++;
                break;
            }
            sbyte* argName = p;
            while (IsXmlNameChar(*p))
            {
                p++;
            }
            if (p == argName)
            {
                DestroyXmlNode(node);
                return null;
            }
            apXmlArg* arg = (apXmlArg*)@new(20u);
            *(int*)arg = 0;
            *(int*)((byte*)arg + 4) = 0;
            *(int*)((byte*)arg + 8) = 0;
            *(int*)((byte*)arg + 12) = (int)NewStringFrom(argName, (int)(p - argName));
            *(int*)((byte*)arg + 16) = 0;
            AppendArrayItem(args, (apObject*)arg);
            lastArg = arg;
            while (IsXmlSpace(*p))
            {
                p++;
            }
            if (*p == '=')
            {
                p++;
                while (IsXmlSpace(*p))
                {
                    p++;
                }
                sbyte quote = *p;
                if (quote != '"' && quote != '\'')
                {
                    DestroyXmlNode(node);
                    return null;
                }
                sbyte* value = ++p;
                while (*p != 0 && *p != quote)
                {
                    p++;
                }
                if (*p == 0)
                {
                    DestroyXmlNode(node);
                    return null;
                }
                *(int*)((byte*)lastArg + 16) = (int)NewStringFrom(value, (int)(p - value));
                p++;
            }
        }
        ReverseList(args);
        // Content: text up to the end tag, or child elements.
        sbyte* text = p;
        while (true)
        {
            while (*p != 0 && *p != '<')
            {
                p++;
            }
            if (*p == 0)
            {
                DestroyXmlNode(node);
                return null;
            }
            if (p[1] == '/')
            {
                sbyte* endName = p + 2;
                sbyte* ownName = GetCString((apString*)*(int*)((byte*)node + 12));
                int length = 0;
                while (ownName[length] != 0 && endName[length] == ownName[length])
                {
                    length++;
                }
                if (ownName[length] != 0 || IsXmlNameChar(endName[length]))
                {
                    DestroyXmlNode(node);
                    return null;
                }
                p = endName + length;
                while (*p != 0 && *p != '>')
                {
                    p++;
                }
                if (*p == 0)
                {
                    DestroyXmlNode(node);
                    return null;
                }
                apArrayList* children = (apArrayList*)*(int*)((byte*)node + 24);
                if (children != null)
                {
                    ReverseList(children);
                }
                else
                {
                    *(int*)((byte*)node + 20) = (int)NewStringFrom(text, (int)(endName - 2 - text));
                }
                cursor = p + 1;
                return node;
            }
            if (p[1] == '!' || p[1] == '?')
            {
                p = SkipToElement(p);
                continue;
            }
            apXmlNode* child = ParseElement(ref p);
            if (child == null)
            {
                DestroyXmlNode(node);
                return null;
            }
            apArrayList* list = (apArrayList*)*(int*)((byte*)node + 24);
            if (list == null)
            {
                list = NewList();
                *(int*)((byte*)node + 24) = (int)list;
            }
            AppendArrayItem(list, (apObject*)child);
        }
    }

    /// <summary>Turns a list built at its head into document order.</summary>
    private static void ReverseList(apArrayList* list)
    {
        _arraypart* previous = null;
        _arraypart* part = (_arraypart*)*(int*)((byte*)list + 24);
        while (part != null)
        {
            _arraypart* next = (_arraypart*)*(int*)((byte*)part + 4);
            *(int*)((byte*)part + 4) = (int)previous;
            previous = part;
            part = next;
        }
        *(int*)((byte*)list + 24) = (int)previous;
    }

    /// <summary>Frees a node with its name, value, arguments and children.</summary>
    internal static void DestroyXmlNode(apXmlNode* node)
    {
        FreeString((nint)node + 12);
        FreeString((nint)node + 20);
        apArrayList* args = (apArrayList*)*(int*)((byte*)node + 16);
        if (args != null)
        {
            while (0 < *(int*)((byte*)args + 12))
            {
                apXmlArg* arg = (apXmlArg*)*(int*)*(int*)((byte*)args + 24);
                FreeString((nint)arg + 12);
                FreeString((nint)arg + 16);
                delete(arg);
                RemoveAt(args, 0);
            }
            delete(args);
        }
        apArrayList* children = (apArrayList*)*(int*)((byte*)node + 24);
        if (children != null)
        {
            while (0 < *(int*)((byte*)children + 12))
            {
                DestroyXmlNode((apXmlNode*)*(int*)*(int*)((byte*)children + 24));
                RemoveAt(children, 0);
            }
            delete(children);
        }
        delete(node);
    }

    /// <summary>Appends "&lt;tag&gt;value&lt;/tag&gt;" to output.</summary>
    private static void AppendElement(apString* output, string tag, string value)
    {
        sbyte* name = NativeText(tag);
        sbyte* text = NativeText(value);
        AppendXmlOpenTag(output, 0, false, name, null);
        Append(output, text);
        AppendXmlCloseTag(output, 0, false, name);
        free(text);
        free(name);
    }

    /// <summary>
    /// The tags that carry a book position out of the program (clipboard, drag): NOLOT, CHAPTER,
    /// PAGE and POSITION (seconds, three decimals).
    /// </summary>
    internal static apString* CreateDragTags(sbyte* nolot, int chapter, int page, double position)
    {
        if (nolot == null)
        {
            return null;
        }
        apString* result = ConstructString((apString*)@new(40u), null);
        AppendElement(result, "NOLOT", ManagedText(nolot));
        AppendElement(result, "CHAPTER", chapter.ToString(System.Globalization.CultureInfo.InvariantCulture));
        AppendElement(result, "PAGE", page.ToString(System.Globalization.CultureInfo.InvariantCulture));
        AppendElement(result, "POSITION", position.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture));
        return result;
    }

    /// <summary>The same tags, with a CONTEXT line where one is given.</summary>
    internal static apString* CreateDragTags(sbyte* nolot, int chapter, sbyte* context, double position)
    {
        apString* result = CreateDragTags(nolot, chapter, 0, position);
        if (result != null && context != null)
        {
            AppendElement(result, "CONTEXT", ManagedText(context));
        }
        return result;
    }

    /// <summary>Replaces each character that a file name can't hold (\ / : * ? " &lt; &gt; |) by '_'.</summary>
    internal static void ReplaceIllegalChars(sbyte* filename)
    {
        for (sbyte* p = filename; p != null && *p != 0; p++)
        {
            if (*p == '\\' || *p == '/' || *p == ':' || *p == '*' || *p == '?' || *p == '"' || *p == '<' || *p == '>' || *p == '|')
            {
                *p = (sbyte)'_';
            }
        }
    }

    /// <summary>True when the list's text holds nolot as a whole number (numbers apart by any non-digit).</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BookOnFreeList(apString* list, int nolot)
    {
        if (list == null)
        {
            return false;
        }
        foreach (string number in System.Text.RegularExpressions.Regex.Split(ManagedText(GetCString(list)), "[^0-9]+"))
        {
            int value;
            if (number.Length > 0 && int.TryParse(number, out value) && value == nolot)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>A book number as six digits, zeros in front ("42" gives "000042").</summary>
    internal static apString* FormatCharNolot(sbyte* nolot)
    {
        if (nolot == null)
        {
            return null;
        }
        sbyte* text = NativeText(atoi(nolot).ToString("000000", System.Globalization.CultureInfo.InvariantCulture));
        apString* result = ConstructString((apString*)@new(40u), text);
        free(text);
        return result;
    }

    /// <summary>
    /// Fetches request ("http://host[:port]/path") through WinINet and returns the body as a new
    /// string, or null when the page can't be had.
    /// </summary>
    internal static apString* GetWebPage(sbyte* request)
    {
        Uri uri;
        if (request == null || !Uri.TryCreate(ManagedText(request), UriKind.Absolute, out uri) || uri.Scheme != "http")
        {
            return null;
        }
        sbyte* agent = NativeText("AudioPod");
        sbyte* host = NativeText(uri.Host);
        sbyte* verb = NativeText("GET");
        sbyte* path = NativeText(uri.PathAndQuery);
        apString* result = null;
        void* session = InternetOpenA(agent, 0u, null, null, 0u);
        void* connection = session == null ? null : InternetConnectA(session, host, (ushort)uri.Port, null, null, 3u, 0u, 0u);
        void* page = connection == null ? null : HttpOpenRequestA(connection, verb, path, null, null, null, 0u, 0u);
        if (page != null && HttpSendRequestA(page, null, 0u, null, 0u) != 0)
        {
            result = ConstructString((apString*)@new(40u), null);
            sbyte* buffer = stackalloc sbyte[4096];
            uint read;
            while (InternetReadFile(page, buffer, 4096u, &read) != 0 && read != 0u)
            {
                Append((NativeStringData*)((byte*)result + 12), buffer, read);
            }
        }
        if (page != null)
        {
            InternetCloseHandle(page);
        }
        if (connection != null)
        {
            InternetCloseHandle(connection);
        }
        if (session != null)
        {
            InternetCloseHandle(session);
        }
        free(agent);
        free(host);
        free(verb);
        free(path);
        return result;
    }

    /// <summary>A malloc'd C string holding value (the caller frees it).</summary>
    internal static sbyte* NativeText(string value)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value);
        sbyte* text = (sbyte*)malloc((uint)bytes.Length + 1u);
        Marshal.Copy(bytes, 0, (IntPtr)text, bytes.Length);
        text[bytes.Length] = 0;
        return text;
    }

    /// <summary>The managed text of a C string ("" for null).</summary>
    internal static string ManagedText(sbyte* text)
    {
        if (text == null)
        {
            return "";
        }
        int length = 0;
        while (text[length] != 0)
        {
            length++;
        }
        return new string(text, 0, length, System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// Fetches a book's file that the workspace lacks from the library server, where the
    /// program has one (the player's FTP transfer; the loader has none).
    /// </summary>
    static partial void FetchMissing(apFileManager* manager, string nolot, string name);

    /// <summary>A new apString holding value ("" for null).</summary>
    internal static apString* NewStringFrom(string value)
    {
        sbyte* text = NativeText(value == null ? "" : value);
        apString* result = ConstructString((apString*)@new(40u), text);
        free(text);
        return result;
    }

    /// <summary>The managed text of a string ("" for null).</summary>
    internal static string TextOf(apString* text)
    {
        return text == null ? "" : ManagedText(GetCString(text));
    }

    private static apString* NewStringFrom(sbyte* text)
    {
        return ConstructString((apString*)@new(40u), text);
    }

    /// <summary>The malloc'd value of &lt;tag&gt; in buffer, or null.</summary>
    internal static sbyte* TagValue(sbyte* buffer, string tag)
    {
        sbyte* name = NativeText(tag);
        sbyte* value = GetTagValueFromBuffer(buffer, name);
        free(name);
        return value;
    }

    /// <summary>
    /// Reads a server from its tags: LIMIT (+12), HOST (+16), PORT (+20), DIR (+24), and the
    /// timing means LOGIN (+28) and XFER (+32); a tag that is absent keeps its field.
    /// </summary>
    internal static void ResetServer(apServer* c, sbyte* xmlTags)
    {
        string[] tags = { "LIMIT", "HOST", "PORT", "DIR", "LOGIN", "XFER" };
        for (int field = 0; field < tags.Length; field++)
        {
            sbyte* value = TagValue(xmlTags, tags[field]);
            if (value == null)
            {
                continue;
            }
            nint slot = (nint)c + 12 + 4 * field;
            if (tags[field] == "HOST" || tags[field] == "DIR")
            {
                FreeString(slot);
                *(int*)slot = (int)NewStringFrom(value);
            }
            else
            {
                *(int*)slot = atoi(value);
            }
            free(value);
        }
    }

    /// <summary>A new list of the manager's servers (list at offset 12) whose host name (+16) is name.</summary>
    internal static apArrayList* FindServersByName(apServerManager* manager, sbyte* name)
    {
        apArrayList* found = NewList();
        apArrayList* servers = (apArrayList*)*(int*)((nint)manager + 12);
        if (servers != null && name != null)
        {
            for (int index = *(int*)((nint)servers + 12) - 1; index >= 0; index--)
            {
                apServer* server = (apServer*)GetArrayItem(servers, index);
                apString* host = (apString*)*(int*)((nint)server + 16);
                if (host != null && CompareTo(host, name) == 0)
                {
                    AppendArrayItem(found, (apObject*)server);
                }
            }
        }
        return found;
    }

    /// <summary>Frees the string that a record's field holds, if any, and clears the field.</summary>
    private static void FreeString(nint slot)
    {
        if (*(int*)slot != 0)
        {
            DeleteString((apString*)*(int*)slot, 1u);
        }
        *(int*)slot = 0;
    }

    /// <summary>Frees the list's nodes (not its items) and empties it.</summary>
    internal static void DestroyArrayList(apArrayList* c)
    {
        _arraypart* part = (_arraypart*)*(int*)((nint)c + 24);
        while (part != null)
        {
            _arraypart* next = (_arraypart*)*(int*)((nint)part + 4);
            free(part);
            part = next;
        }
        *(int*)((nint)c + 12) = 0;
        *(int*)((nint)c + 20) = 0;
        *(int*)((nint)c + 24) = 0;
    }

    /// <summary>Frees an index of LoadIndexFile: its entries (level, name, key) and its book number.</summary>
    internal static void DestroyIndex(apIndex* index)
    {
        for (int position = *(int*)((nint)index + 12) - 1; position >= 0; position--)
        {
            void* entry = GetArrayItem((apArrayList*)index, position);
            FreeString((nint)entry + 16);
            FreeString((nint)entry + 20);
            delete(entry);
        }
        DestroyArrayList((apArrayList*)index);
        FreeString((nint)index + 40);
        delete(index);
    }

    /// <summary>Frees the profile's strings, parts, notes, illustrations and comment.</summary>
    internal static void DestroyProfile(apProfile* c)
    {
        for (int offset = 12; offset <= 52; offset += 4)
        {
            FreeString((nint)c + offset);
        }
        // The parts (their source at +12), the notes (strings) and the illustrations.
        for (int offset = 88; offset <= 96; offset += 4)
        {
            apArrayList* list = (apArrayList*)*(int*)((nint)c + offset);
            for (int index = list == null ? -1 : *(int*)((nint)list + 12) - 1; index >= 0; index--)
            {
                void* item = GetArrayItem(list, index);
                if (offset == 88)
                {
                    FreeString((nint)item + 12);
                }
                if (offset == 92)
                {
                    DeleteString((apString*)item, 1u);
                }
                else
                {
                    delete(item);
                }
            }
            if (list != null)
            {
                DestroyArrayList(list);
                delete(list);
            }
            *(int*)((nint)c + offset) = 0;
        }
        FreeString((nint)c + 100);
        *(int*)((nint)c + 64) = 0;
    }

    /// <summary>Frees the bookmark's book number, title and snippet.</summary>
    internal static void DestroyBookmark(apBookmark* c)
    {
        FreeString((nint)c + 32);
        FreeString((nint)c + 36);
        FreeString((nint)c + 40);
    }

    /// <summary>The workspace folder: the Workspace setting of the manager's properties (offset 12).</summary>
    internal static string WorkspaceFolder(apFileManager* manager)
    {
        return WorkspaceFolder(manager == null ? null : (apProperties*)*(int*)((nint)manager + 12));
    }

    /// <summary>The workspace folder that the Workspace setting names, else the default one.</summary>
    internal static string WorkspaceFolder(apProperties* properties)
    {
        sbyte* name = NativeText("Workspace");
        sbyte* value = properties == null ? null : GetProperty(properties, name);
        free(name);
        return value != null && *value != 0 ? ManagedText(value) : DefaultWorkspace();
    }

    /// <summary>~/AudioPod (~ the HOME of the moment, else the user's profile), where no setting names the workspace.</summary>
    internal static string DefaultWorkspace()
    {
        string home = Environment.GetEnvironmentVariable("HOME");
        return System.IO.Path.Combine(string.IsNullOrEmpty(home) ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : home, "AudioPod");
    }

    private static string ChildText(apXmlNode* node, string name)
    {
        apArrayList* children = (apArrayList*)*(int*)((nint)node + 24);
        int count = children == null ? 0 : *(int*)((nint)children + 12);
        for (int index = 0; index < count; index++)
        {
            apXmlNode* child = GetChildNode(node, index);
            if (ManagedText(GetCString(GetNodeName(child))) == name)
            {
                apString* value = GetNodeValue(child);
                return value == null ? "" : ManagedText(GetCString(value)).Trim();
            }
        }
        return null;
    }

    private static double ChildTime(apXmlNode* node, string name)
    {
        string text = ChildText(node, name);
        double value;
        double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
        return value;
    }

    /// <summary>
    /// Loads the profile Books/NOLOT/Profile.xml (fetched first where the workspace lacks it): its NOLOT, TITLE, SUBTITLE, AUTHOR, CAPTION,
    /// NOTE, REMARK, TAG, GENRE, LOCATION, SUMMARY and COMMENT, its PARTs (SOURCE, START,
    /// DURATION), which give the part count and the duration, and its ILLUSTRATIONs (START,
    /// DURATION). Null when the file is missing or not well formed.
    /// </summary>
    internal static apProfile* LoadProfile(apFileManager* manager, sbyte* name)
    {
        if (name == null)
        {
            return null;
        }
        string path = System.IO.Path.Combine(WorkspaceFolder(manager), "Books", ManagedText(name).Trim(), "Profile.xml");
        if (!System.IO.File.Exists(path))
        {
            FetchMissing(manager, ManagedText(name).Trim(), "Profile.xml");
        }
        apXmlDoc* document = LoadXmlFile(path);
        if (document == null)
        {
            return null;
        }
        apXmlNode* root = GetRootNode(document);
        apProfile* profile = null;
        if (root != null && ChildText(root, "NOLOT") != null)
        {
            profile = (apProfile*)NewZeroed(140u);
            string[] tags = { "NOLOT", "TAG", "REMARK", "AUTHOR", "CAPTION", "NOTE", "LOCATION", "GENRE", "SUMMARY", "SUBTITLE", "TITLE" };
            for (int field = 0; field < tags.Length; field++)
            {
                string text = ChildText(root, tags[field]);
                *(int*)((nint)profile + 12 + 4 * field) = (int)NewStringFrom(text);
            }
            string comment = ChildText(root, "COMMENT");
            if (comment != null)
            {
                *(int*)((nint)profile + 100) = (int)NewStringFrom(comment);
            }
            apArrayList* parts = NewList();
            apArrayList* illustrations = NewList();
            *(int*)((nint)profile + 88) = (int)parts;
            *(int*)((nint)profile + 96) = (int)illustrations;
            apArrayList* children = (apArrayList*)*(int*)((nint)root + 24);
            double end = 0.0;
            int number = 0;
            // Lists add at their head, so the children are taken last first to keep index 0 first.
            for (int index = *(int*)((nint)children + 12) - 1; index >= 0; index--)
            {
                apXmlNode* child = GetChildNode(root, index);
                string tag = ManagedText(GetCString(GetNodeName(child)));
                double start = ChildTime(child, "START");
                double duration = ChildTime(child, "DURATION");
                if (tag == "PART")
                {
                    apAudioPart* part = (apAudioPart*)NewZeroed(40u);
                    *(int*)((nint)part + 12) = (int)NewStringFrom(ChildText(child, "SOURCE"));
                    *(double*)((nint)part + 32) = start;
                    *(double*)((nint)part + 16) = start + duration;
                    *(double*)((nint)part + 24) = start + duration;
                    AppendArrayItem(parts, (apObject*)part);
                    end = Math.Max(end, start + duration);
                }
                else if (tag == "ILLUSTRATION")
                {
                    apIllustration* illustration = (apIllustration*)NewZeroed(48u);
                    *(int*)((nint)illustration + 12) = atoi((sbyte*)GetCString((apString*)*(int*)((nint)profile + 12)));
                    *(double*)((nint)illustration + 24) = start;
                    *(double*)((nint)illustration + 32) = start + duration;
                    *(double*)((nint)illustration + 40) = duration;
                    AppendArrayItem(illustrations, (apObject*)illustration);
                }
            }
            for (int index = 0; index < *(int*)((nint)illustrations + 12); index++)
            {
                *(int*)((nint)GetArrayItem(illustrations, index) + 16) = index;
            }
            // A book without illustrations keeps no list for them.
            if (*(int*)((nint)illustrations + 12) == 0)
            {
                delete(illustrations);
                *(int*)((nint)profile + 96) = 0;
            }
            *(int*)((nint)profile + 64) = *(int*)((nint)parts + 12);
            *(double*)((nint)profile + 72) = end;
            *(double*)((nint)profile + 56) = end;
            *(double*)((nint)profile + 128) = end;
        }
        FreeXmlFile(document);
        return profile;
    }

}
