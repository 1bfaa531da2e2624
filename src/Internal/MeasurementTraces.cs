/*
 * Builds the two DSSS ModAcc traces, a constellation and an EVM per chip trace, each wrapping a
 * read-only trace attribute whose values come from a StaticModeOperations fetch method. Both
 * attributes use the shared WLANSignal 0, WLANResult 0 selector and a MeasurementTraceStateChecker
 * over the measurement enable and all traces enable tags. The availability of each trace is tied
 * to those same two attributes, looked up by tag among the mode attributes the caller passes in.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Wlan.Resources;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    /// <summary>
    /// WLAN specific traces.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        /// <summary>
        /// Selector naming signal 0 and result 0; it is passed to both trace attributes and to the
        /// constellation's selector string builder, so changing it affects both traces.
        /// </summary>
        internal static readonly Dictionary<string, int> SelectorString = new Dictionary<string, int>
        {
            { "WLANSignal", 0 },
            { "WLANResult", 0 },
        };

        /// <summary>
        /// Tag strings for the two switches that control trace fetching and trace availability.
        /// </summary>
        private static readonly string MeasurementTraceEnabledTag = AttributeTag.AllTracesEnabled.ToString();
        private static readonly string MeasurementEnabledTag = AttributeTag.Enabled.ToString();

        /// <summary>
        /// Returns the constellation trace first, then EVM per chip with a linear axis labelled by
        /// chip index. modeAttributes must hold the attributes tagged Enabled and AllTracesEnabled
        /// for the availability lookups.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection modeMarkerCollection)
        {
            return new List<ITrace>
            {
                TraceFactory.CreateConstellationTrace(
                    CreateComplexSingleArrayAttribute(),
                    CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    Strings.ConstellationTraceLabel,
                    ConfigurationLexicon.DSSSModAccConstellationTrace),
                TraceFactory.CreateModAccTrace(
                    CreateAnalogWaveformAttribute(),
                    CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    Strings.ChipIndex,
                    Strings.DSSSModAccEVMPerChipMeanTraceLabel,
                    ConfigurationLexicon.DSSSModAccEVMPerChipTrace,
                    AxisType.Linear),
            };
        }

        /// <summary>
        /// Called once per trace, so each trace gets its own list: the measurement enable attribute
        /// followed by the all traces enable attribute.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return new List<IDriverAttribute>
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, MeasurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, MeasurementTraceEnabledTag),
            };
        }

        private static IDriverAttribute CreateAnalogWaveformAttribute()
        {
            // Uses identifier 0 with a fetch delegate, so values come from
            // FetchDSSSModAccEVMPerChipMeanTrace; the EVMUnitsChecker is given the EVMUnit tag,
            // and the default is NaN.
            return AttributeFactory.CreateFloatWaveformAttribute(
                AttributeAccess.Read,
                UpdateBehavior.CoerceValueAfterSet,
                identifier: 0,
                SelectorString,
                isTraceAttribute: true,
                "DSSS ModAcc EVM Per Chip Trace",
                AttributeTag.Wlan_DSSSModAccEVMPerChipMeanTrace.ToString(),
                string.Empty,
                new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                StaticModeOperations.FetchDSSSModAccEVMPerChipMeanTrace,
                new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()),
                Units.Seconds,
                double.NaN);
        }

        private static IDriverAttribute CreateComplexSingleArrayAttribute()
        {
            // Constellation values are complex single-precision points fetched by
            // FetchDSSSModAccConstellationTrace, with no units; its selector strings are built
            // from the same SelectorString dictionary.
            return AttributeFactory.CreateComplexSingleArrayAttribute(
                AttributeAccess.Read,
                UpdateBehavior.CoerceValueAfterSet,
                identifier: 0,
                SelectorString,
                isTraceAttribute: true,
                Strings.ConstellationTraceLabel,
                AttributeTag.Wlan_DSSSModAccConstellationTrace.ToString(),
                string.Empty,
                new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                new SingleElementSelectorStringsBuilder(SelectorString),
                StaticModeOperations.FetchDSSSModAccConstellationTrace,
                new DefaultMetricUnitsChecker(Units.None),
                Enumerable.Empty<string>());
        }
    }
}
