namespace NationalInstruments.InstrumentFramework.RFmx.Wlan
{
    using System;
    using System.Numerics;

    /// <summary>
    /// Reads the DSSS ModAcc traces from the analyzer session that the host hands in; a trace that the analyzer
    /// does not hold has no points.
    /// </summary>
    internal static class StaticModeOperations
    {
        /// <summary>
        /// The constellation: one complex point a chip.
        /// </summary>
        public static Complex[] FetchDSSSModAccConstellationTrace(InstrumentSession session, string selectorString) =>
            (Complex[])session.GetReading(selectorString, "DSSSModAccConstellationTrace") ?? Array.Empty<Complex>();

        /// <summary>
        /// The EVM per chip mean: one value a chip.
        /// </summary>
        public static double[] FetchDSSSModAccEVMPerChipMeanTrace(InstrumentSession session, string selectorString) =>
            (double[])session.GetReading(selectorString, "DSSSModAccEVMPerChipMeanTrace") ?? Array.Empty<double>();
    }
}
