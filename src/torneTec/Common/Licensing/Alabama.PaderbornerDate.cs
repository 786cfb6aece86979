using System;
using System.Globalization;

namespace torneTec.Common.Licensing;

public unsafe partial class Alabama
{
    private DateTime ReadPaderbornerDate()
    {
        StandardLibrary.NativeObject value;
        Module1.ReadPaderbornerValue(pPaderborner, &value);
        string text;
        try
        {
            text = std2gc(&value);
        }
        finally
        {
            // ReadPaderbornerValue built a native copy in value, which must go even if reading it fails.
            Module1.DestroyObject(&value);
        }
        // C's asctime form, "Sun Dec 13 17:21:54 2026\n": a day below 10 is padded with a space, so
        // empty entries are dropped.
        string[] parts = text.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[] time = parts[3].Split(':');
        return new DateTime(
            int.Parse(parts[4], CultureInfo.InvariantCulture),
            MonthNumber(parts[1]),
            int.Parse(parts[2], CultureInfo.InvariantCulture),
            int.Parse(time[0], CultureInfo.InvariantCulture),
            int.Parse(time[1], CultureInfo.InvariantCulture),
            int.Parse(time[2], CultureInfo.InvariantCulture));
    }
}
