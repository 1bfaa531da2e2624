namespace NationalInstruments.InstrumentFramework.RFmx.Wlan
{
    /// <summary>
    /// The keys under which the host stores the measurement's traces.
    /// </summary>
    internal static class ConfigurationLexicon
    {
        public const string DSSSModAccConstellationTrace = "Wlan.DSSSModAcc.ConstellationTrace";

        public const string DSSSModAccEVMPerChipTrace = "Wlan.DSSSModAcc.EVMPerChipTrace";
    }
}
