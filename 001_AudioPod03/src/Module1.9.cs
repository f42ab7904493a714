/*
 * String growth, construction and destruction, the XML tag writers and parser, file import and
 * write, and the list removal that both programs call and neither held. The loader compiles this
 * file too, so it uses only the externs of Module1.cs and members that both programs hold.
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
        TextOf(c)[_Newsize] = 0;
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
            sbyte* text = TextOf(c);
            uint after = length - _Off - _Count;
            if (0u < after)
            {
                memmove_s(text + _Off, (uint)*(int*)((byte*)c + 24) - _Off, text + _Off + _Count, after);
            }
            SetStringEnd(c, length - _Count);
        }
        return c;
    }

    /// <summary>The characters: inline at offset 4, or at the pointer there once the capacity reaches 16.</summary>
    private static sbyte* TextOf(NativeStringData* c)
    {
        return (16u <= (uint)*(int*)((byte*)c + 24)) ? (sbyte*)*(int*)((byte*)c + 4) : (sbyte*)((byte*)c + 4);
    }

    /// <summary>
    /// Appends _Count characters of _Ptr. Text that lies inside this string is clamped to its end
    /// and found again after the buffer grows.
    /// </summary>
    internal static NativeStringData* Append(NativeStringData* c, sbyte* _Ptr, uint _Count)
    {
        sbyte* text = TextOf(c);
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
            text = TextOf(c);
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
            sbyte* text = TextOf(c);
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
        sbyte* text = TextOf(body);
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
        apString* result = ConstructString((apString*)@new(40u), null);
        NativeStringData* body = (NativeStringData*)((byte*)result + 12);
        sbyte* open = stackalloc sbyte[] { (sbyte)'<', (sbyte)'m', (sbyte)'e', (sbyte)'t', (sbyte)'a', (sbyte)' ', (sbyte)'n', (sbyte)'a', (sbyte)'m', (sbyte)'e', (sbyte)'=', (sbyte)'"', 0 };
        sbyte* middle = stackalloc sbyte[] { (sbyte)'"', (sbyte)' ', (sbyte)'c', (sbyte)'o', (sbyte)'n', (sbyte)'t', (sbyte)'e', (sbyte)'n', (sbyte)'t', (sbyte)'=', (sbyte)'"', 0 };
        sbyte* close = stackalloc sbyte[] { (sbyte)'"', (sbyte)' ', (sbyte)'/', (sbyte)'>', 0 };
        Append(result, open);
        Append(result, tag);
        Append(result, middle);
        Append(result, value);
        Append(result, close);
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
        sbyte* mode = stackalloc sbyte[] { (sbyte)'r', (sbyte)'b', 0 };
        _iobuf* file = fopen(filename, mode);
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
        sbyte* mode = stackalloc sbyte[] { (sbyte)'w', (sbyte)'b', 0 };
        _iobuf* file = fopen(filename, mode);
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

    /// <summary>Adds item at the head of the list (index 0), as the lists of both programs do.</summary>
    private static void PushItem(apArrayList* list, void* item)
    {
        _arraypart* part = (_arraypart*)malloc(8u);
        *(int*)part = (int)item;
        *(int*)((byte*)part + 4) = *(int*)((byte*)list + 24);
        *(int*)((byte*)list + 24) = (int)part;
        *(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) + 1;
    }

    /// <summary>A new, empty 28-byte list record (apArrayList, apXmlArgList).</summary>
    private static apArrayList* NewList()
    {
        apArrayList* list = (apArrayList*)@new(28u);
        for (int offset = 0; offset < 28; offset += 4)
        {
            *(int*)((byte*)list + offset) = 0;
        }
        return list;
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
        apXmlNode* node = (apXmlNode*)@new(28u);
        for (int offset = 0; offset < 28; offset += 4)
        {
            *(int*)((byte*)node + offset) = 0;
        }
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
            PushItem(args, arg);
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
            PushItem(list, child);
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

    private static void DeleteOwnedString(int text)
    {
        if (text != 0)
        {
            DestroyString((apString*)text);
            delete((void*)text);
        }
    }

    /// <summary>Frees a node with its name, value, arguments and children.</summary>
    internal static void DestroyXmlNode(apXmlNode* node)
    {
        DeleteOwnedString(*(int*)((byte*)node + 12));
        DeleteOwnedString(*(int*)((byte*)node + 20));
        apArrayList* args = (apArrayList*)*(int*)((byte*)node + 16);
        if (args != null)
        {
            while (0 < *(int*)((byte*)args + 12))
            {
                apXmlArg* arg = (apXmlArg*)*(int*)*(int*)((byte*)args + 24);
                DeleteOwnedString(*(int*)((byte*)arg + 12));
                DeleteOwnedString(*(int*)((byte*)arg + 16));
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
}
