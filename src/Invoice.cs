/*
 * Sets up the invoice processor for this layout by giving InvoiceBase its header, footer, line and
 * packet types, each reporting Method1.
 */
using System.Collections.Generic;
using SimplyScanner.Logic;

namespace com.bratanix
{
    public sealed class Invoice : InvoiceBase
    {
        #region Construction

        /// <summary>
        /// Without an argument, the base receives a null encoding.
        /// </summary>
        public Invoice() : base(null)
        { }

        public Invoice(string encoding) : base(encoding)
        { }

        #endregion

        #region Properties

        protected override Method Method
        {
            get { return Method.Method1; }
        }

        #endregion

        #region Methods

        public override LineDataBase GetLineData(string line)
        {
            // Each raw line is trimmed before it is wrapped as LineData.
            return new LineData(line.Trim());
        }

        public override PacketBase GetPacket(LineDataBase result)
        {
            return new Packet(result);
        }

        protected override void MakeChildren()
        {
            Header = new HeaderData();
            // Starts with an empty packet list.
            Packets = new List<PacketBase>();
            Footer = new FooterData();
        }

        #endregion
    }
}
