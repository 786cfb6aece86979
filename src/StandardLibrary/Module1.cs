/*
 * Holds shared state and native entry points for starting and stopping a mixed native/managed
 * module, plus managed helpers that run the load and unload paths. Loading goes through
 * InitializeNativeModule. It counts a reference and keeps a progress message in a GC-handle
 * cookie; on failure it undoes the count through ReleaseAfterFailure, then raises a module load
 * exception carrying that message. Unloading goes through OnDomainUnload, which runs once per
 * ExitGuard reset and uninitializes the default domain when the count reaches zero. A cookie needs
 * CreateNativeCookie before any message is set or read, and DisposeNativeCookie last.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the Interlocked.Exchange in OnDomainUnload, so only the first caller to flip it
    /// from 0 runs the unload body; ResetExitGuard sets it back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ExitGuard;

    /// <summary>
    /// Startup progress state; in this file only ResetStartupState writes it, setting it to
    /// NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static NativeInterop.Progress.State StartupState;

    /// <summary>
    /// Cleared to false by ResetUnloadPending; no method in this file sets it to true.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool UnloadPending;

    /// <summary>
    /// Process progress state, returned to NotStarted by ResetProcessState.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static NativeInterop.Progress.State ProcessState;

    /// <summary>
    /// Gate for OnDomainUnload: while it is 0, that method returns without touching ExitGuard or
    /// ReferenceCount.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ExitCallbacksEnabled;

    /// <summary>
    /// Thread progress state, returned to NotStarted by ResetThreadState.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static NativeInterop.Progress.State ThreadState;

    /// <summary>
    /// Release progress state, returned to NotStarted by ResetReleaseState.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static NativeInterop.Progress.State ReleaseState;

    /// <summary>
    /// Capacity of the app-domain exit list; _initatexit_app_domain sets it to 32 when it allocates
    /// the list.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Slot whose first 4 bytes ToObjectFromHandle reads as a GC handle value, with 0 meaning no
    /// handle.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static NativeInterop.NativeHandleSlot HandleSlot;

    /// <summary>
    /// Start of the app-domain exit list buffer allocated by _initatexit_app_domain.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the app-domain exit list; right after allocation it equals
    /// __onexitbegin_app_domain, which marks the list as empty.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Cdecl import from the Licensing library; SetLastError makes the native error code readable
    /// through Marshal.GetLastWin32Error after the call.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void _amsg_exit(int p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Uses StdCall rather than the Cdecl convention most imports here use; p0 is passed as an
    /// unsigned 32-bit value.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Two overloads share one managed name; EntryPoint binds this one to
    /// ThrowModuleLoadExceptionWithInner and the single-argument one to
    /// ThrowModuleLoadExceptionMessage.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "ThrowModuleLoadExceptionWithInner", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void ThrowModuleLoadException(string p0, System.Exception p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "ThrowModuleLoadExceptionMessage", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void ThrowModuleLoadException(string p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void RaiseFatalError();

    /// <summary>
    /// ReleaseAfterFailure calls this with the load failure as p0 and the cleanup failure, or null,
    /// as p1.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void ThrowNestedModuleLoadException(System.Exception p0, System.Exception p1);

    /// <summary>
    /// RegisterUnloadEvents passes OnDomainUnload here, wrapped in an EventHandler delegate.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void RegisterModuleUninitializer(System.EventHandler p0);

    /// <summary>
    /// ShutdownNativeRuntime calls this only while NativeStartedHere is set.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void _cexit();

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern void terminate();

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// ThisCall passes p0 as the native this pointer; the same holds for every ThisCall import
    /// below.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyException(StandardLibrary.exception* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe sbyte* GetExceptionMessage(StandardLibrary.exception* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.exception* CopyException(StandardLibrary.exception* p0, StandardLibrary.exception* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyObject(StandardLibrary.NativeObject* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void FreeNative(void* p0);

    /// <summary>
    /// Alabama.std2gc reads the characters through this and builds a managed string from them.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe sbyte* GetCString(StandardLibrary.NativeObject* p0);

    /// <summary>
    /// ConstructObject has three overloads, bound by EntryPoint to ConstructObjectCopy,
    /// ConstructObjectFromChars and ConstructObjectEmpty, so the argument list alone selects which
    /// native export runs.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "ConstructObjectCopy", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* ConstructObject(StandardLibrary.NativeObject* p0, StandardLibrary.NativeObject* p1);

    /// <summary>
    /// Alabama calls this on its Paderborner block after DestroyPaderborner, or on the raw block
    /// when construction fails.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void delete(void* p0);

    /// <summary>
    /// AssignObject overloads map to AssignObjectCopy and AssignObjectFromChars; gc2std uses the
    /// char overload.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "AssignObjectCopy", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* AssignObject(StandardLibrary.NativeObject* p0, StandardLibrary.NativeObject* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void ReleaseObject(StandardLibrary.NativeObject* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "ConstructObjectFromChars", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* ConstructObject(StandardLibrary.NativeObject* p0, sbyte* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void ConstructBurgerKing(BurgerKing* p0, StandardLibrary.NativeObject* p1, StandardLibrary.NativeObject* p2);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* ReadPaderbornerText(Paderborner* p0, StandardLibrary.NativeObject* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyBurgerKing(BurgerKing* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe BurgerKing* CreateBurgerKing(BurgerKing* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* ReadPaderbornerValue(Paderborner* p0, StandardLibrary.NativeObject* p1);

    /// <summary>
    /// Alabama.SanFrancisco calls this on the Paderborner it owns.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void RunPaderborner(Paderborner* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe ushort GetPaderbornerCode(Paderborner* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe sbyte* GetPaderbornerChars(Paderborner* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "AssignObjectFromChars", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* AssignObject(StandardLibrary.NativeObject* p0, sbyte* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void SetPaderbornerText(Paderborner* p0, StandardLibrary.NativeObject* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* GetPaderbornExceptionText(PaderbornException* p0, StandardLibrary.NativeObject* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyPaderbornException(PaderbornException* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern int __CxxQueryExceptionSize();

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void WritePaderbornerValue(Paderborner* p0, StandardLibrary.NativeObject* p1);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet = System.Runtime.InteropServices.CharSet.None, EntryPoint = "ConstructObjectEmpty", ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe StandardLibrary.NativeObject* ConstructObject(StandardLibrary.NativeObject* p0);

    /// <summary>
    /// Alabama.ReleasePaderborner calls this before delete, so the native object is torn down
    /// before its memory is released.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyPaderborner(Paderborner* p0);

    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe Paderborner* ConstructPaderborner(Paderborner* p0);

    /// <summary>
    /// The @ lets the keyword new serve as the method name and is not part of it; p0 is a byte
    /// count.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("Licensing", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    public static extern unsafe void* @new(uint p0);

    /// <summary>
    /// Returns true when __native_dllmain_reason is uint.MaxValue, or when __native_vcclrit_reason
    /// is anything other than uint.MaxValue. Otherwise it returns false only for a dllmain reason
    /// of 0 or 1. Example: dllmain reason 1 with vcclrit reason uint.MaxValue gives false; dllmain
    /// reason 2 with the same vcclrit reason gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldSkipNativeShutdown()
    {
        if (__native_dllmain_reason == uint.MaxValue)
            return true;
        if (__native_vcclrit_reason != uint.MaxValue)
            return true;
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Ignores cookie and always returns 0; the KeepAlive call only boxes a constant and changes no
    /// state.
    /// </summary>
    internal static unsafe int NoOpExitCallback(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupPending()
    {
        // && binds tighter than ||, so this is true when HasPerProcess() holds with
        // InitializedPerProcess unset, or when HasNative() holds with InitializedNative unset and
        // native startup still uninitialized.
        return HasPerProcess() && !InitializedPerProcess || HasNative() && !InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    /// <summary>
    /// With the flag at 0, OnDomainUnload short-circuits before its Exchange, so unload work stops
    /// until the flag is set nonzero again.
    /// </summary>
    internal static unsafe void ResetExitCallbacksEnabled()
    {
        ExitCallbacksEnabled = 0;
    }

    /// <summary>
    /// Reopens the once-only gate: the next OnDomainUnload that passes the ExitCallbacksEnabled
    /// check wins the Exchange again and decrements ReferenceCount a second time.
    /// </summary>
    internal static unsafe void ResetExitGuard()
    {
        ExitGuard = 0;
    }

    internal static unsafe void ResetUnloadPending()
    {
        UnloadPending = false;
    }

    /// <summary>
    /// Each reset method writes a single field with a plain store and no locking.
    /// </summary>
    internal static unsafe void ResetThreadState()
    {
        ThreadState = NativeInterop.Progress.State.NotStarted;
    }

    internal static unsafe void ResetProcessState()
    {
        ProcessState = NativeInterop.Progress.State.NotStarted;
    }

    internal static unsafe void ResetReleaseState()
    {
        ReleaseState = NativeInterop.Progress.State.NotStarted;
    }

    internal static unsafe void ResetStartupState()
    {
        StartupState = NativeInterop.Progress.State.NotStarted;
    }

    /// <summary>
    /// s must already hold a live handle from CreateNativeCookie, because SetCookieMessage reads
    /// that handle from the cookie's first 4 bytes.
    /// </summary>
    internal static unsafe void ReportAppDomainInitFailure(NativeInterop.LanguageSupport* s)
    {
        // The message is stored in the cookie before InitializeDefaultDomain() runs, so a failure
        // inside InitializeDefaultDomain() is reported with this text.
        SetCookieMessage((NativeCookie*)s, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(NativeInterop.LanguageSupport* s)
    {
        // The message is set first, so if RegisterModuleUninitializer fails, GetCookieMessage on
        // this cookie returns this text.
        SetCookieMessage((NativeCookie*)s, "The C++ module failed to load during registration for the unload events.\n");
        // OnDomainUnload is handed over as an EventHandler; its own guards decide whether a given
        // call does any work.
        RegisterModuleUninitializer(new System.EventHandler(OnDomainUnload));
    }

    /// <summary>
    /// Lets ReleaseAfterFailure run the same app exit callback that OnDomainUnload runs.
    /// </summary>
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// cookie is ignored and the result is always 0.
    /// </summary>
    internal static unsafe int ShutdownNativeRuntime(void* cookie)
    {
        // Exit callbacks run first, while InitializedPerProcess and InitializedNative are still
        // set; an exception from them leaves both flags set.
        _exit_callback();
        InitializedPerProcess = false;
        // _cexit runs only when NativeStartedHere is set, and NativeStartedHere is cleared right
        // after, so a second shutdown never calls _cexit again.
        if (NativeStartedHere)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            NativeStartedHere = false;
        }
        // Cleared on every call, whether or not native startup began here.
        InitializedNative = false;
        return 0;
    }

    /// <summary>
    /// PrePrepareMethod has the runtime prepare this method ahead of time, so it can run inside a
    /// constrained region without late preparation.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnDomainUnload(System.Object source, System.EventArgs arguments)
    {
        // Exchange writes 1 and returns the old value, so among concurrent callers only the one
        // that saw 0 enters; because && short-circuits, ExitGuard stays untouched while
        // ExitCallbacksEnabled is 0.
        if (ExitCallbacksEnabled != 0 && System.Threading.Interlocked.Exchange(ref ExitGuard, 1) == 0)
        {
            // The count is decremented before the exit callback, and only the caller that brings
            // it to zero runs UninitializeDefaultDomain().
            bool lastReference = System.Threading.Interlocked.Decrement(ref ReferenceCount) == 0;
            // The callback runs on every pass through the body, not only the last reference.
            // Example: ReferenceCount 2 drops to 1, the callback runs, and the domain stays
            // initialized.
            _app_exit_callback();
            if (lastReference)
                UninitializeDefaultDomain();
        }
    }

    /// <summary>
    /// Undoes the increment made by InitializeNativeModule. Example: ReferenceCount 1 drops to 0,
    /// so the callback runs and then UninitializeDefaultDomain; from 3 it drops to 2 and only the
    /// callback runs.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseAfterFailure(NativeInterop.LanguageSupport* s, System.Exception innerException)
    {
        try
        {
            bool lastReference = System.Threading.Interlocked.Decrement(ref ReferenceCount) == 0;
            RunAppExitCallback();
            if (lastReference)
                UninitializeDefaultDomain();
        }
        catch (System.Exception ex)
        {
            // A cleanup failure is reported together with the original one: innerException first,
            // then the cleanup exception.
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            // The general catch takes any throw the typed catch did not, passing null in place of
            // a cleanup exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// s must hold a live cookie handle from CreateNativeCookie, since every path here writes or
    /// reads its message.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void InitializeNativeModule(NativeInterop.LanguageSupport* s)
    {
        // counted records whether ReferenceCount was incremented, so the catch blocks undo the count
        // only when it really went up.
        bool counted = false;
        // Marks the following try as a constrained execution region, so its handlers are prepared
        // before the try body starts.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The cookie message always names the last step entered; a failure in
            // InitializeLanguageSupport() is reported as a general load failure.
            SetCookieMessage((NativeCookie*)s, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in a finally after an empty try, so a thread abort cannot land
            // between the increment and setting counted; the two always agree.
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref ReferenceCount);
                counted = true;
            }
            // Whatever message the cookie holds when this throws is the text the catch blocks
            // report.
            InitializeLanguageSupport(s);
        }
        catch (System.Exception ex)
        {
            if (counted)
                ReleaseAfterFailure(s, ex);
            // If ReleaseAfterFailure raises its own exception, that one leaves the method before
            // this line; otherwise the cookie message is reported with ex as the inner exception.
            ThrowModuleLoadException(GetCookieMessage((NativeCookie*)s), ex);
        }
        catch
        {
            if (counted)
                ReleaseAfterFailure(s, null);
            // Same reporting for throws the typed catch did not take, with no inner exception.
            ThrowModuleLoadException(GetCookieMessage((NativeCookie*)s), null);
        }
    }

    /// <summary>
    /// Allocates the cookie's GC handle in place and returns s unchanged so calls can be chained;
    /// pair it with DisposeNativeCookie.
    /// </summary>
    internal static unsafe NativeInterop.LanguageSupport* CreateNativeCookie(NativeInterop.LanguageSupport* s)
    {
        AllocGcHandle((NativeCookie*)s);
        return s;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot; the cookie cannot carry messages after this.
    /// </summary>
    internal static unsafe void DisposeNativeCookie(NativeInterop.LanguageSupport* s)
    {
        FreeGcHandle((NativeCookie*)s);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe NativeCookie* AllocGcHandle(NativeCookie* s)
    {
        // GCHandle.Alloc(null) creates a normal handle with no target, so GetCookieMessage returns
        // null until SetCookieMessage runs. The handle value is kept as an int in the cookie's
        // first 4 bytes, where every other cookie helper reads it back.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)s = handle.ToInt32();
        return s;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(NativeCookie* s)
    {
        // A second call finds 0 in the slot, and GCHandle.FromIntPtr throws
        // InvalidOperationException for a zero value.
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)s));
        gCHandle.Free();
        *(int*)s = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe NativeCookie* SetCookieMessage(NativeCookie* s, string message)
    {
        // Reuses the existing handle and only swaps its target, so no handle is allocated per
        // message and the previous string becomes collectable.
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)s));
        gCHandle.Target = message;
        return s;
    }

    internal static unsafe string GetCookieMessage(NativeCookie* s)
    {
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)s));
        // Returns null when no message was set; the cast throws InvalidCastException if the target
        // is not a string.
        return (string)gCHandle.Target;
    }

    internal static unsafe void RegisterAppDomainExit()
    {
        // Passes the address of OnAppDomainExit as an unmanaged function pointer.
        _atexit_m_appdomain(&OnAppDomainExit);
    }

    /// <summary>
    /// Tries CreateAtExitTable at most once and then checks again, so the result is false only if
    /// the table is still missing after that attempt.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureAtExitTable()
    {
        if (!HasAtExitTable())
            CreateAtExitTable();
        return HasAtExitTable();
    }

    /// <summary>
    /// Returns 1 after allocating the module exit list, or 0 when no at-exit table is available.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        if (EnsureAtExitTable())
        {
            // 128 bytes with a recorded capacity of 32 gives 4 bytes per function pointer entry;
            // AllocHGlobal throws OutOfMemoryException if the block cannot be allocated.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)intPtr.ToPointer();
            // Setting end equal to begin marks the list as holding no callbacks yet.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Unlike _initatexit_m, this returns 1 even when no at-exit table is available, and in that
    /// case it leaves the app-domain list pointers and size unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (EnsureAtExitTable())
        {
            // Same layout as the module list: 128 bytes, capacity 32, begin equal to end.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)intPtr.ToPointer();
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Reads the slot's first 4 bytes as the handle value; 0 yields null, and any other value is
    /// turned back into a GCHandle and returned boxed as ValueType.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType ToObjectFromHandle(NativeInterop.NativeHandleSlot* s)
    {
        uint t = (uint)(*(int*)s);
        // Zero is the only value treated as an empty slot.
        if (t != 0)
        {
            IntPtr intPtr = new IntPtr(t);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle()
    {
        // Uses the module that defines NativeInterop.ThisModule, so tokens resolved through this
        // handle refer to that module's metadata.
        return typeof(NativeInterop.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// methodToken is never called. Its bits are cast to an int and used as a metadata method
    /// token, which is resolved in this module and replaced by that method's entry address.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        System.ModuleHandle moduleHandle = GetThisModuleHandle();
        System.RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        // GetFunctionPointer yields the resolved method's entry address, which is cast back to a
        // function pointer type for the caller.
        return (delegate*<void*>)runtimeMethodHandle.GetFunctionPointer().ToPointer();
    }
}

namespace StandardLibrary
{
    /// <summary>
    /// Opaque 28-byte native value with no managed fields; its contents are created, read and
    /// destroyed only through the native calls in Module1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.UnsafeValueType]
    [Microsoft.VisualC.DebugInfoInPDB]
    public struct NativeObject
    {
        /// <summary>
        /// Copy-constructs target from source through the ConstructObjectCopy export, not
        /// AssignObjectCopy, so target should be storage that does not yet hold a live object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void AssignFrom(NativeObject* target, NativeObject* source)
        {
            Module1.ConstructObject(target, source);
        }

        /// <summary>
        /// Runs DestroyObject on target in place; this method itself does not release target's
        /// memory.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void DestroyNative(NativeObject* target)
        {
            Module1.DestroyObject(target);
        }
    }
}
