/*
 * Helpers for null-terminated byte strings and simple tag-delimited text. They find start and end
 * tags in a buffer, extract the text between them, filter, compare and copy strings, and check
 * values read from property sets. Many methods take an apString, unpack its character pointer, and
 * pass it to an sbyte* overload of the same name, which does the character-level work. Tag strings
 * come from formatStartTag and formatEndTag, and GetTextLocationInBuffer is the shared search step
 * behind the tag lookups. Buffers this code returns from malloc belong to the caller, who must
 * free them.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

unsafe partial class Module1
{
	/// <summary>
	/// Unpacks the character pointer of val and hands it to the sbyte* overload. Returns null when
	/// either argument is null.
	/// </summary>
	internal static unsafe apString* CreateMetaTag(sbyte* tag, apString* val)
	{
		std.NativeStringData* data;
		sbyte* text;
		apString* result;
		result = (apString*) null;
		if ((tag != null) && (val != null))
		{
			// The string object's character data starts 12 bytes in. The int at offset 24 of that
			// block is compared with 16 to decide where the characters are stored.
			data = (std.NativeStringData*) ((byte*) val + 12);
			// At 16 or more the characters are stored out of line and offset 4 holds their
			// address. Below 16 they sit inline starting at offset 4. Every apString unpack in
			// this file uses the same test.
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			result = CreateMetaTag(tag, text);
		}
		return (apString*) result;
	}

	/// <summary>
	/// Counts the characters of tag and data with hand-written strlen loops and returns twice the
	/// tag length plus the data length plus 5. Returns 0 if either pointer is null.
	/// </summary>
	internal static unsafe int GetTagSetLength(sbyte* tag, sbyte* data)
	{
		sbyte* tagEnd;
		sbyte* dataEnd;
		int length;
		uint tagLength;
		uint dataLength;
		length = 0;
		if ((tag != null) && (data != null))
		{
			tagEnd = tag;
			if (*tag != 0)
			{
				do
				{
					tagEnd++;
				}
				while (*tagEnd != 0);
			}
			tagLength = (uint) (tagEnd - tag);
			dataEnd = data;
			if (*data != 0)
			{
				do
				{
					dataEnd++;
				}
				while (*dataEnd != 0);
			}
			dataLength = (uint) (dataEnd - data);
			// A 2-character tag with 3-character data gives 2*2+3+5 = 12, the length of
			// <ID>abc</ID>. No room for a terminator is included.
			length = (int) (tagLength * 2 + dataLength) + 5;
		}
		return (int) length;
	}

	/// <summary>
	/// A strstr wrapper that returns null without searching when either string is null or empty, so
	/// an empty tag never matches at the start of every buffer.
	/// </summary>
	internal static unsafe sbyte* GetTextLocationInBuffer(sbyte* buffer, sbyte* tag)
	{
		sbyte* bufferEnd;
		sbyte* tagEnd;
		sbyte* location;
		location = (sbyte*) 0;
		if ((buffer != null) && (tag != null))
		{
			bufferEnd = buffer;
			if (*buffer != 0)
			{
				do
				{
					bufferEnd++;
				}
				while (*bufferEnd != 0);
			}
			if ((uint) (bufferEnd - buffer) > 0)
			{
				tagEnd = tag;
				if (*tag != 0)
				{
					do
					{
						tagEnd++;
					}
					while (*tagEnd != 0);
				}
				if ((uint) (tagEnd - tag) > 0)
				{
					location = (sbyte*)strstr(buffer, tag);
				}
			}
		}
		return (sbyte*)location;
	}

	/// <summary>
	/// Returns a malloc'd copy of the text between the formatted start and end tags, which the
	/// caller must free. Returns null when a tag is missing, the tags are out of order, or the text
	/// between them is empty.
	/// </summary>
	internal static unsafe sbyte* GetTagValueFromBuffer(sbyte* buffer, sbyte* tag)
	{
		sbyte* startTag;
		sbyte* endTag;
		int valueLength;
		sbyte* value = null;
		sbyte* valueStart;
		sbyte* startTagEnd;
		if ((tag != null) && (buffer != null))
		{
			startTag = formatStartTag(tag);
			endTag = formatEndTag(tag);
			if (startTag != null)
			{
				if (endTag != null)
				{
					valueStart = GetTextLocationInBuffer(buffer, startTag);
					if (valueStart != null)
					{
						sbyte* valueEnd;
						// The end tag is searched from the start tag onward, so an end tag earlier
						// in the buffer is ignored.
						valueEnd = GetTextLocationInBuffer(valueStart, endTag);
						if ((valueEnd != null) && ((valueEnd > valueStart)))
						{
							startTagEnd = startTag;
							if (*startTag != 0)
							{
								do
								{
									startTagEnd++;
								}
								while (*startTagEnd != 0);
							}
							int startTagLength;
							startTagLength = (int) (startTagEnd - startTag);
							// With a 3-character start tag at valueStart and the end tag found 5
							// bytes later, valueLength is 5-3 = 2, and the copy starts 3 bytes in.
							// If the end tag overlaps the start tag text, the length is zero or
							// negative and nothing is returned.
							valueLength = (int) (valueEnd - startTagLength - valueStart);
							if (valueLength > 0)
							{
								value = (sbyte*) malloc((uint) (valueLength + 1));
								// strncpy does not terminate a copy that fills its count, hence
								// the explicit zero that follows.
								strncpy(value, valueStart + startTagLength, (uint) valueLength);
								value[valueLength] = 0;
							}
						}
					}
				}
				// Both formatted tag strings are freed on every path, including when only one of
				// them could be made.
				free(startTag);
			}
			if (endTag != null)
			{
				free(endTag);
			}
		}
		return (sbyte*)value;
	}

	/// <summary>
	/// Finds the formatted start tag in buffer and frees the temporary tag string before returning.
	/// A null tag string makes the search return null.
	/// </summary>
	internal static unsafe sbyte* LocateStartTag(sbyte* buffer, sbyte* tag)
	{
		sbyte* startTag;
		sbyte* location;
		startTag = formatStartTag(tag);
		location = GetTextLocationInBuffer(buffer, startTag);
		if (startTag != null)
		{
			free(startTag);
		}
		return (sbyte*)location;
	}

	/// <summary>
	/// Same as LocateStartTag, but for the end tag.
	/// </summary>
	internal static unsafe sbyte* LocateEndTag(sbyte* buffer, sbyte* tag)
	{
		sbyte* endTag;
		sbyte* location;
		endTag = formatEndTag(tag);
		location = GetTextLocationInBuffer(buffer, endTag);
		if (endTag != null)
		{
			free(endTag);
		}
		return (sbyte*)location;
	}

	/// <summary>
	/// Compacts the string in place, dropping every byte whose unsigned value is 31 or lower. Tabs
	/// and newlines go, but bytes of 127 and above stay.
	/// </summary>
	internal static unsafe void SqueezeInvisibleCharsFromBuffer(sbyte* buffer)
	{
		sbyte* source;
		sbyte* destination;
		if (buffer != null)
		{
			source = buffer;
			destination = buffer;
			// The first byte is checked before the do-while, and the loop then tests the byte
			// after each one it handles. destination never moves ahead of source, so no unread
			// byte is overwritten.
			if (*buffer != 0)
			{
				do
				{
					sbyte ch;
					ch = *source;
					if ((byte)ch > 31)
					{
						*destination = ch;
						destination++;
					}
					source++;
				}
				while (*source != 0);
			}
			*destination = 0;
		}
	}

	/// <summary>
	/// Overwrites each occurrence of replaceThis with withThis in place. A null or empty buffer is
	/// left as is.
	/// </summary>
	internal static unsafe void ReplaceCharForChar(sbyte* buffer, sbyte replaceThis, sbyte withThis)
	{
		sbyte* position;
		if (buffer != null)
		{
			position = buffer;
			if (*buffer != 0)
			{
				do
				{
					if ((*position == replaceThis))
					{
						*position = withThis;
					}
					position++;
				}
				while (*position != 0);
			}
		}
	}

	/// <summary>
	/// Uppercases the text of each &lt;...&gt; tag in place, from the '&lt;' up to but not
	/// including the '&gt;', and leaves text between tags alone. For example, &lt;ab x='c'&gt;text
	/// becomes &lt;AB X='C'&gt;text.
	/// </summary>
	internal static unsafe void ConvertAllTagsToUpperCase(sbyte* buffer)
	{
		sbyte* tagStart;
		sbyte* tagEnd;
		sbyte* position;
		tagStart = buffer;
		if (buffer != null)
		{
			do
			{
				tagStart = strchr(tagStart, (sbyte) '<') ;
				if (tagStart == null)
				{
					break;
				}
				// A '<' with no '>' after it ends the scan and is left unchanged.
				tagEnd = strchr(tagStart + 1, (sbyte) '>') ;
				if (tagEnd != null)
				{
					position = tagStart;
					if (position < tagEnd)
					{
						do
						{
							*position = (sbyte) toupper(*position);
							position++;
						}
						while (position < tagEnd);
					}
				}
				// The next search for '<' starts at the '>' just found.
				tagStart = tagEnd;
			}
			while (tagEnd != null);
		}
	}
	/// <summary>
	/// Unpacks the filename's characters and passes them to the sbyte* overload. A null filename
	/// gives null.
	/// </summary>
	internal static unsafe sbyte* ImportFileAsBuffer(apString* filename)
	{
		std.NativeStringData* data;
		sbyte* result;
		result = (sbyte*) 0;
		if (filename != null)
		{
			data = (std.NativeStringData*) ((byte*) filename + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				result = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				result = (sbyte*) ((byte*) data + 4);
			}
			result = ImportFileAsBuffer(result);
		}
		return (sbyte*)result;
	}
	/// <summary>
	/// Unpacks the text of buffer and writes it through the sbyte* overload. Returns false when
	/// either argument is null.
	/// </summary>
	internal static unsafe bool WriteBufferToFile(sbyte* filename, apString* buffer)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool written;
		written = false;
		if ((filename != null) && (buffer != null))
		{
			data = (std.NativeStringData*) ((byte*) buffer + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			written = WriteBufferToFile(filename, text);
		}
		return written;
	}
	/// <summary>
	/// Unpacks both strings, buffer first and then filename, reusing data for each. Returns false
	/// when either is null.
	/// </summary>
	internal static unsafe bool WriteBufferToFile(apString* filename, apString* buffer)
	{
		std.NativeStringData* data;
		sbyte* nameText;
		sbyte* bufferText;
		bool written;
		written = false;
		if ((filename != null) && (buffer != null))
		{
			data = (std.NativeStringData*) ((byte*) buffer + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				bufferText = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				bufferText = (sbyte*) ((byte*) data + 4);
			}
			data = (std.NativeStringData*) ((byte*) filename + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				nameText = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				nameText = (sbyte*) ((byte*) data + 4);
			}
			written = WriteBufferToFile(nameText, bufferText);
		}
		return written;
	}
	/// <summary>
	/// Passes the text of nolot to the four-argument overload, with zeros for the two middle
	/// arguments and pos last. A null nolot gives null.
	/// </summary>
	internal static unsafe apString* CreateDragTags(apString* nolot, double pos)
	{
		std.NativeStringData* data;
		sbyte* text;
		apString* result;
		result = (apString*) 0;
		if (nolot != null)
		{
			data = (std.NativeStringData*) ((byte*) nolot + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			result = CreateDragTags(text, 0, 0, pos);
		}
		return (apString*)result;
	}
	/// <summary>
	/// Passes the filename's own character storage, not a copy, to the sbyte* overload.
	/// </summary>
	internal static unsafe void ReplaceIllegalChars(apString* filename)
	{
		std.NativeStringData* data;
		sbyte* text;
		if (filename != null)
		{
			data = (std.NativeStringData*) ((byte*) filename + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			ReplaceIllegalChars(text);
		}
	}

	/// <summary>
	/// Same unpack as above. The text is filtered in place inside the apString's own storage.
	/// </summary>
	internal static unsafe void RemoveAllControlCharacters(apString* buffer)
	{
		std.NativeStringData* data;
		sbyte* text;
		if (buffer != null)
		{
			data = (std.NativeStringData*) ((byte*) buffer + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if (text != null)
			{
				RemoveAllControlCharacters(text);
			}
		}
	}

	/// <summary>
	/// Keeps only bytes 32 through 126, compacting in place. Unlike
	/// SqueezeInvisibleCharsFromBuffer, the signed test here also drops 127 and every byte of 128
	/// or more.
	/// </summary>
	internal static unsafe void RemoveAllControlCharacters(sbyte* buffer)
	{
		sbyte* source;
		sbyte* destination;
		source = buffer;
		destination = buffer;
		if (buffer != null)
		{
			if (*buffer != 0)
			{
				do
				{
					sbyte ch;
					ch = *source;
					if ((ch > 31) && (ch < 127))
					{
						*destination = ch;
						destination++;
					}
					source++;
				}
				while (*source != 0);
			}
			*destination = 0;
		}
	}
	/// <summary>
	/// Walks the bookmark list and removes each bookmark whose profile cannot be loaded through fm.
	/// Returns true if any bookmark was removed.
	/// </summary>
	internal static unsafe bool ErrorInBookmarkProfilePairs(apBookmarkSet* bookmarks, apFileManager* fm)
	{
		int index;
		apProfile* profile;
		int count;
		std.NativeStringData* data;
		uint steps;
		_arraypart* node;
		sbyte* profileName;
		apBookmark* bookmark;
		bool errorFound;
		errorFound = false;
		index = 0;
		// The list keeps its count at offset 12 and its first node pointer at offset 24. Each node
		// holds its item at offset 0 and the next node at offset 4.
		count = *(int*) ((byte*) bookmarks + 12);
		if (index < count)
		{
			do
			{
				if ((index >= 0) && (index < count))
				{
					node = (_arraypart*) (*(int*) ((byte*) bookmarks + 24));
					// Each item is reached by following index links from the head of the list.
					if (0 < index)
					{
						steps = (uint) index;
						do
						{
							node = (_arraypart*) (*(int*) ((byte*) node + 4));
							steps = steps - 1;
						}
						while (steps > 0);
					}
					bookmark = (apBookmark*) (*(int*) node);
				}
				else
				{
					bookmark = (apBookmark*) 0;
				}
				// The profile name comes from the apString whose address is stored at offset 32 of
				// the bookmark.
				data = (std.NativeStringData*) ((byte*) (*(int*) ((byte*) bookmark + 32)) + 12);
				if (16 <= (uint) (*(int*) ((byte*) data + 24)))
				{
					profileName = (sbyte*) (*(int*) ((byte*) data + 4));
				}
				else
				{
					profileName = (sbyte*) ((byte*) data + 4);
				}
				// Loading serves only as an existence test; a loaded profile is destroyed and
				// deleted straight after.
				profile = LoadProfile(fm, profileName);
				if (profile == null)
				{
					// After a removal the later items shift down, so index stays put and the count
					// is reread. With three bookmarks where only the second fails, index 0 passes,
					// index 1 is removed, the count becomes 2, and index 1 then checks the former
					// third.
					RemoveAt((apArrayList*) bookmarks, index);
					errorFound = true;
				}
				else
				{
					index = index + 1;
				}
				if (profile != null)
				{
					DestroyProfile(profile);
					delete(profile);
				}
				count = *(int*) ((byte*) bookmarks + 12);
			}
			while (index < count);
		}
		return errorFound;
	}

	/// <summary>
	/// Compares one named property across two sets. A null set counts as modified.
	/// </summary>
	internal static unsafe bool PropertyModified(apProperties* set1, apProperties* set2, sbyte* prop)
	{
		bool modified;
		modified = true;
		if ((set1 != null) && (set2 != null))
		{
			modified = PropertyModified(GetProperty(set1, prop), GetProperty(set2, prop));
		}
		return modified;
	}

	/// <summary>
	/// Byte-wise string compare that returns false only when both strings are non-null and equal. A
	/// null on either side counts as modified. "10" against "100" differs at the third byte (0
	/// against '0'), giving true.
	/// </summary>
	internal static unsafe bool PropertyModified(sbyte* p1, sbyte* p2)
	{
		sbyte* first;
		sbyte* second;
		bool modified;
		modified = true;
		if ((p1 != null) && (p2 != null))
		{
			first = p1;
			second = p2;
			while (*first == *second)
			{
				if (*first == 0)
				{
					modified = false;
					break;
				}
				first++;
				second++;
			}
		}
		return modified;
	}

	/// <summary>
	/// Unpacks the text and tests it with the sbyte* overload. A null buffer gives false.
	/// </summary>
	internal static unsafe bool boolTest(apString* buffer)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool result;
		result = false;
		if (buffer != null)
		{
			data = (std.NativeStringData*) ((byte*) buffer + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			result = boolTest(text);
		}
		return result;
	}

	/// <summary>
	/// True when any of T, t, Y, y or 1 appears anywhere in the string, not only at its start.
	/// "Yes", "true" and "10" give true; "0" and "no" give false.
	/// </summary>
	internal static unsafe bool boolTest(sbyte* buffer)
	{
		bool result;
		result = false;
		if (buffer != null)
		{
			if (strchr(buffer, (sbyte) 'T') != null)
			{
				result = true;
			}
			if (strchr(buffer, (sbyte) 't') != null)
			{
				result = true;
			}
			if (strchr(buffer, (sbyte) 'Y') != null)
			{
				result = true;
			}
			if (strchr(buffer, (sbyte) 'y') != null)
			{
				result = true;
			}
			if (strchr(buffer, (sbyte) '1') != null)
			{
				result = true;
			}
		}
		return result;
	}
	/// <summary>
	/// Returns a malloc'd copy of buffer, including its terminator, which the caller frees. A null
	/// buffer gives null.
	/// </summary>
	internal static unsafe sbyte* StringAssign(sbyte* buffer)
	{
		sbyte* source;
		sbyte* bufferEnd;
		sbyte* copy;
		copy = (sbyte*) 0;
		if (buffer != null)
		{
			bufferEnd = buffer;
			if (*buffer != 0)
			{
				do
				{
					bufferEnd++;
				}
				while (*bufferEnd != 0);
			}
			// The length plus one leaves room for the terminator, which the do-while copies before
			// it stops.
			copy = (sbyte*) malloc((uint) ((int) (bufferEnd - buffer) + 1));
			source = buffer;
			sbyte* destination;
			sbyte ch;
			destination = copy;
			do
			{
				ch = *source;
				*destination = ch;
				destination++;
				source++;
			}
			while (ch != 0);
		}
		return (sbyte*)copy;
	}
	/// <summary>
	/// Splits val into four 7-bit groups, most significant first, in a malloc'd buffer the caller
	/// frees. For 300 the bytes are 0, 0, 2, 44, since 2*128+44 = 300. Only the low 28 bits of val
	/// are kept.
	/// </summary>
	internal static unsafe void *MP3HeaderSyncSafeInt(int val)
	{
		sbyte* header;
		header = (sbyte*) malloc(5u);
		header[0] = (sbyte) ((val >> 21) & 0x7f);
		header[1] = (sbyte) ((val >> 14) & 0x7f);
		header[2] = (sbyte) ((val >> 7) & 0x7f);
		header[3] = (sbyte) (((sbyte) val) & 0x7f);
		return header;
	}

	/// <summary>
	/// Checks that the named position and size properties exist and are in range: x and y must be
	/// at least -20, and the sizes must be above 0. A null name skips that property; a null set
	/// gives false.
	/// </summary>
	internal static unsafe bool ValidateScreenProperties(apProperties* prop, sbyte* px, sbyte* py, sbyte* pdx, sbyte* pdy)
	{
		bool valid;
		valid = false;
		if (prop != null)
		{
			valid = true;
			if ((px != null) && (GetProperty(prop, px) == null))
			{
				valid = false;
			}
			if ((py != null) && (GetProperty(prop, py) == null))
			{
				valid = false;
			}
			if ((pdx != null) && (GetProperty(prop, pdx) == null))
			{
				valid = false;
			}
			// The range checks sit in this else branch. They run only when pdy is null or present,
			// and only if every earlier lookup succeeded.
			if ((pdy != null) && (GetProperty(prop, pdy) == null))
			{
				valid = false;
			}
			else
			{
				if (valid)
				{
					// atoi reads each stored text as an integer, so "-25" fails the x test and "0"
					// fails a size test.
					if ((px != null) && (atoi(GetProperty(prop, px)) < -20))
					{
						valid = false;
					}
					if ((py != null) && (atoi(GetProperty(prop, py)) < -20))
					{
						valid = false;
					}
					if ((pdx != null) && (atoi(GetProperty(prop, pdx)) <= 0))
					{
						valid = false;
					}
					if ((pdy != null) && (atoi(GetProperty(prop, pdy)) <= 0))
					{
						valid = false;
					}
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// Unpacks the filename and passes it with basetag to the sbyte* overload. Returns false when
	/// either is null.
	/// </summary>
	internal static unsafe bool ValidateXMLFile(apString* filename, sbyte* basetag)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool valid;
		valid = false;
		if ((filename != null) && (basetag != null))
		{
			data = (std.NativeStringData*) ((byte*) filename + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			valid = ValidateXMLFile(text, basetag);
		}
		return valid;
	}

	/// <summary>
	/// True only when filename and basetag are non-empty, the file can be read into a buffer, and
	/// the base tag pair in it encloses non-empty text.
	/// </summary>
	internal static unsafe bool ValidateXMLFile(sbyte* filename, sbyte* basetag)
	{
		sbyte* value;
		sbyte* valueEnd;
		sbyte* filenameEnd;
		sbyte* basetagEnd;
		sbyte* fileBuffer;
		bool valid;
		valid = false;
		if ((filename != null) && (basetag != null))
		{
			filenameEnd = filename;
			if (*filename != 0)
			{
				do
				{
					filenameEnd++;
				}
				while (*filenameEnd != 0);
			}
			if ((uint) (filenameEnd - filename) > 0)
			{
				basetagEnd = basetag;
				if (*basetag != 0)
				{
					do
					{
						basetagEnd++;
					}
					while (*basetagEnd != 0);
				}
				if ((uint) (basetagEnd - basetag) > 0)
				{
					fileBuffer = ImportFileAsBuffer(filename);
					if (fileBuffer != null)
					{
						value = GetTagValueFromBuffer(fileBuffer, basetag);
						if (value != null)
						{
							valueEnd = value;
							if (*value != 0)
							{
								do
								{
									valueEnd++;
								}
								while (*valueEnd != 0);
							}
							if ((uint) (valueEnd - value) > 0)
							{
								valid = true;
							}
							// Both the extracted value and the file buffer are freed here, so the
							// method keeps no memory.
							free(value);
						}
						free(fileBuffer);
					}
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// True when all four apStrings are non-null and each yields a non-null character pointer. The
	/// first two are checked inline and the last two through the single-argument overload.
	/// </summary>
	internal static unsafe bool ValidStringPointer(apString* str1, apString* str2, apString* str3, apString* str4)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool valid;
		valid = false;
		if (str1 != null)
		{
			data = (std.NativeStringData*) ((byte*) str1 + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if ((text != null) && (str2 != null))
			{
				data = (std.NativeStringData*) ((byte*) str2 + 12);
				if (16 <= (uint) (*(int*) ((byte*) data + 24)))
				{
					text = (sbyte*) (*(int*) ((byte*) data + 4));
				}
				else
				{
					text = (sbyte*) ((byte*) data + 4);
				}
				if (text != null)
				{
					if (ValidStringPointer(str3))
					{
						if (ValidStringPointer(str4))
						{
							valid = true;
						}
					}
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// Same test for three strings, with the third checked through the single-argument overload.
	/// </summary>
	internal static unsafe bool ValidStringPointer(apString* str1, apString* str2, apString* str3)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool valid;
		valid = false;
		if (str1 != null)
		{
			data = (std.NativeStringData*) ((byte*) str1 + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if ((text != null) && (str2 != null))
			{
				data = (std.NativeStringData*) ((byte*) str2 + 12);
				if (16 <= (uint) (*(int*) ((byte*) data + 24)))
				{
					text = (sbyte*) (*(int*) ((byte*) data + 4));
				}
				else
				{
					text = (sbyte*) ((byte*) data + 4);
				}
				if (text != null)
				{
					if (ValidStringPointer(str3))
					{
						valid = true;
					}
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// Same test for two strings, both checked inline.
	/// </summary>
	internal static unsafe bool ValidStringPointer(apString* str1, apString* str2)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool valid;
		valid = false;
		if (str1 != null)
		{
			data = (std.NativeStringData*) ((byte*) str1 + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if ((text != null) && (str2 != null))
			{
				data = (std.NativeStringData*) ((byte*) str2 + 12);
				if (16 <= (uint) (*(int*) ((byte*) data + 24)))
				{
					text = (sbyte*) (*(int*) ((byte*) data + 4));
				}
				else
				{
					text = (sbyte*) ((byte*) data + 4);
				}
				if (text != null)
				{
					valid = true;
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// A null result can only come from the out-of-line case, where offset 4 holds an address; the
	/// inline case always yields a non-null pointer.
	/// </summary>
	internal static unsafe bool ValidStringPointer(apString* str)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool valid;
		valid = false;
		if (str != null)
		{
			data = (std.NativeStringData*) ((byte*) str + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if (text != null)
			{
				valid = true;
			}
		}
		return valid;
	}

	/// <summary>
	/// True for '0' through '9'. Subtracting '0' and casting to byte makes anything below '0' wrap
	/// to a large value: '/' gives 255, while '5' gives 5.
	/// </summary>
	internal static bool isNumber(sbyte c)
	{
		int result;
		if ((byte) (c - '0') > 9)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (sbyte) result != 0;
	}
	/// <summary>
	/// Passes the request text to the sbyte* overload. A null request gives null.
	/// </summary>
	internal static unsafe apString* GetWebPage(apString* request)
	{
		std.NativeStringData* data;
		sbyte* text;
		apString* page;
		page = (apString*) null;
		if (request != null)
		{
			data = (std.NativeStringData*) ((byte*) request + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if (text != null)
			{
				page = GetWebPage(text);
			}
		}
		return (apString*)page;
	}

	/// <summary>
	/// Converts the text of nolot to an integer with atoi and checks that number against list.
	/// "0042" becomes 42, and non-numeric text becomes 0. A null nolot gives false.
	/// </summary>
	internal static unsafe bool BookOnFreeList(apString* list, apString* nolot)
	{
		std.NativeStringData* data;
		sbyte* text;
		bool onList;
		onList = false;
		if (nolot != null)
		{
			data = (std.NativeStringData*) ((byte*) nolot + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if (text != null)
			{
				onList = BookOnFreeList(list, atoi(text));
			}
		}
		return onList;
	}

	/// <summary>
	/// Same atoi conversion, for a plain string.
	/// </summary>
	internal static unsafe bool BookOnFreeList(apString* list, sbyte* nolot)
	{
		bool onList;
		onList = false;
		if (nolot != null)
		{
			onList = BookOnFreeList(list, atoi(nolot));
		}
		return onList;
	}

	/// <summary>
	/// Passes the text of nolot to the sbyte* overload. A null nolot gives null.
	/// </summary>
	internal static unsafe apString* FormatCharNolot(apString* nolot)
	{
		std.NativeStringData* data;
		sbyte* text;
		apString* formatted;
		formatted = (apString*) null;
		if (nolot != null)
		{
			data = (std.NativeStringData*) ((byte*) nolot + 12);
			if (16 <= (uint) (*(int*) ((byte*) data + 24)))
			{
				text = (sbyte*) (*(int*) ((byte*) data + 4));
			}
			else
			{
				text = (sbyte*) ((byte*) data + 4);
			}
			if (text != null)
			{
				formatted = FormatCharNolot(text);
			}
		}
		return (apString*)formatted;
	}
	/// <summary>
	/// Returns a pointer past leading bytes of value 1 to 32, such as spaces, tabs and newlines.
	/// For "  \tabc" it returns a pointer to 'a'.
	/// </summary>
	internal static unsafe sbyte* SkipWhiteSpace(sbyte* start)
	{
		sbyte* position;
		sbyte ch;
		position = start;
		if (start != null)
		{
			ch = *start;
			// Bytes are signed here, so a byte of 128 or more reads as negative and stops the skip
			// just as the terminator does. An empty string, or one starting with such a byte, is
			// returned unmoved.
			if (ch > 0)
			{
				while (ch <= ' ')
				{
					position++;
					ch = *position;
					if (ch <= 0)
					{
						break;
					}
				}
			}
		}
		return (sbyte*)position;
	}

	/// <summary>
	/// Returns the first occurrence of the formatted start tag at or after start, or null when it
	/// is not found. If start is null or the tag cannot be formatted, start itself is returned.
	/// </summary>
	internal static unsafe sbyte* AdvanceToNextTag(sbyte* start, sbyte* tag)
	{
		sbyte* startTag;
		sbyte* position;
		position = start;
		startTag = formatStartTag(tag);
		if ((start != null) && (startTag != null))
		{
			position = strstr(start, startTag);
		}
		if (startTag != null)
		{
			free(startTag);
		}
		return (sbyte*)position;
	}

	/// <summary>
	/// Trims trailing bytes of value 32 or less by writing zeros over them from the end backwards.
	/// "ab \n" becomes "ab", and an all-blank string becomes empty.
	/// </summary>
	internal static unsafe void StripTrailingWhiteSpace(sbyte* buffer)
	{
		sbyte* bufferEnd;
		sbyte* previous;
		sbyte* position;
		if (buffer != null)
		{
			bufferEnd = buffer;
			if (*buffer != 0)
			{
				do
				{
					bufferEnd++;
				}
				while (*bufferEnd != 0);
			}
			position = bufferEnd;
			if (position > buffer)
			{
				do
				{
					previous = position - 1;
					// The byte is compared as unsigned, so bytes of 128 or more count as content
					// and stop the trim.
					if (*(byte*)previous > ' ')
					{
						break;
					}
					position = previous;
					*position = 0;
				}
				while (position > buffer);
			}
		}
	}
	/// <summary>
	/// Truncates toward zero to thousandths: 1.23456 becomes 1.234, and -1.2345 becomes -1.234.
	/// </summary>
	internal static double msRoundDown(double value)
	{
		return (double) ((int) (value * 1000)) / 1000;
	}

	/// <summary>
	/// Steps a nonzero value up to the next thousandth. For 1.2341, times -1000 is -1234.1, the
	/// cast gives -1234, and 1 + 1234 = 1235, so the result is 1.235. Zero stays 0.
	/// </summary>
	internal static double msRoundUp(double value)
	{
		int offset;
		if (value == 0)
		{
			offset = 0;
		}
		else
		{
			offset = 1;
		}
		return (offset - (int) (value * -1000)) / 1000.0;
	}
}
