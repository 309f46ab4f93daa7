using System;
using System.Reflection;
using System.IO;

namespace GenericPluginMasterInterfaceNamespace
{
	/// <summary>
	/// Provide services to see what plugins are availible, loads, unload, etc...
	/// </summary>
	public class GenericPluginServices
	{
		public string Logging    //Provide info when loading classes
		{
			get { return logging; }
		}

		public GenericPluginMasterInterfaceNamespace.Types.AvailablePlugins AvailablePlugins
		{
			get
			{
				return colAvailablePlugins;
			}
			set
			{
				colAvailablePlugins = value;
			}
		}

		/// <summary>
		/// Find plugins in current app dictionary (SimsBridgeInterface Object)
		/// </summary>
		/// <param name="clearFirst">
		/// False: Keep any previously loaded files
		/// True: Clear all files first.
		/// </param>
		public void FindPlugins(bool clearFirst)
		{
			FindPlugins(AppDomain.CurrentDomain.BaseDirectory, clearFirst);
		}

		/// <summary>
		/// Find plugins from specified path.
		/// </summary>
		/// <param name="Path">Path to search</param>
		/// <param name="clearFirst">
		/// False: Keep any previously loaded files
		/// True: Clear all files first.
		/// </param>
		public void FindPlugins(string Path, bool clearFirst)
		{
			// With clearFirst false, rescanning a folder adds duplicate entries; Find returns the
			// earliest one.
			string FileName;
			
			//If clearFirst = False, add to existing availableplugins collection
			if(clearFirst)
				colAvailablePlugins.Clear();
			
			//Get all files from app dictionary
			string[] DllFileNames = Directory.GetFiles(Path);
			for (int i = 0; i<DllFileNames.Length; i++)
			{
				//Get FileName
				FileName = DllFileNames[i];
				FileInfo fInfo = new FileInfo(FileName);
				//Check to see if its dll. Can also check to see if file is valid .net	
				if (fInfo.Extension.Equals(".dll", StringComparison.OrdinalIgnoreCase))
				{
					//add plugin to availablePlugins
					AddPlugin(FileName);
				}
			}
		}

		public void ClosePlugins()
		{
			foreach(GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin Plugin in colAvailablePlugins)
			{
				// Only the instance references are dropped; the assemblies stay loaded in the app
				// domain.
				Plugin.Instance = null;
			}
			colAvailablePlugins.Clear();
		}
	
		/// <summary>
		/// Private variable. Containts all "valid" classes that implement masterinterface
		/// </summary>
		private GenericPluginMasterInterfaceNamespace.Types.AvailablePlugins colAvailablePlugins = new GenericPluginMasterInterfaceNamespace.Types.AvailablePlugins();

		/// <summary>
		/// Try to load FileName (which is path + filename) to see if it implements masterinterface. 
		/// If so, then add an instance it to colAvailablePlugins collection
		/// </summary>
		/// <param name="FileName">File FileName + Path to check</param>
		private void AddPlugin(string FileName)
		{
			//Load assembly from the file, and find its type. Assume first type that
			//implements our interface is the "one" to use
			Assembly pluginAssembly = null;

			// A file that does not load, such as a native dll, is caught below and the scan goes on.
			try
			{
				pluginAssembly = Assembly.LoadFrom(FileName);
				// GetTypes throws if any type fails to load, and then nothing from this file is
				// added.
				foreach(Type pluginType in pluginAssembly.GetTypes())
				{
					if (pluginType.IsPublic) //Only look at public types
					{
						if (!pluginType.IsAbstract)	//Only look at non-abstract types
						{
							//See if this type implements our interface
							Type typeInterface = pluginType.GetInterface("SimsBridgeInterface.ISimsBridgeInterface", true);
							
							// The interface is matched by full name, ignoring case, and every
							// matching type in the file gets its own entry.
							if (typeInterface != null)
							{
								GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin newPlugin = new GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin();
								newPlugin.AssemblyPath = FileName;
								// This needs a public parameterless constructor. If creation
								// fails, the general catch ends this file's scan but keeps entries
								// already added from it.
								newPlugin.Instance = (SimsBridgeInterface.ISimsBridgeInterface)Activator.CreateInstance(pluginAssembly.GetType(pluginType.ToString()));
								colAvailablePlugins.Add(newPlugin);
					
								newPlugin = null;
							}

							typeInterface = null;
						}
					}
				}
			}
			catch(ReflectionTypeLoadException exLoadTypes)
			{
				// Loader messages build up in Logging, one per line, across all scans.
				for (int i = 0; i < exLoadTypes.LoaderExceptions.Length; i++)
					logging += exLoadTypes.LoaderExceptions[i].Message + "\n";

				System.Console.WriteLine(exLoadTypes.Message);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}

			pluginAssembly = null;
		} //end private function addPlugin

		/// <summary>
		/// Private variable to contain messages and log info
		/// </summary>
		private string logging = ""; 

	} //end class file
} //end namespace
