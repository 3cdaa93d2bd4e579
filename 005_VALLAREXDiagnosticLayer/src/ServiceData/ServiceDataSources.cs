using System.Collections.Generic;

namespace VALLAREX.DiagnosticLayer.ServiceData
{
    /// <summary>
    /// The lists read from the service-data file.
    /// </summary>
    public class ServiceDataSources
    {
        /// <summary>
        /// Tyre group name -> the tyres of that group.
        /// </summary>
        public Dictionary<string, List<DataSourceItem>> TyresDict { get; } = new Dictionary<string, List<DataSourceItem>>();
    }
}
