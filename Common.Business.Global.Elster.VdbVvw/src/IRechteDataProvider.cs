/*
 * Declares a disposable data source for IVdbVvwRecht entries. It loads a list from a string
 * dictionary, creates, saves, deletes and reorganises single entries, and creates entries in bulk
 * from persons or MandantOrKanzlei items while skipping an ignore list.
 */
namespace Common.Business.Global.Elster.VdbVvw
{
    using System.Collections.Generic;
    using RConnect.Definitions;
    using System;

    public interface IRechteDataProvider : IDisposable
    {
        IList<IVdbVvwRecht> LoadVdbVvwRechte(Dictionary<string, string> variablen);

        IVdbVvwRecht AddNewRecht();

        int DeleteRecht(IVdbVvwRecht vdbVvwRecht);

        int SaveRecht(IVdbVvwRecht vdbVvwRecht);

        int ReorganisiereRecht(IVdbVvwRecht vdbVvwRecht);

        /// <summary>
        /// Only this person-based overload takes the isKanzlei flag.
        /// </summary>
        IList<IVdbVvwRecht> AddNewVdbVvwRechte(IEnumerable<PersonDataViewModel> personenListe, IEnumerable<IVdbVvwRecht> ignoreList, bool isKanzlei);

        IList<IVdbVvwRecht> AddNewVdbVvwRechte(IEnumerable<MandantOrKanzlei> mandantNrListe, IEnumerable<IVdbVvwRecht> ignoreList);

        IList<string> GetSystemMessages();
    }
}
