// Stand-in for the vendor's licence verification, which is not part of this project: it refuses
// every response, so no licence is ever registered here.
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ayx(Registration* registration, string licence, string response)
    {
        return false;
    }
}
