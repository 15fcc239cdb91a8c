#region Using Directives
using System;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Holds the arguments the export tool was started with.
    /// </summary>
    public class ArgsHelper
    {
        private readonly string[] _args;

        public ArgsHelper(string[] args)
        {
            _args = args ?? new string[0];
        }
    }
}
