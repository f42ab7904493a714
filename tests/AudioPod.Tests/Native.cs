/*
 * Wraps the player's allocation and string calls, so every native string a test makes is built and
 * freed by the player's own routines.
 */
extern alias player;
using System;
using M = player::Module1;

namespace AudioPod.Tests
{
    /// <summary>C strings and apStrings for the tests, made and freed through the player's own code.</summary>
    internal static unsafe class Native
    {
        public static sbyte* Text(string value) => M.NativeText(value);

        public static player::apString* String(string value)
        {
            // The temporary C string is freed right after the apString is constructed from it.
            sbyte* text = M.NativeText(value);
            // The apString takes 40 bytes from the player's allocator.
            player::apString* result = M.ConstructString((player::apString*)M.@new(40u), text);
            M.free(text);
            return result;
        }

        public static string Of(player::apString* value) => M.ManagedText(M.GetCString(value));

        /// <summary>
        /// Pairs with String: the apString is destroyed, then its memory is deleted.
        /// </summary>
        public static void Free(player::apString* value)
        {
            M.DestroyString(value);
            M.delete(value);
        }

        public static T* Zeroed<T>(uint size) where T : unmanaged
        {
            byte* memory = (byte*)M.@new(size);
            // Each byte is set to zero, so the record starts with no stale contents.
            for (int index = 0; index < size; index++) memory[index] = 0;
            return (T*)memory;
        }
    }
}
