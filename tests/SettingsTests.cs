/*
 * Writes a Settings.xml beside the program, reads the flag through Instance and deletes the file.
 * Instance is built once per process, so this holds only if nothing read it earlier.
 */
using System;
using System.IO;
using VALLAREX.BasicApplicationLayer.Settings;
using Xunit;

namespace VALLAREX.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void InstanceReadsTheSettingsFileBesideTheProgram()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
            File.WriteAllText(file, "<AllSettings><ReportingSets><ReportFloatingWindowTopMost>true</ReportFloatingWindowTopMost></ReportingSets></AllSettings>");
            try
            {
                Assert.True(Settings.Instance.AllSettings.ReportingSets.ReportFloatingWindowTopMost);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
