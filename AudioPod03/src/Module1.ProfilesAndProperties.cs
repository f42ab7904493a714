internal partial class Module1
{
	internal static unsafe void ClearConnectionState(apNetConnection* c, int e)
	{
	}

	internal static unsafe void ResetLocaleFacetG()
	{
		CachedLocaleFacet = null;
	}

	internal static unsafe void ResetCtypeFacetG()
	{
		CachedCtypeFacet = null;
	}

	internal static void ResetCounter()
	{
		cyg = 0;
	}

	/// <summary>
	/// Scans e up to its zero terminator, then allocates one extra byte so the terminator is copied
	/// too. For "abc" the length is 3 and malloc gets 4 bytes. The caller owns the returned buffer,
	/// and e must point to a zero-terminated string.
	/// </summary>
	internal static unsafe sbyte* DuplicateString(apObject* c, sbyte* e)
	{
		sbyte* end = e;
		while (*end != 0)
		{
			end = end + 1;
		}
		uint length = (uint)(int)((nint)end - (nint)e);
		sbyte* copy = (sbyte*)malloc(length + 1u);
		strcpy_s(copy, length + 1u, e);
		return copy;
	}

	internal static unsafe void ApplyObjectRange(apObject* c, int e, int p)
	{
	}

	internal static unsafe void ResetLocaleFacetH()
	{
		CachedLocaleFacet = null;
	}

	internal static unsafe void ResetCtypeFacetH()
	{
		CachedCtypeFacet = null;
	}

	/// <summary>
	/// Finds the character data 12 bytes into the string object and reads the int 24 bytes into
	/// that data. At 16 or more, the characters live in a separate buffer whose pointer is stored
	/// at data+4. Below 16 they sit inline starting at data+4, so a value of 15 returns the inline
	/// address.
	/// </summary>
	private static unsafe sbyte* GetChars(apString* value)
	{
		NativeStringData* data = (NativeStringData*)((nint)value + 12);
		if (16u <= (uint)(*(int*)((nint)data + 24)))
		{
			return (sbyte*)*(int*)((nint)data + 4);
		}
		return (sbyte*)((nint)data + 4);
	}

	/// <summary>
	/// True when the object exists and its character pointer is non-null; the length of the text is
	/// not checked.
	/// </summary>
	private static unsafe bool HasText(apString* value)
	{
		return value != null && GetChars(value) != null;
	}

	/// <summary>
	/// Allocates 40 bytes and constructs the string in place. If ConstructString throws,
	/// constructed stays false and the finally block frees the raw memory. On success the caller
	/// owns the result, and a null allocation yields null without any construction.
	/// </summary>
	private static unsafe apString* NewString(sbyte* chars)
	{
		apString* memory = (apString*)@new(40u);
		bool constructed = false;
		apString* created;
		try
		{
			created = memory != null ? ConstructString(memory, chars) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
		}
		return created;
	}

	/// <summary>
	/// Follows the node chain, where each node keeps its next-node pointer at +4 and its value at
	/// +0. Index 2 walks two links and then reads that node's value. There is no bounds check, so
	/// callers first compare index with the count kept at list+12.
	/// </summary>
	private static unsafe void* GetNodeValue(_arraypart* node, int index)
	{
		for (int step = 0; step < index; step++)
		{
			node = (_arraypart*)*(int*)((nint)node + 4);
		}
		return (void*)*(int*)node;
	}

	internal static unsafe apString* GetTitle(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 52);
	}

	/// <summary>
	/// A null string is ignored; otherwise its characters take the sbyte* path below, which
	/// replaces the stored title.
	/// </summary>
	internal static unsafe void SetTitle(apProfile* c, apString* e)
	{
		if (e != null)
		{
			SetTitle(c, GetChars(e));
		}
	}

	internal static unsafe void SetTitle(apProfile* c, sbyte* e)
	{
		if (e != null)
		{
			// The copy is made before the previous title is destroyed and freed, so a title set
			// from the stored title's own characters is copied while they are still there.
			apString* title = NewString(e);
			FreeString((nint)c + 52);
			*(int*)((nint)c + 52) = (int)title;
		}
	}

	internal static unsafe apString* GetSubtitle(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 48);
	}

	/// <summary>
	/// Stores a new copy at offset 48, but only when the string exists and has a character pointer.
	/// </summary>
	internal static unsafe void SetSubtitle(apProfile* c, apString* e)
	{
		if (e != null)
		{
			sbyte* chars = GetChars(e);
			if (chars != null)
			{
				apString* subtitle = NewString(chars);
				FreeString((nint)c + 48);
				*(int*)((nint)c + 48) = (int)subtitle;
			}
		}
	}

	internal static unsafe void SetSubtitle(apProfile* c, sbyte* e)
	{
		if (e != null)
		{
			apString* subtitle = NewString(e);
			FreeString((nint)c + 48);
			*(int*)((nint)c + 48) = (int)subtitle;
		}
	}

	internal static unsafe apString* GetCaption(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 28);
	}

	internal static unsafe void SetCaption(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 28) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetCaption(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 28) = (int)NewString(e);
	}

	/// <summary>
	/// The part list pointer sits at offset 88; SetAudioParts stores the caller's pointer itself,
	/// so the profile and caller share one list.
	/// </summary>
	internal static unsafe apArrayList* GetAudioParts(apProfile* c)
	{
		return (apArrayList*)*(int*)((nint)c + 88);
	}

	internal static unsafe void SetAudioParts(apProfile* c, apArrayList* e)
	{
		*(int*)((nint)c + 88) = (int)e;
	}

	/// <summary>
	/// A negative index or a missing list gives null without calling GetArrayItem.
	/// </summary>
	internal static unsafe apAudioPart* GetAudioPart(apProfile* c, int e)
	{
		apAudioPart* part = null;
		if (e >= 0)
		{
			apArrayList* parts = (apArrayList*)*(int*)((nint)c + 88);
			if (parts != null)
			{
				part = (apAudioPart*)GetArrayItem(parts, e);
			}
		}
		return part;
	}

	internal static unsafe apArrayList* GetNotes(apProfile* c)
	{
		return (apArrayList*)*(int*)((nint)c + 92);
	}

	internal static unsafe void SetNotes(apProfile* c, apArrayList* e)
	{
		*(int*)((nint)c + 92) = (int)e;
	}

	/// <summary>
	/// Destroys and frees the list, then zeroes offset 96 so that HasIllustrations returns false
	/// and later lookups see no list.
	/// </summary>
	internal static unsafe void ClearIllustrations(apProfile* c)
	{
		apArrayList* list = (apArrayList*)*(int*)((nint)c + 96);
		if (list != null)
		{
			DestroyArrayList(list);
			delete((void*)list);
		}
		*(int*)((nint)c + 96) = 0;
	}

	internal static unsafe apArrayList* GetIllustrations(apProfile* c)
	{
		return (apArrayList*)*(int*)((nint)c + 96);
	}

	/// <summary>
	/// Stores the pointer as given; ClearIllustrations later destroys and deletes whatever list is
	/// stored here.
	/// </summary>
	internal static unsafe void SetIllustrations(apProfile* c, apArrayList* parts)
	{
		*(int*)((nint)c + 96) = (int)parts;
	}

	internal static unsafe apIllustration* GetIllustration(apProfile* c, int index)
	{
		apIllustration* illustration = null;
		if (index >= 0)
		{
			apArrayList* list = (apArrayList*)*(int*)((nint)c + 96);
			if (list != null)
			{
				illustration = (apIllustration*)GetArrayItem(list, index);
			}
		}
		return illustration;
	}

	internal static unsafe apIllustration* FindIllustrationAt(apProfile* c, int offset)
	{
		return FindIllustrationAt(c, (double)offset);
	}

	/// <summary>
	/// Walks the illustrations in list order and keeps the last one whose start (the double at +24)
	/// is at or before offset. It stops at the first start beyond offset, so it relies on the list
	/// being ordered by start. With starts 0, 30 and 60 and offset 45, it keeps 30, stops at 60 and
	/// returns 30. An offset before the first start, or a negative offset, returns null.
	/// </summary>
	internal static unsafe apIllustration* FindIllustrationAt(apProfile* c, double offset)
	{
		apIllustration* found = null;
		bool passed = false;
		if (offset >= 0d)
		{
			apArrayList* list = (apArrayList*)*(int*)((nint)c + 96);
			if (list != null)
			{
				int index = 0;
				apIllustration* item;
				do
				{
					// The count sits at list+12 and the head node at list+24, the same layout that
					// GetNodeValue and FindProperty read.
					if (index < *(int*)((nint)list + 12))
					{
						item = (apIllustration*)GetNodeValue((_arraypart*)*(int*)((nint)list + 24), index);
						// A null entry also ends the loop through the while condition, so any
						// illustrations after it are never examined.
						if (item != null)
						{
							if (*(double*)((nint)item + 24) > offset)
							{
								passed = true;
							}
							else
							{
								found = item;
							}
						}
					}
					else
					{
						// Running past the count sets item to null, which ends the do-while.
						item = null;
					}
					index = index + 1;
				}
				while (!passed && item != null);
			}
		}
		return found;
	}

	/// <summary>
	/// Tests only that a list pointer is stored; an empty list still counts.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasIllustrations(apProfile* c)
	{
		return *(int*)((nint)c + 96) != 0;
	}

	internal static unsafe apString* GetAuthor(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 24);
	}

	internal static unsafe void SetAuthor(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 24) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetAuthor(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 24) = (int)NewString(e);
	}

	internal static unsafe apString* GetGenre(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 40);
	}

	internal static unsafe void SetGenre(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 40) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetGenre(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 40) = (int)NewString(e);
	}

	internal static unsafe apString* GetLocation(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 36);
	}

	internal static unsafe void SetLocation(apProfile* c, apString* e)
	{
		if (e != null)
		{
			*(int*)((nint)c + 36) = (int)NewString(GetChars(e));
		}
	}

	internal static unsafe void SetLocation(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 36) = (int)NewString(e);
	}

	/// <summary>
	/// The double at offset 56 also serves FindPartIndexAt as its upper bound, and
	/// HasRequiredFields needs it to be non-zero.
	/// </summary>
	internal static unsafe double GetBookEnd(apProfile* c)
	{
		return *(double*)((nint)c + 56);
	}

	/// <summary>
	/// Parsed with atof, so text that is not numeric stores 0.
	/// </summary>
	internal static unsafe void SetBookEnd(apProfile* c, sbyte* e)
	{
		*(double*)((nint)c + 56) = atof(e);
	}

	internal static unsafe void SetBookEnd(apProfile* c, int e)
	{
		*(double*)((nint)c + 56) = e;
	}

	internal static unsafe void SetBookEnd(apProfile* c, double e)
	{
		*(double*)((nint)c + 56) = e;
	}

	/// <summary>
	/// The count at offset 64 is kept apart from the list's own length; FindPartIndexAt loops up to
	/// this count and also checks the list length.
	/// </summary>
	internal static unsafe int GetPartCount(apProfile* c)
	{
		return *(int*)((nint)c + 64);
	}

	internal static unsafe void SetPartCount(apProfile* c, int e)
	{
		*(int*)((nint)c + 64) = e;
	}

	internal static unsafe apString* GetNumber(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 12);
	}

	/// <summary>
	/// Returns -1 when no number text is stored. Otherwise atoi parses it, so "12" gives 12 and
	/// non-numeric text gives 0.
	/// </summary>
	internal static unsafe int ParseNumber(apProfile* c)
	{
		int number = -1;
		apString* text = (apString*)*(int*)((nint)c + 12);
		if (HasText(text))
		{
			number = atoi(GetChars(text));
		}
		return number;
	}

	internal static unsafe void SetNumber(apProfile* c, apString* e)
	{
		if (e != null)
		{
			SetNumber(c, GetChars(e));
		}
	}

	internal static unsafe double GetDuration(apProfile* c)
	{
		return *(double*)((nint)c + 72);
	}

	internal static unsafe void SetDuration(apProfile* c, int e)
	{
		*(double*)((nint)c + 72) = e;
	}

	internal static unsafe void SetDuration(apProfile* c, double e)
	{
		*(double*)((nint)c + 72) = e;
	}

	internal static unsafe apString* GetSummary(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 44);
	}

	internal static unsafe void SetSummary(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 44) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetSummary(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 44) = (int)NewString(e);
	}

	internal static unsafe apString* GetNote(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 32);
	}

	internal static unsafe void SetNote(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 32) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetNote(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 32) = (int)NewString(e);
	}

	internal static unsafe apString* GetRemark(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 20);
	}

	internal static unsafe void SetRemark(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 20) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetRemark(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 20) = (int)NewString(e);
	}

	internal static unsafe apString* GetTag(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 16);
	}

	internal static unsafe void SetTag(apProfile* c, apString* e)
	{
		*(int*)((nint)c + 16) = (int)NewString(GetChars(e));
	}

	internal static unsafe void SetTag(apProfile* c, sbyte* e)
	{
		*(int*)((nint)c + 16) = (int)NewString(e);
	}

	internal static unsafe void SetCurrentPartIndex(apProfile* c, int e)
	{
		*(int*)((nint)c + 104) = e;
	}

	internal static unsafe int GetCurrentPartIndex(apProfile* c)
	{
		return *(int*)((nint)c + 104);
	}

	/// <summary>
	/// The int overloads of the start, cursor and end times convert to double; the cursor at offset
	/// 120 is also read by GetCursorPartIndex.
	/// </summary>
	internal static unsafe void SetStartTime(apProfile* c, int e)
	{
		*(double*)((nint)c + 112) = e;
	}

	internal static unsafe void SetStartTime(apProfile* c, double e)
	{
		*(double*)((nint)c + 112) = e;
	}

	internal static unsafe double GetStartTime(apProfile* c)
	{
		return *(double*)((nint)c + 112);
	}

	internal static unsafe void SetCursor(apProfile* c, int e)
	{
		*(double*)((nint)c + 120) = e;
	}

	internal static unsafe void SetCursor(apProfile* c, double e)
	{
		*(double*)((nint)c + 120) = e;
	}

	internal static unsafe double GetCursor(apProfile* c)
	{
		return *(double*)((nint)c + 120);
	}

	internal static unsafe void SetEndTime(apProfile* c, int e)
	{
		*(double*)((nint)c + 128) = e;
	}

	internal static unsafe void SetEndTime(apProfile* c, double e)
	{
		*(double*)((nint)c + 128) = e;
	}

	internal static unsafe double GetEndTime(apProfile* c)
	{
		return *(double*)((nint)c + 128);
	}

	internal static unsafe void SetFlags(apProfile* c, int e)
	{
		*(int*)((nint)c + 136) = e;
	}

	internal static unsafe int GetFlags(apProfile* c)
	{
		return *(int*)((nint)c + 136);
	}

	internal static unsafe void SetDownloadFlag(apProfile* c, int e)
	{
		*(int*)((nint)c + 80) = e;
	}

	internal static unsafe int GetDownloadFlag(apProfile* c)
	{
		return *(int*)((nint)c + 80);
	}

	internal static unsafe int GetCursorPartIndex(apProfile* c)
	{
		return FindPartIndexAt(c, *(double*)((nint)c + 120));
	}

	/// <summary>
	/// This int overload goes through the double overload of FindPartIndexAt.
	/// </summary>
	internal static unsafe int FindPartIndexAt(apProfile* c, int pos)
	{
		return FindPartIndexAt(c, (double)pos);
	}

	/// <summary>
	/// A position at or past the bound at offset 56 maps straight to the last index. Otherwise it
	/// returns the first part whose start (+32) is at or before the position and whose end (+16) is
	/// beyond it. With parts [0,100) and [100,250) and a bound of 250, position 120 gives 1 and
	/// position 300 also gives 1.
	/// </summary>
	internal static unsafe int FindPartIndexAt(apProfile* c, double virtualPosition)
	{
		int found = -1;
		if (virtualPosition >= *(double*)((nint)c + 56))
		{
			found = *(int*)((nint)c + 64) - 1;
		}
		else
		{
			int count = *(int*)((nint)c + 64);
			for (int index = 0; index < count && found == -1; index++)
			{
				// The list is re-read on every pass; a null list, or an index beyond the list
				// length, skips that index.
				apArrayList* parts = (apArrayList*)*(int*)((nint)c + 88);
				if (parts != null && index < *(int*)((nint)parts + 12))
				{
					apAudioPart* part = (apAudioPart*)GetNodeValue((_arraypart*)*(int*)((nint)parts + 24), index);
					if (part != null && *(double*)((nint)part + 32) <= virtualPosition && virtualPosition < *(double*)((nint)part + 16))
					{
						found = index;
					}
				}
			}
		}
		// No match gives 0, and so does a part count of 0 at the bound, because count-1 is -1 and
		// is clamped here.
		if (found < 0)
		{
			found = 0;
		}
		return found;
	}

	/// <summary>
	/// On first use the guard bit seeds the shared static with a fixed value. Each call multiplies
	/// the seed, keeps only its fractional part (kept non-negative) and scales max by it. The
	/// result is therefore between 0 and max-1, and max 0 always gives 0. Every caller shares one
	/// sequence whatever profile is passed.
	/// </summary>
	internal static unsafe uint NextRandom(apProfile* c, uint max)
	{
		if ((RandomSeedGuard & 1u) == 0u)
		{
			RandomSeedGuard = RandomSeedGuard | 1u;
			RandomSeed = 0.7071067811865476;
		}
		RandomSeed = RandomSeed * 31.41592653589793 * 27.182818284590454;
		double value = RandomSeed;
		RandomSeed = value - (uint)value;
		if (RandomSeed < 0d)
		{
			RandomSeed = RandomSeed * -1d;
		}
		return (uint)(max * RandomSeed);
	}

	internal static unsafe uint NextRandom(apProfile* c, int seed, uint max)
	{
		if ((RandomSeedGuard & 1u) == 0u)
		{
			RandomSeedGuard = RandomSeedGuard | 1u;
			RandomSeed = 0.7071067811865476;
		}
		// A seed of zero or more restarts the sequence from seed+1, so the same seed and max
		// always give the same result. A negative seed continues the shared sequence.
		if (seed >= 0)
		{
			RandomSeed = seed + 1;
		}
		RandomSeed = RandomSeed * 31.41592653589793 * 27.182818284590454;
		double value = RandomSeed;
		RandomSeed = value - (uint)value;
		if (RandomSeed < 0d)
		{
			RandomSeed = RandomSeed * -1d;
		}
		return (uint)(max * RandomSeed);
	}

	/// <summary>
	/// Requires text at offsets 12, 16, 36 and 40, plus a non-zero value at 56 and a non-zero part
	/// count. Every check runs, and any failure clears the result.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasRequiredFields(apProfile* c)
	{
		bool complete = true;
		if (!HasText((apString*)*(int*)((nint)c + 12)))
		{
			complete = false;
		}
		if (!HasText((apString*)*(int*)((nint)c + 16)))
		{
			complete = false;
		}
		if (!HasText((apString*)*(int*)((nint)c + 36)))
		{
			complete = false;
		}
		if (!HasText((apString*)*(int*)((nint)c + 40)))
		{
			complete = false;
		}
		if (*(double*)((nint)c + 56) == 0d)
		{
			complete = false;
		}
		if (*(int*)((nint)c + 64) == 0)
		{
			complete = false;
		}
		if (*(double*)((nint)c + 56) == 0d)
		{
			complete = false;
		}
		return complete;
	}

	internal static unsafe apString* GetCommentOrDefault(apProfile* c)
	{
		return GetCommentOrDefault(c, 0d);
	}

	/// <summary>
	/// A null buffer is ignored; otherwise a new copy is stored at offset 100.
	/// </summary>
	internal static unsafe void SetComment(apProfile* c, sbyte* buffer)
	{
		if (buffer != null)
		{
			apString* comment = NewString(buffer);
			FreeString((nint)c + 100);
			*(int*)((nint)c + 100) = (int)comment;
		}
	}

	internal static unsafe apString* GetComment(apProfile* c)
	{
		return (apString*)*(int*)((nint)c + 100);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasComment(apProfile* c)
	{
		return HasText((apString*)*(int*)((nint)c + 100));
	}

	internal static unsafe void ResetLocaleFacetI()
	{
		CachedLocaleFacet = null;
	}

	internal static unsafe void ResetCtypeFacetI()
	{
		CachedCtypeFacet = null;
	}

	/// <summary>
	/// Treats the properties as an array list, with the count at +12 and the head at +24. It scans
	/// in order and returns the first pair whose name (at pair+12) compares equal, or null for a
	/// null or absent name.
	/// </summary>
	internal static unsafe apNameValuePair* FindProperty(apProperties* c, sbyte* name)
	{
		if (name != null)
		{
			int count = *(int*)((nint)c + 12);
			for (int index = 0; index < count; index++)
			{
				apNameValuePair* pair = (apNameValuePair*)GetNodeValue((_arraypart*)*(int*)((nint)c + 24), index);
				if (pair != null)
				{
					apString* pairName = (apString*)*(int*)((nint)pair + 12);
					if (pairName != null && CompareTo(pairName, name) == 0)
					{
						return pair;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Null name or value does nothing. An existing name has its value replaced, so names added
	/// only through this method stay unique. A new pair gets 20 bytes, freed again if its
	/// constructor throws, and is appended after its name and value are set.
	/// </summary>
	internal static unsafe void SetProperty(apProperties* c, sbyte* name, sbyte* value)
	{
		if (name != null && value != null)
		{
			apNameValuePair* existing = FindProperty(c, name);
			if (existing != null)
			{
				SetNameValueValue(existing, value);
			}
			else
			{
				apNameValuePair* memory = (apNameValuePair*)@new(20u);
				bool constructed = false;
				apNameValuePair* created;
				try
				{
					created = memory != null ? ConstructNameValuePair(memory) : null;
					constructed = true;
				}
				finally
				{
					if (!constructed)
					{
						delete((void*)memory);
					}
				}
				SetNameValueName(created, name);
				SetNameValueValue(created, value);
				AppendArrayItem((apArrayList*)c, (apObject*)created);
			}
		}
	}

	/// <summary>
	/// Returns the stored value string's own characters rather than a copy; a null name, a missing
	/// pair or a missing value gives null.
	/// </summary>
	internal static unsafe sbyte* GetProperty(apProperties* c, sbyte* name)
	{
		if (name != null)
		{
			apNameValuePair* pair = FindProperty(c, name);
			if (pair != null)
			{
				apString* pairValue = (apString*)*(int*)((nint)pair + 16);
				if (pairValue != null)
				{
					return GetChars(pairValue);
				}
			}
		}
		return null;
	}

	internal static unsafe void ResetLocaleFacetJ()
	{
		CachedLocaleFacet = null;
	}

	internal static unsafe void ResetCtypeFacetJ()
	{
		CachedCtypeFacet = null;
	}

	internal static unsafe void ResetLocaleFacetK()
	{
		CachedLocaleFacet = null;
	}

	internal static unsafe void ResetCtypeFacetK()
	{
		CachedCtypeFacet = null;
	}

	/// <summary>
	/// Restores the defaults that ConfigureServer starts from: -1 at offsets 12 and 20, 12000 at
	/// offset 32, and zero everywhere else.
	/// </summary>
	internal static unsafe void ResetServer(apServer* c)
	{
		*(int*)((nint)c + 12) = -1;
		*(int*)((nint)c + 16) = 0;
		*(int*)((nint)c + 20) = -1;
		*(int*)((nint)c + 24) = 0;
		*(int*)((nint)c + 28) = 0;
		*(int*)((nint)c + 32) = 12000;
		*(int*)((nint)c + 36) = 0;
		*(int*)((nint)c + 40) = 0;
		*(int*)((nint)c + 44) = 0;
	}

	internal static unsafe void ResetServer(apServer* c, apString* xmlTags)
	{
		*(int*)((nint)c + 12) = -1;
		*(int*)((nint)c + 16) = 0;
		*(int*)((nint)c + 20) = -1;
		*(int*)((nint)c + 24) = 0;
		*(int*)((nint)c + 28) = 0;
		*(int*)((nint)c + 32) = 12000;
		*(int*)((nint)c + 36) = 0;
		*(int*)((nint)c + 40) = 0;
		*(int*)((nint)c + 44) = 0;
		// After the defaults are set, the tag text is passed on to the sbyte* overload only when a
		// string was given.
		if (xmlTags != null)
		{
			ResetServer(c, GetChars(xmlTags));
		}
	}

	/// <summary>
	/// Resets the same defaults, then overwrites each setting from its text with atoi. The first
	/// argument is always parsed into offset 12, while a null for any other argument keeps its
	/// default. For example, portArg "8080" stores 8080 at offset 20, and non-numeric text stores
	/// 0.
	/// </summary>
	internal static unsafe void ConfigureServer(apServer* c, sbyte* nolotArg, sbyte* nameArg, sbyte* portArg, sbyte* dirArg, sbyte* loginDeltaArg, sbyte* loginCountArg, sbyte* xferDeltaArg, sbyte* xfreCountArg)
	{
		*(int*)((nint)c + 12) = -1;
		*(int*)((nint)c + 16) = 0;
		*(int*)((nint)c + 20) = -1;
		*(int*)((nint)c + 24) = 0;
		*(int*)((nint)c + 28) = 0;
		*(int*)((nint)c + 32) = 12000;
		*(int*)((nint)c + 36) = 0;
		*(int*)((nint)c + 40) = 0;
		*(int*)((nint)c + 44) = 0;
		*(int*)((nint)c + 12) = atoi(nolotArg);
		if (nameArg != null)
		{
			SetDnsName(c, nameArg);
		}
		if (dirArg != null)
		{
			SetRootDir(c, dirArg);
		}
		if (portArg != null)
		{
			*(int*)((nint)c + 20) = atoi(portArg);
		}
		if (loginDeltaArg != null)
		{
			*(int*)((nint)c + 28) = atoi(loginDeltaArg);
		}
		if (xferDeltaArg != null)
		{
			*(int*)((nint)c + 32) = atoi(xferDeltaArg);
		}
		if (loginCountArg != null)
		{
			*(int*)((nint)c + 36) = atoi(loginCountArg);
		}
		if (xfreCountArg != null)
		{
			*(int*)((nint)c + 40) = atoi(xfreCountArg);
		}
	}

	/// <summary>
	/// Stays -1 after a reset until ConfigureServer or SetUserLimit stores a value.
	/// </summary>
	internal static unsafe int GetUserLimit(apServer* c)
	{
		return *(int*)((nint)c + 12);
	}

	internal static unsafe void SetUserLimit(apServer* c, int nolot)
	{
		*(int*)((nint)c + 12) = nolot;
	}
}
