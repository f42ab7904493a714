/*
 * Declares an unsafe struct with native-class attributes and a static AssignValue method taking
 * left and right pointers.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    unsafe struct NativeValue
    {
        // Methods
        [SpecialName]
        public static void AssignValue(NativeValue* _Left, NativeValue* _Right)
        {
        }
    }
}
