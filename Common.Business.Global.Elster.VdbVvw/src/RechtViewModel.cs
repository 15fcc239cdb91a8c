namespace Common.Business.Global.Elster.VdbVvw
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using RConnect.Definitions;

    /// <summary>
    /// View model des Vollmachtsverwalters: die Rechte der Ansicht (nach den variablen der Ansicht)
    /// über einen <see cref="VdbVvwRechteDataProvider"/>.
    /// </summary>
    public class RechtViewModel : IDisposable
    {
        /// <summary>
        /// Im Designer werden die Rechte aus dieser Datei gezeigt (Serialize schreibt sie).
        /// </summary>
        private static readonly string DesignDatei = Path.Combine(Path.GetTempPath(), "VdbVvwRechte.Design.json");

        private readonly Dictionary<string, string> _variablen;
        private VdbVvwRechteDataProvider _dataProvider;

        public RechtViewModel(Dictionary<string, string> variablen)
        {
            _variablen = variablen ?? new Dictionary<string, string>();
            _dataProvider = new VdbVvwRechteDataProvider();
            IsDesignTime = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            Refresh();
        }

        /// <summary>
        /// Die Rechte der Ansicht; Refresh ersetzt die Liste, neue Rechte werden angehängt.
        /// </summary>
        public IList<IVdbVvwRecht> VdbVvwRechteListe { get; private set; }

        public bool IsDesignTime { get; private set; }

        public void Refresh()
        {
            if (IsDesignTime)
            {
                VdbVvwRechteListe = File.Exists(DesignDatei)
                    ? JsonConvert.DeserializeObject<List<VdbVvwRechtDesign>>(File.ReadAllText(DesignDatei)).Cast<IVdbVvwRecht>().ToList()
                    : new List<IVdbVvwRecht>();
                return;
            }

            VdbVvwRechteListe = new List<IVdbVvwRecht>(_dataProvider.LoadVdbVvwRechte(_variablen));
        }

        public int SaveRecht(IVdbVvwRecht recht)
        {
            return _dataProvider.SaveRecht(recht);
        }

        public int DeleteRecht(IVdbVvwRecht recht)
        {
            int ergebnis = _dataProvider.DeleteRecht(recht);
            if (ergebnis >= 0)
                VdbVvwRechteListe.Remove(recht);
            return ergebnis;
        }

        public int ReorganisiereRecht(IVdbVvwRecht recht)
        {
            return _dataProvider.ReorganisiereRecht(recht);
        }

        public IList<string> GetMessages()
        {
            return _dataProvider.GetSystemMessages();
        }

        /// <summary>
        /// Vollmachten für Mandanten oder Kanzleien; bestehende (alle gespeicherten, nicht nur die der Ansicht) werden übergangen.
        /// </summary>
        public void AddNewVdbVvwRechte(IEnumerable<MandantOrKanzlei> mandantNrListe)
        {
            foreach (IVdbVvwRecht recht in _dataProvider.NeueRechte(mandantNrListe, _dataProvider.LoadVdbVvwRechte(null), false))
                VdbVvwRechteListe.Add(recht);
        }

        /// <summary>
        /// Steuerkonto-Rechte, je Paar aus Mandant und Steuernummer eines; bestehende (alle gespeicherten) werden übergangen.
        /// </summary>
        public void AddNewVdbVvwRechteStKto(IEnumerable<MandantOrKanzlei> mandantNrListe)
        {
            foreach (IVdbVvwRecht recht in _dataProvider.NeueRechte(mandantNrListe, _dataProvider.LoadVdbVvwRechte(null), true))
                VdbVvwRechteListe.Add(recht);
        }

        /// <summary>
        /// Schreibt die Rechte für den Designer (siehe Refresh).
        /// </summary>
        public void Serialize()
        {
            File.WriteAllText(DesignDatei, JsonConvert.SerializeObject(VdbVvwRechteListe, Formatting.Indented));
        }

        public void Dispose()
        {
            _dataProvider?.Dispose();
            _dataProvider = null;
        }
    }
}
