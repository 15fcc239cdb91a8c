using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;

namespace Common.Business.Global.Elster.ElsterVdb.XmlToHtml
{
    /// <summary>
    /// Basisklasse für XML-zu-HTML-Transformationen mittels XSL.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Diese abstrakte Klasse stellt die gemeinsame Basis für alle konkreten
    /// Konverter dar, die XML-Dokumente in HTML umwandeln. Sie kapselt:
    /// </para>
    /// <list type="bullet">
    /// <item><description>Laden und Kompilieren der XSL-Transformation</description></item>
    /// <item><description>XML-Parsing mit .NET-basierter XDocument-API</description></item>
    /// <item><description>Ausführung der Transformation mit konfigurierbaren Einstellungen</description></item>
    /// <item><description>Fehlerbehandlung und Tracing</description></item>
    /// </list>
    /// 
    /// <para>
    /// <strong>Unterklassen:</strong> Konkrete Implementierungen dieser Klasse
    /// definieren spezifische XSL-Ressourcennamen und HTML-Dateinamen.
    /// </para>
    /// </remarks>
    public abstract class ConverterBase
    {
        /// <summary>
        /// Konvertiert einen XML-String mittels der entsprechenden XSL-Transformation in HTML.
        /// </summary>
        /// <param name="xmlContent">
        /// Der vollständige XML-Inhalt als String, der konvertiert werden soll.
        /// Muss ein gültiges und vollständiges XML-Dokument sein.
        /// </param>
        /// <returns>
        /// Der vollständige HTML-Inhalt als String, der aus der XSL-Transformation resultiert.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Wird ausgelöst wenn <paramref name="xmlContent"/> null, leer oder nur Whitespace ist.
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// Wird ausgelöst wenn die eingebettete XSL-Ressource nicht gefunden wird.
        /// </exception>
        /// <exception cref="XsltException">
        /// Wird ausgelöst wenn die XSL nicht kompiliert werden kann oder die Transformation fehlschlägt.
        /// </exception>
        /// <exception cref="XmlException">
        /// Wird ausgelöst wenn das XML nicht geparst werden kann.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Wird bei allen übrigen Fehlern ausgelöst, z.B. bei einem leeren Ergebnis.
        /// Die Exception enthält detaillierte Fehlerinformationen im Message und InnerException.
        /// </exception>
        /// <remarks>
        /// <para>
        /// <strong>Ablauf:</strong>
        /// </para>
        /// <list type="number">
        /// <item><description>Validierung der Eingabe (null/empty checks)</description></item>
        /// <item><description>Trace-Logging startet für Debugging und Performance-Monitoring</description></item>
        /// <item><description>XSL-Resource aus dem Assembly laden</description></item>
        /// <item><description>XSL-Compilation mit Fehlerbehandlung durchführen</description></item>
        /// <item><description>XML aus String parsen mit Validierung</description></item>
        /// <item><description>XSL-Transformation ausführen mit Ausgabe-Stream</description></item>
        /// <item><description>Ergebniss zu String konvertieren (UTF-8)</description></item>
        /// <item><description>Ressourcen im finally-Block aufräumen</description></item>
        /// </list>
        /// 
        /// <para>
        /// <strong>Performance-Hinweis:</strong> Die Kompilierung der XSL ist teuer und wird
        /// bei jedem Aufruf neu durchgeführt.
        /// </para>
        /// </remarks>
        /// <seealso cref="TransformXmlToHtmlBytes"/>
        public string TransformXmlToHtml(string xmlContent)
        {
            // Input-Validierung
            if (string.IsNullOrWhiteSpace(xmlContent))
            {
                // Also thrown for empty or whitespace-only input, not only for null, so callers
                // cannot tell the cases apart by exception type.
                throw new ArgumentNullException(nameof(xmlContent), "XML-Inhalt darf nicht null oder leer sein.");
            }

            Stream xslStream = null;
            XmlReader xslReader = null;
            MemoryStream resultStream = null;
            XmlWriter xmlWriter = null;
            XmlReader xmlReader = null;

            try
            {
                Static.Trace.TraceInformation("TransformXmlToHtml gestartet");

                // XSL-Resource laden
                var assembly = Assembly.GetExecutingAssembly();
                // The resource name is the assembly name, a dot and XslResourceName; for an
                // assembly named A and a value of "Xsl.Steuer.xsl" the stream looked up is
                // "A.Xsl.Steuer.xsl".
                var resourceName = assembly.GetName().Name + "." + this.XslResourceName;
                
                Static.Trace.TraceInformation($"Lade XSL-Resource: {resourceName}");
                
                xslStream = assembly.GetManifestResourceStream(resourceName);
                if (xslStream == null)
                {
                    var availableResources = assembly.GetManifestResourceNames();
                    string allResources = string.Join(", ", availableResources);
                    Static.Trace.TraceInformation($"XSL-Resource '{resourceName}' nicht gefunden. Verfügbare Ressourcen: {allResources}");
                    // The message lists every embedded resource name so a mistyped XslResourceName
                    // can be matched against what the assembly really contains.
                    throw new FileNotFoundException($"Eingebettete Resource '{resourceName}' wurde nicht gefunden. Verfügbare Ressourcen: {allResources}");
                }
                
                Static.Trace.TraceInformation("XSL-Resource erfolgreich geladen");

                // XSLT-Transformation kompilieren (Best Practice: in try mit spezifischer Fehlerbehandlung)
                var xsltTransform = new XslCompiledTransform();
                try
                {
                    var readerSettings = new XmlReaderSettings
                    {
                        DtdProcessing = DtdProcessing.Parse,
                        XmlResolver = null,
                        CloseInput = false
                    };
                    xslReader = XmlReader.Create(xslStream, readerSettings);
                    // TrustedXslt enables the document() function and embedded script blocks in
                    // the style sheet; this is acceptable only because the style sheet comes from
                    // the program's own embedded resources and never from the input.
                    xsltTransform.Load(xslReader, XsltSettings.TrustedXslt, null);
                    
                    Static.Trace.TraceInformation("XSL-Transformation erfolgreich kompiliert");
                }
                catch (XsltException xsltEx)
                {
                    Static.Trace.TraceInformation($"XSLT-Kompilierungsfehler: {xsltEx.Message}");
                    Static.Trace.TraceInformation($"Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition}");
                    // The exception is rebuilt with the line and position folded into the message,
                    // so the outer catch for XsltException passes it on unchanged instead of
                    // wrapping it.
                    throw new XsltException($"Fehler beim Kompilieren der XSL-Transformation: {xsltEx.Message} " +
                        $"(Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition})", xsltEx);
                }
                catch (Exception xslEx)
                {
                    // Any non-XSLT failure while loading, such as an XmlException from a malformed
                    // embedded resource, becomes an InvalidOperationException here; it therefore
                    // does not reach the caller as an XmlException.
                    Static.Trace.TraceInformation($"Unerwarteter Fehler beim Laden der XSL: {xslEx.Message}");
                    throw new InvalidOperationException("Fehler beim Laden der XSL-Transformation", xslEx);
                }

                // XML-Writer-Settings konfigurieren
                var xmlWriterSettings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    ConformanceLevel = ConformanceLevel.Fragment,
                    CloseOutput = false,
                    Indent = true,
                    Encoding = new UTF8Encoding(false)
                };

                // XML aus String parsen
                XElement xmlElement;
                try
                {
                    // XElement.Parse drops the XML declaration and any content outside the root
                    // element, so the style sheet sees only the root element's subtree.
                    xmlElement = XElement.Parse(xmlContent);
                    Static.Trace.TraceInformation("XML-Inhalt erfolgreich geparst");
                }
                catch (XmlException xmlEx)
                {
                    Static.Trace.TraceInformation($"XML-Parse-Fehler: {xmlEx.Message}");
                    Static.Trace.TraceInformation($"Zeile: {xmlEx.LineNumber}, Position: {xmlEx.LinePosition}");
                    // Rethrown as XmlException so the outer catch passes it on; the position
                    // refers to the caller's xmlContent, not the style sheet.
                    throw new XmlException($"Ungültiger XML-Inhalt: {xmlEx.Message} " +
                        $"(Zeile: {xmlEx.LineNumber}, Position: {xmlEx.LinePosition})", xmlEx);
                }
                catch (Exception parseEx)
                {
                    Static.Trace.TraceInformation($"Fehler beim Parsen des XML-Inhalts: {parseEx.Message}");
                    throw new InvalidOperationException("Fehler beim Parsen des XML-Inhalts", parseEx);
                }

                // MemoryStream und Writer für Transformation vorbereiten
                resultStream = new MemoryStream();
                try
                {
                    // The writer's encoding only decides which bytes land in resultStream; since
                    // OmitXmlDeclaration is set, no encoding declaration is written into the
                    // output.
                    xmlWriter = XmlWriter.Create(resultStream, xmlWriterSettings);
                    xmlReader = xmlElement.CreateReader();

                    Static.Trace.TraceInformation("Starte XSL-Transformation");
                    
                    // Transformation ausführen
                    xsltTransform.Transform(xmlReader, xmlWriter);
                    
                    // Sicherstellen, dass alle Daten geschrieben werden
                    xmlWriter.Flush();
                    
                    Static.Trace.TraceInformation("XSL-Transformation erfolgreich abgeschlossen");
                }
                catch (XsltException xsltEx)
                {
                    Static.Trace.TraceInformation($"XSLT-Transformationsfehler: {xsltEx.Message}");
                    Static.Trace.TraceInformation($"Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition}");
                    throw new XsltException($"Fehler bei der XSL-Transformation: {xsltEx.Message} " +
                        $"(Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition})", xsltEx);
                }
                catch (Exception transformEx)
                {
                    Static.Trace.TraceInformation($"Unerwarteter Fehler während der Transformation: {transformEx.Message}");
                    throw new InvalidOperationException("Fehler während der XSL-Transformation", transformEx);
                }

                // Ergebnis zu String konvertieren
                try
                {
                    // ToArray works on the stream even after it was disposed, but here it runs
                    // before the finally block anyway; the bytes are decoded with UTF-8 to match
                    // the writer's Encoding setting.
                    var resultBytes = resultStream.ToArray();
                    // The writer's encoding emits no byte order mark, so the string starts with
                    // the HTML itself.
                    var result = Encoding.UTF8.GetString(resultBytes);
                    
                    // Output consisting only of whitespace counts as empty, for example a style
                    // sheet that matched no template with content.
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        Static.Trace.TraceInformation("Transformation lieferte leeres Ergebnis");
                        throw new InvalidOperationException("Die XSL-Transformation lieferte ein leeres Ergebnis.");
                    }
                    
                    Static.Trace.TraceInformation($"HTML-Ergebnis generiert: {resultBytes.Length} Bytes");
                    return result;
                }
                catch (Exception resultEx)
                {
                    // This catch also wraps the empty-result InvalidOperationException thrown just
                    // above, so callers see it as the InnerException of another
                    // InvalidOperationException.
                    Static.Trace.TraceInformation($"Fehler beim Konvertieren des Ergebnisses: {resultEx.Message}");
                    throw new InvalidOperationException("Fehler beim Konvertieren des Transformationsergebnisses", resultEx);
                }
            }
            catch (ArgumentNullException)
            {
                // ArgumentNullException sofort weitergeben - Client-Code sollte dies unterscheiden
                throw;
            }
            catch (FileNotFoundException)
            {
                // FileNotFound weitergeben
                throw;
            }
            catch (XmlException)
            {
                // XML-Fehler weitergeben
                throw;
            }
            catch (XsltException)
            {
                // XSLT-Fehler weitergeben
                throw;
            }
            catch (Exception ex)
            {
                // Reached only by exceptions that are none of the four types rethrown above, such
                // as the InvalidOperationException wrappers, which get wrapped a second time here.
                Static.Trace.TraceInformation($"Unerwarteter Fehler in TransformXmlToHtml: {ex.Message}");
                Static.Trace.TraceInformation($"Stack Trace: {ex.StackTrace}");
                throw new InvalidOperationException(
                    $"Unerwarteter Fehler bei der XML-zu-HTML-Transformation: {ex.Message}", ex);
            }
            finally
            {
                // Ressourcen IMMER aufräumen (Best Practice)
                xmlReader?.Dispose();
                // Disposing the writer flushes again, but CloseOutput is false, so resultStream
                // still needs its own Dispose on the next line.
                xmlWriter?.Dispose();
                resultStream?.Dispose();
                xslReader?.Dispose();
                // xslStream is disposed last, after the reader created on top of it, because
                // CloseInput false leaves its lifetime to this method.
                xslStream?.Dispose();
                
                Static.Trace.TraceInformation("TransformXmlToHtml abgeschlossen - Ressourcen freigegeben");
            }
        }

        /// <summary>
        /// Konvertiert einen XML-String mittels der entsprechenden XSL-Transformation
        /// in ein HTML-Byte-Array mit einem angegebenen Encoding.
        /// </summary>
        /// <param name="xmlContent">
        /// Der vollständige XML-Inhalt als String, der konvertiert werden soll.
        /// Muss ein gültiges und vollständiges XML-Dokument sein.
        /// </param>
        /// <param name="encoding">
        /// Das Encoding für die Ausgabe.
        /// Bestimmt die Byte-Codierung des HTML-Outputs.
        /// </param>
        /// <returns>
        /// Der vollständige HTML-Inhalt als Byte-Array. Inklusive aller Bytes wie sie
        /// für die Transformation mit dem angegebenen Encoding aufgelöst sind.
        /// </returns>
        public byte[] TransformXmlToHtmlBytes(string xmlContent, Encoding encoding)
        {
            // Input-Validierung
            if (string.IsNullOrWhiteSpace(xmlContent))
            {
                throw new ArgumentNullException(nameof(xmlContent), "XML-Inhalt darf nicht null oder leer sein.");
            }

            if (encoding == null)
            {
                throw new ArgumentNullException(nameof(encoding), "Encoding darf nicht null sein.");
            }

            Stream xslStream = null;
            XmlReader xslReader = null;
            MemoryStream resultStream = null;
            XmlWriter xmlWriter = null;
            XmlReader xmlReader = null;

            try
            {
                // The trace messages reuse the TransformXmlToHtml name, so log entries from both
                // methods look the same.
                Static.Trace.TraceInformation("TransformXmlToHtml gestartet");

                // XSL-Resource laden
                var assembly = Assembly.GetExecutingAssembly();
                var resourceName = assembly.GetName().Name + "." + this.XslResourceName;

                Static.Trace.TraceInformation($"Lade XSL-Resource: {resourceName}");

                xslStream = assembly.GetManifestResourceStream(resourceName);
                if (xslStream == null)
                {
                    var availableResources = assembly.GetManifestResourceNames();
                    string allResources = string.Join(", ", availableResources);
                    Static.Trace.TraceInformation($"XSL-Resource '{resourceName}' nicht gefunden. Verfügbare Ressourcen: {allResources}");
                    throw new FileNotFoundException($"Eingebettete Resource '{resourceName}' wurde nicht gefunden. Verfügbare Ressourcen: {allResources}");
                }

                Static.Trace.TraceInformation("XSL-Resource erfolgreich geladen");

                // XSLT-Transformation kompilieren (Best Practice: in try mit spezifischer Fehlerbehandlung)
                var xsltTransform = new XslCompiledTransform();
                try
                {
                    var readerSettings = new XmlReaderSettings
                    {
                        DtdProcessing = DtdProcessing.Parse,
                        XmlResolver = null,
                        CloseInput = false
                    };
                    xslReader = XmlReader.Create(xslStream, readerSettings);
                    // TrustedXslt enables document() and script blocks; the style sheet is always
                    // read from the embedded resources, never from the caller's input.
                    xsltTransform.Load(xslReader, XsltSettings.TrustedXslt, null);

                    Static.Trace.TraceInformation("XSL-Transformation erfolgreich kompiliert");
                }
                catch (XsltException xsltEx)
                {
                    Static.Trace.TraceInformation($"XSLT-Kompilierungsfehler: {xsltEx.Message}");
                    Static.Trace.TraceInformation($"Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition}");
                    throw new XsltException($"Fehler beim Kompilieren der XSL-Transformation: {xsltEx.Message} " +
                        $"(Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition})", xsltEx);
                }
                catch (Exception xslEx)
                {
                    Static.Trace.TraceInformation($"Unerwarteter Fehler beim Laden der XSL: {xslEx.Message}");
                    throw new InvalidOperationException("Fehler beim Laden der XSL-Transformation", xslEx);
                }

                // XML-Writer-Settings konfigurieren
                var xmlWriterSettings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    ConformanceLevel = ConformanceLevel.Fragment,
                    CloseOutput = false,
                    Indent = true,
                    Encoding = encoding
                };

                // XML aus String parsen
                XElement xmlElement;
                try
                {
                    xmlElement = XElement.Parse(xmlContent);
                    Static.Trace.TraceInformation("XML-Inhalt erfolgreich geparst");
                }
                catch (XmlException xmlEx)
                {
                    Static.Trace.TraceInformation($"XML-Parse-Fehler: {xmlEx.Message}");
                    Static.Trace.TraceInformation($"Zeile: {xmlEx.LineNumber}, Position: {xmlEx.LinePosition}");
                    throw new XmlException($"Ungültiger XML-Inhalt: {xmlEx.Message} " +
                        $"(Zeile: {xmlEx.LineNumber}, Position: {xmlEx.LinePosition})", xmlEx);
                }
                catch (Exception parseEx)
                {
                    Static.Trace.TraceInformation($"Fehler beim Parsen des XML-Inhalts: {parseEx.Message}");
                    throw new InvalidOperationException("Fehler beim Parsen des XML-Inhalts", parseEx);
                }

                // MemoryStream und Writer für Transformation vorbereiten
                resultStream = new MemoryStream();
                try
                {
                    xmlWriter = XmlWriter.Create(resultStream, xmlWriterSettings);
                    xmlReader = xmlElement.CreateReader();

                    Static.Trace.TraceInformation("Starte XSL-Transformation");

                    // Transformation ausführen
                    xsltTransform.Transform(xmlReader, xmlWriter);

                    // Sicherstellen, dass alle Daten geschrieben werden
                    xmlWriter.Flush();

                    Static.Trace.TraceInformation("XSL-Transformation erfolgreich abgeschlossen");
                }
                catch (XsltException xsltEx)
                {
                    Static.Trace.TraceInformation($"XSLT-Transformationsfehler: {xsltEx.Message}");
                    Static.Trace.TraceInformation($"Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition}");
                    throw new XsltException($"Fehler bei der XSL-Transformation: {xsltEx.Message} " +
                        $"(Zeile: {xsltEx.LineNumber}, Position: {xsltEx.LinePosition})", xsltEx);
                }
                catch (Exception transformEx)
                {
                    Static.Trace.TraceInformation($"Unerwarteter Fehler während der Transformation: {transformEx.Message}");
                    throw new InvalidOperationException("Fehler während der XSL-Transformation", transformEx);
                }

                // The bytes may begin with the encoding's byte order mark, if the encoding emits
                // one, because the writer was created over a stream with that encoding.
                return resultStream.ToArray();
            }
            catch (ArgumentNullException)
            {
                // ArgumentNullException sofort weitergeben - Client-Code sollte dies unterscheiden
                throw;
            }
            catch (FileNotFoundException)
            {
                // FileNotFound weitergeben
                throw;
            }
            catch (XmlException)
            {
                // XML-Fehler weitergeben
                throw;
            }
            catch (XsltException)
            {
                // XSLT-Fehler weitergeben
                throw;
            }
            catch (Exception ex)
            {
                Static.Trace.TraceInformation($"Unerwarteter Fehler in TransformXmlToHtml: {ex.Message}");
                Static.Trace.TraceInformation($"Stack Trace: {ex.StackTrace}");
                throw new InvalidOperationException(
                    $"Unerwarteter Fehler bei der XML-zu-HTML-Transformation: {ex.Message}", ex);
            }
            finally
            {
                // Ressourcen IMMER aufräumen (Best Practice)
                xmlReader?.Dispose();
                xmlWriter?.Dispose();
                resultStream?.Dispose();
                xslReader?.Dispose();
                xslStream?.Dispose();

                Static.Trace.TraceInformation("TransformXmlToHtml abgeschlossen - Ressourcen freigegeben");
            }
        }

        /// <summary>
        /// Gibt den Ressourcen-Namen der XSL-Datei zurück, relativ zum Assembly-Namen.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Dieser Ressourcen-Name wird verwendet, um die eingebettete XSL-Datei
        /// aus dem Assembly zu laden. Der vollständige Name ergibt sich aus
        /// Assembly-Name + "." + diesem Wert.
        /// </para>
        /// </remarks>
        protected abstract string XslResourceName { get; }

        /// <summary>
        /// Gibt die HTML-Basis-Datei zurück (Html-Content).
        /// </summary>
        /// <remarks>
        /// <para>
        /// Diese Property muss von abgeleiteten Klassen implementiert werden.
        /// Sie definiert den Dateinamen der HTML-Ausgabedatei für diesen spezifischen Konverter-Typ.
        /// </para>
        /// </remarks>
        protected abstract string HtmlFileBase { get; }
    }
}
