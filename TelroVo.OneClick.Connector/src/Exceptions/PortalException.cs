using System;

namespace TelroVo.OneClick.Connector.Exceptions
{
    /// <summary>Sign-in with the portal failed or was cancelled.</summary>
    public class PortalException : Exception
    {
        public PortalException(string message) : base(message)
        {
        }
    }
}
