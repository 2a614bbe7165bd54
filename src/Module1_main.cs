/*
 * Static constructor runs init_globals first; Main returns main(args) as exit code.
 */
using System;

internal partial class Module1
{
    static Module1()
    {
        init_globals();
    }

    [STAThread]
    internal static int Main(string[] args)
    {
        return main(args);
    }
}
