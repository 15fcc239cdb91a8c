using System;
using System.Collections.Generic;
using System.Xml;
using Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32;
using RConnect.Definitions;

namespace Common.Business.Global.Elster.ElsterVdb.Contracts
{
    /// <summary>
    /// Defines an interface for a provider which manages Elster Berechtigungsmanagement tasks.
    /// </summary>
    public interface IElsterBrmProvider : IDisposable
    {
        /// <summary>
        /// Creates a "Berechtigung" for the ERiC API.
        /// </summary>
        /// <param name="rechte">A part of the object which ECMT will be populated and sent.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <returns><c>true</c> when ECMT's anlage has been created and sent without problems, otherwise <c>false</c>.</returns>
        bool VMoVmvStBAnlage(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo);

        /// <summary>
        /// Updates an existing "Berechtigung".
        /// </summary>
        /// <param name="rechte">A part of the object which ECMT will be populated and sent.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <returns><c>true</c> when ECMT's anlage has been created and sent without problems, otherwise <c>false</c>.</returns>
        bool VMoVmvStBUpdate(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo);

        /// <summary>
        /// Removes assignment of a "Berechtigung".
        /// </summary>
        /// <param name="rechte">A part of the object which ECMT will be populated and sent.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <returns><c>true</c> when ECMT's anlage has been created and sent without problems, otherwise <c>false</c>.</returns>
        bool VMoVmvFreischaltung(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo);

        /// <summary>
        /// Creates a "Abrufberechtigung" for the ERiC API.
        /// </summary>
        /// <param name="rechte">A part of the object which ECMT will be populated and sent.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <returns><c>true</c> when ECMT's anlage has been created and sent without problems, otherwise <c>false</c>.</returns>
        bool AbrufvollmachtAnlage(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo);

        /// <summary>
        /// Revokes a "Berechtigung" with the ERiC API.
        /// </summary>
        /// <param name="rechte">A part of the object which ECMT will be populated and sent.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <returns><c>true</c> when ECMT's anlage has been created and sent without problems, otherwise <c>false</c>.</returns>
        bool StorniereRecht(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo);

        /// <summary>
        /// Retrieves a list of "Berechtigungen" from the ERiC API.
        /// </summary>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <returns>XML response string containing the list of permissions.</returns>
        string GetVMErgebnisListeVNSicht(CertInfo certInfo, IList<string> fehlerList);

        /// <summary>
        /// Queries information about the given <see cref="CertInfo"/> object which is in the given <see cref="CertInfo.PinStoragefile"/>.
        /// </summary>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <returns>Pointer'ish reference which tells the caller if SoftPin or OTPPIN or no pin is supported.</returns>
        int GetCertInfoPinSupport(CertInfo certInfo);

        /// <summary>
        /// Create a "steuerlicheIdentifikationsnummer" for an "Abrufberechtigung" for the ERiC API.
        /// </summary>
        /// <param name="elsterSteuernummer">A special "steuerlicheIdentifikationsnummer".</param>
        /// <returns>The internally generated "steuerlicheIdentifikationsnummer" as a string.</returns>
        string MakeBescheidStNr(string elsterSteuernummer);

        /// <summary>
        /// Gets more specific information about the internally collected <see cref="NutzdatenCType_Datenabholung"/> object which is previously populated with ERiC DivaAnfrageSatz data.
        /// </summary>
        /// <value>
        /// The NutzdatenCType_Datenabholung's content which was filled from information of the latest request via ERiC.
        /// </value>
        NutzdatenCType_Datenabholung Nutzdaten { get; }

        /// <summary>
        /// Sends a mailbox request to the ERiC API.
        /// Check <see cref="Nutzdaten"/> and the internally collected <see cref="XmlDocument"/> object which is previously populated with ERiC DivaAnfrageSatz data.
        /// </summary>
        /// <param name="datenArtBereitstellungen">
        /// Collection of data types in which taxpayers can be sent via Elster. Here it's set to a fixed value named "VerfuegbareBescheide".
        /// </param>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <returns>1 upon no errors are detected, 2 indicates the start of a background task on the APIs side is required, -1 is returned on error(s) which can be listed from <paramref name="fehlerList"/>.</returns>
        int PostfachAnfrage(IList<string> datenArtBereitstellungen, CertInfo certInfo, IList<string> fehlerList);

        /// <summary>
        /// Sends one or many request to the ERiC API which asks the taxpayers and acceptance responses.
        /// </summary>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <param name="bescheidQueue">The queue which receives the retrieved bescheide.</param>
        /// <param name="divaBescheide">The list of DivaBescheide which is used to retrieve the needded informations about the requests being put to ERiC API.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="cancellationToken">The cancellation token for aborting the task.</param>
        /// <returns>The result code of the task.</returns>
        int GetDivaDatenOtto(CertInfo certInfo, SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<DivaBescheid> divaBescheide, IList<string> fehlerList, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Tells the server that the taxpayer request has been made.
        /// </summary>
        /// <param name="certInfo">Object which holds information about a selected certificate.</param>
        /// <param name="fehlerList">An empty list object which will be filled with error messages when problems occured and make it easier to address errors. Can be <c>null</c>.</param>
        /// <param name="bescheide">A collection of <see cref="DivaBescheid"/> objects.</param>
        /// <returns><c>true</c> when confirmation has succeded, otherwise <c>false</c>.</returns>
        bool SendDivaEmpfangsbestaetigung(CertInfo certInfo, IList<string> fehlerList, IEnumerable<DivaBescheid> bescheide);
    }
}
