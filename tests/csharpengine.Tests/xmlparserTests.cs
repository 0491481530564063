/*
 * Checks that xmlparser.parseXmlMsg fills a msg object's task_complete fields from XML, and sets
 * the passed reference to null when the XML is cut off.
 */
using system.ZalsaTix;
using system.ZalsaTix.controllers;
using Xunit;

public class xmlparserTests
{
    [Fact]
    public void ParseXmlMsg_FillsTaskCompleteAndNullsMsgOnBadXml()
    {
        msg xmlMsg = new msg();
        xmlparser.parseXmlMsg("<msg><task_complete type=\"dump\" result=\"-3996\"><card chip_low=\"4000000001\" network_id=\"91\" /><dump>AB</dump></task_complete></msg>", ref xmlMsg);

        Assert.Equal("dump", xmlMsg.task_complete.type);
        // A chip_low of 4000000001 is above the int range, so the test expects a long.
        Assert.Equal(-3996, xmlMsg.task_complete.result);
        Assert.Equal(4000000001L, xmlMsg.task_complete.card.chip_low);
        Assert.Equal(91, xmlMsg.task_complete.card.network_id);
        Assert.Equal("AB", xmlMsg.task_complete.dump);

        xmlparser.parseXmlMsg("<msg><task_complete", ref xmlMsg);
        Assert.Null(xmlMsg);
    }
}
