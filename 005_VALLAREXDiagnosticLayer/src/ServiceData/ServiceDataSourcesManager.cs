using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace VALLAREX.DiagnosticLayer.ServiceData
{
    /// <summary>
    /// Reads the service-data file ServiceData.xml that ships beside this library.
    /// </summary>
    public class ServiceDataSourcesManager
    {
        #region Fields

        /// <summary>
        /// Beside the library's original file (CodeBase), also when the assembly was shadow-copied.
        /// </summary>
        private readonly string strServiceDataFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ServiceDataSourcesManager).Assembly.CodeBase).LocalPath), "ServiceData.xml");

        #endregion

        #region Methods

        /// <summary>
        /// Reads the file on every call. A missing file throws FileNotFoundException, a malformed
        /// one XmlException.
        /// </summary>
        public ServiceDataSources GetSources()
        {
            ServiceDataSources sources = new ServiceDataSources();
            XDocument document = XDocument.Load(this.strServiceDataFile);
            foreach (XElement group in document.Root.Elements("Tyres").Elements("Group"))
            {
                List<DataSourceItem> tyres = new List<DataSourceItem>();
                foreach (XElement tyre in group.Elements("Tyre"))
                {
                    tyres.Add(new DataSourceItem { Value = (string)tyre.Attribute("Value"), Info = (string)tyre.Attribute("Info") });
                }
                sources.TyresDict.Add((string)group.Attribute("Name"), tyres);
            }
            return sources;
        }

        #endregion
    }
}
