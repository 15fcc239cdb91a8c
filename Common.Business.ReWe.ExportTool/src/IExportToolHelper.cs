#region Using Directives
using System.Collections.Generic;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Reads the evaluations to export from a configuration file; one helper per connection type.
    /// </summary>
    public interface IExportToolHelper
    {
        List<BWAConfig> ReadBwaInfoParams(string configFile);
    }
}
