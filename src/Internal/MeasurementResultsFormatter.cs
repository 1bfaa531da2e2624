/*
 * Sorts the DSSS ModAcc scalar results into four labelled sections for the results panel. Each
 * static tag array lists one section's tags, and GetResultGroupings turns them into strings keyed
 * by the localized labels for EVM, impairments, PPDU info and power.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Wlan.Resources;

namespace NationalInstruments.InstrumentFramework.RFmx.Wlan.DSSSModAcc.Internal
{
    /// <summary>
    /// Provides methods and properties that allow drivers to format attribute values in the InstrumentStudio measurement panel.
    /// </summary>
    internal class MeasurementResultsFormatter : BaseMeasurementResultsFormatter
    {
        #region Attribute Tag Arrays

        /// <summary>
        /// RMS EVM mean plus the two peak EVM tags carrying the 2016 suffix.
        /// </summary>
        private static readonly AttributeTag[] EVMAttributeTags =
        {
            AttributeTag.DSSSModAccRmsEvmMean,
            AttributeTag.DSSSModAccPeakEvmMeanMean2016,
            AttributeTag.DSSSModAccPeakEvmMaximum2016,
        };

        private static readonly AttributeTag[] ImpairmentsAttributeTags =
        {
            AttributeTag.DSSSModAccIqOriginOffsetMean,
            AttributeTag.DSSSModAccIqGainImbalanceMean,
            AttributeTag.DSSSModAccIqQuadratureErrorMean,
        };

        /// <summary>
        /// Preamble type is the only PPDU info entry.
        /// </summary>
        private static readonly AttributeTag[] PPDUInfoAttributeTags =
        {
            AttributeTag.DSSSModAccPreambleType,
        };

        private static readonly AttributeTag[] PowerAttributeTags =
        {
            AttributeTag.DSSSModAccPpduAveragePowerMean,
            AttributeTag.DSSSModAccPpduPeakPowerMaximum,
        };

        #endregion

        /// <inheritdoc />
        public MeasurementResultsFormatter()
            : base()
        {
        }

        /// <inheritdoc />
        public override IReadOnlyDictionary<string, IEnumerable<string>> GetResultGroupings()
        {
            // A new dictionary is built on each call; each tag becomes its enum name via ToString,
            // and ToArray materializes every section, so callers get fixed string arrays rather
            // than deferred queries.
            return new Dictionary<string, IEnumerable<string>>
            {
                { Strings.EVMLabel, EVMAttributeTags.Select(attribute => attribute.ToString()).ToArray() },
                { Strings.ImpairmentsLabel, ImpairmentsAttributeTags.Select(attribute => attribute.ToString()).ToArray() },
                { Strings.PPDUInfoLabel, PPDUInfoAttributeTags.Select(attribute => attribute.ToString()).ToArray() },
                { Strings.PowerLabel, PowerAttributeTags.Select(attribute => attribute.ToString()).ToArray() },
            };
        }
    }
}
