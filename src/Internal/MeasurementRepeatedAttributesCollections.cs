/*
 * Defines the user-adjustable custom gate settings for DSSS modulation accuracy as a repeated
 * attribute collection. A gate count attribute and a gate index attribute are paired with
 * CreateGateInstance, which the collection factory receives as the callback that builds one gate.
 * Each gate is a group holding a start time and a stop time attribute, addressed by the gate's
 * index, with no nested collections.
 */
#pragma warning disable CA2211
#pragma warning disable UA0168
#pragma warning disable UA0178
namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    using System.Collections.Generic;
    using InstrumentFramework;
    using RFmx.RFSigAn;
    using InstrumentFramework.RFSigAn;
    
    internal static class MeasurementRepeatedAttributesCollections
    {
        /// <summary>
        /// Shared by every attribute built in this class, so the count, index and per-gate times
        /// all appear in one folder.
        /// </summary>
        private const string GateMeasurementFolder = "DSSSModAcc Gate Configurations";
        
        /// <summary>
        /// Returns a list holding exactly one collection, the custom gates.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateRepeatedAttributesCollections()
        {
            DefaultStateChecker stateChecker = new DefaultStateChecker();
            List<IRepeatedAttributesCollection> repeatedAttributesCollections = new List<IRepeatedAttributesCollection>();
            // Integer count attribute with default 0 and range 0 to 100, read and written on
            // access; it is handed to the collection factory as the collection's count.
            IRFmxAttribute gateCount = AttributeFactory.CreateIntegerCoercibleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.UpdateOnAccess, 10498068, new Dictionary<string, int>() {
                        {
                            "WLANSignal", 
                            0}}, true, false, "Number of Custom Gates", AttributeTag.AdvancedSetting.ToString(), GateMeasurementFolder, stateChecker, 0L, new DefaultMetricUnitsChecker(Units.None), new Range(0L, 100L), true);

            // The gate index enum lists only the value 0 shown as "0", with default 0.
            repeatedAttributesCollections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(gateCount, AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.UpdateOnConfigure, 0, new Dictionary<string, int>() {
                                    {
                                        "WLANSignal", 
                                        0}}, false, false, "Gate Index", AttributeTag.DataRepeatedCapability.ToString(), GateMeasurementFolder, stateChecker, new Dictionary<long, string>() {
                                    {
                                        0L, 
                                        "0"}}, 0L, true, false), CreateGateInstance));
            return repeatedAttributesCollections;
        }
        
        /// <summary>
        /// Builds the group for one index. The parent argument is not used, and the empty
        /// sub-collection list means gates never contain further repeated attributes.
        /// </summary>
        public static IRepeatedAttributeGroup CreateGateInstance(IRepeatedAttributesCollection parent, int index)
        {
            List<IDriverAttribute> driverAttributes = CreateGateAttributes(index);
            List<IRepeatedAttributesCollection> subRepeatedCollections = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(driverAttributes, subRepeatedCollections);
        }
        
        /// <summary>
        /// Each selector pairs WLANSignal 0 with DSSSModAccGate set to the index, so gate 2 yields
        /// {WLANSignal: 0, DSSSModAccGate: 2}.
        /// </summary>
        private static List<IDriverAttribute> CreateGateAttributes(int index)
        {
            DefaultStateChecker stateChecker = new DefaultStateChecker();
            List<IDriverAttribute> driverAttributes = new List<IDriverAttribute>();
            // Start time defaults to 0 s; the range checker accepts any double, including negative
            // values.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.UpdateOnAccess, 10498069, new Dictionary<string, int>() {
                            {
                                "WLANSignal", 
                                0},
                            {
                                "DSSSModAccGate", 
                                index}}, true, false, "Gate Start Time", AttributeTag.GateStartTime.ToString(), GateMeasurementFolder, stateChecker, 0.0, new DefaultMetricUnitsChecker(Units.Seconds), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new SecondsFormatter(), true));
            // Stop time defaults to 0.00001 s (10 µs), so a new gate spans 0 to 10 µs; nothing
            // here checks that stop follows start.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.UpdateOnAccess, 10498070, new Dictionary<string, int>() {
                            {
                                "WLANSignal", 
                                0},
                            {
                                "DSSSModAccGate", 
                                index}}, true, false, "Gate Stop Time", AttributeTag.GateStopTime.ToString(), GateMeasurementFolder, stateChecker, 0.00001, new DefaultMetricUnitsChecker(Units.Seconds), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new SecondsFormatter(), true));
            return driverAttributes;
        }
    }
}
