/*
 * Plain data holder for a set of decimal amounts, three totals, an overall total, a screen date
 * and a refresh flag. It derives from the model base, but its auto-properties raise no change
 * notifications and never set IsDirty.
 */
using Bank_Common;
using System;

namespace Bank_Models
{
    public class clsVerschilM : clsCommonModelPropertiesBase
    {
        #region "Properties"
        public decimal ZBPO { get; set; }
        public decimal ZAXA { get; set; }
        public decimal ZKBC { get; set; }
        public decimal ZMC { get; set; }
        public decimal SKBC { get; set; }
        public decimal SAXA { get; set; }
        public decimal LTOP { get; set; }
        public decimal LAG { get; set; }
        public decimal LCRE { get; set; }
        public decimal ELOT { get; set; }
        public decimal EFF1 { get; set; }
        public decimal EFF2 { get; set; }
        public decimal BPA { get; set; }
        /// <summary>
        /// The totals are plain settable values; nothing here computes them from the individual
        /// amounts.
        /// </summary>
        public decimal TotSpaar { get; set; }
        public decimal TotZicht { get; set; }
        public decimal TotEff { get; set; }
        public decimal TotAlgemeen { get; set; }
        public DateTime DatumScherm { get; set; }
        public bool Vernieuwen { get; set; }
        #endregion
    }
}
