/*
 * Lays out the DSSS ModAcc settings in the InstrumentStudio panel as two tiers. Tier 1 is a grid
 * of three rows with two tags each, handed to the tier one builder. Tier 2 is built lazily by a
 * delegate that, when run, stacks an unnamed group of acquisition and measurement window settings,
 * then the Averaging and Pulse Shaping Filter groups, then a Power group, then the Advanced group.
 * The Power group mixes the plain PowerMeasurementEnabled attribute with per-gate start and stop
 * times drawn from the repeated collection stored under the AdvancedSetting tag.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Wlan.Resources;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    /// <summary>
    /// Defines the contents of a measurement panel in InstrumentStudio.
    /// </summary>
    internal class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        #region Group Labels

        /// <summary>
        /// Tier 2 group headings. The Power heading is not in any group dictionary, since the Power
        /// group is built from the collection's entries.
        /// </summary>
        private const string AveragingTier2GroupLabel = "Averaging";
        /// <summary>
        /// Key of the second entry in Tier2TagsByGroupBeforePowerGroup, after Averaging.
        /// </summary>
        private const string PulseShapingFilterTier2GroupLabel = "Pulse Shaping Filter";
        private const string PowerTier2GroupLabel = "Power";
        /// <summary>
        /// Key of the single entry in Tier2TagsByGroupAfterPowerGroup.
        /// </summary>
        private const string AdvancedTier2GroupLabel = "Advanced";

        #endregion

        /// <summary>
        /// Tier1 layout
        /// </summary>
        private static readonly AttributeTag[][] Tier1Tags =
        {
            // Row 1
            new AttributeTag[]
            {
                AttributeTag.AveragingEnabled,
                AttributeTag.AveragingCount
            },

            new AttributeTag[]
            {
                AttributeTag.PulseShapingFilterType,
                AttributeTag.FilterParameter,
            },

            new AttributeTag[]
            {
                AttributeTag.PowerMeasurementEnabled,
                AttributeTag.AdvancedSetting
            },
        };

        /// <summary>
        /// Tier 2 Averaging group.
        /// </summary>
        private static readonly AttributeTag[] Tier2AveragingTags =
        {
            // Row 1
            AttributeTag.AveragingEnabled,
            AttributeTag.AveragingCount,
        };

        /// <summary>
        /// The same two filter tags as Tier 1 row 2, shown in Tier 2 under the Pulse Shaping Filter
        /// heading.
        /// </summary>
        private static readonly AttributeTag[] Tier2PulseShapingFilterTags =
        {
            // Row 1
            AttributeTag.PulseShapingFilterType,
            AttributeTag.FilterParameter,
        };

        /// <summary>
        /// Tier2 other options layout
        /// </summary>
        private static readonly AttributeTag[] Tier2AdvancedTags =
        {
            AttributeTag.EqualizationEnabled,
            AttributeTag.BurstStartDetectionEnabled,
            AttributeTag.EVMUnit,
            AttributeTag.FrequencyErrorCorrectionEnabled,
            AttributeTag.ChipClockErrorCorrectionEnabled,
            AttributeTag.IQOriginOffsetCorrectionEnabled,
            AttributeTag.AllTracesEnabled,
            AttributeTag.NumberOfAnalysisThreads,
            AttributeTag.SpectrumInverted,
            AttributeTag.DataDecodingEnabled,
        };

        /// <summary>
        /// Each tuple pairs a mode tag with a value tag; here AcquisitionLengthMode goes with
        /// AcquisitionLength, and the pair is passed to CreateAutoCompositeViewModelAttributes
        /// together.
        /// </summary>
        private static readonly List<(string, string)> Tier2TagsWithAutoSwitch = new List<(string, string)>
        {
            (AttributeTag.AcquisitionLengthMode.ToString(), AttributeTag.AcquisitionLength.ToString()),
        };

        /// <summary>
        /// Tags placed in the leading group, which is created with an empty name.
        /// </summary>
        private static readonly List<string> Tier2TagsWithNoGroupName = new List<string>
        {
            AttributeTag.MeasurementOffset.ToString(),
            AttributeTag.MaximumMeasurementLength.ToString(),
        };

        /// <summary>
        /// Groups emitted before the Power group; each value is materialized to a string array
        /// once, when the class is initialized.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> Tier2TagsByGroupBeforePowerGroup = new Dictionary<string, IList<string>>
        {
            {
                AveragingTier2GroupLabel,    // group name
                Tier2AveragingTags.Select(x => x.ToString()).ToArray()
            },
            {
                PulseShapingFilterTier2GroupLabel,    // group name
                Tier2PulseShapingFilterTags.Select(x => x.ToString()).ToArray()
            },
        };

        /// <summary>
        /// Groups emitted after the Power group; only Advanced, with its ten tags.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> Tier2TagsByGroupAfterPowerGroup = new Dictionary<string, IList<string>>
        {
            {
                AdvancedTier2GroupLabel,     // group name
                    Tier2AdvancedTags.Select(x => x.ToString()).ToArray()
            },
        };

        /// <summary>
        /// The power measurement switch, listed ahead of the gate entries.
        /// </summary>
        private static readonly AttributeTag[] Tier2PowerMeasurementEnabledTag =
        {
            AttributeTag.PowerMeasurementEnabled,
        };

        /// <summary>
        /// Tags read from each gate of the collection keyed by its count tag, AdvancedSetting. Each
        /// must exist in that collection.
        /// </summary>
        private static readonly AttributeTag[] Tier2PowerMeasurementConfigTags =
        {
            AttributeTag.GateStartTime,
            AttributeTag.GateStopTime,
        };

        /// <inheritdoc/>
        public SettingsPanel()
            : base()
        {
        }

        /// <inheritdoc/>
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Each row of tag enums becomes a sequence of strings, keeping the three-row,
            // two-column shape for the builder to enumerate.
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                Tier1Tags.Select(row => row.Select(column => column.ToString())),
                attributeDictionary);
        }

        /// <inheritdoc/>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(
            ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The delegate captures the builder and both dictionaries, and nothing is built until
            // the list item runs it, so the dictionaries' contents at that moment decide which
            // attributes appear.
            ViewModelAttributeListCreatorDelegate tierTwoAttributeListCreator = () =>
            {
                // Groups accumulate in display order; each block below appends after the one
                // before, so moving a block moves its group.
                var tierTwoViewModelAttributes = new List<IViewModelAttribute>();

                // For multi-measurement panels, set the groupName argument to string.Empty.
                var tierTwoGroup = new List<IViewModelAttribute>();
                // The composite for the acquisition length pair comes first in the unnamed group,
                // followed by MeasurementOffset and MaximumMeasurementLength.
                tierTwoGroup.AddRange(tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, Tier2TagsWithAutoSwitch));
                tierTwoGroup.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(Tier2TagsWithNoGroupName, attributeDictionary));
                tierTwoViewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(string.Empty, tierTwoGroup));

                // Pulse Shaping Filter and Averaging groups must be placed before the Power group.
                tierTwoViewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, Tier2TagsByGroupBeforePowerGroup));

                // Get the tier 2 attributes from the collection
                var powerGroup = new List<IViewModelAttribute>();
                // Read from the plain attribute dictionary rather than the collection; the same
                // tag also sits in Tier 1 row 3.
                powerGroup.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                    Tier2PowerMeasurementEnabledTag.Select(x => x.ToString()),
                    attributeDictionary));
                // Gate start and stop times come from the repeated collection stored in
                // attributeCollectionDictionary under the AdvancedSetting tag string.
                powerGroup.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(
                    AttributeTag.AdvancedSetting.ToString(),
                    attributeCollectionDictionary,
                    Tier2PowerMeasurementConfigTags.Select(x => x.ToString())));

                // Wraps the switch and the gate entries as one group under the Power heading.
                tierTwoViewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(PowerTier2GroupLabel, powerGroup));

                // Advanced group must be placed after the Power group.
                tierTwoViewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, Tier2TagsByGroupAfterPowerGroup));

                return tierTwoViewModelAttributes;
            };

            // Returns a single list item for the whole measurement, labelled with the localized
            // DSSSModAcc string and Measurement.MeasurementName, carrying the delegate that has
            // not yet run.
            return new IInstrumentPanelsTierTwoListItem[] { InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.DSSSModAcc, Measurement.MeasurementName, tierTwoAttributeListCreator) };
        }
    }
}
