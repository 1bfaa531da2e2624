/*
 * Creates the measurement's two traces and fills them from an InstrumentSession keyed by the trace
 * names under the result selector. It checks their labels, configuration keys, default visibility,
 * and that availability follows AllTracesEnabled.
 */
namespace DSSSModAcc.Tests
{
    using System.Linq;
    using System.Numerics;
    using NationalInstruments.InstrumentFramework;
    using Xunit;

    public class TracesTests
    {
        [Fact]
        public void BothTracesFetchTheirPointsWhileTracesAreEnabled()
        {
            var host = new Host();
            var constellation = new[] { new Complex(0.7, -0.7), new Complex(-0.7, 0.7) };
            var evmPerChip = new[] { 1.5, 2.25, 0.75 };
            var session = new InstrumentSession();
            session.SetReading("WLANSignal::0/WLANResult::0", "DSSSModAccConstellationTrace", constellation);
            session.SetReading("WLANSignal::0/WLANResult::0", "DSSSModAccEVMPerChipMeanTrace", evmPerChip);
            host.Setting("Enabled").Value = true;

            // The traces are built from the settings and the result collection, with null as the
            // third argument.
            var traces = host.Measurement.CreateTraces(host.Settings, new[] { host.GateResults }, null).ToList();
            traces.ForEach(trace => trace.DataAttribute.Fetch(session));

            // Sequence equality means that, by default, both traces are visible, in this order.
            Assert.Equal(traces, host.Measurement.DefaultVisibleTraces);
            Assert.Equal(new[] { "Constellation", "EVM per Chip Mean" }, traces.Select(trace => trace.Label));
            Assert.Equal(new[] { "Wlan.DSSSModAcc.ConstellationTrace", "Wlan.DSSSModAcc.EVMPerChipTrace" }, traces.Select(trace => trace.ConfigurationKey));
            Assert.Equal(constellation, traces[0].DataAttribute.Value);
            Assert.Equal(evmPerChip, traces[1].DataAttribute.Value);
            // AllTracesEnabled defaults to True, so both traces start available.
            Assert.All(traces, trace => Assert.True(trace.IsAvailable));

            host.Setting("AllTracesEnabled").Value = false;

            // Turning AllTracesEnabled off makes both traces unavailable even though their data
            // has been fetched.
            Assert.All(traces, trace => Assert.False(trace.IsAvailable));
        }
    }
}
