/*
 * Pairs a discovered plugin's created instance with the file path it was loaded from; the plugin
 * collection matches entries by this path.
 */
namespace GenericPluginMasterInterfaceNamespace.Types
{
	public class AvailablePlugin
	{
		/// <summary>
		/// Reference for a class implementing interface
		/// </summary>
		private SimsBridgeInterface.ISimsBridgeInterface myInstance = null;
		/// <summary>
		/// Closing the plugins sets this to null before the collection is cleared.
		/// </summary>
		public SimsBridgeInterface.ISimsBridgeInterface Instance
		{
			get
			{
				return myInstance;
			}
			set
			{
				myInstance = value;
			}
		}

		private string myAssemblyPath = "";
		public string AssemblyPath
		{
			get
			{
				return myAssemblyPath;
			}
			set
			{
				myAssemblyPath = value;
			}
		}
	}
}
