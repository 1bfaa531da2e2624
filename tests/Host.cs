/*
 * Builds one measurement from the factory that the DSSSModAcc assembly exports for the "Wlan"
 * mode, and keeps the attribute lists a host would hand to it. These are the settings, the
 * results, the one settings collection, the one result collection, and a combined list. Tests pass
 * the combined list to IsVisible and GetUnits, so lookups by tag find settings, counts and results
 * alike. xUnit creates a new instance of each test class per test, so each test that declares a
 * Host field gets its own measurement and default values.
 */
namespace DSSSModAcc.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Reflection;
    using NationalInstruments.InstrumentFramework.RFmx.Mode;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    /// <summary>
    /// The host's part as the tests need it: the factory found through its export, a measurement, its settings,
    /// results and collections, and the attributes that the host hands to checkers.
    /// </summary>
    internal sealed class Host
    {
        public Host()
        {
            // Single inside FindFactory throws unless exactly one export carries this ModeName;
            // Value creates the lazy factory.
            this.Factory = FindFactory("Wlan").Value;
            this.Measurement = this.Factory.CreateMeasurement(Array.Empty<IDriverAttribute>(), null);
            this.Settings = this.Measurement.CreateAttributes().ToList();
            this.Results = this.Measurement.CreateResults().ToList();
            // Single fails unless the measurement creates exactly one collection of each kind.
            this.Gates = this.Measurement.CreateAttributeCollections().Single();
            this.GateResults = this.Measurement.CreateResultCollections().Single();
            // The order is settings, then both count attributes, then results.
            this.Attributes = this.Settings
                .Append(this.Gates.CountAttribute)
                .Append(this.GateResults.CountAttribute)
                .Concat(this.Results)
                .ToList();
        }

        public IMeasurementFactory Factory { get; }

        public IMeasurement Measurement { get; }

        public List<IDriverAttribute> Settings { get; }

        public List<IDriverAttribute> Results { get; }

        public IRepeatedAttributesCollection Gates { get; }

        public IRepeatedAttributesCollection GateResults { get; }

        public List<IDriverAttribute> Attributes { get; }

        public static Lazy<IMeasurementFactory, IDictionary<string, object>> FindFactory(string modeName)
        {
            // The catalog holds only this assembly, so only its exports are searched.
            var catalog = new AssemblyCatalog(Assembly.Load("NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc"));
            return new CompositionContainer(catalog)
                .GetExports<IMeasurementFactory, IDictionary<string, object>>()
                .Single(export => (string)export.Metadata["ModeName"] == modeName);
        }

        /// <summary>
        /// Single throws when the tag is absent or repeated, so a renamed tag fails at this lookup.
        /// </summary>
        public IDriverAttribute Setting(string tag) => this.Settings.Single(attribute => attribute.Tag == tag);

        public IDriverAttribute Result(string tag) => this.Results.Single(attribute => attribute.Tag == tag);
    }
}
