// Stand-in for the framework's mode contracts: the measurement factory interface and its MEF export attribute.
namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using InstrumentFramework.RFSigAn;

    /// <summary>
    /// Creates the measurements of one kind for the host.
    /// </summary>
    public interface IMeasurementFactory
    {
        string MeasurementName { get; }

        int MeasurementEnabledAttributeIdentifier { get; }

        IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection);
    }

    /// <summary>
    /// Exports a measurement factory to the host, with the measurement name and the mode name as metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportMeasurementFactoryAttribute : ExportAttribute
    {
        public ExportMeasurementFactoryAttribute(string measurementName, string modeName)
            : base(typeof(IMeasurementFactory))
        {
            this.MeasurementName = measurementName;
            this.ModeName = modeName;
        }

        public string MeasurementName { get; }

        public string ModeName { get; }
    }
}
