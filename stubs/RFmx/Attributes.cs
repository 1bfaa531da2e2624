// Stand-in for the framework's RFmx attributes: the attribute class behind every AttributeFactory method, the
// factory, the selector string builder and the look-up by tag.
namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Numerics;
    using InstrumentFramework.RFSigAn;

    /// <summary>
    /// An attribute of an RFmx measurement.
    /// </summary>
    public interface IRFmxAttribute : IDriverAttribute
    {
    }

    /// <summary>
    /// How a double is written with a number of digits: that many decimals, or that many significant digits.
    /// </summary>
    public enum DoubleFormattingMode
    {
        Fixed,
        Precision
    }

    /// <summary>
    /// Reads a trace from the analyzer for a selector string.
    /// </summary>
    public delegate T FetchTraceDelegate<T>(InstrumentSession session, string selectorString);

    /// <summary>
    /// Builds the selector string of one element from its selectors.
    /// </summary>
    public sealed class SingleElementSelectorStringsBuilder
    {
        private readonly Dictionary<string, int> selectors;

        public SingleElementSelectorStringsBuilder(Dictionary<string, int> selectors)
        {
            this.selectors = selectors;
        }

        /// <summary>
        /// The <c>key::index</c> pairs in the dictionary's order, joined by <c>/</c>.
        /// </summary>
        public string Build() => string.Join("/", this.selectors.Select(selector => $"{selector.Key}::{selector.Value}"));
    }

    /// <summary>
    /// Finds attributes by tag.
    /// </summary>
    public static class AttributeUtility
    {
        public static IDriverAttribute GetAttributeFromTag(IEnumerable<IDriverAttribute> attributes, string tag) =>
            attributes.FirstOrDefault(attribute => attribute.Tag == tag)
            ?? throw new KeyNotFoundException($"No attribute has the tag '{tag}'.");

        /// <summary>
        /// Whether the attribute with that tag is on.
        /// </summary>
        internal static bool IsOn(IEnumerable<IDriverAttribute> attributes, string tag) =>
            IsOn(GetAttributeFromTag(attributes, tag));

        internal static bool IsOn(IDriverAttribute attribute) =>
            Convert.ToBoolean(attribute.Value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The attribute behind every AttributeFactory method.
    /// </summary>
    internal sealed class RFmxAttribute : IRFmxAttribute
    {
        private readonly IStateChecker stateChecker;
        private object value;

        public RFmxAttribute(
            AttributeAccess access,
            int identifier,
            string selectorString,
            string displayName,
            string tag,
            string folderName,
            IStateChecker stateChecker,
            object defaultValue)
        {
            this.Access = access;
            this.Identifier = identifier;
            this.SelectorString = selectorString;
            this.DisplayName = displayName;
            this.Tag = tag;
            this.FolderName = folderName;
            this.stateChecker = stateChecker;
            this.value = defaultValue;
        }

        public int Identifier { get; }

        public string Tag { get; }

        public string DisplayName { get; }

        public string FolderName { get; }

        public AttributeAccess Access { get; }

        public string SelectorString { get; }

        public IUnitsChecker UnitsChecker { get; init; }

        public IRangeChecker RangeChecker { get; init; }

        public IDoubleFormatter Formatter { get; init; }

        public int? NumberOfDigits { get; init; }

        public DoubleFormattingMode FormattingMode { get; init; }

        /// <summary>
        /// The texts of an enum attribute's values; null for other attributes.
        /// </summary>
        public IReadOnlyDictionary<long, string> ValueStrings { get; init; }

        /// <summary>
        /// Reads a trace for the selector string; null for other attributes.
        /// </summary>
        public Func<InstrumentSession, string, object> TraceFetch { get; init; }

        public object Value
        {
            get => this.value;
            set
            {
                object converted = Convert.ChangeType(value, this.value.GetType(), CultureInfo.InvariantCulture);
                if (this.ValueStrings != null && !this.ValueStrings.ContainsKey((long)converted))
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(value),
                        converted,
                        $"{this.DisplayName} takes one of {string.Join(", ", this.ValueStrings.Keys)}.");
                }

                this.value = this.RangeChecker == null ? converted : this.RangeChecker.Check(this.DisplayName, converted);
            }
        }

        public string FormattedValue
        {
            get
            {
                switch (this.value)
                {
                    case long enumValue when this.ValueStrings != null:
                        return this.ValueStrings.TryGetValue(enumValue, out string text) ? text : enumValue.ToString(CultureInfo.InvariantCulture);
                    case double number when double.IsNaN(number):
                        return "NaN";
                    case double number when this.Formatter != null:
                        return this.Formatter.Format(number);
                    case double number when this.NumberOfDigits.HasValue:
                        string format = this.FormattingMode == DoubleFormattingMode.Fixed ? "F" : "G";
                        return number.ToString(format + this.NumberOfDigits.Value, CultureInfo.InvariantCulture);
                    default:
                        return Convert.ToString(this.value, CultureInfo.InvariantCulture);
                }
            }
        }

        public Units GetUnits(IEnumerable<IDriverAttribute> attributes) =>
            this.UnitsChecker?.GetUnits(attributes) ?? Units.None;

        public bool IsVisible(IEnumerable<IDriverAttribute> attributes) => this.stateChecker.IsVisible(attributes);

        /// <summary>
        /// A trace calls its fetch method; a result reads the analyzer under its selector string and identifier
        /// and keeps its value when the analyzer has none; a setting is not read.
        /// </summary>
        public void Fetch(InstrumentSession session)
        {
            if (this.TraceFetch != null)
            {
                this.value = this.TraceFetch(session, this.SelectorString);
            }
            else if (this.Access == AttributeAccess.Read || this.Access == AttributeAccess.ReadOnly)
            {
                object reading = session.GetReading(this.SelectorString, this.Identifier.ToString(CultureInfo.InvariantCulture));
                if (reading != null)
                {
                    this.Value = reading;
                }
            }
        }
    }

    /// <summary>
    /// Creates the attributes of a measurement. Calls that name their parameters differently stand in separate
    /// overloads.
    /// </summary>
    public static class AttributeFactory
    {
        public static IRFmxAttribute CreateMeasurementEnabledAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            int additionalIdentifier,
            Dictionary<string, int> selectors,
            bool ancesterIdentifier,
            bool isAnAdvancedAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker) =>
            CreateBooleanAttribute(access, updateBehavior, identifier, selectors, ancesterIdentifier, isAnAdvancedAttribute, displayName, attributeTag, folderName, stateChecker, false, false);

        public static IRFmxAttribute CreateBooleanEnumAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool ancesterIdentifier,
            bool isAnAdvancedAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            bool defaultValue,
            bool isLocallyCoerced) =>
            CreateBooleanAttribute(access, updateBehavior, identifier, selectors, ancesterIdentifier, isAnAdvancedAttribute, displayName, attributeTag, folderName, stateChecker, defaultValue, isLocallyCoerced);

        public static IRFmxAttribute CreateBooleanAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool ancesterIdentifier,
            bool isAnAdvancedAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            bool defaultValue,
            bool isLocallyCoerced) =>
            new RFmxAttribute(access, identifier, SelectorString(selectors), displayName, attributeTag, folderName, stateChecker, defaultValue);

        /// <summary>
        /// A double written by its formatter, or with a number of digits in a formatting mode.
        /// </summary>
        public static IRFmxAttribute CreateDoubleAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool ancesterIdentifier,
            bool isAnAdvancedAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            double defaultValue,
            IUnitsChecker units,
            IRangeChecker rangeChecker,
            int? numberOfDigits = null,
            DoubleFormattingMode formattingMode = DoubleFormattingMode.Fixed,
            bool isLocallyCoerced = false,
            IDoubleFormatter formatter = null) =>
            new RFmxAttribute(access, identifier, SelectorString(selectors), displayName, attributeTag, folderName, stateChecker, defaultValue)
            {
                UnitsChecker = units,
                RangeChecker = rangeChecker,
                Formatter = formatter,
                NumberOfDigits = numberOfDigits,
                FormattingMode = formattingMode
            };

        /// <summary>
        /// A double written by its formatter.
        /// </summary>
        public static IRFmxAttribute CreateDoubleAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool isTraceAttribute,
            bool isRequiredForInitOperation,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            double defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            IDoubleFormatter doubleFormatter,
            bool isUserReadable) =>
            CreateDoubleAttribute(access, updateBehavior, identifier, selectors, isTraceAttribute, isRequiredForInitOperation, displayName, attributeTag, folderName, stateChecker, defaultValue, unitsChecker, rangeChecker, formatter: doubleFormatter);

        public static IRFmxAttribute CreateIntegerAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool ancesterIdentifier,
            bool isAnAdvancedAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            long defaultValue,
            IUnitsChecker units,
            IRangeChecker rangeChecker,
            bool isLocallyCoerced) =>
            new RFmxAttribute(access, identifier, SelectorString(selectors), displayName, attributeTag, folderName, stateChecker, defaultValue)
            {
                UnitsChecker = units,
                RangeChecker = rangeChecker
            };

        public static IRFmxAttribute CreateIntegerCoercibleAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool isTraceAttribute,
            bool isRequiredForInitOperation,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            long defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            bool isUserReadable) =>
            CreateIntegerAttribute(access, updateBehavior, identifier, selectors, isTraceAttribute, isRequiredForInitOperation, displayName, attributeTag, folderName, stateChecker, defaultValue, unitsChecker, rangeChecker, false);

        /// <summary>
        /// An enum whose values are the keys of its texts.
        /// </summary>
        public static IRFmxAttribute CreateEnumAttribute<T>(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool ancesterIdentifier,
            bool isAnAdvancedAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            Dictionary<T, string> valueTypePerValueString,
            T defaultValue,
            bool isCritical,
            bool isHidden) =>
            new RFmxAttribute(access, identifier, SelectorString(selectors), displayName, attributeTag, folderName, stateChecker, Convert.ToInt64(defaultValue, CultureInfo.InvariantCulture))
            {
                ValueStrings = valueTypePerValueString.ToDictionary(text => Convert.ToInt64(text.Key, CultureInfo.InvariantCulture), text => text.Value)
            };

        public static IRFmxAttribute CreateEnumAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool isTraceAttribute,
            bool isRequiredForInitOperation,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            Dictionary<long, string> valueStrings,
            long defaultValue,
            bool isUserReadable,
            bool isCoercible) =>
            CreateEnumAttribute<long>(access, updateBehavior, identifier, selectors, isTraceAttribute, isRequiredForInitOperation, displayName, attributeTag, folderName, stateChecker, valueStrings, defaultValue, false, false);

        /// <summary>
        /// A waveform of doubles, one a point, read by the fetch method for the selector string.
        /// </summary>
        public static IRFmxAttribute CreateFloatWaveformAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool isTraceAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            FetchTraceDelegate<double[]> fetch,
            IUnitsChecker unitsChecker,
            Units xAxisUnits,
            double defaultPointValue) =>
            new RFmxAttribute(access, identifier, SelectorString(selectors), displayName, attributeTag, folderName, stateChecker, Array.Empty<double>())
            {
                UnitsChecker = unitsChecker,
                TraceFetch = (session, selectorString) => fetch(session, selectorString)
            };

        /// <summary>
        /// An array of complex points, read by the fetch method for the selector string of its one element.
        /// </summary>
        public static IRFmxAttribute CreateComplexSingleArrayAttribute(
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            Dictionary<string, int> selectors,
            bool isTraceAttribute,
            string displayName,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            SingleElementSelectorStringsBuilder selectorStringsBuilder,
            FetchTraceDelegate<Complex[]> fetch,
            IUnitsChecker unitsChecker,
            IEnumerable<string> elementNames) =>
            new RFmxAttribute(access, identifier, selectorStringsBuilder.Build(), displayName, attributeTag, folderName, stateChecker, Array.Empty<Complex>())
            {
                UnitsChecker = unitsChecker,
                TraceFetch = (session, selectorString) => fetch(session, selectorString)
            };

        private static string SelectorString(Dictionary<string, int> selectors) =>
            new SingleElementSelectorStringsBuilder(selectors).Build();
    }
}
