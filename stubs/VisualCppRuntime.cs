// A plain stand-in for the Visual C++ runtime's mixed-module start-up support, which Mono does not
// have. It holds only what Module1's start-up and shutdown plumbing names, so that it compiles; on
// Mono nothing calls that plumbing, so these bodies do nothing.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct _EXCEPTION_POINTERS
{
}

// Module1 keeps a GCHandle in the first four bytes.
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeCookie
{
}

internal enum __enative_startup_state
{
    __uninitialized,
}

internal partial class Module1
{
    // uint.MaxValue is the runtime's "no reason recorded" value, which ShouldSkipNativeShutdown reads.
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static bool InitializedPerProcess;
    internal static bool InitializedNative;
    internal static bool NativeStartedHere;
    internal static int ReferenceCount;
    internal static uint __exit_list_size_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    internal static unsafe delegate*<void>* __onexitbegin_m;

    internal static bool HasPerProcess() => false;

    internal static bool HasNative() => false;

    internal static void InitializeDefaultDomain()
    {
    }

    internal static unsafe void InitializeLanguageSupport(NativeInterop.LanguageSupport* s)
    {
    }

    internal static void UninitializeDefaultDomain()
    {
    }

    internal static void CreateAtExitTable()
    {
    }

    internal static bool HasAtExitTable() => false;

    internal static void OnAppDomainExit()
    {
    }

    internal static void _app_exit_callback()
    {
    }

    internal static void _exit_callback()
    {
    }

    internal static unsafe void _atexit_m_appdomain(delegate*<void> function)
    {
    }
}

namespace StandardLibrary
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct exception
    {
    }
}

namespace NativeInterop
{
    internal static class Progress
    {
        internal enum State
        {
            NotStarted,
        }
    }

    // Module1 reads a GCHandle from the first four bytes.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NativeHandleSlot
    {
    }

    // Module1 uses it as a NativeCookie.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport
    {
    }

    internal static class ThisModule
    {
    }
}
