/*
 * Stand-in for CompactFramework.Utilities.Localization.ResourceManager, a localization library of
 * the Compact Framework that is not in this project. One shared instance hands out the localized
 * strings of the program for the chosen culture.
 *
 * Where the strings come from: the strings resource of CallingAssembly (or, while that is unset,
 * of the assembly that calls GetString). That is the embedded resource whose name ends in
 * ".Strings.resources", i.e. a "Strings.resx" at the root of the calling project, compiled as
 * "<RootNamespace>.Strings.resources" (for the program: "SELDAVIK.EASYMonitor.Strings.resources").
 * It holds the neutral (English) strings; other cultures are the SDK's satellite assemblies of
 * "Strings.<culture>.resx" (e.g. Strings.fr-FR.resx, Strings.de-DE.resx). A key missing in the
 * chosen culture falls back to the neutral strings; a key missing everywhere gives null. An
 * assembly without any strings resource makes GetString throw MissingManifestResourceException.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CompactFramework.Utilities.Localization
{
    public class ResourceManager
    {
        private static readonly ResourceManager mInstance = new ResourceManager();

        private readonly object mLock = new object();
        private Assembly mCallingAssembly;
        private CultureInfo mCulture;
        private Assembly mLoadedAssembly;
        private System.Resources.ResourceManager mStrings;

        private ResourceManager()
        {
        }

        public static ResourceManager Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Assembly whose strings resource is read. Setting it drops the strings loaded so far.
        /// </summary>
        public Assembly CallingAssembly
        {
            get { return mCallingAssembly; }
            set { lock (mLock) { mCallingAssembly = value; } }
        }

        /// <summary>
        /// Culture of the strings handed out; the current UI culture until one is chosen.
        /// </summary>
        public CultureInfo Culture
        {
            get { return mCulture ?? CultureInfo.CurrentUICulture; }
            set { mCulture = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetString(string key)
        {
            Assembly caller = Assembly.GetCallingAssembly();
            System.Resources.ResourceManager strings;
            lock (mLock)
            {
                Assembly source = mCallingAssembly ?? caller;
                if (mStrings == null || mLoadedAssembly != source)
                {
                    mStrings = new System.Resources.ResourceManager(FindBaseName(source), source);
                    mLoadedAssembly = source;
                }
                strings = mStrings;
            }
            return strings.GetString(key, Culture);
        }

        private static string FindBaseName(Assembly source)
        {
            const string suffix = "Strings.resources";
            foreach (string name in source.GetManifestResourceNames())
            {
                if (name == suffix || name.EndsWith("." + suffix, StringComparison.Ordinal))
                {
                    return name.Substring(0, name.Length - ".resources".Length);
                }
            }
            // No strings resource: the name the SDK would give one, so that reading fails with
            // MissingManifestResourceException as it does for any resource that is not there.
            return source.GetName().Name + ".Strings";
        }
    }
}
