/*
 * Describes one entry for a SimsDocCatagory list: a type string, an integer ID and a description.
 * Each is an unchecked field-backed property, with ID defaulting to zero and the strings to null.
 */
namespace WebClasses
{
 	/// <summary>
	/// Class file for Sims Doc catagory Details
	/// </summary>
	public class SimsDocCatagoryDetail
	{
		string	catagoryDetailType;
		int	catagoryDetailID;
		string	catagoryDetailDesc;
		public	SimsDocCatagoryDetail(){}
		public string CatagoryDetailType{
			get{return catagoryDetailType; }
			set{ catagoryDetailType = value;}
		}
		public int CatagoryDetailID{
			get{return catagoryDetailID; }
			set{ catagoryDetailID = value;}
		}
		
		public string CatagoryDetailDesc{
			get{return catagoryDetailDesc; }
			set{ catagoryDetailDesc = value;}
		}
		
	
		
	}
}
