/*
 * Declares one disposable asynchronous operation that takes IVdbVvwRecht entries and an action
 * string and yields IVdbVvwRecht entries.
 */
namespace Common.Business.Global.Elster.VdbVvw
{
    using global::Common.UI.Global.Elster;
    using RConnect.Definitions;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Stellt die Funktionalität für VdbVvw-Abfragen bereit.
    /// </summary>
    public interface IVdbVvwAPIHelper : IDisposable
    {
        Task<IEnumerable<IVdbVvwRecht>> VDBLogInAsync(IEnumerable<IVdbVvwRecht> listVdbVvwRecht, string aktion);
    }
}
