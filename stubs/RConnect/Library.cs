// Stand-in for the RConnect data API (outside code): a small working library that
// keeps its data (clients, powers of attorney, accounting data, ...) in a JSON file.
// The file is named by the environment variable RCONNECT_DATA (default: rconnect.json
// in the working folder). Each part adds its members in a partial file of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace RConnect.Definitions
{
    public enum OpenMode { MODE_READ, MODE_WRITE }

    public static class ResourceConnection
    {
        public enum ConnectionType { Dorrinex, DorrinexSOA, Akte, None, Client, LOCAL, REDDOG, OnlineCached, DATEV, STEUERTERMINAL }

        public static ConnectionType? CurrentConnectionType { get; set; }

        /// <summary>The JSON data file the library reads and writes.</summary>
        public static string DataFile
        {
            get { return Environment.GetEnvironmentVariable("RCONNECT_DATA") ?? "rconnect.json"; }
        }

        public static ConnectionType DetectConnectionType()
        {
            if (!CurrentConnectionType.HasValue)
                CurrentConnectionType = ConnectionType.Dorrinex;
            return CurrentConnectionType.Value;
        }

        public static IBOLibrary ConnectToLibrary(OpenMode mode)
        {
            return ConnectToLibrary(DetectConnectionType(), null, null);
        }

        public static IBOLibrary ConnectToLibrary(ConnectionType type, string user, string pw)
        {
            if (!File.Exists(DataFile))
                throw new FileNotFoundException("RConnect-Datenbestand nicht gefunden", DataFile);
            CurrentConnectionType = type;
            return new BOLibrary(DataFile);
        }
    }

    public partial interface IContext : IDisposable { }

    public partial interface IBOLibrary : IDisposable
    {
        IContext Lock();
        IContext ReLock(IContext context);
        void UnLock();
        bool IsOpen();
        void Close();
        IMandant GetMandant(uint mandantNr, bool isKanzlei);
        GlobalDataFactory GetGlobalDataFactory();
    }

    public partial interface IMandant : IDisposable
    {
        uint MandantNr { get; }
        string GetKurzbezeichnung();
    }

    /// <summary>The contents of the data file; each part adds its own lists.</summary>
    public partial class LibraryData
    {
        public List<Mandant> Mandanten { get; set; } = new List<Mandant>();
    }

    public partial class Mandant : IMandant
    {
        [JsonIgnore] internal BOLibrary Library;
        public uint MandantNr { get; set; }
        public bool IsKanzlei { get; set; }
        public string Kurzbezeichnung { get; set; }
        public string GetKurzbezeichnung() { return Kurzbezeichnung; }
        public void Dispose() { }
    }

    public partial class GlobalDataFactory
    {
        internal BOLibrary Library;
    }

    internal sealed partial class LibraryContext : IContext
    {
        private readonly BOLibrary _library;
        internal LibraryContext(BOLibrary library) { _library = library; }
        public void Dispose() { _library.UnLock(); }
    }

    internal partial class BOLibrary : IBOLibrary
    {
        private static readonly object FileLock = new object();
        private readonly string _file;
        private bool _open = true;
        private int _locks;
        internal LibraryData Data;

        internal BOLibrary(string file)
        {
            _file = file;
            lock (FileLock)
                Data = JsonConvert.DeserializeObject<LibraryData>(File.ReadAllText(file)) ?? new LibraryData();
            foreach (var m in Data.Mandanten)
                m.Library = this;
        }

        /// <summary>Writes the data back to the file.</summary>
        internal void Save()
        {
            lock (FileLock)
                File.WriteAllText(_file, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }

        public IContext Lock()
        {
            _locks++;
            return new LibraryContext(this);
        }

        public IContext ReLock(IContext context) { return context ?? Lock(); }

        public void UnLock()
        {
            if (_locks > 0) _locks--;
        }

        public bool IsOpen() { return _open; }

        public void Close() { _open = false; }

        public void Dispose() { Close(); }

        public IMandant GetMandant(uint mandantNr, bool isKanzlei)
        {
            return Data.Mandanten.FirstOrDefault(m => m.MandantNr == mandantNr && m.IsKanzlei == isKanzlei);
        }

        public GlobalDataFactory GetGlobalDataFactory() { return new GlobalDataFactory { Library = this }; }
    }
}
