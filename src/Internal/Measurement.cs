/*
 * Describes a DSSS modulation accuracy measurement to the host framework. It builds its
 * attributes, results, repeated collections, traces and results formatter through static factory
 * classes and keeps references to some of what they create. CreateAttributes, CreateResults and
 * CreateTraces each store part of their output in a field that a matching property returns. So
 * MeasurementEnabledAttribute, PrimaryResultsAttributes and DefaultVisibleTraces stay null until
 * the matching Create method has run. A repeated call builds new objects and replaces the stored
 * reference.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using Resources;
    using RFmx.RFSigAn;
    using InstrumentFramework.RFSigAn;

    internal class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Tags the framework treats as data capture settings, exposed as strings by
        /// GetDataCaptureConfigurationAttributesTag. The Enabled, SpectrumInverted and
        /// DataDecodingEnabled attributes that MeasurementAttributes also creates are not in this
        /// list.
        /// </summary>
        private static readonly AttributeTag[] AttributesForDataCaptureConfiguration =
            new AttributeTag[]
            {
                AttributeTag.AcquisitionLengthMode,
                AttributeTag.AcquisitionLength,
                AttributeTag.MeasurementOffset,
                AttributeTag.MaximumMeasurementLength,
                AttributeTag.PulseShapingFilterType,
                AttributeTag.FilterParameter,
                AttributeTag.EqualizationEnabled,
                AttributeTag.BurstStartDetectionEnabled,
                AttributeTag.EVMUnit,
                AttributeTag.PowerMeasurementEnabled,
                AttributeTag.FrequencyErrorCorrectionEnabled,
                AttributeTag.ChipClockErrorCorrectionEnabled,
                AttributeTag.IQOriginOffsetCorrectionEnabled,
                AttributeTag.AveragingEnabled,
                AttributeTag.AveragingCount,
                AttributeTag.AllTracesEnabled,
                AttributeTag.NumberOfAnalysisThreads
            };

        /// <summary>
        /// Built once in the constructor, so every read of SettingsPanel returns the same instance.
        /// </summary>
        private readonly IMeasurementSettingsPanel settingsPanel;
        /// <summary>
        /// Assigned by CreateAttributes from the list it returns; null before that call.
        /// </summary>
        private IDriverAttribute measurementEnabledAttribute;

        private IEnumerable<ITrace> defaultVisibleTraces;
        private IEnumerable<IDriverAttribute> primaryResultsAttributes;

        /// <summary>
        /// Must equal the attributeTag that MeasurementAttributes gives the enabled attribute,
        /// AttributeTag.Enabled.ToString(). Otherwise the lookup in CreateAttributes resolves a
        /// different attribute or none.
        /// </summary>
        private readonly string measurementEnabledTag = AttributeTag.Enabled.ToString();

        /// <summary>
        /// Tags resolved against the created results to produce PrimaryResultsAttributes;
        /// RMS EVM Mean is the only primary result.
        /// </summary>
        private readonly IEnumerable<string> primaryResultsTags = new List<string>
        {
            AttributeTag.DSSSModAccRmsEvmMean.ToString()
        };

        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection)
            : base(modeAttributes, modeMarkerCollection)
        {
            this.settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName => Strings.DSSSModulationAccuracy;

        /// <summary>
        /// Shared with MeasurementAttributes, which creates the enabled attribute with this
        /// identifier, and with the public MeasurementFactory, so all three agree on it.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier => 10498058;

        public override string Name => MeasurementName;

        public override string ShortName => Strings.DSSSModAcc;

        public override bool SupportsCompositeMeasurement => true;

        public override IDriverAttribute MeasurementEnabledAttribute => this.measurementEnabledAttribute;

        public override IMeasurementSettingsPanel SettingsPanel => this.settingsPanel;

        public override IEnumerable<ITrace> DefaultVisibleTraces => this.defaultVisibleTraces;

        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes => this.primaryResultsAttributes;

        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var attributes = MeasurementAttributes.CreateMeasurementAttributes();

            // Finds the enabled attribute by tag rather than by position, so reordering the list
            // built in MeasurementAttributes does not affect this lookup.
            this.measurementEnabledAttribute =
                AttributeUtility.GetAttributeFromTag(attributes, this.measurementEnabledTag);

            return attributes;
        }

        /// <summary>
        /// Deferred Select: the tag strings are produced anew each time the result is enumerated.
        /// </summary>
        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag() =>
            AttributesForDataCaptureConfiguration.Select(x => x.ToString());

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            var results = MeasurementResults.CreateMeasurementResults();

            // ToArray runs the tag lookups once, now, against this results list, instead of
            // repeating them on every enumeration. With the single tag held, the array has one
            // element.
            this.primaryResultsAttributes = this.primaryResultsTags
                .Select(resultsTag => AttributeUtility.GetAttributeFromTag(results, resultsTag))
                .ToArray();

            return results;
        }

        public override IMeasurementResultsFormatter CreateResultsFormatter() => new MeasurementResultsFormatter();

        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections() =>
            MeasurementRepeatedAttributesCollections.CreateRepeatedAttributesCollections();

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections() =>
            MeasurementResultsCollections.CreateResultsCollections();

        public override IEnumerable<ITrace> CreateTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection markerCollection)
        {
            var traces = MeasurementTraces.CreateMeasurementTraces(
                modeAttributes,
                measurementResultCollections,
                markerCollection);

            // Every created trace becomes a default visible trace, not a subset of them.
            this.defaultVisibleTraces = traces;

            return traces;
        }
    }
}
