/*
 * Pairs a type string and a heading with an array of SimsDocCatagoryDetail entries. The array is
 * null until assigned, and the property stores and returns the caller's array itself.
 */
namespace WebClasses
{
	/// <summary>
	/// Class file for Sims Doc catagory
	/// </summary>
	public class SimsDocCatagory
	{
		string	catagoryType;
		string	catagoryHeading;
		SimsDocCatagoryDetail[] docCatagoryDetailsList;
		
		public	SimsDocCatagory(){}

		public string CatagoryType{
			get{return catagoryType; }
			set{ catagoryType = value;}
		}
		public string CatagoryHeading{
			get{return catagoryHeading; }
			set{ catagoryHeading = value;}
		}

		public SimsDocCatagoryDetail[] DocCatagoryDetailsList{
			get{return docCatagoryDetailsList; }
			set{ docCatagoryDetailsList = value;}
		}
	}
}
