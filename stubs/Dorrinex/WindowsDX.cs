// Stand-in for the shell's DevExpress helpers and resources (outside code):
// Dorrinex.Windows.DX.GridProfileController, which applies a view's grid profile and then
// reports GridProfileLoaded, and Dorrinex.Resources.ImageCollections.ResourceImageCollection,
// the shell's image list (blank placeholder images). Written from the callers (003 VdbVvwControl).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrinex.Windows.DX
{
    public partial class GridProfileController : Component
    {
        private Control _gridControl;

        public GridProfileController() { }
        public GridProfileController(IContainer container) { container?.Add(this); }

        /// <summary>The name under which the profile is kept.</summary>
        public string ProfileName { get; set; }

        /// <summary>The grid whose profile is loaded when its window is created.</summary>
        public Control GridControl
        {
            get { return _gridControl; }
            set
            {
                if (_gridControl != null) _gridControl.HandleCreated -= OnHandleCreated;
                _gridControl = value;
                if (_gridControl != null) _gridControl.HandleCreated += OnHandleCreated;
            }
        }

        public event EventHandler<GridProfileLoadedEventArgs> GridProfileLoaded;

        private void OnHandleCreated(object sender, EventArgs e) { LoadProfile(); }

        /// <summary>Applies the profile (a view without a stored profile keeps its layout) and reports it.</summary>
        public void LoadProfile()
        {
            GridProfileLoaded?.Invoke(this, new GridProfileLoadedEventArgs(ProfileName));
        }

        public partial class GridProfileLoadedEventArgs : EventArgs
        {
            public GridProfileLoadedEventArgs(string profileName) { ProfileName = profileName; }
            public string ProfileName { get; }
        }
    }
}

namespace Dorrinex.Windows.DX.General.Dialogs
{
    /// <summary>Marks the namespace, which the parts import without using a type from it.</summary>
    public static partial class DialogsMarker { }
}

namespace Dorrinex.Resources.ImageCollections
{
    /// <summary>The shell's image list; every image is a blank placeholder of the image size.</summary>
    public partial class ResourceImageCollection : Component
    {
        public ResourceImageCollection() { }
        public ResourceImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public Image GetImage(string name) { return new Bitmap(ImageSize.Width, ImageSize.Height); }
    }
}

namespace Dorrinex.Resources.Images
{
    /// <summary>Marks the namespace, which the parts import without using a type from it.</summary>
    public static partial class ImagesMarker { }
}

namespace Dorrinex.Common
{
    /// <summary>Marks the namespace, which the parts import without using a type from it.</summary>
    public static partial class CommonMarker { }
}

namespace Dorrinex.Common.Data
{
    /// <summary>Marks the namespace, which the parts import without using a type from it.</summary>
    public static partial class DataMarker { }
}
