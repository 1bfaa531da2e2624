/*
 * Runs the measurement's results against an InstrumentSession that returns preset readings keyed
 * by selector string and attribute identifier. The tests cover fetching and formatting, units that
 * follow the EVM unit setting, and visibility tied to Enabled and PowerMeasurementEnabled. They
 * also cover how result tags are grouped, and gate results whose number comes from a fetched
 * count.
 */
namespace DSSSModAcc.Tests
{
    using System.Linq;
    using NationalInstruments.InstrumentFramework;
    using Xunit;

    public class ResultsTests
    {
        /// <summary>
        /// Results are read under signal 0, result 0, while settings use "WLANSignal::0" alone.
        /// </summary>
        private const string ResultSelector = "WLANSignal::0/WLANResult::0";

        private readonly Host host = new Host();

        [Fact]
        public void RmsEvmMeanIsFetchedUnderItsIdentifierAndFollowsTheEvmUnit()
        {
            var session = new InstrumentSession();
            // Only two readings are set, so PeakEvmMaximum2016 gets none and formats as "NaN".
            session.SetReading(ResultSelector, "10498098", -31.456);
            session.SetReading(ResultSelector, "10498108", 4.2);

            // Assert.Single requires exactly one primary result.
            var rmsEvmMean = Assert.Single(this.host.Measurement.PrimaryResultsAttributes);
            this.host.Results.ForEach(result => result.Fetch(session));

            Assert.Same(this.host.Result("DSSSModAccRmsEvmMean"), rmsEvmMean);
            Assert.Equal(ResultSelector, rmsEvmMean.SelectorString);
            // Values format to two decimals, so -31.456 becomes "-31.46" and 4.2 becomes "4.20".
            Assert.Equal("-31.46", rmsEvmMean.FormattedValue);
            Assert.Equal("4.20", this.host.Result("DSSSModAccPeakEvmMeanMean2016").FormattedValue);
            Assert.Equal("NaN", this.host.Result("DSSSModAccPeakEvmMaximum2016").FormattedValue);
            // GetUnits finds EVMUnit in the combined list. At its default, Percentage, the unit is
            // percent; after the value 1 it is decibels.
            Assert.Equal(Units.Percent, rmsEvmMean.GetUnits(this.host.Attributes));

            this.host.Setting("EVMUnit").Value = 1;

            Assert.Equal(Units.Decibels, rmsEvmMean.GetUnits(this.host.Attributes));
        }

        [Fact]
        public void PowerResultsShowOnlyWithPowerMeasurementAndEveryResultOnlyWhileEnabled()
        {
            var ppduPower = this.host.Result("DSSSModAccPpduAveragePowerMean");
            var rmsEvmMean = this.host.Result("DSSSModAccRmsEvmMean");
            // Enabled is switched on first, because every result is hidden while it is false, as
            // the last assertion shows.
            this.host.Setting("Enabled").Value = true;

            Assert.True(rmsEvmMean.IsVisible(this.host.Attributes));
            Assert.False(ppduPower.IsVisible(this.host.Attributes));

            this.host.Setting("PowerMeasurementEnabled").Value = true;

            Assert.True(ppduPower.IsVisible(this.host.Attributes));

            this.host.Setting("Enabled").Value = false;

            // Turning Enabled off hides all results, even with power measurement still on.
            Assert.All(this.host.Results, result => Assert.False(result.IsVisible(this.host.Attributes)));
        }

        [Fact]
        public void TheResultGroupsNameCreatedResultsInOrder()
        {
            var groupings = this.host.Measurement.CreateResultsFormatter().GetResultGroupings();

            // Group names come back in this order. Result(tag) throws if any grouped tag is not a
            // created result.
            Assert.Equal(new[] { "EVM", "Impairments", "PPDU Info", "Power" }, groupings.Keys);
            Assert.All(groupings.Values.SelectMany(tags => tags), tag => this.host.Result(tag));
            Assert.Equal(
                new[] { "DSSSModAccPpduAveragePowerMean", "DSSSModAccPpduPeakPowerMaximum" },
                groupings["Power"]);
        }

        [Fact]
        public void TheGateCountReadFromTheAnalyzerGivesGatesWithTheirOwnResults()
        {
            var session = new InstrumentSession();
            // A gate count of 2 is read at signal level. Each gate's power is read under the
            // result selector with its gate index, and gate 1's start time under the gate's
            // settings selector.
            session.SetReading("WLANSignal::0", "10498068", 2);
            session.SetReading(ResultSelector + "/DSSSModAccGateResult::0", "10498110", -10.0);
            session.SetReading(ResultSelector + "/DSSSModAccGateResult::1", "10498110", -20.5);
            session.SetReading("WLANSignal::0/DSSSModAccGate::1", "10498069", 2E-6);
            this.host.Setting("Enabled").Value = true;
            this.host.Setting("PowerMeasurementEnabled").Value = true;

            // Fetching the count builds Instances, so the gate attributes are taken only after
            // this call.
            this.host.GateResults.CountAttribute.Fetch(session);
            var gates = this.host.GateResults.Instances
                .Select(gate => gate.Attributes.ToDictionary(attribute => attribute.Tag))
                .ToList();
            // Each gate's results fetch under their own selectors.
            gates.ForEach(gate => gate.Values.ToList().ForEach(attribute => attribute.Fetch(session)));

            Assert.Equal(2, gates.Count);
            Assert.Equal(ResultSelector + "/DSSSModAccGateResult::1", gates[1]["Wlan_DSSSModAccGateAveragePowerMeanResult"].SelectorString);
            Assert.Equal("-10.00", gates[0]["Wlan_DSSSModAccGateAveragePowerMeanResult"].FormattedValue);
            Assert.Equal("-20.50", gates[1]["Wlan_DSSSModAccGateAveragePowerMeanResult"].FormattedValue);
            // The reading 2E-6 seconds formats with a prefix as "2 µs".
            Assert.Equal("2 µs", gates[1]["Wlan_DSSSModAccGateStartTimeResult"].FormattedValue);
            Assert.All(gates.SelectMany(gate => gate.Values), result => Assert.True(result.IsVisible(this.host.Attributes)));

            // Gate results need power measurement, so they hide even though Enabled stays true.
            this.host.Setting("PowerMeasurementEnabled").Value = false;

            Assert.All(gates.SelectMany(gate => gate.Values), result => Assert.False(result.IsVisible(this.host.Attributes)));
        }
    }
}
