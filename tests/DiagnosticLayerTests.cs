/*
 * Checks GetSources against the ServiceData.xml beside the library: a known tyre and the range of
 * every value, then a missing and a malformed file, restoring the shipped text afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using VALLAREX.DiagnosticLayer.ServiceData;
using Xunit;

namespace VALLAREX.Tests
{
    public class ServiceDataTests
    {
        [Fact]
        public void GetSourcesReadsTheTyresOfTheShippedServiceDataFile()
        {
            ServiceDataSources sources = new ServiceDataSourcesManager().GetSources();

            DataSourceItem tyre = sources.TyresDict["22.5 inch"].Single(item => item.Value == "0.466");
            Assert.Equal("275/70 R 22.5", tyre.Info);
            Assert.True(sources.TyresDict.Count > 1);
            // InvariantCulture makes the dot parse as the decimal separator whatever the machine's
            // culture.
            Assert.All(sources.TyresDict.Values.SelectMany(list => list),
                item => Assert.InRange(double.Parse(item.Value, CultureInfo.InvariantCulture), 0.300, 0.999));
        }

        [Fact]
        public void GetSourcesThrowsWhenTheFileIsMissingOrMalformed()
        {
            // Built the same way as the manager's own path, so the test changes the very file
            // GetSources reads.
            string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ServiceDataSourcesManager).Assembly.CodeBase).LocalPath), "ServiceData.xml");
            string shipped = File.ReadAllText(file);
            try
            {
                File.Delete(file);
                Assert.Throws<FileNotFoundException>(() => new ServiceDataSourcesManager().GetSources());

                // Unclosed elements make XDocument.Load throw XmlException.
                File.WriteAllText(file, "<ServiceData><Tyres>");
                Assert.Throws<XmlException>(() => new ServiceDataSourcesManager().GetSources());
            }
            finally
            {
                // Rewritten in finally so later tests still read the shipped data.
                File.WriteAllText(file, shipped);
            }
        }
    }
}
