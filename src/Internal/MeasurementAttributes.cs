/*
 * Builds the configuration attributes of the DSSS modulation accuracy measurement, one factory
 * call per setting. Each call carries a numeric identifier, a display name, an AttributeTag string
 * and a default, and numeric settings also carry unit and range checkers. Every attribute here
 * uses configuration access, updates on commit, and has the same WLANSignal map and the DSSSModAcc
 * folder. Measurement.CreateAttributes calls this method and finds the enabled attribute by tag,
 * so tags, not list positions, tie these attributes to the rest of the code. A few attributes get
 * state checkers built from another attribute's tag, which links them to that attribute.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    using System.Collections.Generic;
    using InstrumentFramework;
    using Resources;
    using RFmx.RFSigAn;
    using InstrumentFramework.RFSigAn;

    /// <summary>
    /// Holds no state: each call to CreateMeasurementAttributes builds new attribute and checker
    /// objects, so two calls never share instances.
    /// </summary>
    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder name passed to every attribute below, grouping them all under one folder.
        /// </summary>
        private const string MeasurementFolder = "DSSSModAcc";

        /// <summary>
        /// Creates the measurement attributes for DSSS Modulation Accuracy measurement.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // Single instance shared by most attributes below. Spectrum Inverted and Data Decoding
            // Enabled instead each get their own new DefaultStateChecker.
            DefaultStateChecker defaultStateChecker = new DefaultStateChecker();

            // Built with the Equalization Enabled tag and passed only to Pulse Shaping Filter Type
            // and Filter Parameter. This ties those two settings to that attribute by tag, even
            // though Equalization Enabled is added later in the list.
            AutoAttributeBasedVisibilityStateChecker autoStateChecker =
                new AutoAttributeBasedVisibilityStateChecker(AttributeTag.EqualizationEnabled.ToString());

            // The order of the Add calls below sets the order of the returned list.
            var attributes = new List<IDriverAttribute>();

            // The identifier comes from Measurement, so this attribute, Measurement and the public
            // factory use one value. Its tag, AttributeTag.Enabled, is the one Measurement looks
            // up, and its display name is the measurement's own resource string.
            attributes.Add(
                AttributeFactory.CreateMeasurementEnabledAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    Measurement.MeasurementEnabledAttributeIdentifier,
                    10498097,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: Measurement.MeasurementName,
                    attributeTag: AttributeTag.Enabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker));

            // Boolean setting that defaults to true. Its tag is handed to the state checker of
            // Acquisition Length below, linking the two.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498059,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Acquisition Length Mode",
                    attributeTag: AttributeTag.AcquisitionLengthMode.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: true,
                    isLocallyCoerced: true));

            // Length in seconds, defaulting to 1E-3, which is 1 ms. The lower bound is
            // double.Epsilon, the smallest positive double, so zero and negative lengths fall
            // outside the range and any positive value fits. Its state checker is built from the
            // Acquisition Length Mode tag. Display goes through SecondsFormatter.
            attributes.Add(
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498060,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Acquisition Length",
                    attributeTag: AttributeTag.AcquisitionLength.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: new AcquisitionLengthModeStateChecker(AttributeTag.AcquisitionLengthMode.ToString()),
                    defaultValue: 1E-3,
                    units: new DefaultMetricUnitsChecker(Units.Second),
                    rangeChecker: new DefaultDoubleRangeChecker(double.Epsilon, double.PositiveInfinity),
                    formatter: new SecondsFormatter(),
                    isLocallyCoerced: true));

            // Offset counted in samples, defaulting to 0 and bounded by 0 and 100000.
            attributes.Add(
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498061,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Measurement Offset",
                    attributeTag: AttributeTag.MeasurementOffset.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: 0,
                    units: new DefaultMetricUnitsChecker(Units.Sample),
                    rangeChecker: new DefaultIntegerRangeChecker(0, 100000),
                    isLocallyCoerced: true));

            // Length counted in samples, defaulting to 1000. Its range starts at -1 rather than 0,
            // so -1 passes the range check along with non-negative values up to int.MaxValue.
            attributes.Add(
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498062,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Maximum Measurement Length",
                    attributeTag: AttributeTag.MaximumMeasurementLength.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: 1000,
                    units: new DefaultMetricUnitsChecker(Units.Sample),
                    rangeChecker: new DefaultIntegerRangeChecker(-1, int.MaxValue),
                    isLocallyCoerced: true));

            // Enum attribute mapping driver values to display strings: 0 Rectangular, 1 Raised
            // Cosine, 2 Root Raised Cosine. The default 0 therefore selects Rectangular. It is
            // marked critical and not hidden, and it uses the checker tied to Equalization
            // Enabled.
            attributes.Add(
                AttributeFactory.CreateEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498063,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Pulse Shaping Filter Type",
                    attributeTag: AttributeTag.PulseShapingFilterType.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: autoStateChecker,
                    valueTypePerValueString: new Dictionary<long, string>
                    {
                        { 0, "Rectangular" },
                        { 1, "Raised Cosine" },
                        { 2, "Root Raised Cosine" }
                    },
                    defaultValue: 0,
                    isCritical: true,
                    isHidden: false));

            // Unitless value bounded by 0 and 1, defaulting to 0.5. It is formatted in precision
            // mode with two digits and, like the filter type, uses the checker tied to
            // Equalization Enabled.
            attributes.Add(
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498064,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Filter Parameter",
                    attributeTag: AttributeTag.FilterParameter.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: autoStateChecker,
                    defaultValue: 0.5,
                    units: new DefaultMetricUnitsChecker(Units.None),
                    rangeChecker: new DefaultDoubleRangeChecker(0, 1),
                    numberOfDigits: 2,
                    formattingMode: DoubleFormattingMode.Precision,
                    isLocallyCoerced: true));

            // Defaults to false. Its tag is the one autoStateChecker was built with, so Pulse
            // Shaping Filter Type and Filter Parameter depend on this attribute.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498065,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Equalization Enabled",
                    attributeTag: AttributeTag.EqualizationEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: false,
                    isLocallyCoerced: true));

            // Defaults to false and uses the shared default state checker.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498170,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Burst Start Detection Enabled",
                    attributeTag: AttributeTag.BurstStartDetectionEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: false,
                    isLocallyCoerced: true));

            // Enum mapping 0 to Percentage and 1 to dB; the default 0 selects Percentage. Like the
            // pulse shaping filter type, it is critical and not hidden, and it has no
            // isLocallyCoerced argument.
            attributes.Add(
                AttributeFactory.CreateEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498066,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "EVM Unit",
                    attributeTag: AttributeTag.EVMUnit.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    valueTypePerValueString: new Dictionary<long, string>
                    {
                        { 0, "Percentage" },
                        { 1, "dB" }
                    },
                    defaultValue: 0,
                    isCritical: true,
                    isHidden: false));

            // Defaults to false and uses the shared default state checker.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498067,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Power Measurement Enabled",
                    attributeTag: AttributeTag.PowerMeasurementEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: false,
                    isLocallyCoerced: true));

            // This and the next two correction flags (chip clock error, I/Q origin offset) default
            // to true. Equalization, Burst Start Detection, Power Measurement and Averaging
            // default to false.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498092,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Frequency Error Correction Enabled",
                    attributeTag: AttributeTag.FrequencyErrorCorrectionEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: true,
                    isLocallyCoerced: true));

            // Defaults to true, like the frequency error correction flag above.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498093,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Chip Clock Error Correction Enabled",
                    attributeTag: AttributeTag.ChipClockErrorCorrectionEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: true,
                    isLocallyCoerced: true));

            // Defaults to true, the last of the three correction flags.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498094,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "I/Q Origin Offset Correction Enabled",
                    attributeTag: AttributeTag.IQOriginOffsetCorrectionEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: true,
                    isLocallyCoerced: true));

            // Defaults to false. Averaging Count below uses the shared default checker, not one
            // built from this tag, so no checker links the two.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498095,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Averaging Enabled",
                    attributeTag: AttributeTag.AveragingEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: false,
                    isLocallyCoerced: true));

            // Number of averages, defaulting to 10. The lower bound of 1 keeps zero and negative
            // counts out of range.
            attributes.Add(
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498096,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Averaging Count",
                    attributeTag: AttributeTag.AveragingCount.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: 10,
                    units: new DefaultMetricUnitsChecker(Units.None),
                    rangeChecker: new DefaultIntegerRangeChecker(1, int.MaxValue),
                    isLocallyCoerced: true));

            // Created with CreateBooleanAttribute, while the other on/off settings here use
            // CreateBooleanEnumAttribute. It defaults to true.
            attributes.Add(
                AttributeFactory.CreateBooleanAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498097,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "All Traces Enabled",
                    attributeTag: AttributeTag.AllTracesEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: true,
                    isLocallyCoerced: true));

            // Thread count bounded by 1 and 10, defaulting to 1.
            attributes.Add(
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498161,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Number of Analysis Threads",
                    attributeTag: AttributeTag.NumberOfAnalysisThreads.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: defaultStateChecker,
                    defaultValue: 1,
                    units: new DefaultMetricUnitsChecker(Units.None),
                    rangeChecker: new DefaultIntegerRangeChecker(1, 10),
                    isLocallyCoerced: true));

            // Defaults to false and gets its own DefaultStateChecker instead of the shared one.
            // Its tag does not appear in Measurement's data capture configuration list.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498171,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Spectrum Inverted",
                    attributeTag: AttributeTag.SpectrumInverted.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: false,
                    isLocallyCoerced: true));
            // Defaults to false. Like Spectrum Inverted, it has its own DefaultStateChecker and is
            // absent from Measurement's data capture configuration list.
            attributes.Add(
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.Configuration,
                    UpdateBehavior.UpdatedOnCommit,
                    10498172,
                    new Dictionary<string, int>
                    {
                        { "WLANSignal", 0 }
                    },
                    ancesterIdentifier: true,
                    isAnAdvancedAttribute: false,
                    displayName: "Data Decoding Enabled",
                    attributeTag: AttributeTag.DataDecodingEnabled.ToString(),
                    folderName: MeasurementFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: false,
                    isLocallyCoerced: true));

            // The list is returned as IEnumerable. Measurement keeps the enabled attribute from it
            // by tag and passes the whole list on.
            return attributes;
        }
    }
}
