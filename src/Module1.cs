using System;

/// <summary>
/// The module's global functions.
/// </summary>
internal static unsafe partial class Module1
{
    /// <summary>
    /// The native class's copy: the 12 bytes of source go into target.
    /// </summary>
    internal static void copyNativeBlock(NativeBlock* target, NativeBlock* source)
    {
        *target = *source;
    }

    /// <summary>
    /// The native class's release: the block is cleared.
    /// </summary>
    internal static void releaseNativeBlock(NativeBlock* block)
    {
        *block = default(NativeBlock);
    }

    /// <summary>
    /// A module's handle is its address.
    /// </summary>
    internal static Module* atn(IntPtr handle)
    {
        return (Module*) handle;
    }

    internal static Registration* ama(Module* module)
    {
        return &module->registration;
    }
}
