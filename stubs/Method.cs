// Stand-in for the host program's library: only the members that the reader uses.
namespace SimplyScanner.Logic
{
    public enum Method
    {
        Method1
    }
}
