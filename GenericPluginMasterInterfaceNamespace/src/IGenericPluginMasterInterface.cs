using WebClasses;

namespace GenericPluginMasterInterfaceNamespace
{
	/// <summary>
	/// Contract of a plug-in that a host drives by function name, such as SIMS_Link.
	/// </summary>
	public interface IGenericPluginMasterInterface
	{
		object ExecuteFunction(string functionName, LoginCredentials logonCredentials, WebConfiguration webConfig, DataLinkParam[] dataLinkParams, DataParam[] dataParams, object[] additionalParams);
		string returnName();
		string returnLoggingText();
	}
}
