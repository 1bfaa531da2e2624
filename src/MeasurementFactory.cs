namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc
{
    using System.Collections.Generic;
    using Internal;
    using Mode;
    using InstrumentFramework.RFSigAn;

    /// <summary>
    ///     Measurement factory implementation that is used to instantiate measurement instances and configure the exported
    ///     metadata.
    /// </summary>
    [ExportMeasurementFactory("DSSS Modulation Accuracy", "Wlan")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        /// <summary>
        ///     Gets the measurement name.
        /// </summary>
        public string MeasurementName => Internal.Measurement.MeasurementName;

        /// <summary>
        ///     Gets the measurement enabled attribute identifier.
        /// </summary>
        public int MeasurementEnabledAttributeIdentifier =>
            Internal.Measurement.MeasurementEnabledAttributeIdentifier;

        /// <summary>
        ///     Creates the measurement instance.
        /// </summary>
        /// <param name="modeAttributes"> Defines mode attributes. </param>
        /// <param name="modeMarkerCollection"> Defines mode markers. </param>
        public IMeasurement CreateMeasurement(
            IEnumerable<IDriverAttribute> modeAttributes,
            IMarkerCollection modeMarkerCollection)
        {
            // Each call builds a new, independent measurement from the given mode attributes and
            // markers; the factory itself keeps no state between calls.
            return new Measurement(modeAttributes, modeMarkerCollection);
        }
    }
}
