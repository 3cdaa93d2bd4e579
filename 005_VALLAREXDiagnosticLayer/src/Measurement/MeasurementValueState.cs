namespace VALLAREX.DiagnosticLayer.Measurement
{
    /// <summary>
    /// State of a measured value. Normal and Failure are the same values as OK and FAULT, so one
    /// state shows alike on every instrument.
    /// </summary>
    public enum MeasurementValueState
    {
        MEASUREMENT_VALUE_STATE_OK = 0,
        MEASUREMENT_VALUE_STATE_FAULT = 1,
        MEASUREMENT_VALUE_STATE_NOT_AVAILABLE = 2,
        Normal = MEASUREMENT_VALUE_STATE_OK,
        Failure = MEASUREMENT_VALUE_STATE_FAULT
    }
}
