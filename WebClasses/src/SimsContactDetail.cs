/*
 * Has the same shape as SimsAgentDetail: forename, surname, title and integer PersonID, each a
 * plain field-backed property with no checks. The strings default to null and PersonID to zero.
 */
namespace WebClasses
{
	/// <summary>
	/// Class file for Sims contact
	/// </summary>
	public class SimsContactDetail
	{
		string	foreName;
		string	surname;
		int	 personID;
		string title;
		public	SimsContactDetail(){}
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
	}
}
