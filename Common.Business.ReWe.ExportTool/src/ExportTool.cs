/*
 * Keeps the tool's argument array and passes it to ArgsHelper and ExportToolFileUpload on
 * construction. It also offers a static helper that builds random output file names, which
 * BWAExport uses for each CSV file.
 */
#region Using Directives
using System;
using System.IO;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    public class ExportTool
    {
        #region PrivateMembers

        ExportToolFileUpload _exportToolFileUpload;

        ArgsHelper _argsHelper;
        string[] _args;
        #endregion

        public ExportTool(string[] args)
        {
            Static.Trace.TraceInformation("Entering Common.Business.ReWe.ExportTool ExportTool(string[] args)");
            _args = args;
            _argsHelper = new ArgsHelper(_args);

            _exportToolFileUpload = new ExportToolFileUpload(_args);
        }

        /// <summary>
        /// Splits a single semicolon-separated string into the argument array. The chained
        /// constructor runs first, so an empty string becomes one empty argument before it is
        /// rejected.
        /// </summary>
        public ExportTool(string args) : this(args.Split(new char[] { ';' }))
        {
            Static.Trace.TraceInformation("Entering Common.Business.ReWe.ExportTool ExportTool(string args)");
            if (string.IsNullOrEmpty(args))
            {
                throw new System.ArgumentException(string.Format("args is not valid: args={0}", args), nameof(args));
            }
        }

        /// <summary>
        /// Example: folder "out", pattern "bwa" and extension "csv" with a random name such as
        /// k3x9q2ab.p1z give out\bwa_k3x9q2ab.csv, because ChangeExtension replaces the random
        /// extension. An empty folder falls back to the temp path.
        /// </summary>
        public static string GetFileNameWithPatternAndExtension(string filePath, string pattern, string fileExtension)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = System.IO.Path.GetTempPath();
            }

            string filePathName;

            string tempFileName = Path.GetRandomFileName();
            if (string.IsNullOrEmpty(pattern))
            {
                filePathName = Path.Combine(filePath, tempFileName);
            }
            else
            {
                filePathName = Path.Combine(filePath, pattern + "_" + tempFileName);
            }

            if (!string.IsNullOrEmpty(fileExtension))
            {
                filePathName = Path.ChangeExtension(filePathName, fileExtension);
            }

            return filePathName;
        }
    }
}
