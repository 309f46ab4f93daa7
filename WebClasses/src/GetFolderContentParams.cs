/*
 * Carries search text, count, offset, folder and path strings and previous-entry markers as
 * get/set properties, each backed by one field with no validation. Strings and NavigationPath
 * start null and the integers start at zero until assigned.
 */
namespace WebClasses
{
	/// <summary>
	/// Class file for folder content parameters
	/// </summary>
	public class GetFolderContentParams
	{
		string			searchString;
		int				count;
		int				offset;
		string			folderId;
		string			displayPath;
		string			startMessageEntry;
		int				previousEntryIndex;
		string			previousEntry;
		/// <summary>
		/// NavigationPath stores and returns the array reference itself, so changes made through
		/// either the caller's array or the property affect the same array.
		/// </summary>
		string			[] navigationPath;
		
		public	GetFolderContentParams(){}

		public string SearchString{
			get{return searchString; }
			set{ searchString = value; }
		}
		public int Count{
			get{return count; }
			set{ count = value; }
		}
		public int Offset{
			get{return offset; }
			set{ offset = value; }
		}
		public string FolderId{
			get{return folderId; }
			set{ folderId = value; }
		}
		public string DisplayPath{
			get{return displayPath; }
			set{ displayPath = value; }
		}
		public string StartMessageEntry{
			get{return startMessageEntry; }
			set{ startMessageEntry = value; }
		}
		public int PreviousEntryIndex{
			get{return previousEntryIndex; }
			set{ previousEntryIndex = value; }
		}
		public string PreviousEntry{
			get{return previousEntry; }
			set{ previousEntry = value; }
		}
		public string[] NavigationPath{
			get{return navigationPath; }
			set{ navigationPath = value; }
		}
	}
}
