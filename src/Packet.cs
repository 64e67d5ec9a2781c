/*
 * Turns one item's lines into its fields: priced lines ending in the euro sign give six numbers
 * read from the right, and the other tokens after the item code form the description. Numbers are
 * parsed with Greek culture, where the comma is the decimal separator.
 */
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using SimplyScanner.Logic;

namespace com.bratanix
{
    internal sealed class Packet : PacketBase
    {
        #region Construction

        public Packet(LineDataBase result) : base(result)
        { }

        #endregion

        #region Methods

        public override void Process()
        {
            string[] tokens;
            int splen,
                st;
            CultureInfo el = CultureInfo.GetCultureInfo("el-GR");
            NumberStyles ns = NumberStyles.Number;
            List<string> descriptionParts = new List<string>();

            foreach (string l in lines)
            {
                string ln = l.Trim();
                tokens = ln.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                splen = tokens.Length;

                // On the code line, the code and an optional dash token are skipped; a line
                // holding only the code is ignored.
                if (ln.StartsWith(Data.code))
                {
                    if (tokens.Length < 2)
                        continue;

                    if (tokens[1] == "—" || tokens[1] == "–" || tokens[1] == "-")
                        st = 2;
                    else st = 1;
                }
                else st = 0;

                // Priced lines need at least seven tokens, and the last token is dropped before
                // reading. For "123456 – Widget A 10,00 2 20,00 24% 4,80 24,80 €" this gives
                // pricevat 10,00, quantity 2, finalvalue 20,00, vatperc 24, vat 4,80 and
                // finalvaluevat 24,80, and "Widget A" goes to the description.
                if (ln.EndsWith("€"))
                {
                    if (splen < 7)
                        continue;

                    tokens = tokens.Take(splen -= 1).ToArray();

                    // Parsing stops at the first failure and keeps the fields already set; the
                    // description words are added only when all six numbers parse.
                    if (decimal.TryParse(tokens[splen - 1], ns, el, out var d))
                    {
                        Data.finalvaluevat = d;                        
                        if (decimal.TryParse(tokens[splen - 2], ns, el, out d))
                        {
                            Data.vat = d;
                            if (decimal.TryParse(tokens[splen - 4], ns, el, out d))
                            {
                                Data.finalvalue = d;
                                if (decimal.TryParse(tokens[splen - 5], ns, el, out d))
                                {
                                    Data.quantity = d;
                                    if (decimal.TryParse(tokens[splen - 6], ns, el, out d))
                                    {
                                        Data.pricevat = d;
                                        if (decimal.TryParse(tokens[splen - 3].Replace("%", string.Empty), ns, el, out d))
                                        {
                                            Data.vatperc = d;
                                            for (int i = st; i < splen - 6; i++)
                                            {
                                                descriptionParts.Add(tokens[i]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = st; i < splen; i++)
                    {
                        descriptionParts.Add(tokens[i]);
                    }
                }
            }
            // Description parts from all lines are joined with single spaces.
            Data.description = string.Join(" ", descriptionParts);
        }

        #endregion
    }
}
