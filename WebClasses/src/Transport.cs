/*
 * Serializes the integer TransportType as the XML attribute "type" and TransportParams as child
 * elements. XmlInclude makes TransportParam known to the serializer.
 */
using System.Xml;
using System.Xml.Serialization;

namespace WebClasses
{
	/// <summary>
	/// Class for transport
	/// </summary>
	[XmlInclude(typeof(TransportParam))]
	public class Transport
	{
		int transportType;
		TransportParam[] transportParams;

		public Transport()	{	}

		[XmlAttribute(AttributeName="type")]
		public int TransportType{
			get{return transportType; }
			set{ transportType = value; }
		}
		public TransportParam[] TransportParams{
			get{return transportParams; }
			set{ transportParams = value; }
		}
	
	}
}
