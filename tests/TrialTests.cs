/*
 * Checks Register's run-count trial against an empty data directory: with no record it is invalid,
 * after one or two uses it is valid, and after the third use it is invalid.
 */
using System;
using System.IO;
using Xunit;

public class TrialTests
{
    [Fact]
    public void FreshDeviceAllowsTwoRunsAndRefusesTheThird()
    {
        string dir = Path.Combine(Path.GetTempPath(), "trial-" + Guid.NewGuid().ToString("N"));
        // Pointing the persistent data path at a new temporary directory keeps records from other
        // runs out of the count.
        Environment.SetEnvironmentVariable(UnityEngine.Application.PersistentDataPathVariable, dir);
        Assert.False(Register.IsValid());
        Register.Use();
        Assert.True(Register.IsValid());
        Register.Use();
        Assert.True(Register.IsValid());
        Register.Use();
        Assert.False(Register.IsValid());

        // A record made for another device is refused, even with runs left.
        string other = DESEncrypt.Encrypt(new RegisterStr("RegisterHead/000000/000002/0/another-device").ToString());
        Assert.False(Register.IsValid(other));
    }
}
