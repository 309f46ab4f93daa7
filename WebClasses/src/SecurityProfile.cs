/*
 * Id and Type are serialized as the XML attributes "id" and "type", and ProfileParams as child
 * elements. XmlInclude registers SecurityProfileParam with the serializer.
 */
using System.Xml;
using System.Xml.Serialization;

namespace WebClasses
{
	/// <summary>
	/// Class file for Security Profile
	/// </summary>
	[XmlInclude(typeof(SecurityProfileParam))]
	public class SecurityProfile
	{
		long id;
		string type;
		SecurityProfileParam[] profileParams;

		/// <summary>
		/// XmlSerializer requires this public parameterless constructor.
		/// </summary>
		public SecurityProfile(){}
		
		[XmlAttribute(AttributeName="id")]
		public long Id{
			get{return id; }
			set{ id = value; }
		}

		[XmlAttribute(AttributeName="type")]
		public string Type{
			get{return type; }
			set{ type = value; }
		}

		public SecurityProfileParam[] ProfileParams{
			get{return profileParams; }
			set{ profileParams = value; }
		}
		
	}
}
