// Stand-in for the framework's RFmx formatters: how a double result or setting is written in the panel.
namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Writes a double; NaN never reaches a formatter.
    /// </summary>
    public interface IDoubleFormatter
    {
        string Format(double value);
    }

    /// <summary>
    /// Writes a value with an SI prefix before its unit's symbol, as in 1 ms or 1.2 kHz.
    /// </summary>
    public abstract class SIPrefixFormatter : IDoubleFormatter
    {
        private const string Prefixes = "pnµm kMGT";
        private readonly string symbol;

        protected SIPrefixFormatter(string symbol)
        {
            this.symbol = symbol;
        }

        public string Format(double value)
        {
            int thousands = value == 0 || double.IsInfinity(value)
                ? 0
                : Math.Clamp((int)Math.Floor(Math.Round(Math.Log10(Math.Abs(value)), 9) / 3), -4, 4);
            double mantissa = Math.Round(value / Math.Pow(1000, thousands), 3);
            string prefix = Prefixes[thousands + 4].ToString().Trim();
            return mantissa.ToString("0.###", CultureInfo.InvariantCulture) + " " + prefix + this.symbol;
        }
    }

    /// <summary>
    /// Writes seconds with an SI prefix.
    /// </summary>
    public sealed class SecondsFormatter : SIPrefixFormatter
    {
        public SecondsFormatter()
            : base("s")
        {
        }
    }

    /// <summary>
    /// Writes hertz with an SI prefix.
    /// </summary>
    public sealed class FrequencyFormatter : SIPrefixFormatter
    {
        public FrequencyFormatter()
            : base("Hz")
        {
        }
    }

    /// <summary>
    /// Writes a value in dB or dBm with two decimals.
    /// </summary>
    public sealed class LogUnitsFormatter : IDoubleFormatter
    {
        public string Format(double value) => value.ToString("F2", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Writes a percentage with two decimals.
    /// </summary>
    public sealed class PercentageFormatter : IDoubleFormatter
    {
        public string Format(double value) => value.ToString("F2", CultureInfo.InvariantCulture);
    }
}
