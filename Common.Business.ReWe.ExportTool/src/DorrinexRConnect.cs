/*
 * Wraps a lazily opened library connection, using the user name and password passed to the
 * constructor. The first read of Connector connects with the detected connection type, and Dispose
 * closes and releases that connection. BWAExport's string Start creates one, locks it, and
 * disposes it in its finally block.
 */
#region Using Directives
using System;

using Dorrinex.Definitions;
using Dorrinex.Definitions.WinForms;
using RConnect.Definitions;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    public class DorrinexRConnect : IDisposable
    {
        #region PrivateMembers
        private string _bbsUser;
        private string _bbsPw;
        private IBOLibrary _connector;
        #endregion

        #region Properties

        /// <summary>
        /// Connects on first access only; later reads return the same instance until Dispose clears
        /// it. The connection type is detected at that first access.
        /// </summary>
        public IBOLibrary Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = ResourceConnection.ConnectToLibrary(ConnectionType, _bbsUser, _bbsPw);
                }
                return _connector;
            }
        }

        public static ResourceConnection.ConnectionType ConnectionType
        {
            get
            {
                try
                {
                    ResourceConnection.DetectConnectionType();
                    // Falls back to Dorrinex when detection yields no type or throws, so callers
                    // always get a usable connection type.
                    return ResourceConnection.CurrentConnectionType ?? ResourceConnection.ConnectionType.Dorrinex;
                }
                catch (Exception)
                {
                    return ResourceConnection.ConnectionType.Dorrinex;
                }
            }
        }

        #endregion

        public DorrinexRConnect(string bbsUser, string bbsPw)
        {
            _bbsUser = bbsUser;
            _bbsPw = bbsPw;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Static.Trace.TraceInformation("TORDALIOCustomFibu: Dispose().");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only calls with disposing true touch the connector. It is closed first when still open,
        /// then disposed and cleared, so a later Connector read would connect again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_connector != null)
                {
                    if (_connector.IsOpen())
                    {
                        _connector.Close();
                    }
                    _connector.Dispose();
                    _connector = null;
                }
            }
        }

        #endregion
    }
}
