// Stand-in for the shell framework Dorrinex.Framework.Base (outside code): the contract through
// which the shell drives a view (build up, ask before closing, tear down). Written from the callers
// (003 VdbVvwControl; 002's models import the namespace).
namespace Dorrinex.Framework.Base
{
    /// <summary>How the shell asks a view before closing it.</summary>
    public enum SaveMode
    {
        /// <summary>The view may ask the user.</summary>
        Ask,
        /// <summary>The view saves without asking.</summary>
        Save,
        /// <summary>The view discards its changes.</summary>
        Discard
    }

    /// <summary>A view the shell notifies when it is shown, about to close and closed.</summary>
    public partial interface ISupportControlNotification
    {
        void BuildUp();
        bool CanClose(SaveMode saveMode);
        void TearDown();
    }
}
