// Stand-in for the host program's library: only the members that the reader uses.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SimplyScanner.Logic
{
    public abstract class InvoiceBase
    {
        private readonly string encoding;

        protected InvoiceBase(string encoding)
        {
            this.encoding = encoding;
        }

        public HeaderDataBase Header { get; protected set; }

        public List<PacketBase> Packets { get; protected set; }

        public FooterDataBase Footer { get; protected set; }

        protected abstract Method Method { get; }

        public abstract LineDataBase GetLineData(string line);

        public abstract PacketBase GetPacket(LineDataBase result);

        protected abstract void MakeChildren();

        /// <summary>
        /// Reads the invoice text in the reader's encoding (UTF-8 when none is named) and runs it
        /// through the reader's parsers.
        /// </summary>
        public void Read(string path)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            string[] text = File.ReadAllLines(path, encoding == null ? Encoding.UTF8 : Encoding.GetEncoding(encoding));

            MakeChildren();
            Header.lines.AddRange(text);

            // An item runs from its item line up to a blank line or the next item line.
            PacketBase packet = null;
            foreach (string line in text)
            {
                LineDataBase data = GetLineData(line);
                if (!data.error)
                {
                    packet = GetPacket(data);
                    Packets.Add(packet);
                }
                else if (line.Trim() == string.Empty)
                    packet = null;
                packet?.lines.Add(line);
            }

            Header.Process();
            Footer.Process(Header);
            foreach (PacketBase p in Packets)
                p.Process();
        }
    }
}
