/*
 * Builds the settings panel from the host's attributes and checks its layout. Tier one has three
 * rows of tag pairs. Tier two has a single list item that opens into named groups, and its Power
 * group repeats the gate start and stop settings once for each gate instance.
 */
namespace DSSSModAcc.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using Xunit;

    public class SettingsPanelTests
    {
        private readonly Host host = new Host();

        private readonly SettingsPanelBuilder builder = new SettingsPanelBuilder();

        /// <summary>
        /// The dictionary is rebuilt on each access. ToDictionary throws on a repeated tag, so
        /// settings, both counts and results need distinct tags.
        /// </summary>
        private Dictionary<string, IDriverAttribute> AttributeDictionary => this.host.Attributes.ToDictionary(attribute => attribute.Tag);

        /// <summary>
        /// The gate collection is keyed by its count attribute's tag.
        /// </summary>
        private Dictionary<string, IRepeatedAttributesCollection> CollectionDictionary =>
            new Dictionary<string, IRepeatedAttributesCollection> { { this.host.Gates.CountAttribute.Tag, this.host.Gates } };

        [Fact]
        public void TierOneHasTheThreeRows()
        {
            var rows = this.host.Measurement.SettingsPanel.CreateTier1ViewModelAttributes(this.builder, this.AttributeDictionary, this.CollectionDictionary);

            Assert.Equal(
                new[] { "AveragingEnabled AveragingCount", "PulseShapingFilterType FilterParameter", "PowerMeasurementEnabled AdvancedSetting" },
                rows.Select(row => string.Join(" ", row.Children.Select(entry => entry.Attribute.Tag))));
        }

        [Fact]
        public void TheTierTwoItemOpensIntoItsGroupsWithEachGatesEntries()
        {
            // A count of 2 is set before the panel is built, so the Power group holds two
            // start/stop pairs.
            this.host.Gates.CountAttribute.Value = 2;
            // The cast throws InvalidCastException if the panel does not implement this interface.
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)this.host.Measurement.SettingsPanel;

            var item = Assert.Single(panel.CreateTierTwoListItems(this.builder, this.AttributeDictionary, this.CollectionDictionary));
            var entries = item.Open().ToList();

            Assert.Equal("DSSS ModAcc", item.ShortName);
            Assert.Equal("DSSS Modulation Accuracy", item.Name);
            // The first group has an empty name, so Describe prints only the parentheses around a
            // nested "Acquisition Length" group.
            Assert.Equal(
                new[]
                {
                    "(Acquisition Length(AcquisitionLengthMode AcquisitionLength) MeasurementOffset MaximumMeasurementLength)",
                    "Averaging(AveragingEnabled AveragingCount)",
                    "Pulse Shaping Filter(PulseShapingFilterType FilterParameter)",
                    "Power(PowerMeasurementEnabled GateStartTime GateStopTime GateStartTime GateStopTime)",
                    "Advanced(EqualizationEnabled BurstStartDetectionEnabled EVMUnit FrequencyErrorCorrectionEnabled ChipClockErrorCorrectionEnabled IQOriginOffsetCorrectionEnabled AllTracesEnabled NumberOfAnalysisThreads SpectrumInverted DataDecodingEnabled)",
                },
                entries.Select(Describe));
            // The Power group's children are PowerMeasurementEnabled, then start and stop for gate
            // 0, then gate 1. Index 4 is therefore gate 1's stop time, and Assert.Same proves the
            // panel hands out that instance's own attribute.
            Assert.Same(this.host.Gates.Instances[1].Attributes.Single(attribute => attribute.Tag == "GateStopTime"), entries[3].Children[4].Attribute);
        }

        /// <summary>
        /// A leaf prints its tag; a group prints its name and its children, described recursively.
        /// </summary>
        private static string Describe(IViewModelAttribute entry) =>
            entry.Attribute?.Tag ?? $"{entry.Name}({string.Join(" ", entry.Children.Select(Describe))})";
    }
}
