#region Using Directives
using System;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Upload of the exported files; holds the arguments the export tool was started with.
    /// </summary>
    public class ExportToolFileUpload
    {
        private readonly string[] _args;

        public ExportToolFileUpload(string[] args)
        {
            _args = args ?? new string[0];
        }
    }
}
