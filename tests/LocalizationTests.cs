/*
 * Checks that the resource properties return their texts; Button_OK is expected to return its own
 * key name.
 */
using VALLAREX.Localization.Resources;
using Xunit;

namespace VALLAREX.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void ReporterPropertiesReturnTheTextOfTheirSummary()
        {
            Assert.Equal("Acc. Pedal Position:", Reporter.AccPedalPosition);
            Assert.Equal("Shift 1-2", Reporter.Shift1_2);
            Assert.Equal("Headway & FO Controller", Reporter.CANSourceFA);
            // The expected text holds a single \n line feed, so the resource must carry exactly
            // that break.
            Assert.Equal("Event Memory would take too much of data storage capacity. Just the most important information about Electric Motor System (VCU II) is available.\nFault Codes can be obtained through DiaSys", Reporter.EventMemory);
        }

        [Fact]
        public void ResourcesPropertiesReturnTheirEntry()
        {
            Assert.Equal("Button_OK", Resources.Button_OK);
        }
    }
}
