using System;

namespace CmfrtLnk
{
    static class Program
    {
        /// <summary>
        /// Started by the host program with no arguments and no window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new ClassCmfrtLnkAppl().run();
        }
    }
}
