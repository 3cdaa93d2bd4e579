namespace VALLAREX.DiagnosticLayer.Measurement.ISO9141
{
    /// <summary>
    /// Position of the PU switch as read over ISO 9141.
    /// </summary>
    public enum PUSwitchPositions
    {
        on,
        off,
        notAvailable
    }
}
