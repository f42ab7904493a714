internal partial class Module1
{
    /// <summary>
    /// Returns the root-directory string pointer stored at offset 24 of the server record without
    /// copying it. The server keeps ownership, and the pointer becomes invalid after the next
    /// SetRootDir.
    /// </summary>
    internal static unsafe apString* GetRootDir(apServer* server)
    {
        return (apString*)(*(int*)((nint)server + 24));
    }

    /// <summary>
    /// Swaps the server's root directory for a fresh copy of rootDir. The old string is destroyed
    /// first. The field is zeroed before the 40-byte allocation, so a failed construction leaves 0
    /// behind rather than a pointer to freed memory.
    /// </summary>
    internal static unsafe void SetRootDir(apServer* server, sbyte* rootDir)
    {
        apString* oldRootDir = (apString*)(*(int*)((nint)server + 24));
        if (oldRootDir != null)
        {
            DestroyString(oldRootDir);
            delete((void*)oldRootDir);
        }

        *(int*)((nint)server + 24) = 0;
        // If the allocation yields null, value stays null and the field ends up 0 instead of
        // pointing at a string.
        apString* created = (apString*)@new(40u);
        apString* value = null;
        bool constructed = false;
        // The constructed flag is set only after ConstructString returns. If construction throws,
        // the finally block frees the raw allocation and the exception still propagates.
        try
        {
            if (created != null)
            {
                value = ConstructString(created, rootDir);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)created);
            }
        }

        *(int*)((nint)server + 24) = (int)value;
    }

    /// <summary>
    /// Reads the DNS-name string pointer at offset 16. The server owns it, and SetDnsName replaces
    /// and frees it.
    /// </summary>
    internal static unsafe apString* GetDnsName(apServer* server)
    {
        return (apString*)(*(int*)((nint)server + 16));
    }

    /// <summary>
    /// Uses the same replace-and-copy sequence as SetRootDir, but on offset 16. The caller keeps
    /// ownership of dnsName, because only a new copy is stored.
    /// </summary>
    internal static unsafe void SetDnsName(apServer* server, sbyte* dnsName)
    {
        apString* oldDnsName = (apString*)(*(int*)((nint)server + 16));
        if (oldDnsName != null)
        {
            DestroyString(oldDnsName);
            delete((void*)oldDnsName);
        }

        *(int*)((nint)server + 16) = 0;
        apString* created = (apString*)@new(40u);
        apString* value = null;
        bool constructed = false;
        try
        {
            if (created != null)
            {
                value = ConstructString(created, dnsName);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)created);
            }
        }

        *(int*)((nint)server + 16) = (int)value;
    }

    internal static unsafe int GetPort(apServer* server)
    {
        return *(int*)((nint)server + 20);
    }

    internal static unsafe void SetPort(apServer* server, int port)
    {
        *(int*)((nint)server + 20) = port;
    }

    /// <summary>
    /// Adds 2000 to the average-latency field at offset 32, the same field RecordRequestLatency
    /// averages and GetAverageLatency reports. The penalty is blended away by later samples and by
    /// DecayLatency. The value goes through double and back to int, so an existing fraction cannot
    /// occur.
    /// </summary>
    internal static unsafe void AddMediumPenalty(apServer* server)
    {
        *(int*)((nint)server + 32) = (int)(*(int*)((nint)server + 32) + 2000d);
    }

    /// <summary>
    /// Adds 10000 to the same latency field as AddMediumPenalty, a penalty five times larger.
    /// </summary>
    internal static unsafe void AddHeavyPenalty(apServer* server)
    {
        *(int*)((nint)server + 32) = (int)(*(int*)((nint)server + 32) + 10000d);
    }

    /// <summary>
    /// Keeps a running mean of response times at offset 28, with the sample count at offset 36
    /// capped at 100. The new mean is ((n-1)*oldMean + ticks)/n. For example, n going from 3 to 4
    /// with oldMean 200 and ticks 400 gives (3*200+400)/4 = 250. Once n reaches 100 the update
    /// becomes a fixed 99/100 blend, so old samples fade instead of dominating.
    /// </summary>
    internal static unsafe void RecordResponseTime(apServer* server, int ticks)
    {
        // A negative count is clamped to 0 first, so the increment below always gives at least 1
        // and the division never sees zero.
        if (*(int*)((nint)server + 36) < 0)
        {
            *(int*)((nint)server + 36) = 0;
        }

        int samples = *(int*)((nint)server + 36);
        if (samples < 100)
        {
            *(int*)((nint)server + 36) = samples + 1;
        }

        // The count is read again after the increment. The int cast truncates toward zero, so
        // 250.75 is stored as 250.
        samples = *(int*)((nint)server + 36);
        *(int*)((nint)server + 28) = (int)(((double)(float)(samples - 1) * (double)(float)(*(int*)((nint)server + 28)) + (float)ticks) / (float)samples);
    }

    /// <summary>
    /// Uses the same capped running mean as RecordResponseTime, on the latency field at offset 32
    /// with its count at offset 40. The bytes argument is not read here. Penalties added earlier
    /// are part of oldMean, so with a count of 100 a 10000 penalty loses only 1% of its weight per
    /// sample.
    /// </summary>
    internal static unsafe void RecordRequestLatency(apServer* server, int ticks, int bytes)
    {
        if (*(int*)((nint)server + 40) < 0)
        {
            *(int*)((nint)server + 40) = 0;
        }

        int samples = *(int*)((nint)server + 40);
        if (samples < 100)
        {
            *(int*)((nint)server + 40) = samples + 1;
        }

        samples = *(int*)((nint)server + 40);
        *(int*)((nint)server + 32) = (int)(((double)(float)(samples - 1) * (double)(float)(*(int*)((nint)server + 32)) + (float)ticks) / (float)samples);
    }

    /// <summary>
    /// Returns the latency value, which includes any penalties and decay. It is never reset here.
    /// </summary>
    internal static unsafe int GetAverageLatency(apServer* server)
    {
        return *(int*)((nint)server + 32);
    }

    internal static unsafe int GetAverageResponseTime(apServer* server)
    {
        return *(int*)((nint)server + 28);
    }

    /// <summary>
    /// Scales the latency by 0.95 and truncates. For example, 10000 becomes 9500 and 19 becomes 18.
    /// Repeated calls let a penalised server's latency shrink geometrically toward 0.
    /// </summary>
    internal static unsafe void DecayLatency(apServer* server)
    {
        *(int*)((nint)server + 32) = (int)((float)(*(int*)((nint)server + 32)) * 0.95);
    }

    /// <summary>
    /// Zeroes the shared static CachedLocaleFacet. Every ResetLocaleFacet* method writes this same
    /// field, so calling any one of them clears it for all.
    /// </summary>
    internal static unsafe void ResetLocaleFacetForServer()
    {
        CachedLocaleFacet = null;
    }

    /// <summary>
    /// Zeroes the shared static CachedCtypeFacet, which the ResetCtypeFacet* methods also clear.
    /// </summary>
    internal static unsafe void ResetCtypeFacetForServer()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Forwards to the C-string overload using the buffer's characters, and returns null for a null
    /// buffer without calling it.
    /// </summary>
    internal static unsafe apArrayList* FindServersByName(apServerManager* manager, apString* buffer)
    {
        apArrayList* servers = null;
        if (buffer != null)
        {
            servers = FindServersByName(manager, GetCString(buffer));
        }

        return servers;
    }

    /// <summary>
    /// Returns the raw 32-bit value stored at offset 16 of the manager, as an int.
    /// </summary>
    internal static unsafe int GetServerCount(apServerManager* manager)
    {
        return *(int*)((nint)manager + 16);
    }

    internal static unsafe void ResetLocaleFacetForServerManager()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForServerManager()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Treats the stack as an array list whose last element is the top. It reads the count at
    /// offset 12 and walks the chain of _arraypart nodes from the head at offset 24. Each node
    /// holds its item pointer at offset 0 and its next pointer at offset 4. The walk is linear in
    /// the stack depth.
    /// </summary>
    internal static unsafe apObject* PopObject(apStack* stack)
    {
        apObject* item = null;
        int count = *(int*)((nint)stack + 12);
        // An empty stack returns null without calling RemoveAt. A stored null item also returns
        // null, so the two cases cannot be told apart.
        if (count > 0)
        {
            int lastIndex = count - 1;
            _arraypart* part = (_arraypart*)(*(int*)((nint)stack + 24));
            for (int step = 0; step < lastIndex; step++)
            {
                part = (_arraypart*)(*(int*)((nint)part + 4));
            }

            // The item pointer is read before RemoveAt runs, so the node's contents are captured
            // first.
            item = (apObject*)(*(int*)part);
            RemoveAt((apArrayList*)stack, lastIndex);
        }

        return item;
    }

    /// <summary>
    /// Uses the same walk to the last node as PopObject but leaves the list unchanged. It returns
    /// null when the stack is empty.
    /// </summary>
    internal static unsafe apObject* PeekObject(apStack* stack)
    {
        apObject* item = null;
        int count = *(int*)((nint)stack + 12);
        if (count > 0)
        {
            int lastIndex = count - 1;
            _arraypart* part = (_arraypart*)(*(int*)((nint)stack + 24));
            for (int step = 0; step < lastIndex; step++)
            {
                part = (_arraypart*)(*(int*)((nint)part + 4));
            }

            item = (apObject*)(*(int*)part);
        }

        return item;
    }

    internal static unsafe void ResetLocaleFacetForStack()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForStack()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// The character data starts at offset 12 of apString. When the capacity word at data+24 is 16
    /// or more, the word at data+4 is a pointer to an outside buffer. Otherwise the characters are
    /// stored inline starting at data+4. The returned pointer belongs to the string and is
    /// invalidated by any growth or destruction.
    /// </summary>
    internal static unsafe sbyte* GetCString(apString* text)
    {
        NativeStringData* data = (NativeStringData*)((nint)text + 12);
        if (16u <= (uint)(*(int*)((nint)data + 24)))
        {
            return (sbyte*)(*(int*)((nint)data + 4));
        }

        return (sbyte*)((nint)data + 4);
    }

    /// <summary>
    /// A null text is ignored. Otherwise the text is appended through the length-counting
    /// NativeStringData overload.
    /// </summary>
    internal static unsafe void Append(apString* self, sbyte* text)
    {
        if (text != null)
        {
            Append((NativeStringData*)((nint)self + 12), text);
        }
    }

    /// <summary>
    /// The multi-argument overloads append their pieces in argument order. Each piece goes through
    /// the null-skipping overload, so a null piece is dropped and the rest are still appended.
    /// </summary>
    internal static unsafe void Append(apString* self, sbyte* data1, sbyte* data2)
    {
        Append(self, data1);
        Append(self, data2);
    }

    internal static unsafe void Append(apString* self, sbyte* data1, sbyte* data2, sbyte* data3)
    {
        Append(self, data1);
        Append(self, data2);
        Append(self, data3);
    }

    internal static unsafe void Append(apString* self, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4)
    {
        Append(self, data1);
        Append(self, data2);
        Append(self, data3);
        Append(self, data4);
    }

    internal static unsafe void Append(apString* self, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4, sbyte* data5)
    {
        Append(self, data1);
        Append(self, data2);
        Append(self, data3);
        Append(self, data4);
        Append(self, data5);
    }

    internal static unsafe void Append(apString* self, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4, sbyte* data5, sbyte* data6)
    {
        Append(self, data1);
        Append(self, data2);
        Append(self, data3);
        Append(self, data4);
        Append(self, data5);
        Append(self, data6);
    }

    internal static unsafe void Append(apString* self, sbyte* data1, sbyte* data2, sbyte* data3, sbyte* data4, sbyte* data5, sbyte* data6, sbyte* data7)
    {
        Append(self, data1);
        Append(self, data2);
        Append(self, data3);
        Append(self, data4);
        Append(self, data5);
        Append(self, data6);
        Append(self, data7);
    }

    /// <summary>
    /// Appends count copies of character. The int count is reinterpreted as uint, so a negative
    /// count becomes a very large request.
    /// </summary>
    internal static unsafe void Append(apString* self, int count, sbyte character)
    {
        Append((NativeStringData*)((nint)self + 12), (uint)count, character);
    }

    /// <summary>
    /// A null other is skipped. Otherwise its characters are appended through the C-string path.
    /// </summary>
    internal static unsafe void Append(apString* self, apString* other)
    {
        if (other != null)
        {
            Append(self, GetCString(other));
        }
    }

    /// <summary>
    /// Returns the value at offset 36 of the string, which is data+24, the capacity word.
    /// </summary>
    internal static unsafe int GetCapacity(apString* text)
    {
        return *(int*)((nint)text + 36);
    }

    /// <summary>
    /// Compares against other's characters. other must not be null, because GetCString reads from
    /// it directly.
    /// </summary>
    internal static unsafe int CompareTo(apString* self, apString* other)
    {
        return CompareTo(self, GetCString(other));
    }

    /// <summary>
    /// Compares one signed byte at a time until the bytes differ or both reach the zero terminator,
    /// and returns -1, 0 or 1. A shorter string sorts first: comparing "ab" with "abc" meets 0
    /// against 'c' and returns -1. Bytes of 0x80 and above are negative as sbyte, so they sort
    /// before ASCII.
    /// </summary>
    internal static unsafe int CompareTo(apString* self, sbyte* other)
    {
        sbyte* own = GetCString(self);
        while (true)
        {
            sbyte ownChar = *own;
            sbyte otherChar = *other;
            if (ownChar < otherChar)
            {
                return -1;
            }

            if (ownChar > otherChar)
            {
                return 1;
            }

            if (ownChar == 0)
            {
                return 0;
            }

            own++;
            other++;
        }
    }

    /// <summary>
    /// Erases from offset 0 with the maximum count, which empties the string but keeps its storage.
    /// Erase does exactly the same thing.
    /// </summary>
    internal static unsafe void Clear(apString* text)
    {
        EraseRange((NativeStringData*)((nint)text + 12), 0u, uint.MaxValue);
    }

    internal static unsafe void Erase(apString* text)
    {
        EraseRange((NativeStringData*)((nint)text + 12), 0u, uint.MaxValue);
    }

    /// <summary>
    /// Always returns null, whatever text holds.
    /// </summary>
    internal static unsafe sbyte* GetNullPointer(apString* text)
    {
        return null;
    }

    /// <summary>
    /// Counts bytes up to the terminator, so "abc" gives length 3, then hands them to the
    /// length-based Append. text must not be null here, because the apString overload is the one
    /// that screens out null.
    /// </summary>
    internal static unsafe NativeStringData* Append(NativeStringData* data, sbyte* text)
    {
        sbyte* end = text;
        while (*end != 0)
        {
            end++;
        }

        uint length = (uint)(int)(end - text);
        return Append(data, text, length);
    }

    /// <summary>
    /// Throws when offset is not below the length at data+20, so even the terminator position is
    /// rejected. It then picks the outside or inline buffer using the same capacity-16 rule as
    /// GetCString.
    /// </summary>
    internal static unsafe sbyte* GetCharPointerAt(NativeStringData* data, uint offset)
    {
        if ((uint)(*(int*)((nint)data + 20)) <= offset)
        {
            ThrowOutOfRange();
        }

        nint buffer;
        if (16u <= (uint)(*(int*)((nint)data + 24)))
        {
            buffer = *(int*)((nint)data + 4);
        }
        else
        {
            buffer = (nint)data + 4;
        }

        return (sbyte*)(buffer + (int)offset);
    }

    internal static unsafe uint GetLength(NativeStringData* data)
    {
        return (uint)(*(int*)((nint)data + 20));
    }

    /// <summary>
    /// Appends up to count characters of right, starting at offset. It throws if offset is past
    /// right's end and silently clamps count to what remains. For example, right length 10, offset
    /// 4 and count 20 copy 6 characters.
    /// </summary>
    internal static unsafe NativeStringData* AppendRange(NativeStringData* self, NativeStringData* right, uint offset, uint count)
    {
        uint rightLength = (uint)(*(int*)((nint)right + 20));
        if (rightLength < offset)
        {
            ThrowOutOfRange();
        }

        uint available = rightLength - offset;
        if (available < count)
        {
            count = available;
        }

        uint length = (uint)(*(int*)((nint)self + 20));
        // Rejects sizes that would overflow uint before any memory is touched.
        if (uint.MaxValue - length <= count)
        {
            ThrowLengthError();
            return null;
        }

        if (0u < count)
        {
            uint newLength = length + count;
            if (4294967294u < newLength)
            {
                ThrowLengthError();
            }

            bool copy;
            // When capacity is below the new length, the buffer is grown first. The length is then
            // re-read, and the copy goes into the possibly moved buffer.
            if ((uint)(*(int*)((nint)self + 24)) < newLength)
            {
                GrowString(self, newLength, length);
                copy = 0u < newLength;
            }
            else if (newLength == 0u)
            {
                SetStringEnd(self, 0u);
                copy = false;
            }
            else
            {
                copy = true;
            }

            if (copy)
            {
                length = (uint)(*(int*)((nint)self + 20));
                // Copies to just past the current last character, with the destination size
                // limited to the remaining capacity. The length is updated only after the bytes
                // are in place.
                memcpy_s((void*)((nint)GetStringPointer(self) + (int)length), (uint)(*(int*)((nint)self + 24)) - length, (void*)((nint)GetStringBuffer(right) + (int)offset), count);
                SetStringEnd(self, newLength);
            }
        }

        return self;
    }

    /// <summary>
    /// Zeroes CachedLocaleFacet, the same shared field as the ResetLocaleFacet* methods.
    /// </summary>
    internal static unsafe void ResetLocaleFacetForString()
    {
        CachedLocaleFacet = null;
    }

    /// <summary>
    /// Zeroes CachedCtypeFacet, the same shared field as the ResetCtypeFacet* methods.
    /// </summary>
    internal static unsafe void ResetCtypeFacetForString()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Tokens remain while the position at offset 20 is below the end at offset 24.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasMoreTokens(apStringTokenizer* tokenizer)
    {
        return *(int*)((nint)tokenizer + 20) < *(int*)((nint)tokenizer + 24);
    }

    /// <summary>
    /// The tokenizer argument is not read. strchr also matches the terminator, so a zero character
    /// always counts as a delimiter.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDelimiter(apStringTokenizer* tokenizer, sbyte character, sbyte* delimiters)
    {
        return strchr(delimiters, (int)character) != null;
    }

    internal static unsafe void ResetLocaleFacetForTokenizer()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForTokenizer()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Zeroes the title pointer, page number and score. Afterwards the first SetTitle sees no old
    /// string to free.
    /// </summary>
    internal static unsafe void Initialize(apTableOfContentPart* part)
    {
        *(int*)((nint)part + 12) = 0;
        *(int*)((nint)part + 16) = 0;
        *(double*)((nint)part + 24) = 0d;
    }

    /// <summary>
    /// A null title, or one whose characters are null, leaves the current title unchanged.
    /// </summary>
    internal static unsafe void SetTitle(apTableOfContentPart* part, apString* title)
    {
        if (title != null)
        {
            SetTitle(part, GetCString(title));
        }
    }

    /// <summary>
    /// Frees any existing title and stores a newly allocated copy. The field is zeroed in between
    /// so that a construction failure leaves 0, the same pattern as SetRootDir.
    /// </summary>
    internal static unsafe void SetTitle(apTableOfContentPart* part, sbyte* title)
    {
        if (title != null)
        {
            apString* oldTitle = (apString*)(*(int*)((nint)part + 12));
            if (oldTitle != null)
            {
                DestroyString(oldTitle);
                delete((void*)oldTitle);
            }

            *(int*)((nint)part + 12) = 0;
            apString* created = (apString*)@new(40u);
            apString* value = null;
            bool constructed = false;
            try
            {
                if (created != null)
                {
                    value = ConstructString(created, title);
                }

                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)created);
                }
            }

            *(int*)((nint)part + 12) = (int)value;
        }
    }

    internal static unsafe apString* GetTitle(apTableOfContentPart* part)
    {
        return (apString*)(*(int*)((nint)part + 12));
    }

    /// <summary>
    /// Parses with atoi, so leading digits are taken and the rest ignored. For example, "12a" gives
    /// 12 and "abc" gives 0. A null string or null characters leave the page number unchanged.
    /// </summary>
    internal static unsafe void SetPageNumber(apTableOfContentPart* part, apString* pageNumber)
    {
        if (pageNumber != null)
        {
            sbyte* text = GetCString(pageNumber);
            if (text != null)
            {
                *(int*)((nint)part + 16) = atoi(text);
            }
        }
    }

    internal static unsafe void SetPageNumber(apTableOfContentPart* part, sbyte* pageNumber)
    {
        if (pageNumber != null)
        {
            *(int*)((nint)part + 16) = atoi(pageNumber);
        }
    }

    internal static unsafe void SetPageNumber(apTableOfContentPart* part, int pageNumber)
    {
        *(int*)((nint)part + 16) = pageNumber;
    }

    internal static unsafe int GetPageNumber(apTableOfContentPart* part)
    {
        return *(int*)((nint)part + 16);
    }

    /// <summary>
    /// Parses with atof into the double at offset 24. Text with no number gives 0.0, and a null
    /// input leaves the score unchanged.
    /// </summary>
    internal static unsafe void SetScore(apTableOfContentPart* part, apString* score)
    {
        if (score != null)
        {
            sbyte* text = GetCString(score);
            if (text != null)
            {
                *(double*)((nint)part + 24) = atof(text);
            }
        }
    }

    internal static unsafe void SetScore(apTableOfContentPart* part, sbyte* score)
    {
        if (score != null)
        {
            *(double*)((nint)part + 24) = atof(score);
        }
    }

    /// <summary>
    /// The int score is widened to double exactly.
    /// </summary>
    internal static unsafe void SetScore(apTableOfContentPart* part, int score)
    {
        *(double*)((nint)part + 24) = score;
    }

    internal static unsafe void SetScore(apTableOfContentPart* part, double score)
    {
        *(double*)((nint)part + 24) = score;
    }

    internal static unsafe double GetScore(apTableOfContentPart* part)
    {
        return *(double*)((nint)part + 24);
    }

    internal static unsafe void ResetLocaleFacetForTableOfContents()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForTableOfContents()
    {
        CachedCtypeFacet = null;
    }

    internal static unsafe void SetInterval(apTimer* timer, int interval)
    {
        *(int*)((nint)timer + 20) = interval;
    }

    internal static unsafe int GetInterval(apTimer* timer)
    {
        return *(int*)((nint)timer + 20);
    }

    internal static unsafe void SetElapsed(apTimer* timer, int elapsed)
    {
        *(int*)((nint)timer + 24) = elapsed;
    }

    internal static unsafe int GetElapsed(apTimer* timer)
    {
        return *(int*)((nint)timer + 24);
    }

    /// <summary>
    /// The enabled flag is a single byte at offset 16. IsEnabled treats any nonzero byte as true.
    /// </summary>
    internal static unsafe void SetEnabled(apTimer* timer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enabled)
    {
        *(bool*)((nint)timer + 16) = enabled;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEnabled(apTimer* timer)
    {
        return *(byte*)((nint)timer + 16) != 0;
    }

    internal static unsafe void ResetLocaleFacetForTimer()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForTimer()
    {
        CachedCtypeFacet = null;
    }

    internal static unsafe apString* GetName(apXmlArg* arg)
    {
        return (apString*)(*(int*)((nint)arg + 12));
    }

    /// <summary>
    /// Stores the pointer as given, without copying. Any previous name is not released here, so
    /// ownership stays with the caller.
    /// </summary>
    internal static unsafe void SetName(apXmlArg* arg, apString* name)
    {
        *(int*)((nint)arg + 12) = (int)name;
    }

    internal static unsafe apString* GetValue(apXmlArg* arg)
    {
        return (apString*)(*(int*)((nint)arg + 16));
    }

    /// <summary>
    /// Like SetName, this stores the value pointer directly without copying or freeing the previous
    /// one.
    /// </summary>
    internal static unsafe void SetValue(apXmlArg* arg, apString* value)
    {
        *(int*)((nint)arg + 16) = (int)value;
    }

    internal static unsafe void ResetLocaleFacetForXmlArg()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForXmlArg()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Returns the value pointer of the first argument whose name matches, or null. null is also
    /// returned when the match itself holds a null value.
    /// </summary>
    internal static unsafe apString* GetArgValue(apXmlArgList* args, apString* name)
    {
        apXmlArg* arg = FindArg(args, name);
        if (arg != null)
        {
            return (apString*)(*(int*)((nint)arg + 16));
        }

        return null;
    }

    /// <summary>
    /// Walks the node chain again from the head for each index, so a full search is quadratic in
    /// the argument count. A name matches on pointer identity, which includes both being null, or
    /// on equal characters. The first match in list order wins.
    /// </summary>
    internal static unsafe apXmlArg* FindArg(apXmlArgList* args, apString* name)
    {
        int count = *(int*)((nint)args + 12);
        for (int index = 0; index < count; index++)
        {
            _arraypart* part = (_arraypart*)(*(int*)((nint)args + 24));
            for (int step = 0; step < index; step++)
            {
                part = (_arraypart*)(*(int*)((nint)part + 4));
            }

            apXmlArg* arg = (apXmlArg*)(*(int*)part);
            apString* argName = (apString*)(*(int*)((nint)arg + 12));
            if (argName == name || (argName != null && name != null && CompareTo(argName, name) == 0))
            {
                return arg;
            }
        }

        return null;
    }

    internal static unsafe void ResetLocaleFacetForXmlArgList()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForXmlArgList()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Stores the raw-data pointer at offset 12 before calling Parse. The document keeps the
    /// pointer and does not copy the string, so the string must outlive the document.
    /// </summary>
    internal static unsafe void LoadRawData(apXmlDoc* document, apString* rawData)
    {
        *(int*)((nint)document + 12) = (int)rawData;
        Parse(document);
    }

    internal static unsafe apXmlNode* GetRootNode(apXmlDoc* document)
    {
        return (apXmlNode*)(*(int*)((nint)document + 24));
    }

    /// <summary>
    /// Writes the open tag without a trailing newline, then the content, then the close tag with
    /// zero indent so that it follows the content directly. Only newLine decides whether a line
    /// break comes after the close tag.
    /// </summary>
    internal static unsafe void AppendXmlElement(apString* output, int indent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool newLine, sbyte* tagName, sbyte* attributes, sbyte* content)
    {
        AppendXmlOpenTag(output, indent, false, tagName, attributes);
        Append(output, content);
        AppendXmlCloseTag(output, 0, newLine, tagName);
    }

    internal static unsafe void ResetLocaleFacetForXmlDoc()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForXmlDoc()
    {
        CachedCtypeFacet = null;
    }

    internal static unsafe apString* GetNodeName(apXmlNode* node)
    {
        return (apString*)(*(int*)((nint)node + 12));
    }

    /// <summary>
    /// Frees the old value and stores a fresh copy of value's characters. value must not be null,
    /// because GetCString reads from it.
    /// </summary>
    internal static unsafe void SetNodeValue(apXmlNode* node, apString* value)
    {
        apString* oldValue = (apString*)(*(int*)((nint)node + 20));
        if (oldValue != null)
        {
            DestroyString(oldValue);
            delete((void*)oldValue);
        }

        apString* created = (apString*)@new(40u);
        apString* newValue = null;
        bool constructed = false;
        try
        {
            if (created != null)
            {
                newValue = ConstructString(created, GetCString(value));
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)created);
            }
        }

        *(int*)((nint)node + 20) = (int)newValue;
    }

    internal static unsafe apString* GetNodeValue(apXmlNode* node)
    {
        return (apString*)(*(int*)((nint)node + 20));
    }

    /// <summary>
    /// True when the children pointer at offset 24 is set. An allocated but empty child list still
    /// reports true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasChildNodes(apXmlNode* node)
    {
        return *(int*)((nint)node + 24) != 0;
    }

    internal static unsafe apXmlArgList* GetAttributes(apXmlNode* node)
    {
        return (apXmlArgList*)(*(int*)((nint)node + 16));
    }

    /// <summary>
    /// Looks up the attribute through FindArg and returns its value pointer, or null when no
    /// attribute has that name.
    /// </summary>
    internal static unsafe apString* GetAttributeValue(apXmlNode* node, apString* name)
    {
        apXmlArg* arg = FindArg((apXmlArgList*)(*(int*)((nint)node + 16)), name);
        if (arg != null)
        {
            return (apString*)(*(int*)((nint)arg + 16));
        }

        return null;
    }

    /// <summary>
    /// Returns null when there is no child list or when index is outside 0 to count-1. Otherwise it
    /// walks index links from the head.
    /// </summary>
    internal static unsafe apXmlNode* GetChildNode(apXmlNode* node, int index)
    {
        apArrayList* children = (apArrayList*)(*(int*)((nint)node + 24));
        if (children == null)
        {
            return null;
        }

        apObject* child = null;
        if (index >= 0 && index < *(int*)((nint)children + 12))
        {
            _arraypart* part = (_arraypart*)(*(int*)((nint)children + 24));
            for (int step = 0; step < index; step++)
            {
                part = (_arraypart*)(*(int*)((nint)part + 4));
            }

            child = (apObject*)(*(int*)part);
        }

        return (apXmlNode*)child;
    }

    /// <summary>
    /// Always returns null, so a caller can write field = ReleaseString(node, field) and free and
    /// clear the field in one step. A null text is ignored.
    /// </summary>
    internal static unsafe apString* ReleaseString(apXmlNode* node, apString* text)
    {
        if (text != null)
        {
            DestroyString(text);
            delete((void*)text);
        }

        return null;
    }

    internal static unsafe void ResetLocaleFacetForXmlNode()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForXmlNode()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// Positive infinity makes any finite time measured afterwards compare as smaller and become
    /// the new best.
    /// </summary>
    internal static void ResetBestTime()
    {
        MinimumTimecode = double.PositiveInfinity;
    }

    /// <summary>
    /// Copies the pending best into SavedMinimumTimecode. Until ResetBestTime has run, the pending value is
    /// whatever was last stored there.
    /// </summary>
    internal static void CommitBestTime()
    {
        SavedMinimumTimecode = MinimumTimecode;
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment thread, as do COM-hosted controls. Visual
    /// styles and the text-rendering default must be set before the first form is created, so their
    /// order ahead of Run matters. Run blocks until the player form closes, and then 0 is returned.
    /// </summary>
    [System.STAThread]
    internal static int main(string[] args)
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        System.Windows.Forms.Application.Run(new AudioPod03.AudioPodPlayerForm());
        return 0;
    }

    /// <summary>
    /// Always tears down the bookmark's contents. The memory is freed only when bit 0 of flags is
    /// set, and with that bit clear the bookmark stays allocated for its owner. The returned
    /// pointer is dangling whenever the memory was freed.
    /// </summary>
    internal static unsafe void* ReleaseBookmark(apBookmark* bookmark, uint flags)
    {
        DestroyBookmark(bookmark);
        if ((flags & 1u) != 0u)
        {
            delete((void*)bookmark);
        }

        return (void*)bookmark;
    }

    internal static unsafe void ResetLocaleFacetForBookmark()
    {
        CachedLocaleFacet = null;
    }

    internal static unsafe void ResetCtypeFacetForBookmark()
    {
        CachedCtypeFacet = null;
    }

    /// <summary>
    /// _localtime64 returns a pointer to a CRT buffer shared by later calls, so the caller must
    /// copy the fields before calling it again.
    /// </summary>
    internal static unsafe tm* ToLocalTime(long* time)
    {
        return _localtime64(time);
    }

    /// <summary>
    /// _time64 also writes the current time through time when that pointer is not null.
    /// </summary>
    internal static unsafe long GetCurrentUnixTime(long* time)
    {
        return _time64(time);
    }

    /// <summary>
    /// Returns null when either tag or value is null. Otherwise it builds the tag from value's
    /// characters.
    /// </summary>
    internal static unsafe apString* CreateXMLTag(sbyte* tag, apString* value)
    {
        apString* result = null;
        if (tag != null && value != null)
        {
            result = CreateXMLTag(tag, GetCString(value));
        }

        return result;
    }
}
