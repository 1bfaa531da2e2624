/*
 * Checks the twenty settings: their formatted defaults, selector and units, which values are
 * accepted or refused, how their visibility depends on other settings, and which tags need a new
 * capture.
 */
namespace DSSSModAcc.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.InstrumentFramework;
    using Xunit;

    public class SettingsTests
    {
        private readonly Host host = new Host();

        [Fact]
        public void TheTwentySettingsStartAtTheirDefaults()
        {
            // Dictionary equality ignores order but needs exactly these keys. Enumerated settings
            // such as EVMUnit and PulseShapingFilterType format by name.
            var expected = new Dictionary<string, string>
            {
                { "Enabled", "False" },
                { "AcquisitionLengthMode", "True" },
                { "AcquisitionLength", "1 ms" },
                { "MeasurementOffset", "0" },
                { "MaximumMeasurementLength", "1000" },
                { "PulseShapingFilterType", "Rectangular" },
                { "FilterParameter", "0.5" },
                { "EqualizationEnabled", "False" },
                { "BurstStartDetectionEnabled", "False" },
                { "EVMUnit", "Percentage" },
                { "PowerMeasurementEnabled", "False" },
                { "FrequencyErrorCorrectionEnabled", "True" },
                { "ChipClockErrorCorrectionEnabled", "True" },
                { "IQOriginOffsetCorrectionEnabled", "True" },
                { "AveragingEnabled", "False" },
                { "AveragingCount", "10" },
                { "AllTracesEnabled", "True" },
                { "NumberOfAnalysisThreads", "1" },
                { "SpectrumInverted", "False" },
                { "DataDecodingEnabled", "False" },
            };

            Assert.Equal(expected, this.host.Settings.ToDictionary(attribute => attribute.Tag, attribute => attribute.FormattedValue));
            // Every setting lives under the signal selector, not under the result selector.
            Assert.All(this.host.Settings, attribute => Assert.Equal("WLANSignal::0", attribute.SelectorString));
            // Settings alone is enough for GetUnits here.
            Assert.Equal(Units.Second, this.host.Setting("AcquisitionLength").GetUnits(this.host.Settings));
        }

        [Theory]
        [InlineData("AcquisitionLength", "2.5E-6", "2.5 µs")]
        [InlineData("FilterParameter", "0.123", "0.12")]
        [InlineData("EVMUnit", "1", "dB")]
        [InlineData("AveragingEnabled", "True", "True")]
        public void AnAcceptedValueIsKeptAndFormatted(string tag, string value, string formatted)
        {
            // The value arrives as a string and the setter converts it. For example, "2.5E-6"
            // shows as "2.5 µs", "0.123" rounds to "0.12", and EVMUnit "1" shows as "dB".
            this.host.Setting(tag).Value = value;

            Assert.Equal(formatted, this.host.Setting(tag).FormattedValue);
        }

        [Theory]
        [InlineData("AcquisitionLength", 0.0, "Acquisition Length must be from")]
        [InlineData("NumberOfAnalysisThreads", 11, "Number of Analysis Threads must be from 1 to 10")]
        [InlineData("PulseShapingFilterType", 3, "Pulse Shaping Filter Type takes one of 0, 1, 2")]
        public void AValueOutOfRangeIsRefusedAndTheOldValueStays(string tag, object value, string reason)
        {
            var attribute = this.host.Setting(tag);
            string before = attribute.FormattedValue;

            // A refused value throws ArgumentOutOfRangeException.
            var refusal = Assert.Throws<ArgumentOutOfRangeException>(() => attribute.Value = value);

            // Only the message prefix is checked; for AcquisitionLength the text after "from" is
            // not asserted.
            Assert.StartsWith(reason, refusal.Message);
            // The formatted value is unchanged, so a refusal leaves the stored value as it was.
            Assert.Equal(before, attribute.FormattedValue);
        }

        [Fact]
        public void AcquisitionLengthShowsOnlyWhileItsModeIsOff()
        {
            var acquisitionLength = this.host.Setting("AcquisitionLength");
            // It starts hidden because AcquisitionLengthMode defaults to True.
            Assert.False(acquisitionLength.IsVisible(this.host.Settings));

            this.host.Setting("AcquisitionLengthMode").Value = false;

            Assert.True(acquisitionLength.IsVisible(this.host.Settings));
            // IsVisible looks up its dependency by tag in the list it is given, and throws
            // KeyNotFoundException naming the tag when it is absent.
            var missing = Assert.Throws<KeyNotFoundException>(() => acquisitionLength.IsVisible(new[] { acquisitionLength }));
            Assert.Contains("AcquisitionLengthMode", missing.Message);
        }

        [Fact]
        public void ThePulseShapingSettingsHideWhileEqualizationIsEnabled()
        {
            var pulseShaping = new[] { this.host.Setting("PulseShapingFilterType"), this.host.Setting("FilterParameter") };
            Assert.All(pulseShaping, attribute => Assert.True(attribute.IsVisible(this.host.Settings)));

            // Enabling equalization hides both pulse shaping settings.
            this.host.Setting("EqualizationEnabled").Value = true;

            Assert.All(pulseShaping, attribute => Assert.False(attribute.IsVisible(this.host.Settings)));
        }

        [Fact]
        public void TheSettingsThatNeedANewCaptureAreCreatedSettings()
        {
            // Assert.Subset checks that every capture tag is a setting tag; SpectrumInverted needs
            // no new capture.
            var tags = this.host.Measurement.GetDataCaptureConfigurationAttributesTag().ToHashSet();

            Assert.Contains("AcquisitionLength", tags);
            Assert.DoesNotContain("SpectrumInverted", tags);
            Assert.Subset(this.host.Settings.Select(attribute => attribute.Tag).ToHashSet(), tags);
        }
    }
}
