/*
 * Declares a native-layout value type with a static, pointer-based AssignSlot method whose body is
 * empty.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace NativeStd
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeSlot
	{
		[SpecialName]
		public unsafe static void AssignSlot(NativeSlot* target, NativeSlot* source)
		{
		}
	}
}
