// Stand-in for the host program's library: only the members that the reader uses.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SimplyScanner.Logic
{
    /// <summary>
    /// Base of the header and the footer: the invoice's text lines and the fields of its
    /// ~~~ESEND~~~ block.
    /// </summary>
    public abstract class BaseData
    {
        public List<string> lines = new List<string>();

        /// <summary>
        /// The `;`-separated fields of the ESEND block, or null when the text has none.
        /// </summary>
        protected string[] LineE;

        /// <summary>
        /// The ESEND block writes its amounts with a decimal point.
        /// </summary>
        protected CultureInfo ecult = CultureInfo.InvariantCulture;

        public abstract Method Method { get; }

        protected virtual string GetEPattern()
        {
            return "~~~ESEND~~~(.*?)~~~ESEND~~~";
        }

        public virtual void Process(BaseData b = null)
        {
            if (b != null)
                lines = b.lines;

            Match m = Regex.Match(string.Join("\n", lines), GetEPattern());
            LineE = m.Success ? m.Groups[1].Value.Split(';') : null;
        }
    }
}
