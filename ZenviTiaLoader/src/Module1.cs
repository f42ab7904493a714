/*
 * Provides flat helper routines over native objects reached through raw pointers and fixed byte
 * offsets: a server record, a string wrapper, a linked-part list used both as a stack and as an
 * XML argument list, table-of-contents entries, timers, and XML arguments, nodes and documents.
 * Every string read uses the same rule: the character buffer sits 12 bytes into the apString, and
 * text lives inline at buffer offset 4 unless the capacity word at buffer offset 24 is 16 or more,
 * in which case offset 4 holds a pointer to it. Owned string fields are replaced by destroying and
 * deleting the old object, then building a 40-byte apString with ConstructString. The only static
 * state touched is CachedLocaleFacet and CachedCtypeFacet, which the many lettered Clear methods
 * set to null.
 */
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Writes the server defaults: -1 at offsets 12 (session limit) and 20 (port), null host name
    /// (16) and root directory (24), login delta 0 (28), transfer delta 12000 (32), and zero in the
    /// two sample counters (36, 40) and offset 44. The old host and directory strings are not freed
    /// here, so the slots are simply overwritten.
    /// </summary>
    internal static void ResetDefaults(apServer* server)
    {
        *(int*)((byte*)server + 12) = -1;
        *(int*)((byte*)server + 16) = 0;
        *(int*)((byte*)server + 20) = -1;
        *(int*)((byte*)server + 24) = 0;
        *(int*)((byte*)server + 28) = 0;
        *(int*)((byte*)server + 32) = 12000;
        *(int*)((byte*)server + 36) = 0;
        *(int*)((byte*)server + 40) = 0;
        *(int*)((byte*)server + 44) = 0;
    }

    /// <summary>
    /// Applies the same defaults as the one-argument form, then hands the tag text to ResetServer
    /// when xmlTags is non-null. A null xmlTags leaves just the defaults.
    /// </summary>
    internal static void ResetDefaults(apServer* server, apString* xmlTags)
    {
        *(int*)((byte*)server + 12) = -1;
        *(int*)((byte*)server + 16) = 0;
        *(int*)((byte*)server + 20) = -1;
        *(int*)((byte*)server + 24) = 0;
        *(int*)((byte*)server + 28) = 0;
        *(int*)((byte*)server + 32) = 12000;
        *(int*)((byte*)server + 36) = 0;
        *(int*)((byte*)server + 40) = 0;
        *(int*)((byte*)server + 44) = 0;
        if (xmlTags != null)
        {
            // The apString's character buffer starts 12 bytes in; capacity 16 or more means offset
            // 4 holds a pointer, otherwise the characters are stored inline there.
            NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)xmlTags + 12);
            sbyte* text;
            if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
            else text = (sbyte*)((byte*)buffer + 4);
            ResetServer(server, text);
        }
    }

    /// <summary>
    /// Starts from the defaults, then overrides fields from text arguments. nolotArg is always
    /// parsed with atoi; every other argument replaces its default only when non-null. Host name
    /// and directory are copied into newly owned strings, while numeric fields take atoi's result,
    /// so "abc" yields 0.
    /// </summary>
    internal static void ConfigureFromArgs(apServer* server, sbyte* nolotArg, sbyte* nameArg, sbyte* portArg, sbyte* dirArg, sbyte* loginDeltaArg, sbyte* loginCountArg, sbyte* xferDeltaArg, sbyte* xfreCountArg)
    {
        *(int*)((byte*)server + 12) = -1;
        *(int*)((byte*)server + 16) = 0;
        *(int*)((byte*)server + 20) = -1;
        *(int*)((byte*)server + 24) = 0;
        *(int*)((byte*)server + 28) = 0;
        *(int*)((byte*)server + 32) = 12000;
        *(int*)((byte*)server + 36) = 0;
        *(int*)((byte*)server + 40) = 0;
        *(int*)((byte*)server + 44) = 0;
        *(int*)((byte*)server + 12) = atoi(nolotArg);
        if (nameArg != null) SetHostName(server, nameArg);
        if (dirArg != null) SetRootDirectory(server, dirArg);
        if (portArg != null) *(int*)((byte*)server + 20) = atoi(portArg);
        if (loginDeltaArg != null) *(int*)((byte*)server + 28) = atoi(loginDeltaArg);
        if (xferDeltaArg != null) *(int*)((byte*)server + 32) = atoi(xferDeltaArg);
        if (loginCountArg != null) *(int*)((byte*)server + 36) = atoi(loginCountArg);
        if (xfreCountArg != null) *(int*)((byte*)server + 40) = atoi(xfreCountArg);
    }

    /// <summary>
    /// Offset 12 holds the session limit; -1 after a reset.
    /// </summary>
    internal static int GetSessionLimit(apServer* server)
    {
        return *(int*)((byte*)server + 12);
    }

    internal static void SetSessionLimit(apServer* server, int nolot)
    {
        *(int*)((byte*)server + 12) = nolot;
    }

    /// <summary>
    /// Returns the owned pointer itself, not a copy, so the caller must not free it while the
    /// server still holds it.
    /// </summary>
    internal static apString* GetRootDirectory(apServer* server)
    {
        return (apString*)*(int*)((byte*)server + 24);
    }

    internal static void SetRootDirectory(apServer* server, sbyte* rootDir)
    {
        // The old string is destroyed and deleted before the slot is cleared, so the server never
        // points at freed memory once the slot is reset to 0.
        apString* previous = (apString*)*(int*)((byte*)server + 24);
        if (previous != null)
        {
            DestroyString(previous);
            @delete((void*)previous);
        }
        *(int*)((byte*)server + 24) = 0;
        // 40 bytes is the size used for every apString created in this file.
        apString* created = (apString*)@new(40u);
        apString* result;
        bool constructed = false;
        // If ConstructString throws, constructed stays false, and the finally block frees the raw
        // allocation before the exception propagates. The slot then keeps the 0 written above
        // instead of a half-built object.
        try
        {
            if (created != null) result = ConstructString(created, rootDir);
            else result = null;
            constructed = true;
        }
        finally
        {
            if (!constructed) @delete((void*)created);
        }
        *(int*)((byte*)server + 24) = (int)result;
    }

    internal static apString* GetHostName(apServer* server)
    {
        return (apString*)*(int*)((byte*)server + 16);
    }

    /// <summary>
    /// Works like SetRootDirectory but on offset 16. The text is copied, so the caller keeps
    /// ownership of dnsName.
    /// </summary>
    internal static void SetHostName(apServer* server, sbyte* dnsName)
    {
        apString* previous = (apString*)*(int*)((byte*)server + 16);
        if (previous != null)
        {
            DestroyString(previous);
            @delete((void*)previous);
        }
        *(int*)((byte*)server + 16) = 0;
        apString* created = (apString*)@new(40u);
        apString* result;
        bool constructed = false;
        try
        {
            if (created != null) result = ConstructString(created, dnsName);
            else result = null;
            constructed = true;
        }
        finally
        {
            if (!constructed) @delete((void*)created);
        }
        *(int*)((byte*)server + 16) = (int)result;
    }

    internal static int GetPort(apServer* server)
    {
        return *(int*)((byte*)server + 20);
    }

    internal static void SetPort(apServer* server, int port)
    {
        *(int*)((byte*)server + 20) = port;
    }

    /// <summary>
    /// Adds 2000 to the transfer delta at offset 32, going through double and truncating back to
    /// int. For example, 12000 becomes 14000.
    /// </summary>
    internal static void AddMediumPenalty(apServer* server)
    {
        *(int*)((byte*)server + 32) = (int)(*(int*)((byte*)server + 32) + 2000.0);
    }

    /// <summary>
    /// Adds 10000 to the transfer delta. For example, 12000 becomes 22000.
    /// </summary>
    internal static void AddHeavyPenalty(apServer* server)
    {
        *(int*)((byte*)server + 32) = (int)(*(int*)((byte*)server + 32) + 10000.0);
    }

    /// <summary>
    /// Keeps a running average of login times in offset 28, with the sample count at 36 capped at
    /// 100. A negative count is first reset to 0, so the first sample sets the average to ticks
    /// exactly. Example: count 3, average 200, ticks 400 gives count 4 and (3*200+400)/4 = 250.
    /// Once the cap is reached the count stays 100, so each new sample is weighted 1/100 against
    /// 99/100 for the old average.
    /// </summary>
    internal static void UpdateLoginDelta(apServer* server, int ticks)
    {
        if (*(int*)((byte*)server + 36) < 0)
        {
            *(int*)((byte*)server + 36) = 0;
        }
        int count = *(int*)((byte*)server + 36);
        if (count < 100)
        {
            *(int*)((byte*)server + 36) = count + 1;
        }
        count = *(int*)((byte*)server + 36);
        *(int*)((byte*)server + 28) = (int)(((double)(float)(count - 1) * (double)(float)*(int*)((byte*)server + 28) + (float)ticks) / (float)count);
    }

    /// <summary>
    /// Uses the same capped running-average scheme as UpdateLoginDelta, on the transfer delta (32)
    /// and its count (40). Only ticks enters the average. Example: count 99, average 12000, ticks
    /// 2000 gives count 100 and (99*12000+2000)/100 = 11900.
    /// </summary>
    internal static void UpdateTransferDelta(apServer* server, int ticks, int bytes)
    {
        if (*(int*)((byte*)server + 40) < 0)
        {
            *(int*)((byte*)server + 40) = 0;
        }
        int count = *(int*)((byte*)server + 40);
        if (count < 100)
        {
            *(int*)((byte*)server + 40) = count + 1;
        }
        count = *(int*)((byte*)server + 40);
        *(int*)((byte*)server + 32) = (int)(((double)(float)(count - 1) * (double)(float)*(int*)((byte*)server + 32) + (float)ticks) / (float)count);
    }

    internal static int GetTransferDelta(apServer* server)
    {
        return *(int*)((byte*)server + 32);
    }

    internal static int GetLoginDelta(apServer* server)
    {
        return *(int*)((byte*)server + 28);
    }

    /// <summary>
    /// Scales the transfer delta by 0.95 and truncates. For example, 12000 becomes 11400 and 19
    /// becomes 18, so repeated calls shrink it toward 0.
    /// </summary>
    internal static void DecayTransferDelta(apServer* server)
    {
        *(int*)((byte*)server + 32) = (int)((float)*(int*)((byte*)server + 32) * 0.95);
    }

    /// <summary>
    /// Each lettered ClearLocaleFacet/ClearCtypeFacet variant nulls the same shared static, so
    /// calling any one of them has the same effect.
    /// </summary>
    internal static void ClearLocaleFacetA()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetA()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// A null buffer returns null without consulting the manager. Otherwise the name text is passed
    /// to FindServersByName.
    /// </summary>
    internal static apArrayList* GetServerList(apServerManager* manager, apString* buffer)
    {
        apArrayList* list = null;
        if (buffer != null)
        {
            NativeStd.StringBuffer* chars = (NativeStd.StringBuffer*)((byte*)buffer + 12);
            sbyte* text;
            if (*(uint*)((byte*)chars + 24) >= 16) text = (sbyte*)*(int*)((byte*)chars + 4);
            else text = (sbyte*)((byte*)chars + 4);
            list = FindServersByName(manager, text);
        }
        return list;
    }

    internal static int GetServerCount(apServerManager* manager)
    {
        return *(int*)((byte*)manager + 16);
    }

    internal static void ClearLocaleFacetB()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetB()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Removes and returns the last element. The list is a chain of parts: the first part pointer
    /// is at offset 24, each part's next pointer is at its offset 4, and its element pointer is at
    /// offset 0. Reaching index count-1 takes count-1 hops, so each pop costs time linear in the
    /// stack size. An empty stack (count 0) returns null and removes nothing.
    /// </summary>
    internal static apObject* PopObject(apStack* stack)
    {
        apObject* result = null;
        int count = *(int*)((byte*)stack + 12);
        if (count > 0)
        {
            int last = count - 1;
            if ((last >= 0) && (last < count))
            {
                _arraypart* part = (_arraypart*)*(int*)((byte*)stack + 24);
                if (0 < last)
                {
                    uint steps = (uint)last;
                    do
                    {
                        part = (_arraypart*)*(int*)((byte*)part + 4);
                        steps = steps - 1;
                    } while (steps > 0);
                }
                result = (apObject*)*(int*)part;
            }
            else
            {
                result = null;
            }
            // RemoveAt runs only after the element pointer has been read, so the value returned is
            // the one that was on top.
            RemoveAt((apArrayList*)stack, last);
        }
        return result;
    }

    /// <summary>
    /// Uses the same walk as PopObject but leaves the list unchanged. It returns null when the
    /// stack is empty.
    /// </summary>
    internal static apObject* PeekObject(apStack* stack)
    {
        apObject* result = null;
        int count = *(int*)((byte*)stack + 12);
        if (count > 0)
        {
            int last = count - 1;
            if ((last >= 0) && (last < count))
            {
                _arraypart* part = (_arraypart*)*(int*)((byte*)stack + 24);
                if (0 < last)
                {
                    uint steps = (uint)last;
                    do
                    {
                        part = (_arraypart*)*(int*)((byte*)part + 4);
                        steps = steps - 1;
                    } while (steps > 0);
                }
                result = (apObject*)*(int*)part;
            }
            else
            {
                result = null;
            }
        }
        return result;
    }

    internal static void ClearLocaleFacetC()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetC()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Returns a pointer into the string's own storage. It is valid only until that string is
    /// modified or destroyed.
    /// </summary>
    internal static sbyte* GetCString(apString* str)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)str + 12);
        sbyte* text;
        if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
        else text = (sbyte*)((byte*)buffer + 4);
        return text;
    }

    /// <summary>
    /// Measures rawValue up to its terminating zero and appends exactly that many characters. A
    /// null rawValue appends nothing.
    /// </summary>
    internal static void Append(apString* target, sbyte* rawValue)
    {
        if (rawValue != null)
        {
            sbyte* end = rawValue;
            while (*end != 0) end++;
            AppendChars((NativeStd.StringBuffer*)((byte*)target + 12), rawValue, (uint)(end - rawValue));
        }
    }

    /// <summary>
    /// The multi-argument Append overloads append each non-null argument in order and skip null
    /// ones. For example, ("a", null, "b") appends "ab".
    /// </summary>
    internal static void Append(apString* target, sbyte* data1, sbyte* data2)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)target + 12);
        if (data1 != null)
        {
            sbyte* end = data1;
            while (*end != 0) end++;
            AppendChars(buffer, data1, (uint)(end - data1));
        }
        if (data2 != null)
        {
            sbyte* end = data2;
            while (*end != 0) end++;
            AppendChars(buffer, data2, (uint)(end - data2));
        }
    }

    internal static void Append(apString* target, sbyte* data1, sbyte* data2, sbyte* data3)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)target + 12);
        if (data1 != null)
        {
            sbyte* end = data1;
            while (*end != 0) end++;
            AppendChars(buffer, data1, (uint)(end - data1));
        }
        if (data2 != null)
        {
            sbyte* end = data2;
            while (*end != 0) end++;
            AppendChars(buffer, data2, (uint)(end - data2));
        }
        if (data3 != null)
        {
            sbyte* end = data3;
            while (*end != 0) end++;
            AppendChars(buffer, data3, (uint)(end - data3));
        }
    }

    internal static void Append(apString* target, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)target + 12);
        if (data1 != null)
        {
            sbyte* end = data1;
            while (*end != 0) end++;
            AppendChars(buffer, data1, (uint)(end - data1));
        }
        if (data2 != null)
        {
            sbyte* end = data2;
            while (*end != 0) end++;
            AppendChars(buffer, data2, (uint)(end - data2));
        }
        if (data3 != null)
        {
            sbyte* end = data3;
            while (*end != 0) end++;
            AppendChars(buffer, data3, (uint)(end - data3));
        }
        if (data4 != null)
        {
            sbyte* end = data4;
            while (*end != 0) end++;
            AppendChars(buffer, data4, (uint)(end - data4));
        }
    }

    internal static void Append(apString* target, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4, sbyte* data5)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)target + 12);
        if (data1 != null)
        {
            sbyte* end = data1;
            while (*end != 0) end++;
            AppendChars(buffer, data1, (uint)(end - data1));
        }
        if (data2 != null)
        {
            sbyte* end = data2;
            while (*end != 0) end++;
            AppendChars(buffer, data2, (uint)(end - data2));
        }
        if (data3 != null)
        {
            sbyte* end = data3;
            while (*end != 0) end++;
            AppendChars(buffer, data3, (uint)(end - data3));
        }
        if (data4 != null)
        {
            sbyte* end = data4;
            while (*end != 0) end++;
            AppendChars(buffer, data4, (uint)(end - data4));
        }
        if (data5 != null)
        {
            sbyte* end = data5;
            while (*end != 0) end++;
            AppendChars(buffer, data5, (uint)(end - data5));
        }
    }

    /// <summary>
    /// AppendCString performs the same zero-terminated scan, so using it for the first argument
    /// gives the same result as the inline loops.
    /// </summary>
    internal static void Append(apString* target, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4, sbyte* data5, sbyte* data6)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)target + 12);
        if (data1 != null) AppendCString(buffer, data1);
        if (data2 != null)
        {
            sbyte* end = data2;
            while (*end != 0) end++;
            AppendChars(buffer, data2, (uint)(end - data2));
        }
        if (data3 != null)
        {
            sbyte* end = data3;
            while (*end != 0) end++;
            AppendChars(buffer, data3, (uint)(end - data3));
        }
        if (data4 != null)
        {
            sbyte* end = data4;
            while (*end != 0) end++;
            AppendChars(buffer, data4, (uint)(end - data4));
        }
        if (data5 != null)
        {
            sbyte* end = data5;
            while (*end != 0) end++;
            AppendChars(buffer, data5, (uint)(end - data5));
        }
        if (data6 != null)
        {
            sbyte* end = data6;
            while (*end != 0) end++;
            AppendChars(buffer, data6, (uint)(end - data6));
        }
    }

    internal static void Append(apString* target, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4, sbyte* data5, sbyte* data6, sbyte* data7)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)target + 12);
        if (data1 != null) AppendCString(buffer, data1);
        if (data2 != null) AppendCString(buffer, data2);
        if (data3 != null)
        {
            sbyte* end = data3;
            while (*end != 0) end++;
            AppendChars(buffer, data3, (uint)(end - data3));
        }
        if (data4 != null)
        {
            sbyte* end = data4;
            while (*end != 0) end++;
            AppendChars(buffer, data4, (uint)(end - data4));
        }
        if (data5 != null)
        {
            sbyte* end = data5;
            while (*end != 0) end++;
            AppendChars(buffer, data5, (uint)(end - data5));
        }
        if (data6 != null)
        {
            sbyte* end = data6;
            while (*end != 0) end++;
            AppendChars(buffer, data6, (uint)(end - data6));
        }
        if (data7 != null)
        {
            sbyte* end = data7;
            while (*end != 0) end++;
            AppendChars(buffer, data7, (uint)(end - data7));
        }
    }

    /// <summary>
    /// Appends cnt copies of chr through AppendRepeated. For example, cnt 3 and '-' appends "---".
    /// </summary>
    internal static void AppendChar(apString* target, int cnt, sbyte chr)
    {
        AppendRepeated((NativeStd.StringBuffer*)((byte*)target + 12), (uint)cnt, chr);
    }

    /// <summary>
    /// Copies the other string's text by its zero-terminated length. Characters after an embedded
    /// zero are not carried over, and a null str appends nothing.
    /// </summary>
    internal static void Append(apString* target, apString* str)
    {
        if (str != null)
        {
            NativeStd.StringBuffer* source = (NativeStd.StringBuffer*)((byte*)str + 12);
            sbyte* text;
            if (*(uint*)((byte*)source + 24) >= 16) text = (sbyte*)*(int*)((byte*)source + 4);
            else text = (sbyte*)((byte*)source + 4);
            sbyte* end = text;
            while (*end != 0) end++;
            AppendChars((NativeStd.StringBuffer*)((byte*)target + 12), text, (uint)(end - text));
        }
    }

    /// <summary>
    /// Offset 36 is the buffer's capacity word (buffer offset 24 within the apString), the same
    /// word that decides inline versus heap storage.
    /// </summary>
    internal static int GetCapacity(apString* str)
    {
        return *(int*)((byte*)str + 36);
    }

    /// <summary>
    /// Resolves str2 to its text and defers to the C-string comparison, so str2 must not be null.
    /// </summary>
    internal static int CompareTo(apString* str1, apString* str2)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)str2 + 12);
        sbyte* text;
        if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
        else text = (sbyte*)((byte*)buffer + 4);
        return CompareTo(str1, text);
    }

    /// <summary>
    /// Compares byte by byte as signed chars and returns 1, 0 or -1. The offset between the two
    /// texts lets a single cursor step through both. Example: "ab" versus "ac" gives -1 at the
    /// second byte. "abc" versus "ab" gives 1, because 'c' is greater than the terminator. Bytes of
    /// 128 and above compare as negative values.
    /// </summary>
    internal static int CompareTo(apString* str1, sbyte* str2)
    {
        NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)str1 + 12);
        sbyte* text;
        if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
        else text = (sbyte*)((byte*)buffer + 4);
        sbyte* cursor = str2;
        long offset = text - str2;
        sbyte left = *text;
        sbyte right = *str2;
        while (left >= right)
        {
            if (left > right) return 1;
            // Reached only when both bytes are equal, so a zero here means both strings ended
            // together.
            if (left == 0) return 0;
            cursor++;
            left = *(cursor + offset);
            right = *cursor;
        }
        return -1;
    }

    /// <summary>
    /// Erases from position 0 with the largest possible count, asking for everything up to the end.
    /// ClearContents does the same.
    /// </summary>
    internal static void Clear(apString* str)
    {
        Erase((NativeStd.StringBuffer*)((byte*)str + 12), 0u, uint.MaxValue);
    }

    internal static void ClearContents(apString* str)
    {
        Erase((NativeStd.StringBuffer*)((byte*)str + 12), 0u, uint.MaxValue);
    }

    /// <summary>
    /// Ignores its argument and always returns null.
    /// </summary>
    internal static sbyte* GetNullCString(apString* str)
    {
        return null;
    }

    internal static NativeStd.StringBuffer* AppendCString(NativeStd.StringBuffer* buffer, sbyte* data)
    {
        sbyte* end = data;
        while (*end != 0) end++;
        return AppendChars(buffer, data, (uint)(end - data));
    }

    /// <summary>
    /// Throws through ThrowOutOfRange when pos is not below the length at offset 20. Otherwise it
    /// returns a pointer to that character.
    /// </summary>
    internal static sbyte* GetDataAt(NativeStd.StringBuffer* buffer, uint pos)
    {
        if ((uint)*(int*)((byte*)buffer + 20) <= pos) ThrowOutOfRange();
        sbyte* data;
        if (*(uint*)((byte*)buffer + 24) >= 16) data = (sbyte*)*(int*)((byte*)buffer + 4);
        else data = (sbyte*)((byte*)buffer + 4);
        return data + (int)pos;
    }

    internal static uint GetLength(NativeStd.StringBuffer* buffer)
    {
        return (uint)*(int*)((byte*)buffer + 20);
    }

    /// <summary>
    /// Appends up to cnt characters of right, starting at pos. A pos past right's length throws
    /// out-of-range. cnt is clamped to what remains; for example, length 10, pos 4 and cnt 100
    /// copies 6 characters. A zero cnt returns buffer unchanged.
    /// </summary>
    internal static NativeStd.StringBuffer* AppendRange(NativeStd.StringBuffer* buffer, NativeStd.StringBuffer* right, uint pos, uint cnt)
    {
        uint rightLength = (uint)*(int*)((byte*)right + 20);
        if (rightLength < pos) ThrowOutOfRange();
        uint remaining = rightLength - pos;
        if (remaining < cnt) cnt = remaining;
        uint oldLength = (uint)*(int*)((byte*)buffer + 20);
        // Guards against the combined length overflowing a uint; in that case ThrowLengthError is
        // raised instead of growing.
        if (uint.MaxValue - oldLength > cnt)
        {
            uint currentLength = (uint)*(int*)((byte*)buffer + 20);
            if (currentLength + cnt >= currentLength)
            {
                if (0 < cnt)
                {
                    uint newLength = oldLength + cnt;
                    if (Grow(buffer, newLength, false))
                    {
                        oldLength = (uint)*(int*)((byte*)buffer + 20);
                        // The length is read again after Grow. The copy is bounded by the free
                        // space (capacity minus length), and SetSize then records the new length.
                        memcpy_s((byte*)GetStringPointer(buffer) + (int)oldLength, (uint)*(int*)((byte*)buffer + 24) - oldLength, (byte*)GetStringPointer(right) + (int)pos, cnt);
                        SetSize(buffer, newLength);
                    }
                }
                return buffer;
            }
        }
        ThrowLengthError();
        return null;
    }

    internal static void ClearLocaleFacetD()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetD()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Offset 20 is the tokenizer's current position and offset 24 its end, so tokens remain while
    /// the position is below the end.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasMoreTokens(apStringTokenizer* tokenizer)
    {
        return *(int*)((byte*)tokenizer + 20) < *(int*)((byte*)tokenizer + 24);
    }

    /// <summary>
    /// Checks whether c occurs in the delimiter set vp. The tokenizer argument is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDelimiter(apStringTokenizer* tokenizer, sbyte c, sbyte* vp)
    {
        return FindFirstOccurrence(vp, (int)c) != null;
    }

    internal static void ClearLocaleFacetE()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetE()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Starts an entry with no title, page 0 and weight 0.0. The title slot is overwritten without
    /// freeing anything.
    /// </summary>
    internal static void InitEntry(apTableOfContentPart* entry)
    {
        *(int*)((byte*)entry + 12) = 0;
        *(int*)((byte*)entry + 16) = 0;
        *(double*)((byte*)entry + 24) = 0.0;
    }

    /// <summary>
    /// A null pageName leaves the existing title unchanged. Otherwise its text is copied through
    /// the C-string overload.
    /// </summary>
    internal static void SetTitle(apTableOfContentPart* entry, apString* pageName)
    {
        if (pageName != null)
        {
            NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)pageName + 12);
            sbyte* text;
            if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
            else text = (sbyte*)((byte*)buffer + 4);
            SetTitle(entry, text);
        }
    }

    /// <summary>
    /// A null title returns early and keeps the current title. Otherwise the old title is freed and
    /// replaced by an owned copy, with the same throw cleanup as SetRootDirectory.
    /// </summary>
    internal static void SetTitle(apTableOfContentPart* entry, sbyte* title)
    {
        if (title != null)
        {
            apString* previous = (apString*)*(int*)((byte*)entry + 12);
            if (previous != null)
            {
                DestroyString(previous);
                @delete((void*)previous);
            }
            *(int*)((byte*)entry + 12) = 0;
            apString* created = (apString*)@new(40u);
            apString* result;
            bool constructed = false;
            try
            {
                if (created != null) result = ConstructString(created, title);
                else result = null;
                constructed = true;
            }
            finally
            {
                if (!constructed) @delete((void*)created);
            }
            *(int*)((byte*)entry + 12) = (int)result;
        }
    }

    internal static apString* GetTitle(apTableOfContentPart* entry)
    {
        return (apString*)*(int*)((byte*)entry + 12);
    }

    /// <summary>
    /// Parses the page number with atoi, so text that is not a number gives 0. A null str leaves
    /// the page number unchanged.
    /// </summary>
    internal static void SetPageNumber(apTableOfContentPart* entry, apString* str)
    {
        if (str != null)
        {
            NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)str + 12);
            sbyte* text;
            if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
            else text = (sbyte*)((byte*)buffer + 4);
            if (text != null) *(int*)((byte*)entry + 16) = atoi(text);
        }
    }

    internal static void SetPageNumber(apTableOfContentPart* entry, sbyte* str)
    {
        if (str != null) *(int*)((byte*)entry + 16) = atoi(str);
    }

    internal static void SetPageNumber(apTableOfContentPart* entry, int pageSeq)
    {
        *(int*)((byte*)entry + 16) = pageSeq;
    }

    internal static int GetPageNumber(apTableOfContentPart* entry)
    {
        return *(int*)((byte*)entry + 16);
    }

    /// <summary>
    /// Parses the weight with atof into the double at offset 24. A null str leaves the weight
    /// unchanged.
    /// </summary>
    internal static void SetWeight(apTableOfContentPart* entry, apString* str)
    {
        if (str != null)
        {
            NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)str + 12);
            sbyte* text;
            if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
            else text = (sbyte*)((byte*)buffer + 4);
            if (text != null) *(double*)((byte*)entry + 24) = atof(text);
        }
    }

    internal static void SetWeight(apTableOfContentPart* entry, sbyte* str)
    {
        if (str != null) *(double*)((byte*)entry + 24) = atof(str);
    }

    /// <summary>
    /// The int is widened to double; for example, 5 is stored as 5.0.
    /// </summary>
    internal static void SetWeight(apTableOfContentPart* entry, int secs)
    {
        *(double*)((byte*)entry + 24) = secs;
    }

    internal static void SetWeight(apTableOfContentPart* entry, double secs)
    {
        *(double*)((byte*)entry + 24) = secs;
    }

    internal static double GetWeight(apTableOfContentPart* entry)
    {
        return *(double*)((byte*)entry + 24);
    }

    internal static void ClearLocaleFacetF()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetF()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Timer layout: running flag byte at offset 16, interval at 20, elapsed count at 24.
    /// </summary>
    internal static void SetInterval(apTimer* timer, int seconds)
    {
        *(int*)((byte*)timer + 20) = seconds;
    }

    internal static int GetInterval(apTimer* timer)
    {
        return *(int*)((byte*)timer + 20);
    }

    internal static void SetElapsed(apTimer* timer, int times)
    {
        *(int*)((byte*)timer + 24) = times;
    }

    internal static int GetElapsed(apTimer* timer)
    {
        return *(int*)((byte*)timer + 24);
    }

    internal static void SetRunning(apTimer* timer, [MarshalAs(UnmanagedType.U1)] bool running)
    {
        *(bool*)((byte*)timer + 16) = running;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRunning(apTimer* timer)
    {
        return *(byte*)((byte*)timer + 16) != 0;
    }

    internal static void ClearLocaleFacetG()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetG()
    {
        CachedCtypeFacet = null;
    }

    internal static apString* GetArgName(apXmlArg* arg)
    {
        return (apString*)*(int*)((byte*)arg + 12);
    }

    /// <summary>
    /// Stores the pointer as given with no copy and does not free the previous name. SetArgValue
    /// does the same for the value at offset 16.
    /// </summary>
    internal static void SetArgName(apXmlArg* arg, apString* n)
    {
        *(int*)((byte*)arg + 12) = (int)n;
    }

    internal static apString* GetArgValue(apXmlArg* arg)
    {
        return (apString*)*(int*)((byte*)arg + 16);
    }

    internal static void SetArgValue(apXmlArg* arg, apString* v)
    {
        *(int*)((byte*)arg + 16) = (int)v;
    }

    internal static void ClearLocaleFacetH()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetH()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Returns the value of the first argument whose name compares equal, or null when none
    /// matches.
    /// </summary>
    internal static apString* GetArgValueByName(apXmlArgList* list, apString* name)
    {
        apXmlArg* arg = FindArgByName(list, name);
        if (arg != null) return (apString*)*(int*)((byte*)arg + 16);
        return null;
    }

    /// <summary>
    /// Scans the arguments from index 0 and returns the first whose name CompareTo reports as
    /// equal. Each index walks the part chain again from its start, so a full scan takes quadratic
    /// time. An empty list returns null.
    /// </summary>
    internal static apXmlArg* FindArgByName(apXmlArgList* list, apString* name)
    {
        int count = *(int*)((byte*)list + 12);
        for (int index = 0; index < count; index = index + 1)
        {
            apXmlArg* arg;
            if ((index >= 0) && (index < count))
            {
                _arraypart* part = (_arraypart*)*(int*)((byte*)list + 24);
                if (0 < index)
                {
                    uint steps = (uint)index;
                    do
                    {
                        part = (_arraypart*)*(int*)((byte*)part + 4);
                        steps = steps - 1;
                    } while (steps > 0);
                }
                arg = (apXmlArg*)*(int*)part;
            }
            else
            {
                arg = null;
            }
            // CompareTo reads the name stored at offset 12 of the argument, so each argument is
            // expected to hold a name.
            if (CompareTo((apString*)*(int*)((byte*)arg + 12), name) == 0) return arg;
        }
        return null;
    }

    internal static void ClearLocaleFacetI()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetI()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Stores the raw-data pointer at offset 12 before Parse runs, since Parse is given only the
    /// document.
    /// </summary>
    internal static void LoadRawData(apXmlDoc* doc, apString* rawData)
    {
        *(int*)((byte*)doc + 12) = (int)rawData;
        Parse(doc);
    }

    internal static apXmlNode* GetRootNode(apXmlDoc* doc)
    {
        return (apXmlNode*)*(int*)((byte*)doc + 24);
    }

    /// <summary>
    /// Writes the open tag with no trailing newline, then the content exactly as given (no escaping
    /// is done here), then the close tag with indent 0 and the caller's newLine flag. This puts the
    /// whole element on one line, indented only before the open tag.
    /// </summary>
    internal static void AppendXmlElement(apString* target, int indent, [MarshalAs(UnmanagedType.U1)] bool newLine, sbyte* tag, sbyte* attributes, sbyte* content)
    {
        AppendXmlOpenTag(target, indent, false, tag, attributes);
        if (content != null)
        {
            sbyte* end = content;
            while (*end != 0) end++;
            AppendChars((NativeStd.StringBuffer*)((byte*)target + 12), content, (uint)(end - content));
        }
        AppendXmlCloseTag(target, 0, newLine, tag);
    }

    internal static void ClearLocaleFacetJ()
    {
        CachedLocaleFacet = null;
    }

    internal static void ClearCtypeFacetJ()
    {
        CachedCtypeFacet = null;
    }

    internal static apString* GetNodeName(apXmlNode* node)
    {
        return (apString*)*(int*)((byte*)node + 12);
    }

    /// <summary>
    /// Frees the old value at offset 20 and stores a new owned copy of n's text, so the caller
    /// keeps ownership of n. Unlike the setters above, the slot is not cleared before the new
    /// allocation.
    /// </summary>
    internal static void SetNodeValue(apXmlNode* node, apString* n)
    {
        apString* previous = (apString*)*(int*)((byte*)node + 20);
        if (previous != null)
        {
            DestroyString(previous);
            @delete((void*)previous);
        }
        apString* created = (apString*)@new(40u);
        apString* result;
        bool constructed = false;
        try
        {
            if (created != null)
            {
                NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)n + 12);
                sbyte* text;
                if (*(uint*)((byte*)buffer + 24) >= 16) text = (sbyte*)*(int*)((byte*)buffer + 4);
                else text = (sbyte*)((byte*)buffer + 4);
                result = ConstructString(created, text);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed) @delete((void*)created);
        }
        *(int*)((byte*)node + 20) = (int)result;
    }

    internal static apString* GetNodeValue(apXmlNode* node)
    {
        return (apString*)*(int*)((byte*)node + 20);
    }

    /// <summary>
    /// Offset 24 holds the children reference; any non-zero value counts as having children.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasChildren(apXmlNode* node)
    {
        return *(int*)((byte*)node + 24) != 0;
    }

    internal static apXmlArgList* GetArgList(apXmlNode* node)
    {
        return (apXmlArgList*)*(int*)((byte*)node + 16);
    }
}
