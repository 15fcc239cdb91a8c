/*
 * Lets the process load DORRINEX and DevExpress assemblies that the runtime cannot find on its
 * own, taking them from an "assemblies" folder. The private constructor records the executing
 * assembly's directory and hooks the current AppDomain's AssemblyResolve event. Because only
 * CreateInstance builds the instance, the hook exists only after it is called.
 */
using System;
using System.Reflection;
using System.IO;

namespace Dorrinex.Tools.InstallationVariantAutoSetup
{
    public class MyAssemblyResolver
    {
        #region local variables

        /// <summary>
        /// Fixed when the instance is built; the handler derives the search folder from it on every
        /// resolve.
        /// </summary>
        string _executionPath;

        #endregion

        #region singletone

        //private singleton object
        private static MyAssemblyResolver _instance;

        #endregion

        #region ctor

        private MyAssemblyResolver()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            _executionPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            currentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveEventHandler);
        }

        #endregion

        public static void CreateInstance()
        {
            // Only the first call builds the instance and so registers the handler; later calls
            // change nothing.
            if (_instance == null)
            {
                _instance = new MyAssemblyResolver();
            }
        }


        Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            //only try to find the assembly if it is one of the DORRINEX Modules
            if (args.Name.ToLower().StartsWith("dorrinex") || args.Name.ToLower().StartsWith("devexpress"))
            {
                try
                {
                    string assemblyFile = String.Format("{0}.dll", args.Name.Substring(0, args.Name.IndexOf(',')));

                    string filePath = "";

                    DirectoryInfo diExecutionPath = new DirectoryInfo(_executionPath);

                    // When the executable sits in a folder whose name starts with "internet", the
                    // search moves to that folder's parent.
                    if (diExecutionPath.Name.ToLower().StartsWith("internet"))
                    {
                        diExecutionPath = diExecutionPath.Parent;
                    }

                    filePath = Path.Combine(diExecutionPath.FullName, "assemblies");

                    filePath = Path.Combine(filePath, assemblyFile);

                    if (File.Exists(filePath))
                    {
                        return Assembly.LoadFrom(filePath);
                    }

                }
                catch
                { }
            }

            // Null leaves the load to fail as it would without this handler.
            return null;
        }
    }
}
