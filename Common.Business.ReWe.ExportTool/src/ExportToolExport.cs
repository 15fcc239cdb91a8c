#region Using Directives
using System.Text;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Shared settings of the export files.
    /// </summary>
    public static class ExportToolExport
    {
        /// <summary>
        /// UTF-8 without byte order mark.
        /// </summary>
        public static readonly Encoding UTF8WITHOUTBOM = new UTF8Encoding(false);

        /// <summary>
        /// Puts a text field in double quotes and doubles the quotes inside, so separators and
        /// line breaks in the text stay inside the field; null gives an empty field.
        /// </summary>
        public static string PrepareStringForCSVOutput(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
