// Stand-in for the shell side of Dorrinex.Framework.Base (outside code): the application object
// through which a view sets its title, hears of data and client changes and closes itself
// (ApplicationFactory, IApplication, ChangeEventArgs<T>), the [Navigation] attribute with which
// the shell finds a view, and ProfileHelper for the profile folders. Written from the callers
// (003 VdbVvwControl); a host sets ApplicationFactory.Application or uses ShellApplication.
using System;

namespace Dorrinex.Framework.Base
{
    /// <summary>A change the shell reports: who sent it, its topic ("name://…") and the new value.</summary>
    public partial class ChangeEventArgs<T> : EventArgs
    {
        public ChangeEventArgs(string source, string topic, T value)
        {
            Source = source;
            Topic = topic;
            Value = value;
        }

        public string Source { get; }
        public string Topic { get; }
        public T Value { get; }
    }

    public partial interface IApplication
    {
        /// <summary>A view reports a new text, e.g. its title (topic name://Dorrinex.Framework.Base/controltitle).</summary>
        void OnRaiseTextChanged(object sender, ChangeEventArgs<string> e);

        event EventHandler<ChangeEventArgs<string>> ExternalDataChanged;
        event EventHandler<ChangeEventArgs<int>> NumberChanged;

        /// <summary>Closes the view opened under the address.</summary>
        void CloseLink(string uri);
    }

    /// <summary>The application object of a host: it passes the views' requests on as events and lets the host raise the shell's changes.</summary>
    public partial class ShellApplication : IApplication
    {
        public event EventHandler<ChangeEventArgs<string>> ExternalDataChanged;
        public event EventHandler<ChangeEventArgs<int>> NumberChanged;

        /// <summary>Raised when a view reports a text (its title).</summary>
        public event EventHandler<ChangeEventArgs<string>> TextChanged;

        /// <summary>Raised when a view asks to close the link (the address is the value).</summary>
        public event EventHandler<ChangeEventArgs<string>> LinkClosing;

        public void OnRaiseTextChanged(object sender, ChangeEventArgs<string> e)
        {
            TextChanged?.Invoke(sender, e);
        }

        public void CloseLink(string uri)
        {
            LinkClosing?.Invoke(this, new ChangeEventArgs<string>(uri, "name://Dorrinex.Framework.Base/closelink", uri));
        }

        public void RaiseExternalDataChanged(string source, string topic, string value)
        {
            ExternalDataChanged?.Invoke(this, new ChangeEventArgs<string>(source, topic, value));
        }

        public void RaiseNumberChanged(string source, string topic, int value)
        {
            NumberChanged?.Invoke(this, new ChangeEventArgs<int>(source, topic, value));
        }

        public bool HasNumberChangedHandlers { get { return NumberChanged != null; } }
    }

    public static partial class ApplicationFactory
    {
        /// <summary>The running application; a ShellApplication unless the host sets another.</summary>
        public static IApplication Application { get; set; } = new ShellApplication();
    }

    /// <summary>The address under which the shell opens a view (constructor) or calls a method of it.</summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public partial class NavigationAttribute : Attribute
    {
        public string Uri { get; set; }
        public string PreferredView { get; set; }
    }

    public static partial class ViewNames
    {
        public const string View = "View";
    }

    public partial class ProfileContext
    {
        /// <summary>A context for a year (0 = none) and a sub folder name.</summary>
        public ProfileContext(ProfileType profileType, Dorrinex.Configuration.ModuleNumber module, int jahr, string name)
        {
            ProfileType = profileType;
            Module = module;
            Jahr = jahr;
            Name = name;
        }
    }

    public static partial class ProfileHelper
    {
        /// <summary>The folder of the profile context, created when missing.</summary>
        public static string GetProfileLocation(ProfileContext context)
        {
            return new FileSystemProfileProvider().GetProfileLocation(context);
        }
    }
}

namespace Dorrinex.Framework.Base.Bindings
{
    /// <summary>Marks the namespace, which the parts import without using a type from it.</summary>
    public static partial class BindingsMarker { }
}
