using System;
using System.Collections.Generic;
using Common.Business.Global.Elster.Common;
using System.Threading;
using System.Threading.Tasks;
using RConnect.Definitions;

namespace Common.Business.Global.Elster.ElsterVdb.Contracts
{
    /// <summary>
    /// Represents an object with the ability to manage data for business layer.
    /// </summary>
    /// <seealso cref="IDisposable" />
    public interface IRechteDataProvider : IDisposable
    {
        /// <summary>
        /// Gets the object which is used for sending and receiving requests to/from Elster-BRM.
        /// </summary>
        /// <value>
        /// The provider <see cref="IElsterBrmProvider"/>.
        /// </value>
        IElsterBrmProvider ElsterBrmProvider { get; }

        /// <summary>
        /// Selects the entries from table permission.
        /// </summary>
        /// <param name="variablen">a dictionary containing the SQL variables as key and the value as value.</param>
        /// <returns>List of permissions</returns>
        IEnumerable<IVollmacht> LoadBerechtigungen(Dictionary<string, string> variablen);

        /// <summary>
        /// Adds a new <see cref="IVollmacht"/> to the the stored collection.
        /// </summary>
        /// <returns>The new <see cref="IVollmacht"/></returns>
        IVollmacht AddNewRecht();

        /// <summary>
        /// Delete the given recht (<see cref="IVollmacht"/>) from DB.
        /// </summary>
        /// <param name="recht">The recht to delete.</param>
        /// <returns>1 upon success otherwise -1</returns>
        int DeleteRecht(IVollmacht recht);

        /// <summary>
        /// Saves the given recht (<see cref="IVollmacht"/>) into the database.
        /// </summary>
        /// <param name="recht">The recht to save.</param>
        /// <returns>The result code of the save operation.</returns>
        int SaveRecht(IVollmacht recht);

        /// <summary>
        /// Add new <see cref="IVollmacht" />(n) from the given <see cref="PersonDataViewModel" />.
        /// </summary>
        /// <param name="personenListe">Die einzufuegenden Personen.</param>
        /// <param name="ignoreList">Die auszufuehrenden Rechte.</param>
        /// <param name="isKanzlei">Ist von Kanzlei initialisiert.</param>
        /// <returns>Die neu angelgegten Vollmachten als Liste.</returns>
        IList<IVollmacht> AddNewRechte(IEnumerable<PersonDataViewModel> personenListe, IEnumerable<IVollmacht> ignoreList, bool isKanzlei);

        /// <summary>
        /// Get SteuernummerFinanzamtList for the given recht (<see cref="IVollmacht"/>).
        /// </summary>
        /// <param name="recht">The recht for which to retrieve the FinanzämterList.</param>
        /// <returns>The found SteuernummerFinanzamtList.</returns>
        IEnumerable<SteuernummerFinanzamt> GetSteuernummerFinanzamtListe(IVollmacht recht);

        /// <summary>
        /// Gets a list of system messages.
        /// </summary>
        /// <returns>
        /// List of system message type <see cref="string"/>.
        /// </returns>
        IList<string> GetSystemMessages();

        /// <summary>
        /// Queries info about the local certificate with the given <paramref name="userName" />.
        /// Do not forget to dispose returned <see cref="CertInfo" /> object when it is no longer needed.
        /// </summary>
        /// <param name="userName">Name of the user for which to select the CertInfo.</param>
        /// <param name="scope">The scope of permissions for the certificate.</param>
        /// <returns>
        /// List of retrieved <see cref="CertInfo" />
        /// </returns>
        IList<CertInfo> SelectCert(string userName, CertScope scope);

        /// <summary>
        /// Queries the mandant with the given <paramref name="mandantNr" />
        /// or <paramref name="steuerId" /> (if there is no matching Mandant with
        /// the given MandantNr).
        /// </summary>
        /// <param name="mandantNr">The mandant number.</param>
        /// <param name="steuerId">The steuer identification number.</param>
        /// <param name="isKanzlei">Ist von Kanzlei initialisiert.</param>
        /// <returns>The found mandant.</returns>
        IMandant GetMandantByNr(uint mandantNr, string steuerId, bool isKanzlei);

        /// <summary>
        /// Gets the mandant by the given <paramref name="steuerId" />.
        /// </summary>
        /// <param name="steuerId">The steuer identification number.</param>
        /// <param name="isKanzlei">Ist von Kanzlei initialisiert.</param>
        /// <returns>The found mandant.</returns>
        IMandant GetMandantBySteuerId(string steuerId, bool isKanzlei);

        /// <summary>
        /// Gets the mandant by the given <paramref name="bescheidSteuernummer" />.
        /// </summary>
        /// <param name="bescheidSteuernummer">The bescheid steuernummer.</param>
        /// <param name="isKanzlei">Ist von Kanzlei initialisiert.</param>
        /// <returns>The found mandant.</returns>
        IMandant GetMandantBySteuerNummer(string bescheidSteuernummer, bool isKanzlei);

        /// <summary>
        /// Requests data from Elster-BRM.
        /// </summary>
        /// <param name="certInfo">The certInfo with which to requests the data.</param>
        /// <param name="bescheide">The collection of all data, which represents the list shown in GUI.</param>
        /// <param name="fehlerList">The object for storing occured errors.</param>
        /// <param name="notifyAction">The notify action.</param>
        int SendPostfachAnfrage(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction);

        /// <summary>
        /// Asynchronously requests data(daten) from Elster-BRM.
        /// </summary>
        /// <param name="certInfo">The certInfo with which to requests the data.</param>
        /// <param name="bescheidQueue">The queue of bescheide data to pass to the requester.</param>
        /// <param name="bescheide">The collection of all data, which represents the list shown in GUI.</param>
        /// <param name="fehlerList">The object for storing occured errors.</param>
        /// <param name="cancellationToken">The cancellation token for aborting the async function.</param>
        Task<int> GetDivaDatenOttoAsync(CertInfo certInfo, SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<DivaBescheid> bescheide, IList<string> fehlerList, CancellationToken cancellationToken);

        /// <summary>
        /// Asynchronously consumes the bescheide from the specified queue.
        /// </summary>
        /// <param name="bescheidQueue">The queue of bescheide to consume.</param>
        /// <param name="fehlerList">The error list.</param>
        /// <param name="cancellationToken">The cancellation token for aborting the async function.</param>
        Task<int> BescheideVerarbeitenAsync(SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<string> fehlerList, CancellationToken cancellationToken);

        /// <summary>
        /// Verarbeitet den gegebenen Bescheid und legt eventuell neue Bescheide an bzw. aktualisiert vorhandene Bescheide.
        /// </summary>
        /// <param name="bescheid">Bescheid.</param>
        /// <param name="fehlerList">Liste der Meldungen.</param>
        void BescheidVerarbeiten(DivaBescheid bescheid, IList<string> fehlerList);

        /// <summary>
        /// Sends the diva empfangsbestätigung.
        /// </summary>
        /// <param name="certInfo">The cert information.</param>
        /// <param name="bescheide">The bescheide.</param>
        /// <param name="fehlerList">The fehler list.</param>
        /// <param name="notifyAction">The notify action.</param>
        void SendDivaEmpfangsbestaetigung(CertInfo certInfo, IEnumerable<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction);

        /// <summary>
        /// Sets the diva empfangsbestätigung.
        /// </summary>
        /// <param name="certInfo">The cert information.</param>
        /// <param name="bescheide">The bescheide.</param>
        void SetDivaEmpfangsbestaetigung(CertInfo certInfo, IEnumerable<DivaBescheid> bescheide);
    }
}
