using System;

namespace WebClasses
{
	/// <summary>
	/// Enum file for Connection Type
	/// </summary>
	public enum ConnectionType
	{
		/// <summary>
		/// HTTP is the first member, so an unset ConnectionType reads as HTTP.
		/// </summary>
		HTTP,
		SSL
	}

	/// <summary>
	/// Enums file for various Connections
	/// </summary>
	public enum InternetConnectionType{
		/// <summary>
		/// Direct is the default value.
		/// </summary>
		Direct,AutoDetect,ManualHttpAll,Manual,None,UseDatabase
	}
}
