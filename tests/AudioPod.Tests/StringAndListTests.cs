/*
 * The tests work on native apString and apArrayList values through Module1 functions, building
 * them with the Native helpers and freeing each string before they return. Body gives the
 * functions that take NativeStringData a pointer 12 bytes into the apString. The string tests
 * cover growth by appending, assignment (including from the string's own text), range erasure,
 * three-way comparison and clearing. The list test checks insertion order, lookups out of range
 * and removals of absent items.
 */
extern alias player;
using Xunit;
using M = player::Module1;
using apString = player::apString;
using apArrayList = player::apArrayList;
using apObject = player::apObject;
using NativeStringData = player::std.NativeStringData;

namespace AudioPod.Tests
{
    /// <summary>The player's string and list code (Module1.StringsAdvertsAndParts, Module1.ServersStringsAndXml and Module1.Shared).</summary>
    public unsafe class StringAndListTests
    {
        private static NativeStringData* Body(apString* s) => (NativeStringData*)((byte*)s + 12);

        [Fact]
        public void StringGrowsPastItsInlineBufferAndKeepsItsText()
        {
            apString* s = Native.String("short");
            for (int i = 0; i < 10; i++) M.Append(s, Native.Text("-more-text"));
            Assert.Equal("short" + string.Concat(System.Linq.Enumerable.Repeat("-more-text", 10)), Native.Of(s));
            // 5 characters of "short" plus ten appends of 10 characters make 105, the value
            // expected at offset 32 and the capacity floor.
            Assert.Equal(105u, *(uint*)((byte*)s + 32));
            Assert.True(M.GetCapacity(s) >= 105);
            // This overload appends three copies of '!'.
            M.Append(s, 3, (sbyte)'!');
            Assert.EndsWith("text!!!", Native.Of(s));
            Native.Free(s);
        }

        [Fact]
        public void AssignEraseAndCompare()
        {
            apString* s = Native.String("hello world");
            M.AssignCString(Body(s), Native.Text("a much longer text than sixteen"));
            Assert.Equal("a much longer text than sixteen", Native.Of(s));
            // Erasing 5 characters from index 1 removes " much".
            M.EraseRange(Body(s), 1u, 5u);
            Assert.Equal("a longer text than sixteen", Native.Of(s));
            // Assigning a part of the string's own text keeps that part.
            M.AssignCString(Body(s), M.GetCString(s) + 2, 6u);
            Assert.Equal("longer", Native.Of(s));
            Assert.Equal(0, M.CompareTo(s, Native.Text("longer")));
            // CompareTo returns -1, 0 or 1: "longer" sorts before "longest" because 'r' < 's', and
            // after "long", its own prefix.
            Assert.Equal(-1, M.CompareTo(s, Native.Text("longest")));
            Assert.Equal(1, M.CompareTo(s, Native.Text("long")));
            M.Clear(s);
            Assert.Equal("", Native.Of(s));
            // Erasing from index 1 of the now empty string throws ArgumentOutOfRangeException.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => M.EraseRange(Body(s), 1u, 1u));
            Native.Free(s);
        }

        [Fact]
        public void ListAddGetAndRemove()
        {
            apArrayList* list = Native.Zeroed<apArrayList>(28u);
            apString* a = Native.String("a"), b = Native.String("b"), c = Native.String("c");
            M.AppendArrayItem(list, (apObject*)a);
            M.AppendArrayItem(list, (apObject*)b);
            M.AppendArrayItem(list, (apObject*)c);
            Assert.Equal(3, M.GetArrayCount(list));
            // Items go in at the head: index 0 is the newest.
            Assert.Equal((nint)c, (nint)M.GetArrayItem(list, 0));
            Assert.Equal((nint)a, (nint)M.GetArrayItem(list, 2));
            // Index 3, one past the last item, gives null rather than throwing.
            Assert.True(M.GetArrayItem(list, 3) == null);
            M.RemoveArrayItem(list, b);
            Assert.Equal(2, M.GetArrayCount(list));
            Assert.Equal((nint)a, (nint)M.GetArrayItem(list, 1));
            // Removing an item no longer in the list leaves the count unchanged, as does RemoveAt
            // with the out-of-range index 5 below.
            M.RemoveArrayItem(list, b);
            Assert.Equal(2, M.GetArrayCount(list));
            M.RemoveAt(list, 0);
            Assert.Equal(1, M.GetArrayCount(list));
            Assert.Equal((nint)a, (nint)M.GetArrayItem(list, 0));
            M.RemoveAt(list, 5);
            Assert.Equal(1, M.GetArrayCount(list));
            Native.Free(a); Native.Free(b); Native.Free(c);
        }
    }
}
