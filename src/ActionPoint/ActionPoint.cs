/*
 * Gives the program's folder and loads data plugins. Each .dll in a Plugins subfolder beside the
 * assembly is loaded, and every exported concrete type that implements ILorvatorDataPlugin is
 * instantiated into one list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Lorvator.Data.Plugins;

namespace Lorvator.ActionPoint
{
    public static class ActionPoint
    {
        /// <summary>
        /// The folder of the program's assembly.
        /// </summary>
        public static string AssemblyDirectory
        {
            get { return Lorvator.Data.Data.AssemblyDirectory; }
        }

        /// <summary>
        /// Creates each public, non-abstract ILorvatorDataPlugin of the dlls in the Plugins folder.
        /// </summary>
        public static List<ILorvatorDataPlugin> GetPlugins()
        {
            List<ILorvatorDataPlugin> plugins = new List<ILorvatorDataPlugin>();
            string folder = Path.Combine(AssemblyDirectory, "Plugins");
            // A missing Plugins folder yields an empty list rather than an exception.
            if (!Directory.Exists(folder))
                return plugins;
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                // Only exported types are scanned, so a plugin class must be public to be found.
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                {
                    // IsAbstract is true for interfaces too, so interfaces deriving from
                    // ILorvatorDataPlugin are skipped. Activator.CreateInstance needs a public
                    // parameterless constructor, and otherwise throws out of GetPlugins.
                    if (!type.IsAbstract && typeof(ILorvatorDataPlugin).IsAssignableFrom(type))
                        plugins.Add((ILorvatorDataPlugin)Activator.CreateInstance(type));
                }
            }
            return plugins;
        }
    }
}
