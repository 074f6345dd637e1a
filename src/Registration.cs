using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The module's licence registration, a native class that the managed side only passes on.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential)]
internal struct Registration
{
}
