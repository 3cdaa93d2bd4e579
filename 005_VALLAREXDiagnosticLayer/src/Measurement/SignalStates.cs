namespace VALLAREX.DiagnosticLayer.Measurement
{
    /// <summary>
    /// State of a digital signal. Deactivated is the zero value and so the default.
    /// </summary>
    public enum SignalStates
    {
        Deactivated = 0,
        Activated = 1,
        Disconnected = 2
    }
}
