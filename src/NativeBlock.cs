/*
 * Defines a 12-byte sequential native struct whose static copy and release helpers just pass their
 * pointers on to Module1's native copy and release routines.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=12)]
internal struct NativeBlock
{
    [SpecialName]
    public static unsafe void CopyFrom(NativeBlock* target, NativeBlock* source)
    {
        Module1.copyNativeBlock(target, source);
    }

    [SpecialName]
    public static unsafe void Release(NativeBlock* block)
    {
        Module1.releaseNativeBlock(block);
    }
}
