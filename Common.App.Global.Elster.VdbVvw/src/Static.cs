/*
 * Provides one shared trace source, named after this assembly's simple name.
 */
using System.Reflection;
using Dorrinex.Diagnostics;

namespace Common.App.Global.Elster.VdbVvw
{
    internal static class Static
    {
        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
