using System;

namespace SimsBridgeInterface
{
	/// <summary>
	/// One pupil's record as GetPupilInformation returns it: names, groups, identifiers, the
	/// pupil's own main email addresses and mobile, and the first address.
	/// </summary>
	public class PupilInformation
	{
		public string Forename { get; set; }
		public string Surname { get; set; }
		public string RegGroup { get; set; }
		public string YearGroup { get; set; }
		public string HouseGroup { get; set; }
		public string UPN { get; set; }
		public string AdmissionNumber { get; set; }
		public string YearOfEntry { get; set; }
		public DateTime DateOfBirth { get; set; }
		public string HomeEmail { get; set; }
		public string WorkEmail { get; set; }
		public string OtherEmail { get; set; }
		public string MobileNumber { get; set; }
		public string HouseNumber { get; set; }
		public string Street { get; set; }
		public string Town { get; set; }
		public string County { get; set; }
		public string PostCode { get; set; }
	}
}
