using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Garrotro.ProjectMate.Folder.Data;

namespace Garrotro.ProjectMate.Folder
{
    /// <summary>
    /// The folder store's procedures. Each method is one procedure, found by DataContext from the
    /// calling method, so none of them may be inlined.
    /// </summary>
    public class FolderSchema : Schema
    {
        public FolderSchema(DataContext context) : base(context)
        {
        }

        /// <summary>
        /// With checkAccess a folder the user may not see gives no row, which the mapper reports
        /// as InvalidOperationException "CanNotReadObject".
        /// </summary>
        [StoredProcedure(Name = "pjm5FolderGet")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderEntity Get(int id, bool checkAccess)
        {
            return (FolderEntity)Run(Context.ExecuteStoredProcedure(id, checkAccess));
        }

        /// <summary>
        /// The subfolders the user may see; the root folders for a null owner.
        /// </summary>
        [StoredProcedure(Name = "pjm5FolderBrowse")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<FolderEntity> Browse(int? ownerId)
        {
            return (IEnumerable<FolderEntity>)Run(Context.ExecuteStoredProcedure(ownerId));
        }

        [StoredProcedure(Name = "pjm5FolderCreate")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderEntity Create(int? ownerId, string fileAs)
        {
            return (FolderEntity)Run(Context.ExecuteStoredProcedure(ownerId, fileAs));
        }

        [StoredProcedure(Name = "pjm5FolderUpdate")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderEntity Update(int id, string fileAs)
        {
            return (FolderEntity)Run(Context.ExecuteStoredProcedure(id, fileAs));
        }

        [StoredProcedure(Name = "pjm5FolderMoveTo")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderEntity MoveTo(int id, int folderID)
        {
            return (FolderEntity)Run(Context.ExecuteStoredProcedure(id, folderID));
        }

        /// <summary>
        /// Copies the folder itself (name, settings, access, cases) into the target; its files
        /// and subfolders are copied by the caller.
        /// </summary>
        [StoredProcedure(Name = "pjm5FolderCopyTo")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderEntity CopyTo(int id, int folderID)
        {
            return (FolderEntity)Run(Context.ExecuteStoredProcedure(id, folderID));
        }

        /// <summary>
        /// A folder that still holds cards raises error 50000 "??FolderIsNotEmpty" unless forced:
        /// 1 moves its cards to the recycle bin, 2 deletes them.
        /// </summary>
        [StoredProcedure(Name = "pjm5FolderDelete")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(int id, int forced)
        {
            Run(Context.ExecuteStoredProcedure(id, forced));
        }

        [StoredProcedure(Name = "pjm5FolderUpdateFileNameTemplate")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFileNameTemplate(int id, string fileTemplate, bool applyToSubfolders)
        {
            Run(Context.ExecuteStoredProcedure(id, fileTemplate, applyToSubfolders));
        }

        [StoredProcedure(Name = "pjm5FolderUpdateProperties")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderEntity UpdateProperties(int id, string code, string fileAs, bool versionControl, bool publicationControl, string parameters)
        {
            return (FolderEntity)Run(Context.ExecuteStoredProcedure(id, code, fileAs, versionControl, publicationControl, parameters));
        }

        [StoredProcedure(Name = "pjm5FolderAccessControlBrowse")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<FolderAccessControl> GetAccessControl(int id)
        {
            return (IEnumerable<FolderAccessControl>)Run(Context.ExecuteStoredProcedure(id));
        }

        [StoredProcedure(Name = "pjm5FolderAccessControlDelete")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteAccessControl(int id, int trusteeID)
        {
            Run(Context.ExecuteStoredProcedure(id, trusteeID));
        }

        [StoredProcedure(Name = "pjm5FolderAccessControlUpdate")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAccessControl(int id, int trusteeID, int accessRights)
        {
            Run(Context.ExecuteStoredProcedure(id, trusteeID, accessRights));
        }

        [StoredProcedure(Name = "pjm5FolderApplyAccessToSubfolders")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyAccessToSubfolders(int id)
        {
            Run(Context.ExecuteStoredProcedure(id));
        }

        private static object Run(StoredProcedureResult result)
        {
            using (result)
                return result.ReturnValue;
        }
    }
}
