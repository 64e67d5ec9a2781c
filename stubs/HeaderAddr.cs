// Stand-in for the host program's library: only the members that the reader uses.
namespace SimplyScanner.Logic
{
    public class HeaderAddr
    {
        public string company, receiver, otherdata, street, no, zip, city, country;
    }
}
