/*
 * Checks Md5Hasher's digest format and value, how it treats non-ASCII and null plaintext, and that
 * RogerThat has the digest shape without matching "abc".
 */
using System;
using System.Text.RegularExpressions;
using torneTec.Common.Licensing;
using Xunit;

namespace torneTec.Common.Licensing.Tests;

public class Md5HasherTests
{
    private static string Digest(string plaintext) => new Md5Hasher { Plaintext = plaintext }.ReadMD5Digest();

    [Fact]
    public void ReadMD5DigestGivesTheHyphenatedUpperCaseDigest()
    {
        Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", Digest("abc"));
    }

    [Fact]
    public void NonAsciiCharactersHashAsQuestionMarks()
    {
        // 'é' hashing the same as '?' shows that characters outside ASCII become '?' before
        // hashing.
        Assert.Equal(Digest("caf?"), Digest("caf\u00e9"));
    }

    [Fact]
    public void NullPlaintextThrows()
    {
        // Plaintext is never set here, so it stays null.
        Assert.Throws<ArgumentNullException>(() => new Md5Hasher().ReadMD5Digest());
    }

    [Fact]
    public void RogerThatHasTheDigestFormAndAnotherTextDoesNotMatchIt()
    {
        // The pattern is sixteen upper-case hex pairs joined by fifteen hyphens.
        Assert.Matches(new Regex("^([0-9A-F]{2}-){15}[0-9A-F]{2}$"), Md5Hasher.RogerThat());
        Assert.NotEqual(Md5Hasher.RogerThat(), Digest("abc"));
    }
}
