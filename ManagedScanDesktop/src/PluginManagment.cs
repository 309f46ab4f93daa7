/*
 * Scans a folder's dll files for public, non-abstract types assignable to
 * InvuInterface.IInvuInterface. It creates one instance of each type with its parameterless
 * constructor and keeps it under the type's short name. FindPlugins empties the collection first,
 * so each call replaces the earlier results. If a dll fails to load, or a type in it throws, the
 * error is logged and the rest of that file is skipped. Plug-ins already added from that file stay
 * in the collection.
 */
using System;
using System.IO;
using System.Reflection;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Finds the document-management plug-ins: every public class in a folder's dlls that
    /// implements InvuInterface.IInvuInterface, by its class name.
    /// </summary>
    public class PluginManagment
    {
        private Types.AvailablePlugins availablePlugins = new Types.AvailablePlugins();

        public Types.AvailablePlugins AvailablePlugins
        {
            get { return availablePlugins; }
        }

        public void FindPlugins(string folder)
        {
            availablePlugins.Clear();
            // Only the top folder is searched, not its subfolders.
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(file).GetTypes())
                    {
                        if (type.IsPublic && !type.IsAbstract && typeof(InvuInterface.IInvuInterface).IsAssignableFrom(type))
                        {
                            Types.AvailablePlugin plugin = new Types.AvailablePlugin();
                            plugin.Name = type.Name;
                            plugin.Instance = (InvuInterface.IInvuInterface)Activator.CreateInstance(type);
                            availablePlugins.Add(plugin);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Extensions.LogToFile("Exception caught (" + file + "):" + ex.Message);
                }
            }
        }
    }
}

namespace ManagedScanDesktop.Types
{
    public class AvailablePlugin
    {
        public string Name { get; set; }
        public InvuInterface.IInvuInterface Instance { get; set; }
    }

    public class AvailablePlugins : System.Collections.CollectionBase
    {
        public void Add(AvailablePlugin plugin)
        {
            List.Add(plugin);
        }

        /// <summary>The first plug-in with that name, or null.</summary>
        public AvailablePlugin Find(string name)
        {
            foreach (AvailablePlugin plugin in List)
            {
                // Names are compared exactly, case included. If two dlls hold classes with the
                // same name, the first one found is returned.
                if (plugin.Name == name) return plugin;
            }
            return null;
        }
    }
}
