/*
 * Extracts this layout's header details: the two tax identifiers and the invoice number come from
 * the LineE fields, and the billing and delivery addresses come from the raw text lines. Address
 * parsing collects the block of lines after a start marker and splits each line into two columns.
 * It sorts each column into billing or delivery by its position against the delivery heading, then
 * maps each list with enough entries to a HeaderAddr.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using SimplyScanner.Logic;

namespace com.bratanix
{
    internal sealed class HeaderData : HeaderDataBase
    {
        #region Properties

        public override Method Method
        {
            get { return Method.Method1; }
        }

        #endregion

        #region Methods

        protected override string GetDatePrefix()
        {
            return Properties.Resources.PREFIX;
        }

        protected override void FindAddresses()
        {
            int dlvstart = 0;
            // Marker checks ignore case and diacritics under Greek culture rules.
            CompareInfo cic = CultureInfo.GetCultureInfo("el-GR").CompareInfo;
            bool inAddresses = false;
            List<string> addressLines = new List<string>();
            // Splits a line at its first gap of two or more spaces into a left and a right column;
            // a line with a single column does not match and is dropped.
            Regex columnRegex = new Regex(@"^\s*([\S ,.]+?)\s{2,}([\S ,.]+)$", RegexOptions.IgnoreCase);

            for (int r = 0; r < this.lines.Count; r++)
            {
                string line = this.lines[r].Trim();

                if (cic.IsPrefix(line, Properties.Resources.START, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace))
                {
                    inAddresses = true;
                    // The offset is measured in the untrimmed line so it can be compared with
                    // column indexes found later; it is -1 when the heading is missing.
                    dlvstart = cic.IndexOf(this.lines[r], Properties.Resources.DLVSTART, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
                }
                else if (inAddresses)
                {
                    // Blank or END lines are skipped until an address line has been collected;
                    // after that, they end the block.
                    if (line == string.Empty || cic.IsPrefix(line, Properties.Resources.END, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace))
                    {
                        if (addressLines.Count > 0)
                            break;
                        else continue;
                    }
                    else addressLines.Add(this.lines[r].TrimEnd());
                }
            }

            Match columnMatch;
            List<string>[] outers = { new List<string>(), new List<string>() };
            for (int p = 0; p < addressLines.Count; p++)
            {
                columnMatch = columnRegex.Match(addressLines[p]);
                
                if (columnMatch.Success && columnMatch.Groups.Count > 2)
                {
                    string[] columns = { columnMatch.Groups[1].Value, columnMatch.Groups[columnMatch.Groups.Count - 1].Value };

                    for (int o2 = 0; o2 < columns.Length; o2++)
                    {
                        if (!columns[o2].StartsWith(Properties.Resources.AFM) && columns[o2].Trim() != string.Empty)
                        {
                            int outer;
                            // If the right column starts before the heading, both columns go to
                            // billing; if the left column starts at or past it, both go to
                            // delivery; otherwise left is billing and right is delivery. With
                            // dlvstart at -1, every column goes to delivery.
                            if (columnMatch.Groups[columnMatch.Groups.Count - 1].Index < dlvstart)
                                outer = 0;
                            else if (columnMatch.Groups[1].Index >= dlvstart)
                                outer = 1;
                            else outer = o2;
                            outers[outer].Add(columns[o2]);
                        }
                    }
                }
            }

            for (int o = 0; o < 2; o++)
            {
                // Entries are read from both ends: company first, receiver second, any middle
                // lines as other data, then street, then zip and city, with country last.
                if (outers[o].Count >= 5)
                {
                    HeaderAddr ad = new HeaderAddr();

                    ad.country = outers[o][outers[o].Count - 1];
                    ad.company = outers[o][0];
                    ad.receiver = outers[o][1];

                    var zipCity = outers[o][outers[o].Count - 2].Trim();
                    var streetLine = outers[o][outers[o].Count - 3].Trim();
                    StringBuilder otherdata = new StringBuilder();
                    Match m, m2;

                    for (int o4 = 2; o4 < outers[o].Count - 3; o4++)
                    {
                        if (o4 != 2)
                            otherdata.Append(", ");
                        otherdata.Append(outers[o][o4].Trim());
                    }
                    ad.otherdata = otherdata.ToString().Trim();

                    // The zip is five digits or split as 2+3 or 3+2, with the space removed, so
                    // "123 45 Athens" gives zip 12345 and city Athens.
                    Regex r0 = new Regex(@"^\s*(?:\d{5}|\d{2} \d{3}|\d{3} \d{2})\b", RegexOptions.IgnoreCase);
                    m = r0.Match(zipCity);
                    if (m.Success)
                    {
                        ad.zip = m.Value.Replace(" ", string.Empty);
                        ad.city = zipCity.Substring(m.Index + m.Length).Trim();
                    }
                    else ad.city = zipCity;
                    // Matches a trailing house number of up to four digits with an optional one-
                    // or two-letter suffix, so "Main Street 12A" gives number 12A and street Main
                    // Street.
                    Regex r = new Regex(@"\b\d{1,4}(?: ?\p{L}{1,2})?$", RegexOptions.IgnoreCase);
                    m2 = r.Match(streetLine);
                    if (m2.Success)
                    {
                        ad.no = m2.Value;
                        ad.street = streetLine.Remove(m2.Index).Trim();
                    }
                    else ad.street = streetLine;
                    // A list with fewer than five entries leaves its address unset.
                    if (o == 0)
                        Addr = ad;
                    else DelvAddr = ad;
                }
            }
        }

        protected override (string companyAfm, string deliveryAfm) FindAfms()
        {
            // With fewer than two fields, both identifiers come back empty.
            if (LineE != null && LineE.Length > 1)
                return (LineE[0], LineE[1]);
            return (string.Empty, string.Empty);
        }

        protected override string FindInvNum()
        {
            const int invNumIndex = 10;
            // Field 10 is used when present; otherwise the first line matching the labelled number
            // phrase, with accented or plain vowels, supplies the digits, and the result is empty
            // if no line matches.
            if (LineE != null && LineE.Length > invNumIndex)
                return LineE[invNumIndex];

            Regex r = new Regex(@"Αριθμ[όο]ς\s+Παραστατικο[ύυ]\s+(\b\d+\b)", RegexOptions.IgnoreCase);
            Match invMatch;
            for (int l = 0; l < lines.Count; l++)
            {
                invMatch = r.Match(lines[l]);
                if (invMatch.Success && invMatch.Groups.Count > 1)
                    return invMatch.Groups[1].Value;
            }
            return string.Empty;
        }

        #endregion
    }
}
