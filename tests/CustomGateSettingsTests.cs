/*
 * Checks that a new host's gate count attribute drives its gate instances: raising the count adds
 * gates with per-index selector strings and default times, a count above the limit is coerced to
 * 100, and lowering it keeps the earliest gates as the same objects.
 */
namespace DSSSModAcc.Tests
{
    using System.Linq;
    using Xunit;

    public class CustomGateSettingsTests
    {
        [Fact]
        public void TheGateCountDecidesWhichGatesExist()
        {
            var gates = new Host().Gates;
            Assert.Equal("AdvancedSetting", gates.CountAttribute.Tag);
            Assert.Empty(gates.Instances);

            // Setting the count is expected to create the gates on its own, with no other call
            // before Instances is read.
            gates.CountAttribute.Value = 2;

            Assert.Equal(2, gates.Instances.Count);
            for (int index = 0; index < 2; index++)
            {
                var attributes = gates.Instances[index].Attributes.ToDictionary(attribute => attribute.Tag);
                Assert.Equal($"WLANSignal::0/DSSSModAccGate::{index}", attributes["GateStartTime"].SelectorString);
                Assert.Equal($"WLANSignal::0/DSSSModAccGate::{index}", attributes["GateStopTime"].SelectorString);
                Assert.Equal("0 s", attributes["GateStartTime"].FormattedValue);
                Assert.Equal("10 µs", attributes["GateStopTime"].FormattedValue);
            }

            var firstGate = gates.Instances[0];
            // 150 is above the bound, so the test expects the stored count to be coerced to 100
            // rather than rejected.
            gates.CountAttribute.Value = 150;

            Assert.Equal(100L, gates.CountAttribute.Value);
            Assert.Equal(100, gates.Instances.Count);
            // Assert.Same requires existing gates to be reused rather than rebuilt when the count
            // changes.
            Assert.Same(firstGate, gates.Instances[0]);

            gates.CountAttribute.Value = 1;

            Assert.Same(firstGate, Assert.Single(gates.Instances));
        }
    }
}
