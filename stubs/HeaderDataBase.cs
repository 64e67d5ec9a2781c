// Stand-in for the host program's library: only the members that the reader uses.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SimplyScanner.Logic
{
    public abstract class HeaderDataBase : BaseData
    {
        #region Properties

        public HeaderAddr Addr { get; protected set; }

        public HeaderAddr DelvAddr { get; protected set; }

        public DateTime? Date { get; private set; }

        public string InvNum { get; private set; }

        public string CompanyAfm { get; private set; }

        public string DeliveryAfm { get; private set; }

        #endregion

        #region Methods

        protected abstract string GetDatePrefix();

        protected abstract void FindAddresses();

        protected abstract (string companyAfm, string deliveryAfm) FindAfms();

        protected abstract string FindInvNum();

        /// <summary>
        /// The issue date is the first dd/MM/yyyy after the date prefix.
        /// </summary>
        public override void Process(BaseData b = null)
        {
            base.Process(b);

            string text = string.Join("\n", lines);
            int at = text.IndexOf(GetDatePrefix(), StringComparison.Ordinal);
            if (at >= 0)
            {
                Match m = new Regex(@"\b\d{2}/\d{2}/\d{4}\b").Match(text, at);
                if (m.Success && DateTime.TryParseExact(m.Value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
                    Date = d;
            }

            FindAddresses();
            (CompanyAfm, DeliveryAfm) = FindAfms();
            InvNum = FindInvNum();
        }

        #endregion
    }
}
