/*
 * Owns one native Paderborner for the lifetime of an instance: the constructor allocates 88 bytes
 * and constructs it in place, SanFrancisco runs it, and Dispose destroys and frees it. Static
 * helpers convert between .NET strings and native objects through ANSI bytes, and MonthNumber maps
 * three-letter month names to 1 through 12.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;

namespace torneTec.Common.Licensing;

public unsafe partial class Alabama : IDisposable
{
    /// <summary>
    /// Null when allocation returned null, or after disposal.
    /// </summary>
    private  Paderborner* pPaderborner;

    public Alabama()
    {
        Paderborner* n = (Paderborner*)Module1.@new(88u);
        bool flag = false;
        Paderborner* p;
        try
        {
            // If construction throws, flag stays false and the finally deletes the raw block
            // before the exception propagates.
            p = n != null ? Module1.ConstructPaderborner(n) : null;
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Module1.delete(n);
            }
        }
        pPaderborner = p;
    }

    private unsafe void ReleasePaderborner()
    {
        Paderborner* ptr = pPaderborner;
        if (ptr != null)
        {
            Module1.DestroyPaderborner(ptr);
            Module1.delete(ptr);
            // Nulling the field makes later Dispose calls do nothing.
            pPaderborner = null;
        }
    }

    public void SanFrancisco()
    {
        Module1.RunPaderborner(pPaderborner);
    }

    public DateTime LongBeach()
    {
        return ReadPaderbornerDate();
    }

    private static unsafe void gc2std(string s, StandardLibrary.NativeObject* os)
    {
        // The ANSI copy lives only for the AssignObject call and is freed right after it.
        IntPtr s2 = Marshal.StringToHGlobalAnsi(s);
        sbyte* ptr = (sbyte*)s2.ToPointer();
        Module1.AssignObject(os, ptr);
        Marshal.FreeHGlobal(s2);
    }

    private static unsafe string std2gc(StandardLibrary.NativeObject* s)
    {
        sbyte* pcsz = Module1.GetCString(s);
        return new string(pcsz);
    }

    private static int MonthNumber(string s)
    {
        int num = -1;
        Hashtable tb = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
        tb.Add("JAN", 1);
        tb.Add("FEB", 2);
        tb.Add("MAR", 3);
        tb.Add("APR", 4);
        tb.Add("MAY", 5);
        tb.Add("JUN", 6);
        tb.Add("JUL", 7);
        tb.Add("AUG", 8);
        tb.Add("SEP", 9);
        tb.Add("OCT", 10);
        tb.Add("NOV", 11);
        tb.Add("DEC", 12);
        // The lookup ignores case, so "oct" gives 10; unknown text gives -1.
        if (tb.ContainsKey(s))
        {
            num = Convert.ToInt32(tb[s], CultureInfo.CurrentCulture);
        }
        return num;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleasePaderborner();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
