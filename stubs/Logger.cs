// Stand-in for the maker's framework TortaVia.Logger: the platform's logger, writing to standard error.
using System;

namespace TortaVia.Logger
{
    /// <summary>
    /// Writes what it is given to standard error.
    /// </summary>
    public sealed class ConsoleLogger
    {
        public void Error(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }
}
