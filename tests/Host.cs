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
    /// The host's part as the tests need it: the factory found through its export, a measurement and its settings.
    /// </summary>
    internal sealed class Host
    {
        public Host()
        {
            this.Factory = FindFactory("Wlan").Value;
            this.Measurement = this.Factory.CreateMeasurement(Array.Empty<IDriverAttribute>(), null);
            this.Settings = this.Measurement.CreateAttributes().ToList();
        }

        public IMeasurementFactory Factory { get; }

        public IMeasurement Measurement { get; }

        public List<IDriverAttribute> Settings { get; }

        public static Lazy<IMeasurementFactory, IDictionary<string, object>> FindFactory(string modeName)
        {
            var catalog = new AssemblyCatalog(Assembly.Load("NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc"));
            return new CompositionContainer(catalog)
                .GetExports<IMeasurementFactory, IDictionary<string, object>>()
                .Single(export => (string)export.Metadata["ModeName"] == modeName);
        }

        public IDriverAttribute Setting(string tag) => this.Settings.Single(attribute => attribute.Tag == tag);
    }
}
