namespace WebClasses
{
	/// <summary>
	/// Class file for Sims student additinoal Information
	/// </summary>
	public class SimsStudentAdditionalInfo
	{
		/// <summary>
		/// The year is held as a string, so it is neither parsed nor checked here.
		/// </summary>
		string	admissionYear;

		/// <summary>
		/// Null until set; each entry carries its own detail list.
		/// </summary>
		SimsDocCatagory[] simsDocCatagories;

		public	SimsStudentAdditionalInfo(){}


		public string AdmissionYear{
			get{return admissionYear; }
			set{ admissionYear = value;}
		}
		public SimsDocCatagory[] SimsDocCatagories{
			get{return simsDocCatagories; }
			set{ simsDocCatagories = value;}
		}
	}
}
