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
return 0;
