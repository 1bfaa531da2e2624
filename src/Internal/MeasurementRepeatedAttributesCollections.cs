#pragma warning disable CA2211
#pragma warning disable UA0168
#pragma warning disable UA0178
namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    using System;
    using System.Collections.Generic;
    
    internal static class MeasurementRepeatedAttributesCollections
    {
        /// <summary>
        /// Every gate attribute, and the count and index attributes, are grouped under this folder
        /// name, so renaming it moves all of them together.
        /// </summary>
        private const string GateMeasurementFolder = "DSSSModAcc Gate Configurations";
        
        /// <summary>
        /// Returns a single repeated collection whose instance count is tied to the "Number of
        /// Custom Gates" attribute.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributesCollection> CreateRepeatedAttributesCollections()
        {
            NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultStateChecker stateChecker = new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultStateChecker();
            System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributesCollection> repeatedAttributesCollections = new System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributesCollection>();
            // The gate count is limited to 0 through 100 by the Range, with a default of 0, so no
            // custom gates exist until the count is raised.
            NationalInstruments.InstrumentFramework.RFmx.RFSigAn.IRFmxAttribute gateCount = NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory.CreateIntegerCoercibleAttribute(NationalInstruments.InstrumentFramework.AttributeAccess.ReadWrite, NationalInstruments.InstrumentFramework.UpdateBehavior.UpdateOnAccess, 10498068, new System.Collections.Generic.Dictionary<string, int>() {
                        {
                            "WLANSignal", 
                            0}}, true, false, "Number of Custom Gates", AttributeTag.AdvancedSetting.ToString(), GateMeasurementFolder, stateChecker, 0L, new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultMetricUnitsChecker(NationalInstruments.InstrumentFramework.Units.None), new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.Range(0L, 100L), true);

            // The gate count attribute drives how many gate instances exist; each instance is
            // built by CreateGateInstance with its own index, and the "Gate Index" enum offers
            // only the single entry 0 here.
            repeatedAttributesCollections.Add(NationalInstruments.InstrumentFramework.RFSigAn.RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(gateCount, NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>(NationalInstruments.InstrumentFramework.AttributeAccess.ReadWrite, NationalInstruments.InstrumentFramework.UpdateBehavior.UpdateOnConfigure, 0, new System.Collections.Generic.Dictionary<string, int>() {
                                    {
                                        "WLANSignal", 
                                        0}}, false, false, "Gate Index", AttributeTag.DataRepeatedCapability.ToString(), GateMeasurementFolder, stateChecker, new System.Collections.Generic.Dictionary<long, string>() {
                                    {
                                        0L, 
                                        "0"}}, 0L, true, false), new NationalInstruments.InstrumentFramework.RFSigAn.RepeatedAttributesCollectionFactory.CreateInstanceDelegate(CreateGateInstance)));
            return repeatedAttributesCollections;
        }
        
        /// <summary>
        /// Factory passed as the create-instance delegate for the gate collection; the parent
        /// argument is not used, and each gate has no nested repeated collections, hence the empty
        /// list with capacity 0.
        /// </summary>
        public static NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributeGroup CreateGateInstance(NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributesCollection parent, int index)
        {
            System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute> driverAttributes = CreateGateAttributes(index);
            System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributesCollection> subRepeatedCollections = new System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IRepeatedAttributesCollection>(0);
            return NationalInstruments.InstrumentFramework.RFSigAn.RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(driverAttributes, subRepeatedCollections);
        }
        
        /// <summary>
        /// Builds the start and stop time attributes for one gate; a new list and a new state
        /// checker are created on every call, so gates share no attribute objects.
        /// </summary>
        private static System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute> CreateGateAttributes(int index)
        {
            NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultStateChecker stateChecker = new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultStateChecker();
            System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute> driverAttributes = new System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute>();
            // Each gate attribute is keyed by both the "WLANSignal" selector (fixed at 0) and a
            // "DSSSModAccGate" selector equal to the instance index, which keeps gates with the
            // same attribute identifier apart from one another.
            driverAttributes.Add(NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute(NationalInstruments.InstrumentFramework.AttributeAccess.ReadWrite, NationalInstruments.InstrumentFramework.UpdateBehavior.UpdateOnAccess, 10498069, new System.Collections.Generic.Dictionary<string, int>() {
                            {
                                "WLANSignal", 
                                0},
                            {
                                "DSSSModAccGate", 
                                index}}, true, false, "Gate Start Time", AttributeTag.GateStartTime.ToString(), GateMeasurementFolder, stateChecker, 0.0, new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultMetricUnitsChecker(NationalInstruments.InstrumentFramework.Units.Seconds), new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.SecondsFormatter(), true));
            // Default stop time is 0.00001 s (10 µs) against a start default of 0.0, so a freshly
            // created gate spans a non-empty 10 µs window; neither range checker enforces that
            // stop exceeds start, since both accept any double.
            driverAttributes.Add(NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute(NationalInstruments.InstrumentFramework.AttributeAccess.ReadWrite, NationalInstruments.InstrumentFramework.UpdateBehavior.UpdateOnAccess, 10498070, new System.Collections.Generic.Dictionary<string, int>() {
                            {
                                "WLANSignal", 
                                0},
                            {
                                "DSSSModAccGate", 
                                index}}, true, false, "Gate Stop Time", AttributeTag.GateStopTime.ToString(), GateMeasurementFolder, stateChecker, 0.00001, new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultMetricUnitsChecker(NationalInstruments.InstrumentFramework.Units.Seconds), new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.SecondsFormatter(), true));
            return driverAttributes;
        }
    }
}
