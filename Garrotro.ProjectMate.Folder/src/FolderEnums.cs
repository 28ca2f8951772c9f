/*
 * Defines three enumerations for folder handling: a three-way choice for showing subfolders,
 * bit-flag access rights, and document item classes where -1 stands for all classes.
 */
namespace Garrotro.ProjectMate.Folder
{
    public enum ShowSubfoldersFlag
    {
        No = 0,
        Yes = 1,
        Tree = 2
    }

    /// <summary>
    /// Each value is a single bit, so rights combine with bitwise OR; no member takes 0x0080 or
    /// 0x0800.
    /// </summary>
    public enum AccessRight
    {
        CreateItem      = 0x0001,  //  Access rights for the folder
        ReadItem        = 0x0002,
        FolderCreate    = 0x0004,

        FolderOwner       = 0x0008,
        FolderPublication = 0x0010,
        FolderVisible     = 0x0020,
        AddFolderVersion  = 0x0040,

        EditOwn      = 0x0100,
        EditAll      = 0x0200,
        EditAssigned = 0x0400,
        DeleteOwn = 0x1000,
        DeleteAll = 0x2000
    }

    public enum DocumentItemClass
    {
        All      = -1,
        File     = 0,
        Internal = 0x0001,
        Incoming = 0x0002,
        Outgoing = 0x0003
    }
}
