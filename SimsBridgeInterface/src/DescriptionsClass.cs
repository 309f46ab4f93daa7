namespace SimsBridgeInterface
{
	/// <summary>
	/// A group's short name and description, as the setup data lists them by group code.
	/// </summary>
	public class DescriptionsClass
	{
		public DescriptionsClass(string shortName, string description)
		{
			ShortName = shortName;
			Description = description;
		}

		public string ShortName { get; set; }
		public string Description { get; set; }
	}
}
