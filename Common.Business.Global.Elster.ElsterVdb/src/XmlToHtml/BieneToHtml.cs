using System.CodeDom.Compiler;
using System.Xml.Xsl;
using Common.Business.Global.Elster.Common;

namespace Common.Business.Global.Elster.ElsterVdb.XmlToHtml
{
    /// <summary>
    /// handles the selection of the correct payload element and transformation into HTML
    /// </summary>
    public class BieneToHtml : ConverterBase
    {
        /// <summary>
        /// the XSL file used to create the HTML
        /// </summary>
        protected override string XslResourceName => "Styles.BIENE_Stylesheet.xsl";

        /// <summary>
        /// Fixed base name handed to ConverterBase for HTML produced with the BIENE stylesheet
        /// above.
        /// </summary>
        protected override string HtmlFileBase => "Steuerkonto";
    }
}
