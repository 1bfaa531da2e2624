// Stand-in for the signal analyzer's session: it holds readings that the example loads from its readings
// file and that tests set; it measures and computes nothing.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// The readings of the signal analyzer, by selector string and by name (an attribute identifier or a trace name).
    /// </summary>
    public sealed class InstrumentSession
    {
        private readonly Dictionary<(string, string), object> readings = new Dictionary<(string, string), object>();

        /// <summary>
        /// Stores the reading under a selector string and a name, replacing an earlier one.
        /// </summary>
        public void SetReading(string selectorString, string name, object value) =>
            this.readings[(selectorString, name)] = value;

        /// <summary>
        /// Gets the reading under a selector string and a name, or null when the analyzer has none.
        /// </summary>
        public object GetReading(string selectorString, string name) =>
            this.readings.TryGetValue((selectorString, name), out object value) ? value : null;
    }
}
