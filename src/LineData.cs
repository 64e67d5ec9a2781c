/*
 * Recognises an item's first line when it begins with a code of six or more digits followed by a
 * space and then a dash or more whitespace, stores the first word as the code and clears the error
 * flag.
 */
using System.Text.RegularExpressions;
using SimplyScanner.Logic;

namespace com.bratanix
{
    internal sealed class LineData : LineDataBase
    {
        #region Properties

        public override Method Method
        {
            get { return Method.Method1; }
        }

        #endregion

        #region Construction

        const string pattern = @"^\s*(\d{6,})\s[–—\s]";

        public LineData(string line) : base(line)
        {
            if (Regex.Match(line, pattern, RegexOptions.IgnoreCase).Success)
            {
                code = words[0];
                error = false;
            }
        }

        #endregion
    }
}
