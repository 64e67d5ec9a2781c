/*
 * Reads this layout's footer totals from the LineE field array: the grand total from field 20, the
 * VAT total from field 16 and the net value from field 11, parsed with ecult. A total keeps its
 * previous value when its field is missing or does not parse.
 */
using System.Globalization;
using SimplyScanner.Logic;

namespace com.bratanix
{
    internal sealed class FooterData : FooterDataBase
    {
        #region Properties

        public override Method Method
        {
            get { return Method.Method1; }
        }

        #endregion

        #region Methods

        public override void Process(BaseData b = null)
        {
            // Base processing runs first; a null LineE then ends processing with only the base
            // results.
            base.Process(b);

            if (LineE == null)
                return;

            const int GrandTotalIndex = 20;
            const int VatTotalIndex = 16;

            // Process GrandTotal
            if (LineE.Length > GrandTotalIndex &&
                decimal.TryParse(LineE[GrandTotalIndex], NumberStyles.Number, ecult, out var d))
            {
                base.GrandTotal = d;
            }

            // Process VatTotal
            if (LineE.Length > VatTotalIndex &&
                decimal.TryParse(LineE[VatTotalIndex], NumberStyles.Number, ecult, out d))
            {
                base.Vat = d;
            }
        }

        protected override void FindNetValue()
        {
            const int NetValueIndex = 11;

            if (LineE == null || LineE.Length <= NetValueIndex)
                return;

            if (decimal.TryParse(LineE[NetValueIndex], NumberStyles.Number, ecult, out var d))
            {
                base.NetValue = d;
            }
        }

        /// <summary>
        /// The lazy group captures the text between a pair of ~~~ESEND~~~ markers and stops at the
        /// first closing marker.
        /// </summary>
        protected override string GetEPattern()
        {
            return "~~~ESEND~~~(.*?)~~~ESEND~~~";
        }

        #endregion
    }
}
