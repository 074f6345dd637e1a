using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The native module. The host creates it and passes its address to ModuleDSN as the handle.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential)]
public struct Module
{
    internal Registration registration;
}
