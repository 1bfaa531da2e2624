// Stand-in for the instrument framework's shared enumerations: attribute access, update behavior and units.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// How an attribute is reached: the settings are configured, the results are read from the analyzer.
    /// </summary>
    public enum AttributeAccess
    {
        Configuration,
        ReadWrite,
        Read,
        ReadOnly
    }

    /// <summary>
    /// When the host sends or reads an attribute's value.
    /// </summary>
    public enum UpdateBehavior
    {
        None,
        UpdatedOnCommit,
        UpdateOnAccess,
        UpdateOnConfigure,
        CoerceValueAfterSet,
        Fetch
    }

    /// <summary>
    /// The unit of an attribute's value; several names stand for one unit.
    /// </summary>
    public enum Units
    {
        None,
        Second,
        Seconds = Second,
        Sample,
        Hertz,
        PartsPerMillion,
        Decibels,
        DecibelMilliwatts,
        DBm = DecibelMilliwatts,
        Degrees,
        Percent,
        Octets
    }
}
