// Stand-in for the framework's RFSigAn contracts between the host and a measurement plug-in.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System.Collections.Generic;

    /// <summary>
    /// A setting or result of a measurement, with its value as the host holds it.
    /// </summary>
    public interface IDriverAttribute
    {
        int Identifier { get; }

        string Tag { get; }

        string DisplayName { get; }

        string FolderName { get; }

        AttributeAccess Access { get; }

        /// <summary>
        /// The <c>key::index</c> pairs of the attribute's selectors, joined by <c>/</c>.
        /// </summary>
        string SelectorString { get; }

        /// <summary>
        /// The value; setting it converts it to the attribute's type, refuses an enum value without a text and
        /// a value out of range (the old value stays), and coerces where the attribute's range does.
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// The value as the panel shows it.
        /// </summary>
        string FormattedValue { get; }

        Units GetUnits(IEnumerable<IDriverAttribute> attributes);

        bool IsVisible(IEnumerable<IDriverAttribute> attributes);

        /// <summary>
        /// Reads a result's value from the analyzer; a setting keeps its value.
        /// </summary>
        void Fetch(InstrumentSession session);
    }

    /// <summary>
    /// The host's markers, handed to the measurement as they are.
    /// </summary>
    public interface IMarkerCollection
    {
    }

    /// <summary>
    /// Answers whether an attribute is shown, against the attributes that the host holds.
    /// </summary>
    public interface IStateChecker
    {
        bool IsVisible(IEnumerable<IDriverAttribute> attributes);
    }

    /// <summary>
    /// Attributes repeated once per instance, as many instances as the count attribute says.
    /// </summary>
    public interface IRepeatedAttributesCollection
    {
        IDriverAttribute CountAttribute { get; }

        IDriverAttribute IndexAttribute { get; }

        IReadOnlyList<IRepeatedAttributeGroup> Instances { get; }
    }

    /// <summary>
    /// One instance of a repeated collection.
    /// </summary>
    public interface IRepeatedAttributeGroup
    {
        IReadOnlyList<IDriverAttribute> Attributes { get; }

        IReadOnlyList<IRepeatedAttributesCollection> Collections { get; }
    }

    /// <summary>
    /// A trace that the host draws from its data attribute while it is available.
    /// </summary>
    public interface ITrace
    {
        string Label { get; }

        string ConfigurationKey { get; }

        string XAxisLabel { get; }

        IDriverAttribute DataAttribute { get; }

        bool IsAvailable { get; }
    }

    /// <summary>
    /// Groups the results for the host's results panel.
    /// </summary>
    public interface IMeasurementResultsFormatter
    {
        IReadOnlyDictionary<string, IEnumerable<string>> GetResultGroupings();
    }

    /// <summary>
    /// A measurement as the host drives it.
    /// </summary>
    public interface IMeasurement
    {
        string Name { get; }

        string ShortName { get; }

        bool SupportsCompositeMeasurement { get; }

        IDriverAttribute MeasurementEnabledAttribute { get; }

        IMeasurementSettingsPanel SettingsPanel { get; }

        IEnumerable<ITrace> DefaultVisibleTraces { get; }

        IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        IEnumerable<IDriverAttribute> CreateAttributes();

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IEnumerable<IDriverAttribute> CreateResults();

        IMeasurementResultsFormatter CreateResultsFormatter();

        IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();

        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        IEnumerable<ITrace> CreateTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection markerCollection);
    }

    /// <summary>
    /// The settings panel of a measurement: its tier-one rows.
    /// </summary>
    public interface IMeasurementSettingsPanel
    {
        IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>
    /// A settings panel that also offers tier-two list items, for panels that show several measurements.
    /// </summary>
    public interface IMeasurementSettingsPanelMultipleMeasurements : IMeasurementSettingsPanel
    {
        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(
            ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>
    /// An entry of a settings panel: a setting (Attribute), or a row, group or composite of entries (Children).
    /// </summary>
    public interface IViewModelAttribute
    {
        string Name { get; }

        IDriverAttribute Attribute { get; }

        IReadOnlyList<IViewModelAttribute> Children { get; }
    }

    /// <summary>
    /// The host's builder of tier-one entries.
    /// </summary>
    public interface ITierOneSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(
            IEnumerable<IEnumerable<string>> rows,
            Dictionary<string, IDriverAttribute> attributeDictionary);
    }

    /// <summary>
    /// The host's builder of tier-two entries.
    /// </summary>
    public interface ITierTwoSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(
            IEnumerable<string> tags,
            Dictionary<string, IDriverAttribute> attributeDictionary);

        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(
            Dictionary<string, IDriverAttribute> attributeDictionary,
            IEnumerable<(string, string)> modeAndValueTags);

        IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string groupName, IEnumerable<IViewModelAttribute> attributes);

        IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IList<string>> tagsByGroup);

        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(
            string countTag,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary,
            IEnumerable<string> tags);
    }

    /// <summary>
    /// A tier-two list item; the host opens it to get its entries.
    /// </summary>
    public interface IInstrumentPanelsTierTwoListItem
    {
        string ShortName { get; }

        string Name { get; }

        IEnumerable<IViewModelAttribute> Open();
    }

    /// <summary>
    /// Creates the entries of a tier-two list item when the host opens it.
    /// </summary>
    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();
}
