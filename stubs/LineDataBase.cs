// Stand-in for the host program's library: only the members that the reader uses.
namespace SimplyScanner.Logic
{
    /// <summary>
    /// One text line of the invoice; a subclass clears error when the line starts an item.
    /// </summary>
    public abstract class LineDataBase
    {
        public string[] words;
        public string code, description;
        public bool error = true;
        public decimal pricevat, quantity, finalvalue, vatperc, vat, finalvaluevat;

        protected LineDataBase(string line)
        {
            words = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public abstract Method Method { get; }
    }
}
