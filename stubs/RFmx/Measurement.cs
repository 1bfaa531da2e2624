// Stand-in for the framework's RFmx measurement bases and traces.
namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    using System.Collections.Generic;
    using System.Linq;
    using InstrumentFramework.RFSigAn;

    /// <summary>
    /// The base of a measurement, created with the attributes and markers of its mode.
    /// </summary>
    public abstract class BaseMeasurement : IMeasurement
    {
        protected BaseMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection)
        {
            this.ModeAttributes = modeAttributes;
            this.ModeMarkerCollection = modeMarkerCollection;
        }

        public abstract string Name { get; }

        public abstract string ShortName { get; }

        public abstract bool SupportsCompositeMeasurement { get; }

        public abstract IDriverAttribute MeasurementEnabledAttribute { get; }

        public abstract IMeasurementSettingsPanel SettingsPanel { get; }

        public abstract IEnumerable<ITrace> DefaultVisibleTraces { get; }

        public abstract IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        protected IEnumerable<IDriverAttribute> ModeAttributes { get; }

        protected IMarkerCollection ModeMarkerCollection { get; }

        public abstract IEnumerable<IDriverAttribute> CreateAttributes();

        public abstract IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        public abstract IEnumerable<IDriverAttribute> CreateResults();

        public abstract IMeasurementResultsFormatter CreateResultsFormatter();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        public abstract IEnumerable<ITrace> CreateTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection markerCollection);
    }

    /// <summary>
    /// The base of a measurement's results formatter.
    /// </summary>
    public abstract class BaseMeasurementResultsFormatter : IMeasurementResultsFormatter
    {
        /// <summary>
        /// The tags of the results under each group name, in display order.
        /// </summary>
        public abstract IReadOnlyDictionary<string, IEnumerable<string>> GetResultGroupings();
    }

    /// <summary>
    /// The scale of a trace's axis.
    /// </summary>
    public enum AxisType
    {
        Linear
    }

    /// <summary>
    /// Creates the traces of a measurement.
    /// </summary>
    public static class TraceFactory
    {
        public static ITrace CreateConstellationTrace(
            IDriverAttribute dataAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingAvailability,
            string label,
            string configurationKey) =>
            new Trace(dataAttribute, attributesDeterminingAvailability, label, configurationKey, null);

        public static ITrace CreateModAccTrace(
            IDriverAttribute dataAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingAvailability,
            string xAxisLabel,
            string label,
            string configurationKey,
            AxisType xAxisType) =>
            new Trace(dataAttribute, attributesDeterminingAvailability, label, configurationKey, xAxisLabel);

        private sealed class Trace : ITrace
        {
            private readonly IEnumerable<IDriverAttribute> attributesDeterminingAvailability;

            public Trace(
                IDriverAttribute dataAttribute,
                IEnumerable<IDriverAttribute> attributesDeterminingAvailability,
                string label,
                string configurationKey,
                string xAxisLabel)
            {
                this.DataAttribute = dataAttribute;
                this.attributesDeterminingAvailability = attributesDeterminingAvailability;
                this.Label = label;
                this.ConfigurationKey = configurationKey;
                this.XAxisLabel = xAxisLabel;
            }

            public string Label { get; }

            public string ConfigurationKey { get; }

            public string XAxisLabel { get; }

            public IDriverAttribute DataAttribute { get; }

            /// <summary>
            /// Available while all of the attributes that determine it are on.
            /// </summary>
            public bool IsAvailable => this.attributesDeterminingAvailability.All(AttributeUtility.IsOn);
        }
    }
}
