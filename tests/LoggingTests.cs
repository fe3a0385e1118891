/*
 * Sends one message through each logging entry point and checks that TestWorld.Log gets them in
 * call order with their level prefixes. LogError with an exception appends it straight after the
 * message, while LogException puts the message and the exception on separate lines.
 */
using System;
using App.Ui;
using Obsatia.SDK;
using Xunit;
using Logger = Obsatia.SDK.Logger;

public class LoggingTests
{
    [Fact]
    public void EveryLoggerReachesTheLoaderLogWithItsLevel()
    {
        TestWorld.Fresh();

        Logger.Log("a", LType.Warning);
        Logger.Msg("b", LType.Error);
        Logger.Invoke("c", LType.Info, Logger.Msg);
        Logger.Invoke("d", LType.Warning, Logger.Instance);
        LogHelper.LogInfo("e");
        LogHelper.LogError("f");
        LogHelper.LogError("g", new Exception("x"));
        LogHelper.LogException(new Exception("y"), "h");
        ObjectLogger.LogMessage("i", LType.Error);

        Assert.Equal(new[]
        {
            "[Warning] a", "[Error] b", "[Info] c", "[Warning] d", "[Info] e", "[Error] f",
            "[Error] gSystem.Exception: x", "[Error] h" + Environment.NewLine + "System.Exception: y", "[Error] i"
        }, TestWorld.Log);
    }
}
