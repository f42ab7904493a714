/*
 * Helpers over native strings and C strings, shared by the loader's tag, file and settings code.
 * Each apString overload takes the text pointer out of the string body at offset 12 and passes it
 * to the sbyte* overload of the same name. The tag helpers scan whole-file buffers for the start
 * and end tags that formatStartTag and formatEndTag build, and they free those temporary tags
 * before returning. Results allocated with malloc belong to the caller, who releases them with
 * free. The release helpers delete the record as well when bit 1 of flags is set, and main starts
 * the loader window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenviTiaLoader;

internal partial class Module1
{
	/// <summary>
	/// Finds the argument called name in the node's argument list, whose pointer is at node+16, and
	/// returns that argument's value string from arg+16. The pointer goes back as it is stored, and
	/// the result is null when there is no such argument.
	/// </summary>
	internal static unsafe apString* GetNodeArgument(apXmlNode* node, apString* name)
	{
		apXmlArg* argument = Module1.FindArgByName((apXmlArgList*)(*(int*)((byte*)node + 16)), name);
		apString* result;
		if (argument != null)
		{
			result = (apString*)(*(int*)((byte*)argument + 16));
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Returns child index through the child list pointer at node+24, walking the chain as
	/// GetArrayItem does. Index 2, for example, takes the head link and then two next hops. The
	/// result is null when the node has no child list or when index is outside 0 to count-1.
	/// </summary>
	internal static unsafe apXmlNode* GetChildNode(apXmlNode* node, int index)
	{
		uint childList = (uint)(*(int*)((byte*)node + 24));
		if (childList != 0U)
		{
			apObject* child;
			apArrayList* list = (apArrayList*)childList;
			if (index >= 0 && index < *(int*)((byte*)list + 12))
			{
				_arraypart* part = (_arraypart*)(*(int*)((byte*)list + 24));
				if (0 < index)
				{
					uint remaining = (uint)index;
					do
					{
						part = (_arraypart*)(*(int*)((byte*)part + 4));
						remaining -= 1U;
					}
					while (remaining > 0U);
				}
				child = (apObject*)(*(int*)part);
			}
			else
			{
				child = null;
			}
			return (apXmlNode*)child;
		}
		return null;
	}

	/// <summary>
	/// Destroys and frees value, then always returns null, so a caller can write p =
	/// ReleaseString(node, p) and be left holding no freed pointer.
	/// </summary>
	internal static unsafe apString* ReleaseString(apXmlNode* node, apString* value)
	{
		if (value != null)
		{
			Module1.DestroyString(value);
			Module1.@delete((void*)value);
		}
		return null;
	}

	/// <summary>
	/// Only sets the static slot to null; the facet object itself is not released here. The other
	/// ClearLocaleFacet and ClearCtypeFacet methods below do the same.
	/// </summary>
	internal static unsafe void ClearLocaleFacetK()
	{
		Module1.CachedLocaleFacet = null;
	}

	internal static unsafe void ClearCtypeFacetK()
	{
		Module1.CachedCtypeFacet = null;
	}

	/// <summary>
	/// The C runtime's localtime returns a pointer to its own buffer, so the next call overwrites
	/// the result.
	/// </summary>
	internal static unsafe tm* ConvertLocalTime(long* _Time)
	{
		return Module1._localtime64(_Time);
	}

	/// <summary>
	/// Returns the current time in seconds, and also stores it through _Time when that pointer is
	/// not null.
	/// </summary>
	internal static unsafe long GetCurrentUnixTime(long* _Time)
	{
		return Module1._time64(_Time);
	}

	/// <summary>
	/// The text lives on the heap at the pointer in body+4 when the capacity at body+24 is 16 or
	/// more. Otherwise it sits inline in the 16 bytes starting at body+4; for example, "abc" with
	/// capacity 15 is inline. The result is null when tag or value is null.
	/// </summary>
	internal unsafe static apString* CreateXMLTag(sbyte* tag, apString* value)
	{
		apString* result = null;
		if (tag != null && value != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)value + 12);
			sbyte* str;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				str = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				str = (sbyte*)((byte*)buffer + 4);
			}
			result = Module1.CreateXMLTag(tag, str);
		}
		return result;
	}

	/// <summary>
	/// Takes the text pointer the same way as CreateXMLTag and passes it to the C string overload,
	/// returning null when either argument is null.
	/// </summary>
	internal unsafe static apString* CreateMetaTag(sbyte* tag, apString* val)
	{
		apString* result = null;
		if (tag != null && val != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)val + 12);
			sbyte* data;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				data = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				data = (sbyte*)((byte*)buffer + 4);
			}
			result = Module1.CreateMetaTag(tag, data);
		}
		return result;
	}

	/// <summary>
	/// Returns the length of "&lt;tag&gt;data&lt;/tag&gt;" without its terminator: 1+t+1 for the
	/// start tag, d for the data, and 2+t+1 for the end tag, which gives 2t+d+5. For tag "b" and
	/// data "xy" that is 2+2+5 = 9, the length of "&lt;b&gt;xy&lt;/b&gt;". The result is 0 when
	/// either argument is null.
	/// </summary>
	internal static unsafe int GetTagSetLength(sbyte* tag, sbyte* data)
	{
		int result = 0;
		if (tag != null && data != null)
		{
			sbyte* tagEnd = tag;
			if (*tag != 0)
			{
				do
				{
					tagEnd++;
				}
				while (*tagEnd != 0);
			}
			uint tagLength = (uint)(int)(tagEnd - tag);
			sbyte* dataEnd = data;
			if (*data != 0)
			{
				do
				{
					dataEnd++;
				}
				while (*dataEnd != 0);
			}
			uint dataLength = (uint)(int)(dataEnd - data);
			result = (int)(tagLength * 2U + dataLength + 5U);
		}
		return result;
	}

	/// <summary>
	/// An empty tag is rejected before the search because strstr with an empty needle returns the
	/// buffer itself, which would look like a match at position 0.
	/// </summary>
	internal unsafe static sbyte* GetTextLocationInBuffer(sbyte* buffer, sbyte* tag)
	{
		sbyte* result = null;
		if (buffer != null && tag != null)
		{
			sbyte* bufferEnd = buffer;
			if (*buffer != 0)
			{
				do
				{
					bufferEnd++;
				}
				while (*bufferEnd != 0);
			}
			if (bufferEnd - buffer > 0)
			{
				sbyte* tagEnd = tag;
				if (*tag != 0)
				{
					do
					{
						tagEnd++;
					}
					while (*tagEnd != 0);
				}
				if (tagEnd - tag > 0)
				{
					result = Module1.FindSubstring(buffer, tag);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copies the text between the first start tag and the first end tag that follows it into a new
	/// malloc'd string for the caller to free. The result is null when either tag is missing, when
	/// the end tag does not come after the start, or when the value is empty.
	/// </summary>
	internal static unsafe sbyte* GetTagValueFromBuffer(sbyte* buffer, sbyte* tag)
	{
		sbyte* result = null;
		if (tag != null && buffer != null)
		{
			sbyte* startTag = Module1.formatStartTag(tag);
			sbyte* endTag = Module1.formatEndTag(tag);
			if (startTag != null)
			{
				if (endTag != null)
				{
					sbyte* startLocation = Module1.GetTextLocationInBuffer(buffer, startTag);
					if (startLocation != null)
					{
						// The end tag is searched for from the start tag onward, so an end tag
						// earlier in the buffer cannot close this value.
						sbyte* endLocation = Module1.GetTextLocationInBuffer(startLocation, endTag);
						if (endLocation != null && endLocation > startLocation)
						{
							sbyte* startTagEnd = startTag;
							if (*startTag != 0)
							{
								do
								{
									startTagEnd++;
								}
								while (*startTagEnd != 0);
							}
							int startTagLength = (int)(startTagEnd - startTag);
							// Example: a 5-byte start tag found at offset 10 and its end tag at
							// offset 20 give 20-10-5 = 5 value bytes, at offsets 15 to 19.
							int valueLength = (int)(endLocation - startLocation) - startTagLength;
							if (valueLength > 0)
							{
								// One extra byte for the terminator. strncpy writes no terminator
								// once it has copied the full count, so the zero is stored
								// explicitly.
								result = (sbyte*)Module1.malloc((uint)(valueLength + 1));
								Module1.strncpy(result, startLocation + startTagLength, (uint)valueLength);
								*(result + valueLength) = 0;
							}
						}
					}
				}
				Module1.free(startTag);
			}
			if (endTag != null)
			{
				Module1.free(endTag);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the position of the start tag in the buffer, or null. The temporary tag text is
	/// freed after the search.
	/// </summary>
	internal unsafe static sbyte* LocateStartTag(sbyte* buffer, sbyte* tag)
	{
		sbyte* startTag = Module1.formatStartTag(tag);
		sbyte* result = Module1.GetTextLocationInBuffer(buffer, startTag);
		if (startTag != null)
		{
			Module1.free(startTag);
		}
		return result;
	}

	internal unsafe static sbyte* LocateEndTag(sbyte* buffer, sbyte* tag)
	{
		sbyte* endTag = Module1.formatEndTag(tag);
		sbyte* result = Module1.GetTextLocationInBuffer(buffer, endTag);
		if (endTag != null)
		{
			Module1.free(endTag);
		}
		return result;
	}

	/// <summary>
	/// Compacts the buffer in place by copying each byte above 31 down over the control characters,
	/// so the string can only get shorter. Space and bytes 128 to 255 are kept, because the test is
	/// made on the unsigned byte. For example, "a\tb\r\n" becomes "ab".
	/// </summary>
	internal static unsafe void SqueezeInvisibleCharsFromBuffer(sbyte* buffer)
	{
		if (buffer != null)
		{
			sbyte* source = buffer;
			sbyte* target = buffer;
			if (*buffer != 0)
			{
				do
				{
					sbyte current = *source;
					if ((byte)current > 31)
					{
						*target = current;
						target++;
					}
					source++;
				}
				while (*source != 0);
			}
			*target = 0;
		}
	}

	/// <summary>
	/// Replaces every match in place and stops at the first terminator. Replacing a character with
	/// 0 therefore cuts the string at its first match.
	/// </summary>
	internal static unsafe void ReplaceCharForChar(sbyte* buffer, sbyte replaceThis, sbyte withThis)
	{
		if (buffer != null)
		{
			sbyte* cursor = buffer;
			if (*buffer != 0)
			{
				do
				{
					if (*cursor == replaceThis)
					{
						*cursor = withThis;
					}
					cursor++;
				}
				while (*cursor != 0);
			}
		}
	}

	/// <summary>
	/// Upper-cases each span from a '&lt;' (60) up to, but not including, the next '&gt;' (62), and
	/// leaves the text between tags alone. For example, "&lt;a x&gt;hi&lt;/b&gt;" becomes "&lt;A
	/// X&gt;hi&lt;/B&gt;". The search resumes at the '&gt;' it found and stops when no '&lt;'
	/// remains or when a '&lt;' has no '&gt;' after it.
	/// </summary>
	internal unsafe static void ConvertAllTagsToUpperCase(sbyte* buffer)
	{
		sbyte* tagStart = buffer;
		if (buffer != null)
		{
			sbyte* tagEnd;
			do
			{
				tagStart = Module1.FindFirstOccurrence(tagStart, 60);
				if (tagStart == null)
				{
					break;
				}
				tagEnd = Module1.FindFirstOccurrence(tagStart + 1, 62);
				if (tagEnd != null)
				{
					sbyte* cursor = tagStart;
					if (tagStart < tagEnd)
					{
						do
						{
							*cursor = (sbyte)Module1.toupper((int)(*cursor));
							cursor++;
						}
						while (cursor < tagEnd);
					}
				}
				tagStart = tagEnd;
			}
			while (tagEnd != null);
		}
	}

	/// <summary>
	/// Reads the file named by the string's text and returns the buffer from the sbyte* overload,
	/// or null when filename is null.
	/// </summary>
	internal unsafe static sbyte* ImportFileAsBuffer(apString* filename)
	{
		sbyte* result = null;
		if (filename != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)filename + 12);
			sbyte* name;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				name = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				name = (sbyte*)((byte*)buffer + 4);
			}
			result = Module1.ImportFileAsBuffer(name);
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WriteBufferToFile(sbyte* filename, apString* buffer)
	{
		bool result = false;
		if (filename != null && buffer != null)
		{
			NativeStd.StringBuffer* content = (NativeStd.StringBuffer*)((byte*)buffer + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)content + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)content + 4));
			}
			else
			{
				text = (sbyte*)((byte*)content + 4);
			}
			result = Module1.WriteBufferToFile(filename, text);
		}
		return result;
	}

	/// <summary>
	/// Takes the text pointer out of both string bodies in the same way, then writes the content
	/// into the file that the name text gives.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WriteBufferToFile(apString* filename, apString* buffer)
	{
		bool result = false;
		if (filename != null && buffer != null)
		{
			NativeStd.StringBuffer* content = (NativeStd.StringBuffer*)((byte*)buffer + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)content + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)content + 4));
			}
			else
			{
				text = (sbyte*)((byte*)content + 4);
			}
			NativeStd.StringBuffer* nameBuffer = (NativeStd.StringBuffer*)((byte*)filename + 12);
			sbyte* name;
			if (16U <= (uint)(*(int*)((byte*)nameBuffer + 24)))
			{
				name = (sbyte*)(*(int*)((byte*)nameBuffer + 4));
			}
			else
			{
				name = (sbyte*)((byte*)nameBuffer + 4);
			}
			result = Module1.WriteBufferToFile(name, text);
		}
		return result;
	}

	/// <summary>
	/// Passes 0 and null for the two middle arguments of the four-argument overload.
	/// </summary>
	internal unsafe static apString* CreateDragTags(apString* nolot, double pos)
	{
		apString* result = null;
		if (nolot != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)nolot + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				text = (sbyte*)((byte*)buffer + 4);
			}
			result = Module1.CreateDragTags(text, 0, null, pos);
		}
		return result;
	}

	/// <summary>
	/// Works on the string's own bytes through its text pointer, so the apString itself is changed.
	/// </summary>
	internal unsafe static void ReplaceIllegalChars(apString* filename)
	{
		if (filename != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)filename + 12);
			sbyte* name;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				name = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				name = (sbyte*)((byte*)buffer + 4);
			}
			Module1.ReplaceIllegalChars(name);
		}
	}

	/// <summary>
	/// Removes each bookmark whose profile cannot be loaded and returns true when it removed any.
	/// The index advances only when the bookmark stays, because RemoveAt shifts the later items
	/// down, and the count is read again after each pass. Example: with 3 bookmarks where the
	/// second fails, the index stays at 1 and the count drops to 2, so the old third bookmark is
	/// checked next.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ErrorInBookmarkProfilePairs(apBookmarkSet* bookmarks, apFileManager* fm)
	{
		int index = 0;
		bool result = false;
		int count = *(int*)((byte*)bookmarks + 12);
		if (0 < count)
		{
			do
			{
				apBookmark* bookmark;
				if (index >= 0 && index < count)
				{
					_arraypart* part = (_arraypart*)(*(int*)((byte*)bookmarks + 24));
					if (0 < index)
					{
						uint remaining = (uint)index;
						do
						{
							part = (_arraypart*)(*(int*)((byte*)part + 4));
							remaining -= 1U;
						}
						while (remaining > 0U);
					}
					bookmark = (apBookmark*)(*(int*)part);
				}
				else
				{
					bookmark = null;
				}
				// The profile name string pointer is read from offset 32 of the bookmark.
				NativeStd.StringBuffer* profileBuffer = (NativeStd.StringBuffer*)(*(int*)((byte*)bookmark + 32) + 12);
				sbyte* profileName;
				if (16U <= (uint)(*(int*)((byte*)profileBuffer + 24)))
				{
					profileName = (sbyte*)(*(int*)((byte*)profileBuffer + 4));
				}
				else
				{
					profileName = (sbyte*)((byte*)profileBuffer + 4);
				}
				// Only whether the profile loads matters here, so each loaded profile is destroyed
				// and deleted straight away.
				apProfile* profile = Module1.LoadProfile(fm, profileName);
				if (profile == null)
				{
					Module1.RemoveAt((apArrayList*)bookmarks, index);
					result = true;
				}
				else
				{
					index++;
				}
				if (profile != null)
				{
					Module1.DestroyProfile(profile);
					Module1.@delete((void*)profile);
				}
				count = *(int*)((byte*)bookmarks + 12);
			}
			while (index < count);
		}
		return result;
	}

	/// <summary>
	/// Returns true unless both sets are given and prop has equal text in both. A property missing
	/// from either set counts as modified.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PropertyModified(apProperties* set1, apProperties* set2, sbyte* prop)
	{
		bool result = true;
		if (set1 != null && set2 != null)
		{
			result = Module1.PropertyModified(Module1.GetProperty(set1, prop), Module1.GetProperty(set2, prop));
		}
		return result;
	}

	/// <summary>
	/// Compares byte by byte and returns false only when both strings reach their terminator
	/// together. "10" against "10" gives false, while "10" against "100" gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PropertyModified(sbyte* p1, sbyte* p2)
	{
		bool result = true;
		if (p1 != null && p2 != null)
		{
			sbyte* first = p1;
			sbyte* second = p2;
			while (*first == *second)
			{
				if (*first == 0)
				{
					result = false;
					break;
				}
				first++;
				second++;
			}
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool boolTest(apString* buffer)
	{
		bool result = false;
		if (buffer != null)
		{
			NativeStd.StringBuffer* content = (NativeStd.StringBuffer*)((byte*)buffer + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)content + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)content + 4));
			}
			else
			{
				text = (sbyte*)((byte*)content + 4);
			}
			result = Module1.boolTest(text);
		}
		return result;
	}

	/// <summary>
	/// Returns true when the text contains 'T', 't', 'Y', 'y' or '1' anywhere. "yes" and "true"
	/// give true, while "0", "no" and "off" give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool boolTest(sbyte* buffer)
	{
		bool result = false;
		if (buffer != null)
		{
			if (Module1.FindFirstOccurrence(buffer, 84) != null)
			{
				result = true;
			}
			if (Module1.FindFirstOccurrence(buffer, 116) != null)
			{
				result = true;
			}
			if (Module1.FindFirstOccurrence(buffer, 89) != null)
			{
				result = true;
			}
			if (Module1.FindFirstOccurrence(buffer, 121) != null)
			{
				result = true;
			}
			if (Module1.FindFirstOccurrence(buffer, 49) != null)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a malloc'd copy that includes the terminator, which the caller frees with free. For
	/// example, "ab" takes 3 bytes. The result is null for null input.
	/// </summary>
	internal unsafe static sbyte* StringAssign(sbyte* buffer)
	{
		sbyte* result = null;
		if (buffer != null)
		{
			sbyte* end = buffer;
			if (*buffer != 0)
			{
				do
				{
					end++;
				}
				while (*end != 0);
			}
			result = (sbyte*)Module1.malloc((uint)(end - buffer + 1));
			sbyte* source = buffer;
			sbyte* target = result;
			sbyte current;
			do
			{
				current = *source;
				*target = current;
				source++;
				target++;
			}
			while (current != 0);
		}
		return result;
	}

	/// <summary>
	/// Frees the card's strings first. When bit 1 of flags is set it also deletes the card itself,
	/// and it returns the pointer either way.
	/// </summary>
	internal unsafe static void* ReleaseLibraryCard(apLibraryCard* card, uint flags)
	{
		Module1.DestroyLibraryCard(card);
		if ((flags & 1U) != 0U)
		{
			Module1.@delete((void*)card);
		}
		return card;
	}

	/// <summary>
	/// Splits val into four 7-bit groups, highest first, so the top bit of each byte is clear and
	/// any bits above bit 27 are dropped. For example, 200 becomes 0, 0, 1, 72, because
	/// 200&gt;&gt;7 is 1 and 200&amp;127 is 72. The bytes go into the first four bytes of a
	/// malloc'd block that the caller frees.
	/// </summary>
	internal unsafe static void* MP3HeaderSyncSafeInt(int val)
	{
		sbyte* header = (sbyte*)Module1.malloc(5U);
		*header = (sbyte)(val >> 21 & 127);
		*(header + 1) = (sbyte)(val >> 14 & 127);
		*(header + 2) = (sbyte)(val >> 7 & 127);
		*(header + 3) = (sbyte)(val & 127);
		return header;
	}

	/// <summary>
	/// Returns true when prop is given, each named property exists, and the values are in range: x
	/// and y at least -20, width and height above 0. A name passed as null is skipped. For example,
	/// x = "-25" or dx = "0" makes the result false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ValidateScreenProperties(apProperties* prop, sbyte* px, sbyte* py, sbyte* pdx, sbyte* pdy)
	{
		bool valid = false;
		if (prop != null)
		{
			valid = true;
			if (px != null && Module1.GetProperty(prop, px) == null)
			{
				valid = false;
			}
			if (py != null && Module1.GetProperty(prop, py) == null)
			{
				valid = false;
			}
			if (pdx != null && Module1.GetProperty(prop, pdx) == null)
			{
				valid = false;
			}
			if (pdy != null && Module1.GetProperty(prop, pdy) == null)
			{
				valid = false;
			}
			else if (valid)
			{
				// atoi gives 0 for text that does not start with a number. So "abc" passes the x
				// and y checks but fails the width and height checks.
				if (px != null && Module1.atoi(Module1.GetProperty(prop, px)) < -20)
				{
					valid = false;
				}
				if (py != null && Module1.atoi(Module1.GetProperty(prop, py)) < -20)
				{
					valid = false;
				}
				if (pdx != null && Module1.atoi(Module1.GetProperty(prop, pdx)) <= 0)
				{
					valid = false;
				}
				if (pdy != null && Module1.atoi(Module1.GetProperty(prop, pdy)) <= 0)
				{
					valid = false;
				}
			}
		}
		return valid;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ValidateXMLFile(apString* filename, sbyte* basetag)
	{
		bool result = false;
		if (filename != null && basetag != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)filename + 12);
			sbyte* name;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				name = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				name = (sbyte*)((byte*)buffer + 4);
			}
			result = Module1.ValidateXMLFile(name, basetag);
		}
		return result;
	}

	/// <summary>
	/// Returns true only when both names are non-empty, the file can be read, and the file holds a
	/// non-empty value between the start and end tags of basetag. Both the file buffer and the tag
	/// value are freed before returning.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ValidateXMLFile(sbyte* filename, sbyte* basetag)
	{
		bool result = false;
		if (filename != null && basetag != null)
		{
			sbyte* filenameEnd = filename;
			if (*filename != 0)
			{
				do
				{
					filenameEnd++;
				}
				while (*filenameEnd != 0);
			}
			if (filenameEnd - filename > 0)
			{
				sbyte* basetagEnd = basetag;
				if (*basetag != 0)
				{
					do
					{
						basetagEnd++;
					}
					while (*basetagEnd != 0);
				}
				if (basetagEnd - basetag > 0)
				{
					sbyte* fileBuffer = Module1.ImportFileAsBuffer(filename);
					if (fileBuffer != null)
					{
						sbyte* tagValue = Module1.GetTagValueFromBuffer(fileBuffer, basetag);
						if (tagValue != null)
						{
							sbyte* tagValueEnd = tagValue;
							if (*tagValue != 0)
							{
								do
								{
									tagValueEnd++;
								}
								while (*tagValueEnd != 0);
							}
							if (tagValueEnd - tagValue > 0)
							{
								result = true;
							}
							Module1.free(tagValue);
						}
						Module1.free(fileBuffer);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The text pointer is either inside the record or the heap pointer taken from body+4, and only
	/// the heap pointer can be null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ValidStringPointer(apString* str)
	{
		bool result = false;
		if (str != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)str + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				text = (sbyte*)((byte*)buffer + 4);
			}
			if (text != null)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns true only for the ASCII digits '0' to '9', codes 48 to 57.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isNumber(sbyte c)
	{
		bool result;
		if (c >= 48 && c <= 57)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static apString* GetWebPage(apString* request)
	{
		apString* result = null;
		if (request != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)request + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				text = (sbyte*)((byte*)buffer + 4);
			}
			if (text != null)
			{
				result = Module1.GetWebPage(text);
			}
		}
		return result;
	}

	/// <summary>
	/// The text is parsed with atoi, so only its leading digits count: "123abc" gives 123 and
	/// non-numeric text gives 0. list is passed on unchecked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BookOnFreeList(apString* list, apString* nolot)
	{
		bool result = false;
		if (nolot != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)nolot + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				text = (sbyte*)((byte*)buffer + 4);
			}
			if (text != null)
			{
				bool onList = false;
				if (text != null)
				{
					onList = Module1.BookOnFreeList(list, Module1.atoi(text));
				}
				result = onList;
			}
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BookOnFreeList(apString* list, sbyte* nolot)
	{
		bool result = false;
		if (nolot != null)
		{
			result = Module1.BookOnFreeList(list, Module1.atoi(nolot));
		}
		return result;
	}

	internal unsafe static apString* FormatCharNolot(apString* nolot)
	{
		apString* result = null;
		if (nolot != null)
		{
			NativeStd.StringBuffer* buffer = (NativeStd.StringBuffer*)((byte*)nolot + 12);
			sbyte* text;
			if (16U <= (uint)(*(int*)((byte*)buffer + 24)))
			{
				text = (sbyte*)(*(int*)((byte*)buffer + 4));
			}
			else
			{
				text = (sbyte*)((byte*)buffer + 4);
			}
			if (text != null)
			{
				result = Module1.FormatCharNolot(text);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a pointer past the leading bytes 1 to 32, stopping at the terminator or at a byte of
	/// 128 or more, which is negative as an sbyte. The start is returned unchanged when it is null,
	/// empty or begins with such a byte. For example, "  x" returns a pointer to the x.
	/// </summary>
	internal unsafe static sbyte* SkipWhiteSpace(sbyte* start)
	{
		sbyte* cursor = start;
		if (start != null)
		{
			sbyte first = *start;
			if (first > 0)
			{
				sbyte current = first;
				while (current <= 32)
				{
					cursor++;
					current = *cursor;
					if (current <= 0)
					{
						break;
					}
				}
			}
		}
		return cursor;
	}

	/// <summary>
	/// Returns the first start tag found at or after start, or null when there is none. start
	/// itself comes back when start is null or when the tag could not be formatted.
	/// </summary>
	internal unsafe static sbyte* AdvanceToNextTag(sbyte* start, sbyte* tag)
	{
		sbyte* result = start;
		sbyte* startTag = Module1.formatStartTag(tag);
		if (start != null)
		{
			if (startTag != null)
			{
				result = Module1.FindSubstring(start, startTag);
			}
		}
		if (startTag != null)
		{
			Module1.free(startTag);
		}
		return result;
	}

	/// <summary>
	/// Overwrites the trailing bytes of 32 or less with zeros, working back from the end to the
	/// first byte above 32. For example, "ab \n" becomes "ab", and a string that is all blanks
	/// becomes empty.
	/// </summary>
	internal unsafe static void StripTrailingWhiteSpace(sbyte* buffer)
	{
		if (buffer != null)
		{
			sbyte* end = buffer;
			if (*buffer != 0)
			{
				do
				{
					end++;
				}
				while (*end != 0);
			}
			sbyte* cursor = end;
			if (cursor > buffer)
			{
				do
				{
					sbyte* previous = cursor - 1;
					if (*(byte*)previous > 32)
					{
						break;
					}
					cursor = previous;
					*cursor = 0;
				}
				while (cursor > buffer);
			}
		}
	}

	internal static unsafe void ClearLocaleFacetL()
	{
		Module1.CachedLocaleFacet = null;
	}

	internal static unsafe void ClearCtypeFacetL()
	{
		Module1.CachedCtypeFacet = null;
	}

	/// <summary>
	/// Returns the whole file at path as one malloc'd buffer, read by ImportFileAsBuffer.
	/// </summary>
	internal unsafe static sbyte* GetDaisyProfile(sbyte* path)
	{
		return Module1.ImportFileAsBuffer(path);
	}

	/// <summary>
	/// Passing null as the target makes DaisyAudioSegmentTag build a new string.
	/// </summary>
	internal unsafe static apString* DaisyAudioSegmentTag(sbyte* file, double start, double duration)
	{
		return Module1.DaisyAudioSegmentTag(null, file, start, duration);
	}

	internal static unsafe void ClearLocaleFacetM()
	{
		Module1.CachedLocaleFacet = null;
	}

	internal static unsafe void ClearCtypeFacetM()
	{
		Module1.CachedCtypeFacet = null;
	}

	internal static unsafe void ClearLocaleFacetN()
	{
		Module1.CachedLocaleFacet = null;
	}

	internal static unsafe void ClearCtypeFacetN()
	{
		Module1.CachedCtypeFacet = null;
	}

	/// <summary>
	/// Returns the device pointer unchanged.
	/// </summary>
	internal static unsafe msMTPDevice* PassThroughDevice(msMTPDevice* device)
	{
		return device;
	}

	internal static unsafe void ClearLocaleFacetO()
	{
		Module1.CachedLocaleFacet = null;
	}

	internal static unsafe void ClearCtypeFacetO()
	{
		Module1.CachedCtypeFacet = null;
	}

	/// <summary>
	/// Visual styles and the text-rendering default are set before the first window is created,
	/// because WinForms refuses SetCompatibleTextRenderingDefault after that. Run blocks until the
	/// form closes, and the method then returns 0.
	/// </summary>
	[STAThread]
	internal static int main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new PodLoaderForm());
		return 0;
	}

	/// <summary>
	/// Destroys the bookmark's contents. When bit 1 of flags is set it also deletes the record, and
	/// it returns the pointer either way.
	/// </summary>
	internal unsafe static void* ReleaseBookmark(apBookmark* bookmark, uint flags)
	{
		Module1.DestroyBookmark(bookmark);
		if ((flags & 1U) != 0U)
		{
			Module1.@delete((void*)bookmark);
		}
		return bookmark;
	}

	internal static unsafe void ClearLocaleFacetP()
	{
		Module1.CachedLocaleFacet = null;
	}

	internal static unsafe void ClearCtypeFacetP()
	{
		Module1.CachedCtypeFacet = null;
	}
}
