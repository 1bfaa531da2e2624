// Stand-in for the host's settings panel: its tier-one and tier-two builders, their entries and the tier-two
// list item factory.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RFmx.RFSigAn;

    /// <summary>
    /// An entry of a settings panel.
    /// </summary>
    public sealed class ViewModelAttribute : IViewModelAttribute
    {
        public ViewModelAttribute(string name, IDriverAttribute attribute, IEnumerable<IViewModelAttribute> children)
        {
            this.Name = name;
            this.Attribute = attribute;
            this.Children = children.ToList();
        }

        public string Name { get; }

        public IDriverAttribute Attribute { get; }

        public IReadOnlyList<IViewModelAttribute> Children { get; }
    }

    /// <summary>
    /// The host's builder of settings panel entries; a tag that the dictionary does not hold is an error.
    /// </summary>
    public sealed class SettingsPanelBuilder : ITierOneSettingsPanelBuilder, ITierTwoSettingsPanelBuilder
    {
        /// <summary>
        /// One row entry for each row of tags.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(
            IEnumerable<IEnumerable<string>> rows,
            Dictionary<string, IDriverAttribute> attributeDictionary) =>
            rows.Select(row => new ViewModelAttribute(string.Empty, null, this.CreateViewModelAttributesFromTags(row, attributeDictionary)))
                .ToList();

        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(
            IEnumerable<string> tags,
            Dictionary<string, IDriverAttribute> attributeDictionary) =>
            tags.Select(tag => CreateEntry(attributeDictionary[tag])).ToList();

        /// <summary>
        /// One composite for each pair of a mode tag and the value tag that it switches.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(
            Dictionary<string, IDriverAttribute> attributeDictionary,
            IEnumerable<(string, string)> modeAndValueTags) =>
            modeAndValueTags
                .Select(pair => new ViewModelAttribute(
                    attributeDictionary[pair.Item2].DisplayName,
                    null,
                    this.CreateViewModelAttributesFromTags(new[] { pair.Item1, pair.Item2 }, attributeDictionary)))
                .ToList();

        public IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string groupName, IEnumerable<IViewModelAttribute> attributes) =>
            new[] { new ViewModelAttribute(groupName, null, attributes) };

        /// <summary>
        /// One group for each name, in the dictionary's order.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IList<string>> tagsByGroup) =>
            tagsByGroup
                .SelectMany(group => this.CreateGroupWithAttributes(group.Key, this.CreateViewModelAttributesFromTags(group.Value, attributeDictionary)))
                .ToList();

        /// <summary>
        /// The entries for the listed tags of each instance of the collection keyed by its count tag.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(
            string countTag,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary,
            IEnumerable<string> tags) =>
            attributeCollectionDictionary[countTag].Instances
                .SelectMany(instance => tags.Select(tag => CreateEntry(AttributeUtility.GetAttributeFromTag(instance.Attributes, tag))))
                .ToList();

        private static IViewModelAttribute CreateEntry(IDriverAttribute attribute) =>
            new ViewModelAttribute(attribute.DisplayName, attribute, Array.Empty<IViewModelAttribute>());
    }

    /// <summary>
    /// Creates tier-two list items.
    /// </summary>
    public static class InstrumentPanelsTierTwoListItemFactory
    {
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(
            string shortName,
            string name,
            ViewModelAttributeListCreatorDelegate attributeListCreator) =>
            new InstrumentPanelsTierTwoListItem(shortName, name, attributeListCreator);

        private sealed class InstrumentPanelsTierTwoListItem : IInstrumentPanelsTierTwoListItem
        {
            private readonly ViewModelAttributeListCreatorDelegate attributeListCreator;

            public InstrumentPanelsTierTwoListItem(string shortName, string name, ViewModelAttributeListCreatorDelegate attributeListCreator)
            {
                this.ShortName = shortName;
                this.Name = name;
                this.attributeListCreator = attributeListCreator;
            }

            public string ShortName { get; }

            public string Name { get; }

            public IEnumerable<IViewModelAttribute> Open() => this.attributeListCreator();
        }
    }
}
