// Stand-in for the shell's model system (outside code): object pickers
// (Dorrinex.ModelSystem.Contracts.Core: IObjectPickerProvider, ObjectPicker) and the service
// locator that hands out providers (Dorrinex.ModelSystem.Runtime.Core). A picker shows its
// objects in a list and gives the chosen objects' members by name. Written from the callers
// (003 VdbVvwControl); a host registers the providers it offers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dorrinex.ModelSystem.Contracts.Core
{
    public partial interface IObjectPickerProvider
    {
        IEnumerable<string> PickerNames { get; }
        ObjectPicker GetPicker(string name);
    }

    /// <summary>A picker over a list of objects: the user chooses one or (in multi-select mode) several.</summary>
    public partial class ObjectPicker
    {
        private readonly Func<IEnumerable<object>> _objekte;
        private readonly List<object> _auswahl = new List<object>();

        /// <param name="name">The picker's name, e.g. "MandantKanzlei".</param>
        /// <param name="objekte">Gives the objects to choose from, read when the dialog opens.</param>
        /// <param name="anzeige">Formats an object for the list.</param>
        public ObjectPicker(string name, Func<IEnumerable<object>> objekte, Func<object, string> anzeige = null)
        {
            Name = name;
            _objekte = objekte;
            Anzeige = anzeige ?? (o => Convert.ToString(o));
        }

        public string Name { get; }
        public bool MultiSelectMode { get; set; }
        public Func<object, string> Anzeige { get; }

        /// <summary>The objects chosen in the last dialog.</summary>
        public IList<object> Selection { get { return _auswahl; } }

        /// <summary>Shows the list as a modal dialog over the window; true when the user confirmed.</summary>
        public virtual bool ShowDialog(IntPtr owner)
        {
            var objekte = (_objekte() ?? Enumerable.Empty<object>()).ToList();
            using (var form = new Form { Text = Name, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 320), MinimizeBox = false, MaximizeBox = false })
            {
                var liste = new ListBox
                {
                    Dock = DockStyle.Fill,
                    SelectionMode = MultiSelectMode ? SelectionMode.MultiExtended : SelectionMode.One,
                    IntegralHeight = false
                };
                foreach (var o in objekte)
                    liste.Items.Add(Anzeige(o));
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 28 };
                form.Controls.Add(liste);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                var owner32 = owner == IntPtr.Zero ? null : Control.FromHandle(owner);
                var result = owner32 != null ? form.ShowDialog(owner32) : form.ShowDialog();
                if (result != DialogResult.OK)
                    return false;
                SetSelection(liste.SelectedIndices.Cast<int>().Select(i => objekte[i]));
                return true;
            }
        }

        /// <summary>Takes objects as the chosen ones (as the dialog does).</summary>
        public void SetSelection(IEnumerable<object> auswahl)
        {
            _auswahl.Clear();
            _auswahl.AddRange(auswahl);
            if (!MultiSelectMode && _auswahl.Count > 1)
                _auswahl.RemoveRange(1, _auswahl.Count - 1);
        }

        public int GetSelectionCount() { return _auswahl.Count; }

        /// <summary>The value of a member (property, name case-insensitive) of each chosen object.</summary>
        public IEnumerable GetMultiSelectionMember(string member)
        {
            foreach (var o in _auswahl)
            {
                var prop = TypeDescriptor.GetProperties(o).Find(member, true);
                yield return prop == null ? null : prop.GetValue(o);
            }
        }
    }

    /// <summary>A provider that offers the pickers added to it.</summary>
    public partial class ObjectPickerProvider : IObjectPickerProvider
    {
        private readonly Dictionary<string, ObjectPicker> _picker = new Dictionary<string, ObjectPicker>(StringComparer.InvariantCultureIgnoreCase);

        public ObjectPickerProvider(params ObjectPicker[] picker)
        {
            foreach (var p in picker)
                _picker[p.Name] = p;
        }

        public IEnumerable<string> PickerNames { get { return _picker.Keys.ToList(); } }

        public ObjectPicker GetPicker(string name)
        {
            ObjectPicker p;
            return _picker.TryGetValue(name, out p) ? p : null;
        }
    }
}

namespace Dorrinex.ModelSystem.Runtime.Core
{
    /// <summary>Hands out the providers a host registered, per session or sessionless.</summary>
    public partial class ModelSystemServiceLocator
    {
        private readonly Dictionary<Type, object> _sessionless = new Dictionary<Type, object>();

        public static ModelSystemServiceLocator Instance { get; } = new ModelSystemServiceLocator();

        public void RegisterSessionlessProvider<T>(T provider) where T : class
        {
            lock (_sessionless)
            {
                if (provider == null)
                    _sessionless.Remove(typeof(T));
                else
                    _sessionless[typeof(T)] = provider;
            }
        }

        /// <summary>The registered provider of the type, default(T) when there is none. The session id is not needed for sessionless providers.</summary>
        public T GetSessionlessProviderOrDefault<T>(string sessionUid)
        {
            lock (_sessionless)
            {
                object provider;
                return _sessionless.TryGetValue(typeof(T), out provider) ? (T)provider : default(T);
            }
        }
    }
}
