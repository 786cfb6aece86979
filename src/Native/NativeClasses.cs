using System.Runtime.InteropServices;

// The module's own C++ classes, seen from C# as opaque blocks; their code is in Licensing.cpp.

/// <summary>
/// Size 88 is what Alabama allocates for one; Licensing.cpp checks that the class fits in it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 88)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct Paderborner
{
}

// Only declarations in Module1 name the next two, so their native size is not known here.
[StructLayout(LayoutKind.Sequential)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct BurgerKing
{
}

[StructLayout(LayoutKind.Sequential)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct PaderbornException
{
}
