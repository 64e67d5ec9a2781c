// Stand-in for the host program's library: only the members that the reader uses.
using System.Collections.Generic;

namespace SimplyScanner.Logic
{
    /// <summary>
    /// One item: its item line and the lines that go on from it.
    /// </summary>
    public abstract class PacketBase
    {
        public LineDataBase Data { get; }

        public List<string> lines = new List<string>();

        protected PacketBase(LineDataBase result)
        {
            Data = result;
        }

        public abstract void Process();
    }
}
