/*
 * The string body's members over NativeStd.StringBuffer, the player's NativeStringData (most go
 * to the player's shared code, AudioPod03/src/Module1.Shared.cs, compiled here too); the list,
 * property and string members that the shared code calls by the player's names; the library
 * card's release, the C string searches and the DAISY audio clip tag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static NativeStd.StringBuffer* AppendChars(NativeStd.StringBuffer* buffer, sbyte* text, uint count)
    {
        return (NativeStd.StringBuffer*)Append((NativeStringData*)buffer, text, count);
    }

    internal static void AppendRepeated(NativeStd.StringBuffer* buffer, uint count, sbyte ch)
    {
        Append((NativeStringData*)buffer, count, ch);
    }

    internal static NativeStd.StringBuffer* Erase(NativeStd.StringBuffer* buffer, uint position, uint count)
    {
        return (NativeStd.StringBuffer*)EraseRange((NativeStringData*)buffer, position, count);
    }

    internal static void SetSize(NativeStd.StringBuffer* buffer, uint size)
    {
        SetStringEnd((NativeStringData*)buffer, size);
    }

    /// <summary>string::_Grow: room for newSize characters; with trim a short string moves back inline.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Grow(NativeStd.StringBuffer* buffer, uint newSize, [MarshalAs(UnmanagedType.U1)] bool trim)
    {
        if (4294967294u < newSize)
        {
            ThrowLengthError();
        }
        uint capacity = *(uint*)((byte*)buffer + 24);
        uint length = *(uint*)((byte*)buffer + 20);
        if (capacity < newSize)
        {
            GrowString((NativeStringData*)buffer, newSize, length);
        }
        else if (trim && newSize < 16u)
        {
            uint keep = newSize < length ? newSize : length;
            if (16u <= capacity)
            {
                sbyte* heap = (sbyte*)*(int*)((byte*)buffer + 4);
                if (0u < keep)
                {
                    memcpy_s((byte*)buffer + 4, 16u, heap, keep);
                }
                @delete(heap);
            }
            *(int*)((byte*)buffer + 24) = 15;
            SetSize(buffer, keep);
        }
        else if (newSize == 0u)
        {
            SetSize(buffer, 0u);
            return false;
        }
        return 0u < newSize;
    }

    internal static sbyte* GetStringPointer(NativeStd.StringBuffer* buffer)
    {
        if (*(uint*)((byte*)buffer + 24) >= 16) return (sbyte*)*(int*)((byte*)buffer + 4);
        return (sbyte*)((byte*)buffer + 4);
    }

    internal static sbyte* GetStringData(NativeStringData* c)
    {
        return GetStringPointer((NativeStd.StringBuffer*)c);
    }

    /// <summary>Item index of a list (count at 12, head at 24), or null outside it.</summary>
    internal static apObject* GetArrayItem(apArrayList* list, int index)
    {
        if (index < 0 || *(int*)((byte*)list + 12) <= index)
        {
            return null;
        }
        _arraypart* part = (_arraypart*)*(int*)((byte*)list + 24);
        for (int step = 0; step < index; step++)
        {
            part = (_arraypart*)*(int*)((byte*)part + 4);
        }
        return (apObject*)*(int*)part;
    }

    /// <summary>Adds item at the head of the list (index 0), as the lists of both programs do.</summary>
    internal static _arraypart* AppendArrayItem(apArrayList* list, apObject* item)
    {
        _arraypart* part = (_arraypart*)malloc(8u);
        *(int*)part = (int)item;
        *(int*)((byte*)part + 4) = *(int*)((byte*)list + 24);
        *(int*)((byte*)list + 24) = (int)part;
        *(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) + 1;
        return part;
    }

    internal static void* DeleteString(apString* text, uint flags)
    {
        DestroyString(text);
        if ((flags & 1u) != 0u)
        {
            @delete(text);
        }
        return text;
    }

    /// <summary>Frees the library card's barcode, pin, holder and note (malloc'd C strings).</summary>
    internal static void DestroyLibraryCard(apLibraryCard* card)
    {
        free(*(sbyte**)((byte*)card + 12));
        free(*(sbyte**)((byte*)card + 16));
        free(*(sbyte**)((byte*)card + 20));
        free(*(sbyte**)((byte*)card + 28));
    }

    /// <summary>The text of the setting called name in a name/value list (pairs: +12 name, +16 value), or null.</summary>
    internal static sbyte* GetProperty(apProperties* properties, sbyte* name)
    {
        for (int index = 0; name != null && index < *(int*)((byte*)properties + 12); index++)
        {
            apNameValuePair* pair = (apNameValuePair*)GetArrayItem((apArrayList*)properties, index);
            apString* key = (apString*)*(int*)((byte*)pair + 12);
            apString* value = (apString*)*(int*)((byte*)pair + 16);
            if (key != null && CompareTo(key, name) == 0)
            {
                return value == null ? null : GetCString(value);
            }
        }
        return null;
    }

    internal static sbyte* FindFirstOccurrence(sbyte* text, int ch)
    {
        return strchr(text, ch);
    }

    internal static sbyte* FindSubstring(sbyte* text, sbyte* part)
    {
        return strstr(text, part);
    }

    /// <summary>
    /// A DAISY (SMIL) audio clip element for file from start for duration seconds, appended to
    /// target, or as a new string where target is null.
    /// </summary>
    internal static apString* DaisyAudioSegmentTag(apString* target, sbyte* file, double start, double duration)
    {
        if (file == null)
        {
            return target;
        }
        if (target == null)
        {
            target = ConstructString((apString*)@new(40u), null);
        }
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        sbyte* text = NativeText("<audio src=\"" + ManagedText(file) + "\" clipBegin=\"npt=" + start.ToString("0.000", culture)
            + "s\" clipEnd=\"npt=" + (start + duration).ToString("0.000", culture) + "s\" />");
        Append(target, text);
        free(text);
        return target;
    }
}
