using System.Runtime.InteropServices;

namespace NativeStd
{
    /// <summary>
    /// The string body embedded at apString+12 (28 bytes): +4 inline text or a pointer to it once
    /// the capacity at +24 reaches 16, +20 length. The player calls the same record std.NativeStringData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct StringBuffer { }
}

/// <summary>A media device handle; the loader only passes it through (PassThroughDevice).</summary>
public struct msMTPDevice { }
