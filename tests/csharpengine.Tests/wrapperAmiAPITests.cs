/*
 * Calls the wrapper's reader API directly, with the card described by the AMI_CARD file. The tests
 * expect card read and dump calls to queue a task that API_Exectute runs and returns a result for.
 * The registered callback receives the result code and an XML message, and the tests check both.
 * Each test deletes the card file in a finally block.
 */
using System;
using System.IO;
using system.ZalsaTix;
using Xunit;

public class wrapperAmiAPITests
{
    private readonly string cardFile = Path.GetFullPath(Environment.GetEnvironmentVariable("AMI_CARD"));
    private int notifyResult;
    private string notifyMsg;
    private readonly wrapperAmiAPI.AmiAPINotify_Callback notify;
    private readonly wrapperAmiAPI amiAPI = new wrapperAmiAPI();

    public wrapperAmiAPITests()
    {
        notify = (result, message) => { notifyResult = result; notifyMsg = message; };
        amiAPI.API_SetNotifyCallback(notify);
    }

    [Fact]
    public void ReaderInit_AnswersTheModulesDevice()
    {
        string result = null;

        Assert.Equal(0, amiAPI.API_ReaderInit("LOGO", "LoGO", ref result));
        Assert.StartsWith("<msg><devices><device type=\"LOGO\" result=\"0\" version=", result);
    }

    [Fact]
    public void CardDump_NotifiesTheCardOnTheReaderOrNoCard()
    {
        string result = null;
        File.WriteAllText(cardFile, "chip_low=3141592653\nnetwork_id=91\nprovider=91\nsn=27\ndump=00FF10\n");
        try
        {
            amiAPI.API_CardDump(91, ref result);
            Assert.Equal(0, amiAPI.API_Exectute());
            Assert.Equal(0, notifyResult);
            Assert.Equal("<msg><task_complete type=\"dump\" result=\"0\"><card chip_low=\"3141592653\" network_id=\"91\" provider=\"91\" sn=\"27\" /><dump>00FF10</dump></task_complete></msg>", notifyMsg);
        }
        finally
        {
            File.Delete(cardFile);
        }

        // With the file gone, the same dump is expected to return -3997 and notify a message
        // carrying that result and no card.
        amiAPI.API_CardDump(91, ref result);
        Assert.Equal(-3997, amiAPI.API_Exectute());
        Assert.Equal("<msg><task_complete type=\"dump\" result=\"-3997\" /></msg>", notifyMsg);
    }

    [Fact]
    public void CardRead_NotifiesTheCardAndCancelDropsTheTask()
    {
        string result = null;
        File.WriteAllText(cardFile, "chip_low=3141592653\nnetwork_id=91\nprovider=5\nsn=27\ndump=00FF10\n");
        try
        {
            Assert.Equal(0, amiAPI.API_CardRead(ref result));
            Assert.Equal(0, amiAPI.API_Exectute());
            Assert.Equal("<msg><task_complete type=\"read\" result=\"0\"><card chip_low=\"3141592653\" network_id=\"91\" provider=\"5\" sn=\"27\" /></task_complete></msg>", notifyMsg);

            amiAPI.API_CardRead(ref result);
            // Cancelling between queueing and executing drops the task, so API_Exectute then
            // returns -1.
            amiAPI.API_Cancel();
            Assert.Equal(-1, amiAPI.API_Exectute());
        }
        finally
        {
            File.Delete(cardFile);
        }
    }
}
