using System;

namespace GenericPluginMasterInterfaceNamespace.Types
{
	public class AvailablePlugins : System.Collections.CollectionBase
	{
		public void Add(AvailablePlugin pluginToAdd)
		{
			List.Add(pluginToAdd);
		}

		public void Remove(AvailablePlugin pluginToRemove)
		{
			List.Remove(pluginToRemove);
		}

		/// <summary>
		/// Case-sensitive comparison of the full paths, so "dir\Dlls\x.dll" and the folder scan's
		/// "dir/\Dlls\/x.dll" match. Returns the first match, or null if none.
		/// </summary>
		public AvailablePlugin Find(string pluginNameOrPath)
		{
			AvailablePlugin plugin = null;

			foreach(AvailablePlugin item in List)
			{
				if (System.IO.Path.GetFullPath(item.AssemblyPath).Equals(System.IO.Path.GetFullPath(pluginNameOrPath)))
				{
					plugin = item;
					break;
				}
			}
			
			return plugin;
		}

		public AvailablePlugin Get(int index)
		{
			// An out-of-range index returns null instead of throwing.
			if (index >= 0 && index < List.Count)
				return (AvailablePlugin)List[index];
			else
				return null;
		}

	} //end class file
} //end namespace
