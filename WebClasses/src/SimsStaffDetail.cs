/*
 * Holds the same forename, surname, title and PersonID as the agent and contact detail classes,
 * plus a StaffCode string. All are unchecked get/set properties, with strings null and PersonID
 * zero until assigned.
 */
namespace WebClasses
{
	/// <summary>
	/// Class file for Sims staff detail
	/// </summary>
	public class SimsStaffDetail
	{
		string	foreName;
		string	surname;
		int		personID;
		string	title;
		string  staffCode;
		
		public	SimsStaffDetail(){}
		public string ForeName{
			get{return foreName; }
			set{ foreName = value;}
		}

		public string Surname{
			get{return surname; }
			set{ surname = value;}
		}

		public int PersonID{
			get{return personID; }
			set{ personID = value;}
		}

		public string Title{
			get{return title; }
			set{ title = value;}
		}
		public string StaffCode{
			get{return staffCode; }
			set{ staffCode = value;}
		}
	}
}
