/*
 * Reads protobuf request files and extracts what they ask for. ParseFullSyncRequest and
 * ParseChangeVersionRequest store their result in the instance, to be read back through
 * IsFullSync, Subset and Version. The methods for anti-money-laundering, client and employee
 * requests instead return the requested ids as Guids and pass the tenant id out. Each method that
 * reads a file opens and closes it itself.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using eldetec.cpm.api.proto3.requests;

namespace Common.Business.Global.CPM2.Messages
{
    public class RequestParser
    {
        /// <summary>
        /// Holds the subset texts from the last ParseFullSyncRequest. Null or empty means no
        /// subsets were named, which IsFullSync reports as a full sync.
        /// </summary>
        protected List<string> _subset;
        /// <summary>
        /// Set only by ParseChangeVersionRequest and not cleared by the other parse calls; it stays
        /// null until that method runs.
        /// </summary>
        protected int? _version;

        public bool IsFullSync
        {
            get
            {
                return _subset == null || _subset.Count == 0;
            }
        }

        public int? Version 
        { 
            get 
            { 
                return _version; 
            } 
        }

        public IEnumerable<string> Subset
        {
            get
            {
                return _subset;
            }
        }

        public void ParseFullSyncRequest(string filename)
        {
            // Reset first, so a request without Subsets leaves IsFullSync true instead of keeping
            // the previous request's subsets.
            _subset = null;

            using (FileStream fs = File.OpenRead(filename))
            {
                FullSyncRequest fullSyncRequest = Serializer.Deserialize<FullSyncRequest>(fs);
                if (fullSyncRequest != null &&
                    fullSyncRequest.Subsets != null)
                {
                    _subset = new List<string>();
                    // Each subset is stored as its ToString text, in request order.
                    fullSyncRequest.Subsets.ForEach(p => { _subset.Add(p.ToString()); }); 
                }
            }
        }

        public void ParseChangeVersionRequest(string filename)
        {
            _version = 1; // für diese Version gibt es noch kein Feld, es ist immer 1
        }

        public List<Guid> ParseAntiMoneyLaunderingRequest(string filename, out string tenantId)
        {
            List<Guid> result = new List<Guid>();
            tenantId = string.Empty;

            using (FileStream fs = File.OpenRead(filename))
            {
                AntiMoneyLaunderingDataForClientRequest request = Serializer.Deserialize<AntiMoneyLaunderingDataForClientRequest>(fs);
                if (request != null)
                {
                    if (request.Clients != null)
                    {
                        foreach (eldetec.cpm.api.proto3.Uuid uuid in request.Clients)
                        {
                            // Guid.Parse throws FormatException on any id that is not a Guid,
                            // which ends the whole parse. Ids keep request order, and duplicates
                            // stay.
                            result.Add(Guid.Parse(uuid.Value));
                        }
                    }
                    // The tenant id is read only when a request was deserialized. Otherwise both
                    // the tenant id and the list stay empty.
                    tenantId = request.Header.TenantId.Value;
                }
            }

            return result;
        }

        public List<Guid> ParseClientFullSyncRequest(string filename, out string tenantId)
        {
            List<Guid> result = new List<Guid>();
            tenantId = string.Empty;

            using (FileStream fs = File.OpenRead(filename))
            {
                ClientFullSyncRequest request = Serializer.Deserialize<ClientFullSyncRequest>(fs);
                if (request != null)
                {
                    if (request.Clients != null)
                    {
                        foreach (SyncRequestData syncRequestData in request.Clients)
                        {
                            // Same pattern as the anti-money-laundering request: ids are parsed in
                            // order, and any malformed id throws.
                            result.Add(Guid.Parse(syncRequestData.Id.Value));
                        }
                    }
                    tenantId = request.Header.TenantId.Value;
                }
            }

            return result;
        }

        public List<Guid> ParseEmployeeSyncRequest(string filename, out string tenantId)
        {
            List<Guid> result = new List<Guid>();
            tenantId = string.Empty;

            using (FileStream fs = File.OpenRead(filename))
            {
                EmployeeRequest request = Serializer.Deserialize<EmployeeRequest>(fs);
                if (request != null)
                {
                    if (request.Employees != null)
                    {
                        foreach (SyncRequestData syncRequestData in request.Employees)
                        {
                            // Employee ids follow the same rules; the tenant id is taken from the
                            // header afterwards.
                            result.Add(Guid.Parse(syncRequestData.Id.Value));
                        }
                    }
                    tenantId = request.Header.TenantId.Value;
                }
            }

            return result;
        }
    }
}
