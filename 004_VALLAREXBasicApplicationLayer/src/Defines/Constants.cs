namespace VALLAREX.BasicApplicationLayer.Defines
{
    /// <summary>
    /// Constants shared by the applications.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Stored in place of a value to mean "no saved value".
        /// </summary>
        public const string strError = "Error";
    }
}
