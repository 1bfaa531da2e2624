// Stand-in for the framework's repeated attribute collections: a count attribute decides how many instances exist.
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Creates repeated attribute collections.
    /// </summary>
    public static class RepeatedAttributesCollectionFactory
    {
        /// <summary>
        /// Creates the instance with the given index of a collection.
        /// </summary>
        public delegate IRepeatedAttributeGroup CreateInstanceDelegate(IRepeatedAttributesCollection parent, int index);

        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(
            IDriverAttribute countAttribute,
            IDriverAttribute indexAttribute,
            CreateInstanceDelegate createInstance) =>
            new RepeatedAttributesCollection(countAttribute, indexAttribute, createInstance);

        private sealed class RepeatedAttributesCollection : IRepeatedAttributesCollection
        {
            private readonly List<IRepeatedAttributeGroup> instances = new List<IRepeatedAttributeGroup>();
            private readonly CreateInstanceDelegate createInstance;

            public RepeatedAttributesCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, CreateInstanceDelegate createInstance)
            {
                this.CountAttribute = countAttribute;
                this.IndexAttribute = indexAttribute;
                this.createInstance = createInstance;
            }

            public IDriverAttribute CountAttribute { get; }

            public IDriverAttribute IndexAttribute { get; }

            /// <summary>
            /// Follows the count's value: the instances that exist are kept, missing ones are created with the
            /// next indexes, and those past the count go.
            /// </summary>
            public IReadOnlyList<IRepeatedAttributeGroup> Instances
            {
                get
                {
                    int count = Convert.ToInt32(this.CountAttribute.Value, CultureInfo.InvariantCulture);
                    while (this.instances.Count < count)
                    {
                        this.instances.Add(this.createInstance(this, this.instances.Count));
                    }

                    this.instances.RemoveRange(count, this.instances.Count - count);
                    return this.instances;
                }
            }
        }
    }

    /// <summary>
    /// Creates the instances of repeated collections.
    /// </summary>
    public static class RepeatedAttributeGroupFactory
    {
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(
            List<IDriverAttribute> attributes,
            List<IRepeatedAttributesCollection> collections) =>
            new RepeatedAttributeGroup(attributes, collections);

        private sealed class RepeatedAttributeGroup : IRepeatedAttributeGroup
        {
            public RepeatedAttributeGroup(List<IDriverAttribute> attributes, List<IRepeatedAttributesCollection> collections)
            {
                this.Attributes = attributes;
                this.Collections = collections;
            }

            public IReadOnlyList<IDriverAttribute> Attributes { get; }

            public IReadOnlyList<IRepeatedAttributesCollection> Collections { get; }
        }
    }
}
