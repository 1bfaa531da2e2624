/*
 * Builds the read-only result attributes for the DSSS modulation-accuracy measurement and returns
 * them as one flat list of driver attribute descriptors. CreateMeasurementResults first creates a
 * visibility checker keyed to the Enabled tag and a composite power checker that wraps that same
 * instance. It then adds each result in turn through AttributeFactory with its label, AttributeTag
 * string, folder, default value, units checker, range checker and formatting. Nothing is fetched
 * or validated here: every attribute is declared ReadOnly with UpdateBehavior.Fetch, and the list
 * order is simply the order of the Add calls. Each call constructs new checkers and a new list,
 * and only the two static strings persist between calls.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    /// <summary>
    /// Holds no instance state. The two static strings are its only fields; both are set once when
    /// the type is initialized and are read by the attributes the method creates.
    /// </summary>
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// Folder name passed to every attribute in the list, so all results are grouped under it;
        /// changing this value moves all of them together.
        /// </summary>
        private static readonly string MeasurementFolder = "DSSSModAcc";
        /// <summary>
        /// The string form of the Enabled enum member, which the measurement-result checker is
        /// built around. Because it comes from ToString, renaming that enum member changes the tag
        /// string with it.
        /// </summary>
        private static readonly string MeasurementEnabledTag = AttributeTag.Enabled.ToString();

        /// <summary>
        /// Only describes attributes and never touches the driver. It returns a List typed as
        /// IEnumerable, and callers see the attributes in the order they are added below.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // One instance is passed to every non-power result and is also wrapped inside
            // powerResultStateChecker. Any change to how it interprets the Enabled tag therefore
            // affects every attribute this method returns.
            var measurementResultStateChecker = new MeasurementResultStateChecker(MeasurementEnabledTag);
            // Power results use a composite checker that combines the measurement-enabled check
            // with an auto-attribute check on Power Measurement Enabled. Moving an attribute between
            // this checker and measurementResultStateChecker changes when it is shown. It is used by
            // the preamble, header, data and PPDU power results, not by Payload Length.
            var powerResultStateChecker = new VisibilityStateChecker(new List<IStateChecker>()
            {
                measurementResultStateChecker,
                new AutoAttributeBasedVisibilityStateChecker(AttributeTag.PowerMeasurementEnabled.ToString(), true)
            });
            // Filled strictly in declaration order and returned as is, so moving an Add call
            // changes where that result appears.
            var measurementResults = new List<IDriverAttribute>();

            // Sets the pattern most double results follow: ReadOnly access, Fetch update, an
            // integer constant, a newly built two-key map with both values 0, the label, the tag
            // string, the folder, the checker, a NaN default, a units checker, a range from
            // negative to positive infinity, and two fixed decimals. Because the range is
            // unbounded, the range checker imposes no limit on these values. The integer constants
            // do not follow list order; for example, 10498098 here is followed by 10498108 on the
            // next result.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498098, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "RMS EVM Mean", AttributeTag.DSSSModAccRmsEvmMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // The EVM results share one EVMUnitsChecker bound to the EVMUnit attribute,
            // so their units follow that setting instead of a fixed unit. Each is shown with two
            // fixed decimals and defaults to NaN until fetched.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498108, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Peak EVM (802.11-2016) Mean", AttributeTag.DSSSModAccPeakEvmMeanMean2016.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // The Mean and Maximum pairs for the three editions differ only in the integer
            // constant, the label and the tag. Each one constructs its own EVMUnitsChecker against
            // the same EVMUnit tag string, so all of them read the same setting.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498109, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Peak EVM (802.11-2016) Maximum", AttributeTag.DSSSModAccPeakEvmMaximum2016.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // Same argument list as the 2016 pair; only the identifier, the label and the tag
            // change.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498101, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Peak EVM (802.11-2007) Mean", AttributeTag.DSSSModAccPeakEvmMean2007.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498102, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Peak EVM (802.11-2007) Maximum", AttributeTag.DSSSModAccPeakEvmMaximum2007.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // Each attribute gets its own Dictionary instance even though the contents are
            // identical, so no two attributes hold a reference to the same map object.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498099, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Peak EVM (802.11-1999) Mean", AttributeTag.DSSSModAccPeakEvmMean1999.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // This is the last result that uses EVMUnitsChecker. The results that follow use
            // DefaultMetricUnitsChecker with a fixed unit.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498100, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Peak EVM (802.11-1999) Maximum", AttributeTag.DSSSModAccPeakEvmMaximum1999.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new EVMUnitsChecker(AttributeTag.EVMUnit.ToString()), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // Integer results differ from the doubles. Their default is 0L instead of NaN, their
            // range runs from int.MinValue to int.MaxValue, they have no decimal or formatter
            // argument, and this one is unitless through DefaultMetricUnitsChecker(Units.None).
            measurementResults.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498125, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Number of Chips Used", AttributeTag.DSSSModAccNumberOfChipsUsed.ToString(),
                MeasurementFolder, measurementResultStateChecker, 0L, new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue), true));

            // Passes a FrequencyFormatter in place of the decimals-and-mode pair, so display in
            // Hertz is left to that formatter rather than fixed at two decimals.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498126, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Frequency Error Mean", AttributeTag.DSSSModAccFrequencyErrorMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            // Expressed in parts per million and shown with two fixed decimals, like the EVM
            // results.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498130, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Chip Clock Error Mean", AttributeTag.DSSSModAccChipClockErrorMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.PartsPerMillion), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // Decibel results such as this one and I/Q Origin Offset use LogUnitsFormatter instead
            // of fixed decimals.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498131, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "I/Q Gain Imbalance Mean", AttributeTag.DSSSModAccIqGainImbalanceMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Decibels), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // Uses degrees with two fixed decimals, the same form as RMS Phase Error Mean further
            // down.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498135, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "I/Q Quadrature Error Mean", AttributeTag.DSSSModAccIqQuadratureErrorMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Degrees), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // Same units and formatter as I/Q Gain Imbalance Mean; only the identifier, the label
            // and the tag differ.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498139, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "I/Q Origin Offset Mean", AttributeTag.DSSSModAccIqOriginOffsetMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Decibels), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // The only result that uses Percent units with a PercentageFormatter.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498146, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "RMS Magnitude Error Mean", AttributeTag.DSSSModAccRmsMagnitudeErrorMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Percent), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new PercentageFormatter(), true));

            // This is the last result on the plain checker before the block of power results.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498147, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "RMS Phase Error Mean", AttributeTag.DSSSModAccRmsPhaseErrorMean.ToString(),
                MeasurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Degrees), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), 2, DoubleFormattingMode.Fixed, true));

            // From here through PPDU Peak Power Maximum, each result uses
            // powerResultStateChecker rather than measurementResultStateChecker, so these powers
            // follow Power Measurement Enabled as well as the measurement-enabled state. Every other
            // result uses the plain checker.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498162, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Preamble Average Power Mean", AttributeTag.DSSSModAccPreambleAveragePowerMean.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // Each average result is labelled Mean and each peak result Maximum. All of them are
            // in dBm with LogUnitsFormatter.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498163, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Preamble Peak Power Maximum", AttributeTag.DSSSModAccPreamblePeakPowerMaximum.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // Same arguments as the preamble pair except for the identifier, the label and the
            // tag.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498164, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Header Average Power Mean", AttributeTag.DSSSModAccHeaderAveragePowerMean.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498165, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Header Peak Power Maximum", AttributeTag.DSSSModAccHeaderPeakPowerMaximum.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // A data-segment pair that follows the same pattern as the preamble and header pairs.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498166, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Data Average Power Mean", AttributeTag.DSSSModAccDataAveragePowerMean.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498167, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Data Peak Power Maximum", AttributeTag.DSSSModAccDataPeakPowerMaximum.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // The PPDU pair follows the same pattern as the segment pairs above.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498168, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "PPDU Average Power Mean", AttributeTag.DSSSModAccPpduAveragePowerMean.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // This is the last attribute tied to powerResultStateChecker. The next result goes
            // back to the plain measurement checker.
            measurementResults.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498169, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "PPDU Peak Power Maximum", AttributeTag.DSSSModAccPpduPeakPowerMaximum.ToString(),
                MeasurementFolder, powerResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            // Enum results take a map from value to label instead of units and range checkers, and
            // end with the arguments true, false where numeric results end with a single true. The
            // keys run from 0 to 7 without gaps, and the default 0L is the key labelled DSSS 1
            // Mbps.
            measurementResults.Add(AttributeFactory.CreateEnumAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498152, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Data Modulation Format", AttributeTag.DSSSModAccDataModulationFormat.ToString(),
                MeasurementFolder, measurementResultStateChecker, new Dictionary<long, string>
                {
                    { 0L, "DSSS 1 Mbps" },
                    { 1L, "DSSS 2 Mbps" },
                    { 2L, "CCK 5.5 Mbps" },
                    { 3L, "CCK 11 Mbps" },
                    { 4L, "PBCC 5.5 Mbps" },
                    { 5L, "PBCC 11 Mbps" },
                    { 6L, "PBCC 22 Mbps" },
                    { 7L, "PBCC 33 Mbps" }
                },
                0L, true, false));

            // The only result that uses DefaultIntegerUnitsChecker, here with Units.Octets. The
            // other two integer results use DefaultMetricUnitsChecker(Units.None).
            measurementResults.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498153, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Payload Length", AttributeTag.DSSSModAccPayloadLength.ToString(),
                MeasurementFolder, measurementResultStateChecker, 0L, new DefaultIntegerUnitsChecker(Units.Octets), new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue), true));

            // Two-entry map in which the default 0L is the key labelled Long.
            measurementResults.Add(AttributeFactory.CreateEnumAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498154, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Preamble Type", AttributeTag.DSSSModAccPreambleType.ToString(),
                MeasurementFolder, measurementResultStateChecker, new Dictionary<long, string>
                {
                    { 0L, "Long" },
                    { 1L, "Short" }
                },
                0L, true, false));

            // Declared in the same form as Number of Chips Used: a unitless metric checker, the
            // full int range and a default of 0L.
            measurementResults.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498156, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Locked Clocks Bit", AttributeTag.DSSSModAccLockedClocksBit.ToString(),
                MeasurementFolder, measurementResultStateChecker, 0L, new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue), true));

            // In this map 0 is Fail and 1 is Pass, so the default 0L is the key labelled Fail.
            measurementResults.Add(AttributeFactory.CreateEnumAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498157, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "Header CRC Status", AttributeTag.DSSSModAccHeaderCrcStatus.ToString(),
                MeasurementFolder, measurementResultStateChecker, new Dictionary<long, string>
                {
                    { 0L, "Fail" },
                    { 1L, "Pass" }
                },
                0L, true, false));

            // Uses the same Fail and Pass mapping and the same default as Header CRC Status, but
            // builds its own dictionary instance.
            measurementResults.Add(AttributeFactory.CreateEnumAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Fetch, 10498158, new Dictionary<string, int> { { "WLANSignal", 0 }, { "WLANResult", 0 } }, true, true, "PSDU CRC Status", AttributeTag.DSSSModAccPsduCrcStatus.ToString(),
                MeasurementFolder, measurementResultStateChecker, new Dictionary<long, string>
                {
                    { 0L, "Fail" },
                    { 1L, "Pass" }
                },
                0L, true, false));

            // Returns the same List object that was built above, not a copy.
            return measurementResults;
        }
    }
}
