/*
 * Hashes the first argument and prints its digest and whether it equals RogerThat's. Then it calls
 * SanFrancisco on an Alabama and prints the time LongBeach returns.
 */
using System;
using torneTec.Common.Licensing;

if (args.Length == 0)
{
    Console.WriteLine("usage: mono Md5Example.exe <text>");
    return 1;
}

var hasher = new Md5Hasher { Plaintext = args[0] };
string digest = hasher.ReadMD5Digest();
Console.WriteLine($"digest: {digest}");
Console.WriteLine($"matches RogerThat: {digest == Md5Hasher.RogerThat()}");

// The using block disposes alabama even if printing throws.
using (var alabama = new Alabama())
{
    alabama.SanFrancisco();
    Console.WriteLine($"LongBeach: {alabama.LongBeach():yyyy-MM-dd HH:mm:ss}");
}
return 0;
