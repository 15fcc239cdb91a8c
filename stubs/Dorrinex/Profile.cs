// Stand-in for the shell framework's profile API (Dorrinex.Framework.Base): the profile
// folders in which modules keep their per-year files. FileSystemProfileProvider places a
// profile folder under a profile root that the setting DORRINEX_PROFILE_ROOT (environment)
// names, default <temp>/Dorrinex/Profile: <root>/<ProfileType>/<Module>[/<Jahr>][/<Name>].
using System;
using System.IO;
using Dorrinex.Configuration;

namespace Dorrinex.Framework.Base
{
    public enum ProfileType { Global, Profil }

    public partial class ProfileContext
    {
        public ProfileType ProfileType { get; private set; }
        public ModuleNumber Module { get; private set; }
        /// <summary>Year of the profile folder, 0 = none.</summary>
        public int Jahr { get; private set; }
        /// <summary>Name of a sub folder, empty = none.</summary>
        public string Name { get; private set; }
        /// <summary>The type that asks for the folder.</summary>
        public Type Caller { get; private set; }

        public ProfileContext(ProfileType profileType, ModuleNumber module, DateTime wjBegin, Type caller)
        {
            ProfileType = profileType;
            Module = module;
            Jahr = wjBegin.Year;
            Caller = caller;
        }
    }

    public partial class FileSystemProfileProvider
    {
        public const string ProfileRootSetting = "DORRINEX_PROFILE_ROOT";

        public static string ProfileRoot
        {
            get
            {
                var root = Environment.GetEnvironmentVariable(ProfileRootSetting);
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "Dorrinex", "Profile") : root;
            }
        }

        /// <summary>The folder of the profile context; it is created when missing.</summary>
        public string GetProfileLocation(ProfileContext context)
        {
            string path = Path.Combine(ProfileRoot, context.ProfileType.ToString(), context.Module.ToString());
            if (context.Jahr > 0)
                path = Path.Combine(path, context.Jahr.ToString());
            if (!string.IsNullOrEmpty(context.Name))
                path = Path.Combine(path, context.Name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}

namespace Dorrinex.Configuration
{
    /// <summary>Module numbers of the suite (the union of the names the parts use).</summary>
    public enum ModuleNumber { Undefined = 0, Controlling }
}
