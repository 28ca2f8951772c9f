namespace Garrotro.ProjectMate.Folder
{
    /// <summary>
    /// States of the folder documents (Pjm5.DocumentItem, Pjm5.DocumentCard) as IDataItem.State
    /// gives them. A file is New until published (folders with publication control), InEditing
    /// when checked in and LockedForEdit while checked out (CheckedOutBy); a card reads them as
    /// draft, red-line and final.
    /// </summary>
    public static class DocumentState
    {
        public const int New = 1;
        public const int InEditing = 2;
        public const int LockedForEdit = 3;
    }
}
