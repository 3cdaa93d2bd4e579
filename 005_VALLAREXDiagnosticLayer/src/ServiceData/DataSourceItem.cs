namespace VALLAREX.DiagnosticLayer.ServiceData
{
    /// <summary>
    /// One entry of a service-data list: the value that is used and the text that is shown.
    /// </summary>
    public class DataSourceItem
    {
        /// <summary>
        /// The value, e.g. a tyre's dynamic rolling radius in metres ("0.466").
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The text shown for the value, e.g. the tyre size.
        /// </summary>
        public string Info { get; set; }
    }
}
