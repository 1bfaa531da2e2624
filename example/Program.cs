// The host's part: finds the measurement through its export in the program's folder, applies the arguments, and
// prints the settings, the settings panel, and the results, gates and traces fetched from a readings file.
namespace DSSSModAcc.Example
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Numerics;
    using System.Text.RegularExpressions;
    using NationalInstruments.InstrumentFramework;
    using NationalInstruments.InstrumentFramework.RFmx.Mode;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    /// <summary>
    /// Runs as <c>example readings.txt [Tag=value | Tag[gate]=value ...]</c>.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Parsing and printing use the invariant culture, so "2.5" in a readings file or an
        /// argument means 2.5 on a machine of any locale.
        /// </summary>
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Returns 2 when no readings file is named and 0 after printing. The arguments are applied
        /// before anything is printed or fetched, so a gate count given as an argument decides how
        /// many gate instances are printed and fetched.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: example <readings file> [Tag=value | Tag[gate]=value ...]");
                return 2;
            }

            // MEF looks in every assembly of the program's folder for IMeasurementFactory exports,
            // with their metadata as a dictionary. Single throws unless exactly one of them has
            // the mode name "Wlan".
            var export = new CompositionContainer(new DirectoryCatalog(AppContext.BaseDirectory))
                .GetExports<IMeasurementFactory, IDictionary<string, object>>()
                .Single(candidate => (string)candidate.Metadata["ModeName"] == "Wlan");
            var factory = export.Value;
            Console.WriteLine($"Measurement \"{factory.MeasurementName}\" of mode {export.Metadata["ModeName"]}, enabled by attribute {factory.MeasurementEnabledAttributeIdentifier}");

            var measurement = factory.CreateMeasurement(Array.Empty<IDriverAttribute>(), null);
            var settings = measurement.CreateAttributes().ToList();
            var gates = measurement.CreateAttributeCollections().ToList();
            var results = measurement.CreateResults().ToList();
            var gateResults = measurement.CreateResultCollections().ToList();
            // The traces are built from the settings and the result collections, so both lists
            // must exist before this call.
            var traces = measurement.CreateTraces(settings, gateResults, null).ToList();
            // The count attributes of setting gates and of result gates join the attribute list,
            // so that lookups by tag, visibility and units also see the counts.
            var counts = gates.Concat(gateResults).Select(collection => collection.CountAttribute).ToList();
            var attributes = settings.Concat(counts).Concat(results).ToList();
            measurement.MeasurementEnabledAttribute.Value = true;

            // Apply checks each argument's tag against this set to report whether the change needs
            // a new capture.
            var captureTags = measurement.GetDataCaptureConfigurationAttributesTag().ToHashSet();
            Console.WriteLine("Arguments:");
            foreach (string argument in args.Skip(1))
            {
                // Plain tags are looked up among the settings and counts; gate-indexed tags are
                // looked up in the gate instances.
                Console.WriteLine($"  {argument}: {Apply(argument, settings.Concat(counts), gates, captureTags)}");
            }

            Console.WriteLine("Settings:");
            // Only setting gate counts are listed here; result gate counts are fetched and are
            // printed with their gates further on.
            settings.Concat(gates.Select(collection => collection.CountAttribute)).ToList().ForEach(setting => Print(setting, attributes, true));

            var builder = new SettingsPanelBuilder();
            // ToDictionary throws on a repeated tag, so tags must be unique across settings,
            // counts and results.
            var attributeDictionary = attributes.ToDictionary(attribute => attribute.Tag);
            // The panel builder finds a collection by its count tag through this dictionary.
            var collectionDictionary = gates.ToDictionary(collection => collection.CountAttribute.Tag);
            Console.WriteLine("Settings panel, tier 1:");
            foreach (var row in measurement.SettingsPanel.CreateTier1ViewModelAttributes(builder, attributeDictionary, collectionDictionary))
            {
                Console.WriteLine("  " + string.Join(" | ", row.Children.Select(entry => $"{entry.Name} = {entry.Attribute.FormattedValue}")));
            }

            // This cast throws InvalidCastException when the panel does not offer tier-two items.
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)measurement.SettingsPanel;
            foreach (var item in panel.CreateTierTwoListItems(builder, attributeDictionary, collectionDictionary))
            {
                Console.WriteLine($"Settings panel, tier 2 item \"{item.ShortName}\" ({item.Name}):");
                // Open runs the item's creator each time it is called, so the entries are built
                // now, after the arguments were applied.
                PrintEntries(item.Open(), "  ");
            }

            var session = new InstrumentSession();
            // Each line reads "selector name value ...". For example, "sel 7 1.5" stores 1.5 under
            // ("sel", "7").
            foreach (string[] fields in File.ReadLines(args[0]).Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                // Lines with fewer than two fields, and lines starting with #, are skipped. A
                // later line with the same selector and name replaces the earlier reading.
                if (fields.Length > 1 && !fields[0].StartsWith('#'))
                {
                    session.SetReading(fields[0], fields[1], ParseReading(fields[1], fields.Skip(2).ToArray()));
                }
            }

            results.ForEach(result => result.Fetch(session));
            foreach (var collection in gateResults)
            {
                // The count is fetched before its instances. Instances follows the count's value,
                // so fetching the count first creates or drops gate instances to match it before
                // their results are fetched.
                collection.CountAttribute.Fetch(session);
                collection.Instances.SelectMany(gate => gate.Attributes).ToList().ForEach(result => result.Fetch(session));
            }

            traces.ForEach(trace => trace.DataAttribute.Fetch(session));

            // Visibility is judged against all attributes, so a result that the current settings
            // hide is printed under no grouping.
            var shown = results.Where(result => result.IsVisible(attributes)).ToList();
            var groupings = measurement.CreateResultsFormatter().GetResultGroupings();
            foreach (var group in groupings)
            {
                Console.WriteLine($"Results, {group.Key}:");
                // A result whose tag appears in several groupings is printed under each of them.
                shown.Where(result => group.Value.Contains(result.Tag)).ToList().ForEach(result => Print(result, attributes, false));
            }

            Console.WriteLine("Results, ungrouped:");
            // Together with the groupings above, this prints every shown result at least once.
            shown.Where(result => !groupings.Values.Any(tags => tags.Contains(result.Tag))).ToList().ForEach(result => Print(result, attributes, false));
            Console.WriteLine("Primary result:");
            // Primary results are printed whether or not they are visible.
            measurement.PrimaryResultsAttributes.ToList().ForEach(result => Print(result, attributes, false));

            foreach (var collection in gates.Concat(gateResults))
            {
                Console.WriteLine($"{collection.CountAttribute.DisplayName} ({collection.CountAttribute.Tag}): {collection.Instances.Count}");
                for (int index = 0; index < collection.Instances.Count; index++)
                {
                    Console.WriteLine($"  Gate {index}:");
                    collection.Instances[index].Attributes.ToList().ForEach(attribute => Print(attribute, attributes, true, "    "));
                }
            }

            foreach (var trace in traces)
            {
                // The data attribute's value must be an array, or the cast throws. A complex point
                // prints in Complex's own text form.
                var points = ((Array)trace.DataAttribute.Value).Cast<object>().Select(point => Convert.ToString(point, Invariant));
                Console.WriteLine($"Trace {trace.Label} ({trace.ConfigurationKey}), {(trace.IsAvailable ? "available" : "unavailable")} [{Symbol(trace.DataAttribute.GetUnits(attributes))}]: {string.Join(" ", points)}");
            }

            return 0;
        }

        /// <summary>
        /// Sets a setting, or a gate's setting, from <c>Tag=value</c> or <c>Tag[gate]=value</c>, and tells how it went.
        /// </summary>
        private static string Apply(
            string argument,
            IEnumerable<IDriverAttribute> settings,
            IEnumerable<IRepeatedAttributesCollection> gates,
            ISet<string> captureTags)
        {
            // Group 1 is the tag, group 2 the optional gate index, and group 3 the value, which
            // may be empty. For example, "Count[1]=3" gives tag Count, gate 1 and value "3".
            var match = Regex.Match(argument, @"^(\w+)(?:\[(\d+)\])?=(.*)$");
            if (!match.Success)
            {
                return "refused: not Tag=value or Tag[gate]=value";
            }

            string tag = match.Groups[1].Value;
            string value = match.Groups[3].Value;
            // With an index, each setting collection offers the attributes of that instance. A
            // collection with fewer instances adds nothing, so an index past every count ends as
            // "no such setting".
            var candidates = match.Groups[2].Success
                ? gates.SelectMany(collection => collection.Instances.ElementAtOrDefault(int.Parse(match.Groups[2].Value))?.Attributes ?? new List<IDriverAttribute>())
                : settings;
            var attribute = candidates.FirstOrDefault(candidate => candidate.Tag == tag);
            if (attribute == null)
            {
                return "refused: there is no such setting";
            }

            try
            {
                // The requested value is converted to the type of the current value only for the
                // comparison below; the attribute itself is given the raw string and converts it.
                object requested = Convert.ChangeType(value, attribute.Value.GetType(), Invariant);
                attribute.Value = value;
                // A stored value that differs from the requested one was coerced. For example, if
                // 3 is requested and 2 is stored, the result reads "coerced to" 2.
                string outcome = Equals(attribute.Value, requested) ? $"accepted as {attribute.FormattedValue}" : $"coerced to {attribute.FormattedValue}";
                return outcome + (captureTags.Contains(tag) ? ", needs a new capture" : ", needs no new capture");
            }
            catch (Exception exception) when (exception is ArgumentException || exception is FormatException || exception is InvalidCastException || exception is OverflowException)
            {
                return "refused: " + exception.Message.Replace(Environment.NewLine, " ");
            }
        }

        /// <summary>
        /// A reading under an identifier is one number; under a trace's name it is its points, numbers or re,im pairs.
        /// </summary>
        private static object ParseReading(string name, string[] values)
        {
            // A name made only of digits is an attribute identifier. Single throws unless exactly
            // one value follows it.
            if (name.All(char.IsDigit))
            {
                return double.Parse(values.Single(), Invariant);
            }

            // Once any value holds a comma, every value is read as a re,im pair. For example, "1,2
            // 3,-4" gives [1+2i, 3-4i]. A value with no comma throws, and parts after a second
            // comma are ignored.
            if (values.Any(value => value.Contains(',')))
            {
                return values
                    .Select(value => value.Split(','))
                    .Select(pair => new Complex(double.Parse(pair[0], Invariant), double.Parse(pair[1], Invariant)))
                    .ToArray();
            }

            // For example, "0.5 1.25" gives [0.5, 1.25].
            return values.Select(value => double.Parse(value, Invariant)).ToArray();
        }

        private static void Print(IDriverAttribute attribute, List<IDriverAttribute> attributes, bool withVisibility, string indent = "  ")
        {
            // Callers pass true for settings and gate attributes and false for top-level and
            // primary results.
            string visibility = withVisibility ? (attribute.IsVisible(attributes) ? ", shown" : ", hidden") : string.Empty;
            Console.WriteLine($"{indent}{attribute.DisplayName} ({attribute.Tag}) = {attribute.FormattedValue} [{Symbol(attribute.GetUnits(attributes))}]{visibility}");
        }

        private static void PrintEntries(IEnumerable<IViewModelAttribute> entries, string indent)
        {
            foreach (var entry in entries)
            {
                // Row entries are built with an empty name, so they print as "(no group name)". An
                // entry without an attribute ends in a colon, and each level of children is
                // indented by two more spaces.
                string name = entry.Name.Length == 0 ? "(no group name)" : entry.Name;
                Console.WriteLine(indent + name + (entry.Attribute == null ? ":" : $" = {entry.Attribute.FormattedValue}"));
                PrintEntries(entry.Children, indent + "  ");
            }
        }

        /// <summary>
        /// Seconds and DBm share values with Second and DecibelMilliwatts, so they get the same
        /// symbols. None, and any value not listed, prints "no unit".
        /// </summary>
        private static string Symbol(Units units) => units switch
        {
            Units.Second => "s",
            Units.Sample => "samples",
            Units.Hertz => "Hz",
            Units.PartsPerMillion => "ppm",
            Units.Decibels => "dB",
            Units.DecibelMilliwatts => "dBm",
            Units.Degrees => "deg",
            Units.Percent => "%",
            Units.Octets => "octets",
            _ => "no unit",
        };
    }
}
