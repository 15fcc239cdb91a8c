/*
 * Supplies a string-length cap as an extension method and a TraceSource shared across this
 * assembly, named after the executing assembly's simple name.
 */
using System;
using System.Reflection;
using Dorrinex.Diagnostics;
using Serilog.Sinks.File;

namespace Common.Business.Global.Elster.ElsterVdb {
    internal static class Static {
        internal static string TruncateLongString(this string str, int maxLength) {
            return str.Substring(0, Math.Min(str.Length, maxLength));
        }

        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
