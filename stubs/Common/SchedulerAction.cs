// Stand-in for Common.Foundation.SDNFileUpload (outside code): the base class of the scheduler
// actions and their named properties. UploadFile stands in for the SDN portal upload: it stores
// the file together with its MessageDescription in the outbox folder named by the environment
// variable SDN_OUTBOX.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Common.Foundation.Global.ConnectSDN;
using RConnect.Definitions;

namespace Common.Foundation.SDNFileUpload
{
    /// <summary>Ein benannter Wert einer Aktion: ein Einzelwert oder eine Liste von Werten.</summary>
    public partial class ActionProperty
    {
        public enum ValueType { SINGLE, LIST }

        public ActionProperty(string name, string value)
        {
            Name = name;
            Value = value;
            Values = new List<string> { value };
            Type = ValueType.SINGLE;
        }

        public ActionProperty(string name, IEnumerable<string> values)
        {
            Name = name;
            Values = values.ToList();
            Value = Values.FirstOrDefault() ?? "";
            Type = ValueType.LIST;
        }

        public string Name { get; }
        public string Value { get; }
        public List<string> Values { get; }
        public ValueType Type { get; }
    }

    /// <summary>
    /// Basis der Scheduler-Aktionen: der Host setzt die Properties und ruft Execute auf.
    /// </summary>
    public abstract partial class SchedulerAction
    {
        /// <summary>Umgebungsvariable mit dem Ausgangsordner, der das Portal vertritt.</summary>
        public const string OutboxVariable = "SDN_OUTBOX";

        private readonly Dictionary<string, ActionProperty> _properties = new Dictionary<string, ActionProperty>(StringComparer.OrdinalIgnoreCase);

        protected abstract string ActionName { get; }

        protected abstract void ExecuteCore(IBOLibrary library);

        public bool SendDataOverPortal { get; set; }

        public bool IsCpm2Message { get; set; }

        /// <summary>Der letzte Fehler der Aktion (Upload oder Ausführung).</summary>
        public Exception Exception { get; protected set; }

        /// <summary>Die mit LogError geschriebenen Fehlerzeilen.</summary>
        public List<string> ErrorLog { get; } = new List<string>();

        public void SetProperty(string name, string value)
        {
            _properties[name] = new ActionProperty(name, value);
        }

        public void SetProperty(string name, IEnumerable<string> values)
        {
            _properties[name] = new ActionProperty(name, values);
        }

        /// <summary>Nimmt eine Property weg, etwa bevor dieselbe Aktion für einen anderen Auftrag läuft.</summary>
        public void RemoveProperty(string name)
        {
            _properties.Remove(name);
        }

        protected bool TryGetProperty(string name, out ActionProperty property)
        {
            return _properties.TryGetValue(name, out property);
        }

        /// <summary>
        /// Führt die Aktion aus; ein Fehler wird in Exception abgelegt und mit false gemeldet.
        /// </summary>
        public bool Execute(IBOLibrary library)
        {
            Exception = null;
            try
            {
                ExecuteCore(library);
                return true;
            }
            catch (Exception ex)
            {
                Exception = ex;
                return false;
            }
        }

        protected void LogError(string message, Exception ex)
        {
            string line = message + (ex == null ? "" : ex.Message);
            ErrorLog.Add(line);
            Trace.TraceError(ActionName + ": " + line);
        }

        protected MessageDescription CreateMessageDescription(string actionName, string recipient, string domain, string domainId)
        {
            return new MessageDescription
            {
                ActionName = actionName,
                Recipient = recipient,
                Domain = domain,
                DomainId = domainId,
                messageId = Guid.NewGuid(),
                Created = DateTime.Now
            };
        }

        /// <summary>
        /// Legt die Datei als &lt;Aktion&gt;_&lt;messageId&gt;.bin mit ihrer Beschreibung (.xml) im
        /// Ausgangsordner ab.
        /// </summary>
        protected bool UploadFile(string fileName, MessageDescription description)
        {
            try
            {
                string outbox = Environment.GetEnvironmentVariable(OutboxVariable);
                if (string.IsNullOrEmpty(outbox))
                    throw new InvalidOperationException("Kein Ausgangsordner eingestellt (" + OutboxVariable + ").");
                Directory.CreateDirectory(outbox);

                description.SendDataOverPortal = SendDataOverPortal;
                description.IsCpm2Message = IsCpm2Message;
                string baseName = Path.Combine(outbox, description.ActionName + "_" + description.messageId.ToString("N"));
                description.FileName = Path.GetFileName(baseName + ".bin");
                File.Copy(fileName, baseName + ".bin", true);
                using (var stream = File.Create(baseName + ".xml"))
                    new XmlSerializer(typeof(MessageDescription)).Serialize(stream, description);
                return true;
            }
            catch (Exception ex)
            {
                Exception = ex;
                return false;
            }
        }
    }
}
