using System.Collections.Generic;
using System.Data;

namespace InvuInterface
{
    /// <summary>The two trees of the repository: groups (folders that hold documents) and documents.</summary>
    public enum EntityRoot
    {
        Groups,
        Documents
    }

    /// <summary>Kinds of entity; ListAllEntities gives them by name in its Type and EntityType columns.</summary>
    public enum EntityType
    {
        GroupDefinition,
        GroupInstance,
        Entity,
        Folder
    }

    /// <summary>
    /// A document-management system. A session starts with SetBusinessServer and StartSession.
    /// Attribute data added with AddAttributeIndexData goes with the next IndexDocument.
    /// </summary>
    public interface IInvuInterface
    {
        void SetBusinessServer(string server);
        void StartSession(string domain, string userName, string password);
        /// <summary>Columns ID, Title, ParentID, Type, EntityType, SecurityProfileIDs, MemberIDs, InfoTypeIDs (int[]) and Email.</summary>
        DataTable ListAllEntities(EntityRoot root);
        /// <summary>Columns 0: id, 1: name.</summary>
        DataTable ListAllInformationTypes();
        /// <summary>Columns 0: id, 1: name.</summary>
        DataTable ListTemplatesForInformationType(int informationTypeId);
        /// <summary>The template's attributes by id and name.</summary>
        Dictionary<int, string> ListAttributesForTemplate(int templateId);
        /// <summary>Creates a group under parentId and returns its id.</summary>
        int CreateGroupEntity(string title, string rootFolderId, string parentId, int[] securityProfileIds, int[] memberIds, string email, int[] informationTypeIds);
        void AddAttributeIndexData(int attributeId, string value);
        void ClearAttributeIndexData();
        void IndexDocument(string file, int folderId, int informationType, int standardDocument);
    }
}
