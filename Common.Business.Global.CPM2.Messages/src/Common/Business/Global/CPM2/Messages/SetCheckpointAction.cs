/*
 * Sends a SetCheckpointCommand that carries the Checkpoints list for one client. Callers fill
 * Checkpoints before the action runs. ExecuteCore checks the list and the required properties, and
 * GetSetCheckpointCommand maps each local Checkpoint to a protobuf checkpoint, adding a header, an
 * application id and a client id. Marker files in a fixed folder can write the command as XML or
 * end the action before upload. Otherwise the command goes to a temp file and is uploaded with a
 * MessageDescription, and the finally block removes the temp file.
 */
using Common.Foundation.Global.ConnectSDN;
using Common.Foundation.SDNFileUpload;
using ProtoBuf;
using RConnect.Definitions;
using System;
using System.Collections.Generic;
using System.IO;
using eldetec.cpm.api.proto3;
using System.Xml.Serialization;
using CheckpointType = eldetec.cpm.api.proto3.CheckpointType;

namespace Common.Business.Global.CPM2.Messages
{
    public class SetCheckpointAction : SchedulerAction
    {
        private readonly string _actionName = "SetCheckpointCommand";
        protected override string ActionName
        {
            get
            {
                return _actionName;
            }
        }
        /// <summary>
        /// Must be filled before ExecuteCore runs, because a null or empty list makes it throw. It
        /// starts as an empty list, so a new action never holds null.
        /// </summary>
        public List<Checkpoint> Checkpoints { get; set; } = new List<Checkpoint>();
        protected override void ExecuteCore(IBOLibrary library)
        {
            string filename = string.Empty;
            try
            {
                SendDataOverPortal = true;
                IsCpm2Message = true;
                if (Checkpoints == null || Checkpoints.Count == 0)
                    throw new ArgumentException("Es wurden keine Checkpoints übergeben.");
                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out ActionProperty apTenantId))
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.TenantId}\" fehlt.");
                // MandantId is optional. A missing or unparsable value leaves 0, which below means
                // the message gets no client number.
                int mandantNr = 0;
                if (TryGetProperty(ActionPropertyName.MandantId.ToString(), out ActionProperty apMandantNr))
                    _ = int.TryParse(apMandantNr.Value, out mandantNr);
                if (!TryGetProperty(ActionPropertyName.MandantOrgId.ToString(), out ActionProperty apMandantOrgId))
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.MandantOrgId}\" fehlt.");
                // MandantOrgId is required and must be a GUID. Its string form becomes the
                // command's ClientId.
                if (!Guid.TryParse(apMandantOrgId.Value, out Guid clientId))
                    throw new ArithmeticException($"Fehler bei der Konvertierung der {ActionPropertyName.MandantOrgId} \"{apMandantOrgId.Value}\" zu einer GUID");
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out ActionProperty apOperationId);
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out ActionProperty apOperationTags);

                SetCheckpointCommand cmd = GetSetCheckpointCommand(library, apTenantId, apOperationId, apOperationTags, clientId);
                if (cmd == null)
                    return;

                // These diagnostics run only when marker files exist. Any error while writing the
                // XML is caught and ignored, so it cannot stop the upload.
                try
                {
                    if (File.Exists(@"c:\temp\CPM_Messages\WriteCommandsToFile.info"))
                    {
                        string filenameXml = @"c:\temp\CPM_Messages\SetCheckpoint.xml";
                        
                        // FileMode.Create overwrites the XML file on every run, so it keeps only
                        // the latest command.
                        using (FileStream xmlStream = new FileStream(filenameXml, FileMode.Create))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SetCheckpointCommand));
                            serializer.Serialize(xmlStream, cmd);
                        }
                    }
                    // When this marker exists, the action returns before any temp file is made, so
                    // nothing is uploaded.
                    if (File.Exists(@"c:\temp\CPM_Messages\NoFileUpload.txt"))
                        return;
                }
                catch
                {}

                filename = Path.GetTempFileName();
                using (FileStream stream = File.OpenWrite(filename))
                {
                    Serializer.Serialize(stream, cmd);
                    stream.Close();
                }

                MessageDescription msg = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msg == null)
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");
                msg.Description = _actionName;
                // ClientNo stays 0 unless MandantId is non-zero. For example, MandantId "42" gives
                // the description "SetCheckpointCommand für Mandant Nr. 42" and ClientNo 42.
                msg.ClientNo = 0;
                if (mandantNr != 0)
                {
                    msg.Description += $" für Mandant Nr. {mandantNr}";
                    msg.ClientNo = (uint)mandantNr;
                }
                msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, apOperationId);
                if (!UploadFile(filename, msg))
                    throw new ApplicationException($"Fehler beim Upload der Datei '{filename}' zu DORRINEX Online.", Exception);
            }
            finally
            {
                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        public SetCheckpointCommand GetSetCheckpointCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, Guid clientId)
        {
            // The application id is one of two fixed values, chosen by whether the library runs as
            // the hosted implementation.
            string appId = library.SourceType == Implementierung.Implementierung_Hosted ? "<hosted-application-id>" : "<application-id>";

            SetCheckpointCommand cmd = new SetCheckpointCommand
            { 
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName),
                ApplicationId = new Uuid{ Value = appId},
                ClientId = new Uuid{ Value = clientId.ToString()}
            };


            // Each local checkpoint becomes one protobuf checkpoint, in list order.
            foreach (var item in Checkpoints)
            {

                // Erledigt fills both Done and CheckpointStatus, and Stichtag is sent as
                // ModificationDate. SendTime comes from DateTime.Now in local time, read again for
                // each checkpoint. Any Type other than Claim maps to Confirm.
                eldetec.cpm.api.proto3.Checkpoint checkpoint = new eldetec.cpm.api.proto3.Checkpoint
                {
                    CheckpointId = new Uuid{ Value = item.GUID},
                    Done = item.Erledigt,
                    ModificationDate = FillCommandHelper.DateTimeToCPMDate(item.Stichtag),
                    CheckpointStatus = item.Erledigt,
                    DetailedInfo = item.DetailedInfo,
                    SendTime = FillCommandHelper.DateTimeToCPMDateTime(DateTime.Now),
                    CheckpointType = item.Type == Checkpoint.CheckpointType.Claim? CheckpointType.Claim : CheckpointType.Confirm,
                    DetailedStatus = item.DetailedStatus,
                    Comment = item.Comment

                };
                // SenderId is set only when GUIDSender is non-empty, so its empty default leaves
                // SenderId unset.
                if (!string.IsNullOrEmpty(item.GUIDSender))
                {
                    checkpoint.SenderId = new Uuid { Value = item.GUIDSender };
                }


                cmd.Checkpoints.Add(checkpoint);
            }

            return cmd;
        }

        /// <summary>
        /// Holds the input for one checkpoint. GUID and GUIDSender are copied into Uuid values as
        /// strings, without being parsed.
        /// </summary>
        public class Checkpoint
        {
            /// <summary>
            /// Confirm is 0, so a checkpoint whose Type is never set is a Confirm.
            /// </summary>
            public enum CheckpointType
            {
                Confirm = 0,
                Claim
            }
            public string GUID { get; set; }
            public string GUIDSender { get; set; } = string.Empty;
            public DateTime Stichtag { get; set; }
            public bool Erledigt { get; set; }
            public string DetailedInfo { get; set; }
            public string Comment { get; set; }
            public CheckpointType Type { get; set; }
            public string DetailedStatus { get; set; }

        }
    }
}
