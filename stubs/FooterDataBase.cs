// Stand-in for the host program's library: only the members that the reader uses.
namespace SimplyScanner.Logic
{
    public abstract class FooterDataBase : BaseData
    {
        public decimal NetValue { get; protected set; }

        public decimal Vat { get; protected set; }

        public decimal GrandTotal { get; protected set; }

        protected abstract void FindNetValue();

        public override void Process(BaseData b = null)
        {
            base.Process(b);
            FindNetValue();
        }
    }
}
