/*
 * Checks that the Wlan export's metadata, the factory and the measurement it creates all report
 * "DSSS Modulation Accuracy". It also checks that the measurement's enabled attribute carries the
 * identifier the factory advertises.
 */
namespace DSSSModAcc.Tests
{
    using System;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using Xunit;

    public class MeasurementFactoryTests
    {
        [Fact]
        public void TheFactoryExportedForWlanCreatesTheMeasurementWithItsEnabledAttribute()
        {
            var export = Host.FindFactory("Wlan");
            Assert.Equal("DSSS Modulation Accuracy", export.Metadata["MeasurementName"]);

            IMeasurement measurement = export.Value.CreateMeasurement(Array.Empty<IDriverAttribute>(), null);
            // The enabled attribute is read only after CreateAttributes has run on this
            // measurement.
            measurement.CreateAttributes();

            Assert.Equal("DSSS Modulation Accuracy", export.Value.MeasurementName);
            Assert.Equal("DSSS Modulation Accuracy", measurement.Name);
            Assert.Equal("DSSS ModAcc", measurement.ShortName);
            Assert.Equal("Enabled", measurement.MeasurementEnabledAttribute.Tag);
            Assert.Equal(export.Value.MeasurementEnabledAttributeIdentifier, measurement.MeasurementEnabledAttribute.Identifier);
        }
    }
}
