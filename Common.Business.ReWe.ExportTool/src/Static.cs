using System.Diagnostics;
using System.Reflection;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// The shared trace source of the export tool, named after the assembly.
    /// </summary>
    static class Static
    {
        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
