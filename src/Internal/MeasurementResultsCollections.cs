/*
 * Defines the repeated result collection for custom gates in the DSSS ModAcc measurement.
 * CreateResultsCollections builds one collection from a gate count attribute, a gate index
 * attribute and CreateGateResultsInstance, which the factory receives as the builder for each
 * index. Each instance holds four read-only doubles for one gate: start and stop time in seconds,
 * and mean average and maximum peak power in dBm. Their selector dictionaries carry the gate
 * index, and within one gate all four share a single visibility checker that combines the
 * measurement state check with the power measurement switch.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Wlan.Resources;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    /// <summary>
    /// WLAN specific collections.
    /// </summary>
    internal static class MeasurementResultsCollections
    {
        /// <summary>
        /// Tag string of the measurement enable attribute; each MeasurementResultStateChecker built
        /// in this class is keyed on it.
        /// </summary>
        private static readonly string MeasurementEnabledTag = AttributeTag.Enabled.ToString();
        /// <summary>
        /// Folder name passed to the count attribute, the index attribute and every per-gate result
        /// attribute.
        /// </summary>
        private const string GateMeasurementFolder = "Custom Gate";

        /// <summary>
        /// Returns a list holding exactly one collection, the custom gate results. The checker made
        /// here is shared by the count and index attributes only; the per-gate attributes get their
        /// own checkers from CreateGateResults.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            var measurementResultChecker = new MeasurementResultStateChecker(MeasurementEnabledTag);
            var resultCollections = new List<IRepeatedAttributesCollection>();

            // The count is a read-only integer with identifier 10498068, default 0 and a Range of
            // 0 to 100, coerced after a set, and selected only by WLANSignal 0. The index
            // attribute uses identifier 0, lists the single value 0 labelled "0", and is not
            // coercible.
            resultCollections.Add(
                RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                    AttributeFactory.CreateIntegerCoercibleAttribute(
                        AttributeAccess.Read,
                        UpdateBehavior.CoerceValueAfterSet,
                        10498068,
                        new Dictionary<string, int> { { "WLANSignal", 0 } },
                        isTraceAttribute: true,
                        isRequiredForInitOperation: true,
                        "Number of Custom Gates",
                        AttributeTag.Wlan_DSSSModAccNumberOfGatesResult.ToString(),
                        GateMeasurementFolder,
                        measurementResultChecker,
                        defaultValue: 0,
                        unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                        rangeChecker: new Range(0, 100),
                        isUserReadable: true),

                    AttributeFactory.CreateEnumAttribute(
                        AttributeAccess.Read,
                        UpdateBehavior.None,
                        0,
                        new Dictionary<string, int> { { "WLANSignal", 0 } },
                        isTraceAttribute: false,
                        isRequiredForInitOperation: true,
                        "Gate Index",
                        AttributeTag.Wlan_DSSSModAccCustomGateIndexResult.ToString(),
                        GateMeasurementFolder,
                        measurementResultChecker,
                        new Dictionary<long, string> { { 0, "0" } },
                        defaultValue: 0,
                        isUserReadable: true,
                        isCoercible: false),
                    CreateGateResultsInstance));
            return resultCollections;
        }

        /// <summary>
        /// Creates the needed instance of a repeated attribute group.
        /// </summary>
        /// <param name="parent">Collection where this repeated collection belongs.</param>
        /// <param name="index">Index for the new instance of the collection.</param>
        /// <returns>The repeated attribute group.</returns>
        public static IRepeatedAttributeGroup CreateGateResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            // The index goes into each attribute's selector dictionary, so a group built for index
            // 3 addresses gate 3's values.
            var attributes = CreateGateResults(index);
            // Gate groups hold no nested repeated collections, so an empty list with zero capacity
            // is passed.
            var collections = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(attributes, collections);
        }

        /// <summary>
        /// New checker instances are made on every call, so no two gate groups share checker
        /// objects. Every value defaults to NaN and is unbounded, since each range checker spans
        /// negative to positive infinity.
        /// </summary>
        private static List<IDriverAttribute> CreateGateResults(int index)
        {
            // A gate result is visible only when the measurement is enabled and power measurement
            // is enabled. Both checkers are combined below.
            var measurementResultChecker = new MeasurementResultStateChecker(MeasurementEnabledTag);
            var visibilityStateChecker = new VisibilityStateChecker(new List<IStateChecker>
            {
                measurementResultChecker,
                new AutoAttributeBasedVisibilityStateChecker(AttributeTag.PowerMeasurementEnabled.ToString(), true)
            });
            var attributes = new List<IDriverAttribute>();

            // Start time, identifier 10498069, in seconds with SecondsFormatter. Its selector keys
            // the gate under DSSSModAccGate; for index 2 that gives WLANSignal 0, DSSSModAccGate
            // 2.
            attributes.Add(
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.CoerceValueAfterSet,
                    10498069,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 },
                        { "DSSSModAccGate", index },
                    },
                    isTraceAttribute: true,
                    isRequiredForInitOperation: true,
                    "Gate Start Time",
                    AttributeTag.Wlan_DSSSModAccGateStartTimeResult.ToString(),
                    GateMeasurementFolder,
                    visibilityStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Seconds),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new SecondsFormatter(),
                    isUserReadable: true));

            // Stop time mirrors start time apart from identifier 10498070, its label and its tag.
            attributes.Add(
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.CoerceValueAfterSet,
                    10498070,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 },
                        { "DSSSModAccGate", index },
                    },
                    isTraceAttribute: true,
                    isRequiredForInitOperation: true,
                    "Gate Stop Time",
                    AttributeTag.Wlan_DSSSModAccGateStopTimeResult.ToString(),
                    GateMeasurementFolder,
                    visibilityStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Seconds),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new SecondsFormatter(),
                    isUserReadable: true));

            // Power results use a different selector shape from the times: they add WLANResult 0
            // and key the gate under DSSSModAccGateResult, so index 2 gives WLANSignal 0,
            // WLANResult 0, DSSSModAccGateResult 2. Values are in dBm and shown with
            // LogUnitsFormatter.
            attributes.Add(
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.CoerceValueAfterSet,
                    10498110,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 },
                        { "WLANResult", 0 },
                        { "DSSSModAccGateResult", index },
                    },
                    isTraceAttribute: true,
                    isRequiredForInitOperation: true,
                    "Average Power Mean",
                    AttributeTag.Wlan_DSSSModAccGateAveragePowerMeanResult.ToString(),
                    GateMeasurementFolder,
                    visibilityStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.DBm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new LogUnitsFormatter(),
                    isUserReadable: true));

            // Peak power maximum, identifier 10498111, uses the same selector shape, units and
            // formatter as the average power above.
            attributes.Add(
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.CoerceValueAfterSet,
                    10498111,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 },
                        { "WLANResult", 0 },
                        { "DSSSModAccGateResult", index },
                    },
                    isTraceAttribute: true,
                    isRequiredForInitOperation: true,
                    "Peak Power Maximum",
                    AttributeTag.Wlan_DSSSModAccGatePeakPowerMaximumResult.ToString(),
                    GateMeasurementFolder,
                    visibilityStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.DBm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new LogUnitsFormatter(),
                    isUserReadable: true));

            // List order is start time, stop time, average power, peak power.
            return attributes;
        }
    }
}
