namespace WebClasses
{
	/// <summary>
	/// Element types that the serialised classes name. Only InternetConnectionParam and DataParam
	/// carry members that their callers read.
	/// </summary>
	public class SecurityProfileParam { }

	public class TransportParam { }

	public class DataLinkParam { }

	public class MasterLink { }

	public class AdditionalParameter { }

	public class SimsYearGroup { }

	public class SimsRegGroup { }

	public class SimsHouseGroup { }

	public class SimsStatusCode { }

	public class SimsDocType { }

	public class InternetConnectionParam
	{
		private ConnectionType type;

		public ConnectionType Type
		{
			get { return this.type; }
			set { this.type = value; }
		}
	}

	public class DataParam
	{
		private string name;
		private string value;

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
