/*
 * Declares the contract a bridge implementation must fulfil, plus the shared types its members
 * pass around. Callers supply credentials through Initialize, then query school details, lookup
 * data in SimsSetupData, and availability checks, and fetch agents, contacts, staff and pupils as
 * DataTables. They can also attach documents to people through AddDocuments, whose
 * SummaryAppendOptions argument is the enum declared here.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;


namespace SimsBridgeInterface
{
	/// <summary>
	/// Each dictionary is exposed through a plain public setter, so whoever builds the object fills
	/// them, and any left unassigned stays null.
	/// </summary>
	public class SimsSetupData
	{
		private Dictionary<string, string> documentStatuses;
		private Dictionary<string, string> documentTypes;
		private Dictionary<string, DescriptionsClass> houseGroups;
		private Dictionary<string, DescriptionsClass> yearGroups;
		private Dictionary<string, DescriptionsClass> registrationGroups;
		public Dictionary<string, string> DocumentStatuses {get{return documentStatuses;} set {documentStatuses = value;}}
		public Dictionary<string, string> DocumentTypes {get{return documentTypes;} set {documentTypes = value;}}
		public Dictionary<string, DescriptionsClass> HouseGroups {get{return houseGroups;} set {houseGroups = value;}}
		public Dictionary<string, DescriptionsClass> YearGroups {get{return yearGroups;} set {yearGroups = value;}}
		public Dictionary<string, DescriptionsClass> RegistrationGroups {get{return registrationGroups;} set {registrationGroups = value;}}
		/// <summary>
		/// A new dictionary is built on every read, holding six fixed code-to-description pairs, so
		/// edits to a returned instance are lost on the next read.
		/// </summary>
		public Dictionary<string, string> StatusCodes {get{ Dictionary<string, string> returnValue = new Dictionary<string, string>(); returnValue.Add("On Roll", "Students on Roll"); returnValue.Add("Current", "Current Students"); returnValue.Add("Ever On Roll", "Students Ever on Roll"); returnValue.Add("Guest", "Guest Students"); returnValue.Add("Leavers", "Leavers"); returnValue.Add("Future", "Future Students"); return returnValue;}}
	}

	public interface ISimsBridgeInterface
	{
		void Initialize(string userName, string password);
		int ReturnSchoolId();
		int ReturnLeaId();
		string ReturnSchoolName();
		string ReturnSchoolNumber();
		string ReturnLeaNumber();
		string ReturnHeadTeacher();
		Image ReturnSchoolLogo();
		SimsSetupData ReturnSetupData();
		bool IsStudentsAvailable(bool writable);
		bool IsContactsAvailable(bool writable);
		bool IsAgentsAvailable(bool writable);
		bool IsStaffAvailable(bool writable);
		DataTable GetAgents();
		DataTable GetContacts();
		DataTable GetStaff();
		DataTable GetPupils(string status);
		DataTable GetPupilDocumentCatagories(string[] pupilIds);
		PupilInformation GetPupilInformation(Int32 pupilID);
		DataTable GetPupilSubDocumentCatagories(Int32 pupilId, string masterCatagory);
		void AddDocuments(Int32[] personIds, Int32 PersonType, string docCatagory, Int32 subCatagory, string docType, string notes, string summary, SummaryAppendOptions summaryOptions, string documentStatusCode, string[] filePaths);
	}		

	/// <summary>
	/// None is explicitly 0, so a field or array element of this type that was never assigned reads
	/// as None.
	/// </summary>
	public enum SummaryAppendOptions
	{
		None = 0,
		Before = 1,
		After = 2
	}
}
