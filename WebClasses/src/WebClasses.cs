/*
 * Defines plain data holders that XmlSerializer turns into XML and back. Each class exposes its
 * private fields through get/set properties that only assign, with no checks. Attributes on the
 * properties decide the XML shape: XmlAttribute puts a value on the element's tag under the given
 * name, and unmarked properties become child elements named after the property. Larger records are
 * built by nesting: SetupData and TicketingSetupData carry a SecurityClass, a Transport and link
 * arrays, and a DataLink carries parameters, icons, scan and print settings and a loosely typed
 * Datas array. WebConfiguration.ReturnParamByType is the one method with a loop; there is no
 * shared state and no required call order.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using SecurityInterface;

namespace WebClasses
{
	/// <summary>
	/// Scan defaults held as seven integers with no XML attributes, so each is written as a child
	/// element named after its property. An element missing on read leaves that field at 0, the
	/// default for int.
	/// </summary>
	public class DefaultScanSettings
	{
		private int mode;
		private int brightness;
		private int quality;
		private int colorMode;
		private int fileFormat;
		private int resolution;
		private int originalSize;
	
		public int Mode
		{
			get { return this.mode; }
			set { this.mode = value; }
		}
		public int Brightness
		{
			get { return this.brightness; }
			set { this.brightness = value; }
		}
		public int Quality
		{
			get { return this.quality; }
			set { this.quality = value; }
		}
		public int ColorMode
		{
			get { return this.colorMode; }
			set { this.colorMode = value; }
		}
		public int FileFormat
		{
			get { return this.fileFormat; }
			set { this.fileFormat = value; }
		}
		public int Resolution
		{
			get { return this.resolution; }
			set { this.resolution = value; }
		}
		public int OriginalSize 
		{
			get {return this.originalSize ;}
			set {this.originalSize = value; }
		}
		
	}
}
namespace WebClasses
{

	/// <summary>
	/// One trial entry whose Code is written as the code attribute of its element; a missing
	/// attribute reads back as 0.
	/// </summary>
	public class TrialClass 
	{	
		private int code;
		private string value;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="code")] 
		public int Code
		{
			get { return this.code; }
			set { this.code = value; }
		}

		[System.Xml.Serialization.XmlElementAttribute("value")]
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// A named branch record: a list of Requirement entries, an OrCondition flag, and two object
	/// arrays for the true and false outcomes. The class only stores these; nothing here evaluates
	/// the requirements or reads OrCondition.
	/// </summary>
	public class Condition 
	{	
		private string name;
		private bool orCondition;
		private Requirement[] requirements;
		/// <summary>
		/// Typed object[] so either list can mix element kinds, but XmlSerializer can only write
		/// runtime types it has been told about through XmlInclude or the declared type.
		/// </summary>
		private object[] trueElements;
		private object[] falseElements;
		/// <summary>
		/// A plain object reference that nothing in these classes assigns; it is not marked
		/// XmlIgnore, so whatever it points to is serialized along with the condition.
		/// </summary>
		private object parent;

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public bool OrCondition
		{
			get { return this.orCondition; }
			set { this.orCondition = value; }
		}

		public Requirement[] Requirements
		{
			get { return this.requirements; }
			set { this.requirements = value; }
		}

		public object[] TrueElements
		{
			get { return this.trueElements; }
			set { this.trueElements = value; }
		}

		public object[] FalseElements
		{
			get { return this.falseElements; }
			set { this.falseElements = value; }
		}

		public object Parent
		{
			get { return this.parent; }
			set { this.parent = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Wraps a loosely typed object[]; the XmlInclude lines let Condition, Requirement and Data
	/// instances appear in it, each written with an xsi:type naming its runtime type. Putting any
	/// other type in Datas needs another XmlInclude here before it can be serialized.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Condition))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Requirement))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Data))]
	public class ReturnDatas 
	{	
		private object[] datas;

		public object[] Datas
		{
			get { return this.datas; }
			set { this.datas = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Codes and Descriptions are separate arrays, and nothing in this class ties their lengths to
	/// each other or to MatchedRecordCount, so a count of 250 can sit beside 10 codes.
	/// </summary>
	public class ReturnedRecords 
	{	
		private string[] codes;
		private string[] descriptions;
		private int matchedRecordCount;

		public string[] Codes
		{
			get { return this.codes; }
			set { this.codes = value; }
		}

		public string[] Descriptions
		{
			get { return this.descriptions; }
			set { this.descriptions = value; }
		}

		public int MatchedRecordCount
		{
			get { return this.matchedRecordCount; }
			set { this.matchedRecordCount = value; }
		}
	}
}

namespace WebClasses
{
	/// <summary>
	/// Values for one ticket: the filled-in data elements, link parameters, the DataLinkId and
	/// DataLinkType they go with, and scan and print settings references. Every member is null or 0
	/// until set.
	/// </summary>
	public class TicketValues 
	{	
		private TicketValueDataElement[] datas;
		private DataLinkParam[] dataLinkParams;
		private long dataLinkId;
		private string dataLinkType;
		/// <summary>
		/// Same DefaultScanSettings type that DataLink carries, so both serialize with the same
		/// element layout.
		/// </summary>
		private WebClasses.DefaultScanSettings scanSettings;
		private WebClasses.DefaultPrintSettings printSettings;

		public TicketValueDataElement[] Datas
		{
			get { return this.datas; }
			set { this.datas = value; }
		}

		public DataLinkParam[] DataLinkParams
		{
			get { return this.dataLinkParams; }
			set { this.dataLinkParams = value; }
		}

		public long DataLinkId
		{
			get { return this.dataLinkId; }
			set { this.dataLinkId = value; }
		}

		public string DataLinkType
		{
			get { return this.dataLinkType; }
			set { this.dataLinkType = value; }
		}

		public WebClasses.DefaultScanSettings ScanSettings
		{
			get { return this.scanSettings; }
			set { this.scanSettings = value; }
		}

		public WebClasses.DefaultPrintSettings PrintSettings
		{
			get { return this.printSettings; }
			set { this.printSettings = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Pairs one standalone login profile with an array of security profiles; the XmlInclude
	/// registers SecurityProfile with the serializer for this type.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SecurityProfile))]
	public class SecurityClass 
	{	
		private StandaloneLoginProfile standaloneLoginProfile;
		private SecurityProfile[] securityProfiles;

		public StandaloneLoginProfile StandaloneLoginProfile
		{
			get { return this.standaloneLoginProfile; }
			set { this.standaloneLoginProfile = value; }
		}

		public SecurityProfile[] SecurityProfiles
		{
			get { return this.securityProfiles; }
			set { this.securityProfiles = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Setup payload holding an InfoMessage integer, an authentication block, master links and a
	/// transport; unmarked, so each property becomes a child element.
	/// </summary>
	public class TicketingSetupData
	{
		private int infoMessage;
		private SecurityClass authentication;
		private MasterLink[] masterLinks;
		private Transport transport;

		public int InfoMessage
		{
			get { return this.infoMessage; }
			set { this.infoMessage = value; }
		}

		public SecurityClass Authentication
		{
			get { return this.authentication; }
			set { this.authentication = value; }
		}

		public MasterLink[] MasterLinks
		{
			get { return this.masterLinks; }
			set { this.masterLinks = value; }
		}

		public Transport Transport
		{
			get { return this.transport; }
			set { this.transport = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Setup payload combining device, printer and network strings with security, trials, data
	/// links and transport. Strings start null and AutoLogoutTime starts at 0 until assigned or
	/// read from XML.
	/// </summary>
	public class SetupData 
	{	
		private int autoLogoutTime;
		private string localPrinterName;
		private string deviceName;
		private string smartCardDevice;
		private string printerSpoolDirectory;
		private string ipAddress;
		private SecurityClass security;
		/// <summary>
		/// TrialsClass wraps the trial array, so the XML nests the trial entries one level below a
		/// Trials element.
		/// </summary>
		private WebClasses.TrialsClass trials;
		private DataLink[] dataLinks;
		private Transport transport;

		public int AutoLogoutTime
		{
			get { return this.autoLogoutTime; }
			set { this.autoLogoutTime = value; }
		}

		public string LocalPrinterName
		{
			get { return this.localPrinterName; }
			set { this.localPrinterName = value; }
		}

		public string DeviceName
		{
			get { return this.deviceName; }
			set { this.deviceName = value; }
		}
		
		public string SmartCardDevice
		{
			get { return this.smartCardDevice; }
			set { this.smartCardDevice = value; }
		}

		public string PrinterSpoolDirectory
		{
			get { return this.printerSpoolDirectory; }
			set { this.printerSpoolDirectory = value; }
		}

		public string IpAddress
		{
			get { return this.ipAddress; }
			set { this.ipAddress = value; }
		}

		public SecurityClass Security
		{
			get { return this.security; }
			set { this.security = value; }
		}

		public WebClasses.TrialsClass Trials
		{
			get { return this.trials; }
			set { this.trials = value; }
		}

		public DataLink[] DataLinks
		{
			get { return this.dataLinks; }
			set { this.dataLinks = value; }
		}
	
		public Transport Transport
		{
			get { return this.transport; }
			set { this.transport = value; }
		}
	}
}
namespace WebClasses
{

	/// <summary>
	/// Wrapper around a TrialClass array; the XmlInclude registers TrialClass with the serializer
	/// for this type.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TrialClass))]
	public class TrialsClass 
	{	
		private TrialClass[] trials;

		public TrialClass[] Trials
		{
			get { return this.trials; }
			set { this.trials = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Icon description where every property but Filename is marked as an XML attribute. Type is a
	/// short, so it only holds values from -32768 to 32767, and LastModified is kept as an unparsed
	/// string.
	/// </summary>
	public class Icon 
	{	
		private bool color;
		private int width;
		private int height;
		private bool inverted;
		private short type;
		private string filename;
		private string lastModified;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="color")] 
		public bool Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="width")] 
		public int Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="height")] 
		public int Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="inverted")] 
		public bool Inverted
		{
			get { return this.inverted; }
			set { this.inverted = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type")] 
		public short Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		[System.Xml.Serialization.XmlElementAttribute("filename")]
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Filename
		{
			get { return this.filename; }
			set { this.filename = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="lastModified")] 
		public string LastModified
		{
			get { return this.lastModified; }
			set { this.lastModified = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Type is written as the type attribute and Value as the element's text, so inside
	/// SecurityClass it reads back from a form like &lt;StandaloneLoginProfile
	/// type="1"&gt;text&lt;/StandaloneLoginProfile&gt;.
	/// </summary>
	public class StandaloneLoginProfile 
	{	
		private int type;
		private string value;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type")] 
		public int Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Pairs a data reference (DataName plus column, list and row indexes, all 0 by default) with a
	/// TestValue string and an Inverse flag. No test is run in this class; it only carries the
	/// values.
	/// </summary>
	public class Requirement
	{
		private string dataName;
		private int columnIndex;
		private int listIndex;
		private int rowIndex;
		private bool inverse;
		private string testValue;

		public string DataName
		{
			get { return this.dataName; }
			set { this.dataName = value; }
		}

		public int ColumnIndex
		{
			get { return this.columnIndex; }
			set { this.columnIndex = value; }
		}

		public int ListIndex
		{
			get { return this.listIndex; }
			set { this.listIndex = value; }
		}

		public int RowIndex
		{
			get { return this.rowIndex; }
			set { this.rowIndex = value; }
		}

		public bool Inverse
		{
			get { return this.inverse; }
			set { this.inverse = value; }
		}

		public string TestValue
		{
			get { return this.testValue; }
			set { this.testValue = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// A typed, formatted value triple; unlike the other classes here it declares a constructor.
	/// </summary>
	public class StoredDataElement 
	{
		private int type;
		private string format;
		private string value;

		/// <summary>
		/// Being the only constructor, it means callers must supply all three values to create an
		/// instance; each argument goes to its own field, so the assignment order has no effect.
		/// </summary>
		public StoredDataElement(int type, string format, string value)
		{
			this.type	= type;
			this.value	= value;
			this.format = format;
		}

		public int Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		public string Format
		{
			get { return this.format; }
			set { this.format = value; }
		}

		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Parameters for an address lookup; Count starts at 0 and AddressesToIgnore stays null unless
	/// a caller sets it.
	/// </summary>
	public class GetAddressListParams 
	{	
		private string macAddress;
		private string server;
		private string searchString;
		private int count;
		private string[] addressesToIgnore;

		public string MacAddress
		{
			get { return this.macAddress; }
			set { this.macAddress = value; }
		}

		public string Server
		{
			get { return this.server; }
			set { this.server = value; }
		}

		public string SearchString
		{
			get { return this.searchString; }
			set { this.searchString = value; }
		}

		public int Count
		{
			get { return this.count; }
			set { this.count = value; }
		}

		public string[] AddressesToIgnore
		{
			get { return this.addressesToIgnore; }
			set { this.addressesToIgnore = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Query parameters for a list request: search text, NumRecords and OffsetValue integers, a
	/// RefreshData flag and optional column filters. Unset integers are 0 and Filters is null.
	/// </summary>
	public class GetListParams 
	{	
		private string searchValue;
		private int numRecords;
		private int offsetValue;
		private bool refreshData;
		private ListFilterParam[] filters;

		public string SearchValue
		{
			get { return this.searchValue; }
			set { this.searchValue = value; }
		}

		public int NumRecords
		{
			get { return this.numRecords; }
			set { this.numRecords = value; }
		}

		public int OffsetValue
		{
			get { return this.offsetValue; }
			set { this.offsetValue = value; }
		}

		public bool RefreshData
		{
			get { return this.refreshData; }
			set { this.refreshData = value; }
		}

		public ListFilterParam[] Filters
		{
			get { return this.filters; }
			set { this.filters = value; }
		}

	}
}

namespace WebClasses
{

	/// <summary>
	/// One column and value pair used inside GetListParams.Filters.
	/// </summary>
	public class ListFilterParam 
	{	
		private string filterValue;
		private string column;

		public string FilterValue
		{
			get { return this.filterValue; }
			set { this.filterValue = value; }
		}

		public string Column
		{
			get { return this.column; }
			set { this.column = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// One column of list data whose backing fields for OriginalIndex and ColumnType are declared
	/// after the properties.
	/// </summary>
	public class Column 
	{
		private string[] values;

		/// <summary>
		/// XmlArray renames the wrapper element to ColumnValue; each string inside it keeps the
		/// serializer's default item element name.
		/// </summary>
		[System.Xml.Serialization.XmlArrayAttribute("ColumnValue")]
		public string[] Values {get{return values;} set	{values = value;}}

		/// <summary>
		/// Unmarked, so it is written as a child element rather than an attribute.
		/// </summary>
		public int OriginalIndex {get{return originalIndex;} set	{originalIndex = value;}}

		/// <summary>
		/// Written as the columnType attribute on the column's element; it reads back as 0 when the
		/// attribute is absent.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("columnType")]
		public int ColumnType {get{return columnType;} set	{columnType = value;}}

		int originalIndex;
		int	columnType;
	}
}

namespace WebClasses
{

	/// <summary>
	/// Result of a standalone logon: the credentials, a SecurityInterface.LogonErrors response and
	/// a message string.
	/// </summary>
	public class StandaloneLogonResult 
	{
		private WebClasses.LoginCredentials credentials;
		private SecurityInterface.LogonErrors response;
		private string message;

		public WebClasses.LoginCredentials Credentials
		{
			get { return this.credentials; }
			set { this.credentials = value; }
		}

		public SecurityInterface.LogonErrors Response
		{
			get { return this.response; }
			set { this.response = value; }
		}

		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Login details as plain strings plus a Tokens array and a DataFields dictionary. Because
	/// DataFields is skipped by the serializer, it is null after reading XML and must be filled
	/// again by the caller.
	/// </summary>
	public class LoginCredentials 
	{	
		private string userName;
		private string macAddress;
		private string emailAddress;
		private string password;
		private string domain;
		/// <summary>
		/// An object[] with no XmlInclude on this class, so only runtime types the serializer
		/// already knows can be written here.
		/// </summary>
		private object[] tokens;
		/// <summary>
		/// No initializer, so DataFields is null until a caller assigns a dictionary.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> dataFields;

		public string UserName
		{
			get { return this.userName; }
			set { this.userName = value; }
		}

		public string MacAddress
		{
			get { return this.macAddress; }
			set { this.macAddress = value; }
		}

		public string EmailAddress
		{
			get { return this.emailAddress; }
			set { this.emailAddress = value; }
		}

		public string Password
		{
			get { return this.password; }
			set { this.password = value; }
		}

		public string Domain
		{
			get { return this.domain; }
			set { this.domain = value; }
		}

		public object[] Tokens
		{
			get { return this.tokens; }
			set { this.tokens = value; }
		}

		/// <summary>
		/// XmlSerializer cannot write a dictionary, so the fields stay out of the XML.
		/// </summary>
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<string, string> DataFields
		{
			get { return this.dataFields; }
			set { this.dataFields = value; }
		}
	}

}

namespace WebClasses
{

	/// <summary>
	/// A page of list data as Column entries plus additional parameters; MatchedRecordCount is
	/// stored on its own and need not equal Values.Length.
	/// </summary>
	public class ListRecords 
	{	
		private Column[] values;
		private int matchedRecordCount;
		private AdditionalParameter[] additionalParameters;

		public Column[] Values
		{
			get { return this.values; }
			set { this.values = value; }
		}

		public int MatchedRecordCount
		{
			get { return this.matchedRecordCount; }
			set { this.matchedRecordCount = value; }
		}

		public AdditionalParameter[] AdditionalParameters
		{
			get { return this.additionalParameters; }
			set { this.additionalParameters = value; }
		}
	}
}

namespace WebClasses
{
	/// <summary>
	/// One ticket data value in which every property is an XML attribute.
	/// </summary>
	public class TicketValueDataElement {	
		private string name;
		private string displayName;
		private string storedValue;
		private string displayValue;
		private int dataType;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name")] 
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="displayName")] 
		public string DisplayName
		{
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		/// <summary>
		/// The property is StoredValue but the attribute is actualValue. Renaming the property
		/// keeps the XML unchanged, while changing AttributeName changes the document format that
		/// both sides read.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="actualValue")] 
		public string StoredValue
		{
			get { return this.storedValue; }
			set { this.storedValue = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="displayValue")] 
		public string DisplayValue
		{
			get { return this.displayValue; }
			set { this.displayValue = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="dataType")] 
		public int DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}
	}
}

namespace WebClasses
{
	/// <summary>
	/// Five arrays of group and code records, each null until assigned or read from XML.
	/// </summary>
	public class SimsSetupData 
	{	
		private SimsYearGroup[] yearGroups;
		private SimsRegGroup[] regGroups;
		private SimsHouseGroup[] houseGroups;
		private SimsStatusCode[] statusCodes;
		private SimsDocType[] docTypes;

		public SimsYearGroup[] YearGroups
		{
			get { return this.yearGroups; }
			set { this.yearGroups = value; }
		}

		public SimsRegGroup[] RegGroups
		{
			get { return this.regGroups; }
			set { this.regGroups = value; }
		}

		public SimsHouseGroup[] HouseGroups
		{
			get { return this.houseGroups; }
			set { this.houseGroups = value; }
		}

		public SimsStatusCode[] StatusCodes
		{
			get { return this.statusCodes; }
			set { this.statusCodes = value; }
		}

		public SimsDocType[] DocTypes
		{
			get { return this.docTypes; }
			set { this.docTypes = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Student detail record: name strings, an integer PersonID, and year, house and registration
	/// group strings.
	/// </summary>
	public class SimsStudentDetail {

		private string foreName;
		private string surname;
		private int personID;
		private string admissionNumber;
		private string yearGroup;
		private string house;
		private string regGroup;

		public string ForeName
		{
			get { return this.foreName; }
			set { this.foreName = value; }
		}

		public string Surname
		{
			get { return this.surname; }
			set { this.surname = value; }
		}

		public int PersonID
		{
			get { return this.personID; }
			set { this.personID = value; }
		}

		public string AdmissionNumber
		{
			get { return this.admissionNumber; }
			set { this.admissionNumber = value; }
		}

		public string YearGroup
		{
			get { return this.yearGroup; }
			set { this.yearGroup = value; }
		}

		public string House
		{
			get { return this.house; }
			set { this.house = value; }
		}

		public string RegGroup
		{
			get { return this.regGroup; }
			set { this.regGroup = value; }
		}

	}
}

namespace WebClasses
{

	/// <summary>
	/// Name, PersonID and Details for one person, all unmarked so each becomes a child element.
	/// </summary>
	public class SimsPerson {

		private string name;
		private int personID;
		private string details;

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public int PersonID
		{
			get { return this.personID; }
			set { this.personID = value; }
		}

		public string Details
		{
			get { return this.details; }
			set { this.details = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// SourceList is written as the sourceList attribute, while Column becomes a child element
	/// named column in lower case.
	/// </summary>
	public class Filter{	
		private string sourceList;
		private string column;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="sourceList")] 
		public string SourceList
		{
			get { return this.sourceList; }
			set { this.sourceList = value; }
		}

		[System.Xml.Serialization.XmlElement("column")]
		public string Column
		{
			get { return this.column; }
			set { this.column = value; }
		}
	}
}
	
namespace WebClasses
{

	/// <summary>
	/// Holds the connection type and a list of per-type parameters, and looks up a parameter by its
	/// type.
	/// </summary>
	public class WebConfiguration 
	{	
		private WebClasses.InternetConnectionType internetConnection;
		private InternetConnectionParam[] internetConnectionParams;

		public WebClasses.InternetConnectionType InternetConnection
		{
			get { return this.internetConnection; }
			set { this.internetConnection = value; }
		}

		public InternetConnectionParam[] InternetConnectionParams
		{
			get { return this.internetConnectionParams; }
			set { this.internetConnectionParams = value; }
		}


		/// <summary>
		/// Scans InternetConnectionParams in order and returns the first entry whose Type equals
		/// the argument under ==. For entries with types A, B, A, asking for A returns the entry at
		/// index 0. A null array or a null entry makes the member access throw
		/// NullReferenceException.
		/// </summary>
		public WebClasses.InternetConnectionParam ReturnParamByType(WebClasses.ConnectionType type)
		{
			for(int ii = 0; ii < this.InternetConnectionParams.Length; ii++)
			{
				if (this.InternetConnectionParams[ii].Type == type)
					return this.InternetConnectionParams[ii];
			}
			// Reached when the array is empty or no entry matches, so callers must handle a null
			// result.
			return null;
		}

	}
}

namespace WebClasses
{

	/// <summary>
	/// Print defaults as two short values, written as child elements and 0 when absent.
	/// </summary>
	public class DefaultPrintSettings
	{	
		private short colorMode;
		private short copies;

		public short ColorMode
		{
			get { return this.colorMode; }
			set { this.colorMode = value; }
		}
		
		public short Copies
		{
			get { return this.copies; }
			set { this.copies = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// One page of folder items with a matched count and a ResetCounters flag; the count is stored
	/// separately from Items.Length.
	/// </summary>
	public class FolderContent 
	{	
		private FolderItem[] items;
		private int matchedRecordsCount;
		private bool resetCounters;

		public FolderItem[] Items
		{
			get { return this.items; }
			set { this.items = value; }
		}

		public int MatchedRecordsCount
		{
			get { return this.matchedRecordsCount; }
			set { this.matchedRecordsCount = value; }
		}

		public bool ResetCounters
		{
			get { return this.resetCounters; }
			set { this.resetCounters = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// The XmlInclude lines let Datas hold Condition, Requirement and Data instances, each written
	/// with an xsi:type.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Condition))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Requirement))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Data))]
	public class DataLink {

		private string name;
		private long id;
		private string displayName;
		private int action;
		private string linkType;
		private int format;
		private bool showConfirm;
		private bool waitForCompletion;
		private int productCode;
		private int masterProductCode;
		private string expiryDate;
		private DataLinkParam[] dataLinkParams;
		private Icon[] icons;
		/// <summary>
		/// Typed object[] so conditions, requirements and data entries can be mixed; adding another
		/// runtime type needs another XmlInclude on this class.
		/// </summary>
		private object[] datas;
		private WebClasses.DefaultScanSettings scanSettings;
		private WebClasses.DefaultPrintSettings printSettings;
		private long securityLevel;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name")] 
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Written as uniqueId, not Id, so documents must use that attribute name for the value to
		/// be read back.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="uniqueId")] 
		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="displayName")] 
		public string DisplayName
		{
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="action")] 
		public int Action
		{
			get { return this.action; }
			set { this.action = value; }
		}

		/// <summary>
		/// The C# name LinkType maps to the XML attribute type.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type")] 
		public string LinkType
		{
			get { return this.linkType; }
			set { this.linkType = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="format")] 
		public int Format
		{
			get { return this.format; }
			set { this.format = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="showConfirm")] 
		public bool ShowConfirm
		{
			get { return this.showConfirm; }
			set { this.showConfirm = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="waitForCompletion")] 
		public bool WaitForCompletion
		{
			get { return this.waitForCompletion; }
			set { this.waitForCompletion = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="productCode")] 
		public int ProductCode
		{
			get { return this.productCode; }
			set { this.productCode = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="masterProductCode")] 
		public int MasterProductCode
		{
			get { return this.masterProductCode; }
			set { this.masterProductCode = value; }
		}

		/// <summary>
		/// Kept as a string; nothing here parses or checks it as a date.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="expiryDate")] 
		public string ExpiryDate
		{
			get { return this.expiryDate; }
			set { this.expiryDate = value; }
		}

		/// <summary>
		/// Unmarked, so the parameters, icons, datas and settings that follow are child elements of
		/// the link rather than attributes.
		/// </summary>
		public DataLinkParam[] DataLinkParams
		{
			get { return this.dataLinkParams; }
			set { this.dataLinkParams = value; }
		}

		public Icon[] Icons
		{
			get { return this.icons; }
			set { this.icons = value; }
		}

		public object[] Datas
		{
			get { return this.datas; }
			set { this.datas = value; }
		}

		public WebClasses.DefaultScanSettings ScanSettings
		{
			get { return this.scanSettings; }
			set { this.scanSettings = value; }
		}

		public WebClasses.DefaultPrintSettings PrintSettings
		{
			get { return this.printSettings; }
			set { this.printSettings = value; }
		}

		/// <summary>
		/// Written as the securityLevel attribute; a long, so values beyond the int range
		/// round-trip.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="securityLevel")] 
		public long SecurityLevel
		{
			get { return this.securityLevel; }
			set { this.securityLevel = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// One folder entry with display and path strings, a content type integer, the modification
	/// date as a string, an Id and extra fields.
	/// </summary>
	public class FolderItem 
	{	
		private string displayName;
		private string fullPath;
		private int contentType;
		private string lastModDate;
		private string id;
		private string[] additionalFields;

		public string DisplayName
		{
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		public string FullPath
		{
			get { return this.fullPath; }
			set { this.fullPath = value; }
		}

		public int ContentType
		{
			get { return this.contentType; }
			set { this.contentType = value; }
		}

		public string LastModDate
		{
			get { return this.lastModDate; }
			set { this.lastModDate = value; }
		}

		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		/// <summary>
		/// Each extra field is written as an AdditionalField element inside an AdditionalFields
		/// wrapper.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("AdditionalField")] 
		public string[] AdditionalFields
		{
			get { return this.additionalFields; }
			set { this.additionalFields = value; }
		}
	}
}

namespace WebClasses
{

	/// <summary>
	/// Describes one data field with its flags, type, parameters and filters.
	/// </summary>
	public class Data 
	{	
		private string name;
		private string displayName;
		private bool required;
		private bool showInConfirm;
		private bool privateData;
		private int dataType;
		private DataParam[] dataParams;
		private Filter[] filters;

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name")] 
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="displayName")] 
		public string DisplayName
		{
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="required")] 
		public bool Required
		{
			get { return this.required; }
			set { this.required = value; }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="showInConfirm")] 
		public bool ShowInConfirm
		{
			get { return this.showInConfirm; }
			set { this.showInConfirm = value; }
		}

		/// <summary>
		/// Only the flag is stored; nothing in this class acts on it.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="privateData")] 
		public bool PrivateData
		{
			get { return this.privateData; }
			set { this.privateData = value; }
		}

		/// <summary>
		/// The C# name DataType maps to the XML attribute type.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="type")] 
		public int DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}

		public DataParam[] DataParams
		{
			get { return this.dataParams; }
			set { this.dataParams = value; }
		}

		public Filter[] Filters
		{
			get { return this.filters; }
			set { this.filters = value; }
		}
	}
}
