// Stand-in for the framework's RFmx checkers: visibility of an attribute, its units and its range.
namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Numerics;
    using InstrumentFramework.RFSigAn;

    /// <summary>
    /// Always shown.
    /// </summary>
    public sealed class DefaultStateChecker : IStateChecker
    {
        public bool IsVisible(IEnumerable<IDriverAttribute> attributes) => true;
    }

    /// <summary>
    /// Shown while the attribute with the tag is off, or while it is on when visibleWhileOn is true.
    /// </summary>
    public class AutoAttributeBasedVisibilityStateChecker : IStateChecker
    {
        private readonly string tag;
        private readonly bool visibleWhileOn;

        public AutoAttributeBasedVisibilityStateChecker(string tag, bool visibleWhileOn = false)
        {
            this.tag = tag;
            this.visibleWhileOn = visibleWhileOn;
        }

        public bool IsVisible(IEnumerable<IDriverAttribute> attributes) =>
            AttributeUtility.IsOn(attributes, this.tag) == this.visibleWhileOn;
    }

    /// <summary>
    /// Shown while the attribute with the tag (the measurement's enabled one) is on.
    /// </summary>
    public sealed class MeasurementResultStateChecker : AutoAttributeBasedVisibilityStateChecker
    {
        public MeasurementResultStateChecker(string tag)
            : base(tag, true)
        {
        }
    }

    /// <summary>
    /// Shown while the acquisition length mode with the tag is off.
    /// </summary>
    public sealed class AcquisitionLengthModeStateChecker : AutoAttributeBasedVisibilityStateChecker
    {
        public AcquisitionLengthModeStateChecker(string tag)
            : base(tag)
        {
        }
    }

    /// <summary>
    /// Shown while all of its checkers show.
    /// </summary>
    public sealed class VisibilityStateChecker : IStateChecker
    {
        private readonly List<IStateChecker> stateCheckers;

        public VisibilityStateChecker(List<IStateChecker> stateCheckers)
        {
            this.stateCheckers = stateCheckers;
        }

        public bool IsVisible(IEnumerable<IDriverAttribute> attributes) =>
            this.stateCheckers.All(stateChecker => stateChecker.IsVisible(attributes));
    }

    /// <summary>
    /// Shown while both the measurement's enabled attribute and its traces' enabled attribute are on.
    /// </summary>
    public sealed class MeasurementTraceStateChecker : IStateChecker
    {
        private readonly string measurementEnabledTag;
        private readonly string traceEnabledTag;

        public MeasurementTraceStateChecker(string measurementEnabledTag, string traceEnabledTag)
        {
            this.measurementEnabledTag = measurementEnabledTag;
            this.traceEnabledTag = traceEnabledTag;
        }

        public bool IsVisible(IEnumerable<IDriverAttribute> attributes) =>
            AttributeUtility.IsOn(attributes, this.measurementEnabledTag) && AttributeUtility.IsOn(attributes, this.traceEnabledTag);
    }

    /// <summary>
    /// Gives an attribute's units, against the attributes that the host holds.
    /// </summary>
    public interface IUnitsChecker
    {
        Units GetUnits(IEnumerable<IDriverAttribute> attributes);
    }

    /// <summary>
    /// Always its one unit.
    /// </summary>
    public class DefaultMetricUnitsChecker : IUnitsChecker
    {
        private readonly Units units;

        public DefaultMetricUnitsChecker(Units units)
        {
            this.units = units;
        }

        public Units GetUnits(IEnumerable<IDriverAttribute> attributes) => this.units;
    }

    /// <summary>
    /// Always its one unit, for an integer.
    /// </summary>
    public sealed class DefaultIntegerUnitsChecker : DefaultMetricUnitsChecker
    {
        public DefaultIntegerUnitsChecker(Units units)
            : base(units)
        {
        }
    }

    /// <summary>
    /// Percent while the EVM unit setting with the tag is 0, dB while it is 1.
    /// </summary>
    public sealed class EVMUnitsChecker : IUnitsChecker
    {
        private readonly string evmUnitTag;

        public EVMUnitsChecker(string evmUnitTag)
        {
            this.evmUnitTag = evmUnitTag;
        }

        public Units GetUnits(IEnumerable<IDriverAttribute> attributes) =>
            Convert.ToInt64(AttributeUtility.GetAttributeFromTag(attributes, this.evmUnitTag).Value, CultureInfo.InvariantCulture) == 1
                ? Units.Decibels
                : Units.Percent;
    }

    /// <summary>
    /// Checks a value that is set on an attribute, and gives the value to keep.
    /// </summary>
    public interface IRangeChecker
    {
        object Check(string displayName, object value);
    }

    /// <summary>
    /// Refuses a number outside its bounds.
    /// </summary>
    public abstract class BoundsRangeChecker<T> : IRangeChecker
        where T : INumber<T>
    {
        private readonly T minimum;
        private readonly T maximum;

        protected BoundsRangeChecker(T minimum, T maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        public object Check(string displayName, object value)
        {
            T number = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            if (number < this.minimum || number > this.maximum)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(value),
                    number,
                    string.Format(CultureInfo.InvariantCulture, "{0} must be from {1} to {2}.", displayName, this.minimum, this.maximum));
            }

            return number;
        }
    }

    /// <summary>
    /// Refuses a double outside its bounds.
    /// </summary>
    public sealed class DefaultDoubleRangeChecker : BoundsRangeChecker<double>
    {
        public DefaultDoubleRangeChecker(double minimum, double maximum)
            : base(minimum, maximum)
        {
        }
    }

    /// <summary>
    /// Refuses an integer outside its bounds.
    /// </summary>
    public sealed class DefaultIntegerRangeChecker : BoundsRangeChecker<long>
    {
        public DefaultIntegerRangeChecker(long minimum, long maximum)
            : base(minimum, maximum)
        {
        }
    }

    /// <summary>
    /// Coerces an integer into its bounds.
    /// </summary>
    public sealed class Range : IRangeChecker
    {
        private readonly long minimum;
        private readonly long maximum;

        public Range(long minimum, long maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        public object Check(string displayName, object value) =>
            Math.Clamp(Convert.ToInt64(value, CultureInfo.InvariantCulture), this.minimum, this.maximum);
    }
}
