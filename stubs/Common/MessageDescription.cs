// Stand-in for Common.Foundation.Global.ConnectSDN.MessageDescription (outside code): the
// description that travels with a file uploaded over the SDN portal.
using System;

namespace Common.Foundation.Global.ConnectSDN
{
    public partial class MessageDescription
    {
        public string ActionName { get; set; }
        public string Recipient { get; set; }
        public string Domain { get; set; }
        public string DomainId { get; set; }
        public string Description { get; set; }
        public uint ClientNo { get; set; }
        public Guid messageId { get; set; }
        public DateTime Created { get; set; }
        public string FileName { get; set; }
        public bool SendDataOverPortal { get; set; }
        public bool IsCpm2Message { get; set; }
    }
}
