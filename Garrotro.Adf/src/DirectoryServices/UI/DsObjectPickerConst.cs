using System.Linq;

namespace Garrotro.Adf.DirectoryServices.UI
{
    /// <summary>
    /// Flag values passed to the Windows directory object picker; each group is ORed into a
    /// separate field of its structures.
    /// </summary>
    internal class DsObjectPickerConst
    {
        public const string CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";

        // Use this flag for scopes that represent the computer
        // on which the picker is run.
        public const int DSOP_SCOPE_TYPE_TARGET_COMPUTER = 0x00000001;

        // Use this flag for an upelevel domain to which the
        // target computer is joined.
        public const int DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN = 0x00000002;

        // Use this flag for a downlevel domain to which the
        // target computer is joined.
        public const int DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN = 0x00000004;

        // Use this flag for the enterprise domain of which the
        // domain, to which the target computer is joined, is a member.
        public const int DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN = 0x00000008;

        // Use this flag for the global catalog.
        // If set, the DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN flag
        // cannot be set because the directory searched is the only
        // one involved in the scope.
        public const int DSOP_SCOPE_TYPE_GLOBAL_CATALOG = 0x00000010;

        // Use this flag for an external upelevel domain.
        // If set, DSOP_SCOPE_TYPE_GLOBAL_CATALOG must not be set.
        // DSOP_SCOPE_TYPE_GLOBAL_CATALOG exists only in uplevel domains,
        // therefore, this flag is only valid with DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN.
        public const int DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN = 0x00000020;

        // Use this flag for an external downlevel domain.
        public const int DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN = 0x00000040;

        // Use this flag for a workgroup.
        public const int DSOP_SCOPE_TYPE_WORKGROUP = 0x00000080;

        // The following two flags apply only when no DSOP_SCOPE_TYPE flags
        // are set (no more than one DSOP_SCOPE_TYPE flag can be set
        // per DSOP_SCOPE_INIT_INFO structure).
        // Use this flag in combination with the DSOP_DEFAULT_SCOPE_FLAGS_*
        // flags to indicate that this structure is used solely to change
        // the way in which the set of default scopes is initialized.
        // Setting the two DSOP_DEFAULT_SCOPE_FLAGS_* affects only
        // the DSOP_SCOPE_INIT_INFO stucture in which the constants
        // are defined using this flag and does not alter the overall default.
        // Use this flag to add uplevel scopes to those scopes that are available in the dialog box.
        public const int DSOP_SCOPE_TYPE_USER_ENTERED_UPLEVEL_SCOPE = 0x00000100;

        // Use this flag to add downlevel scopes to those scopes
        // that are available in the dialog box.
        public const int DSOP_SCOPE_TYPE_USER_ENTERED_DOWNLEVEL_SCOPE = 0x00000200;


        // Use this flag to indicate that the scope described by this structure
        // is the scope in which the target computer is participating.
        // For example, in Windows® 2000, if the target computer is participating
        // in a domain, this flag should be set for the DSOP_SCOPE_INIT_INFO
        // structure that defines the DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN scope.
        // If the target is participating in a workgroup, this flag should be set
        // for the DSOP_SCOPE_INIT_INFO structure that defines a DSOP_SCOPE_TYPE_WORKGroup
        // scope.
        public const int DSOP_SCOPE_FLAG_STARTING_SCOPE = 0x00000001;

        // Use this flag to request that the WinNT namespace be searched when
        // searching for objects in the scope described by the DSOP_SCOPE_INIT_INFO
        // structure.
        public const int DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT = 0x00000002;

        // Use this flag to request that the LDAP namespace be searched when
        // searching for objects in the scope described by the DSOP_SCOPE_INIT_INFO
        // structure.
        public const int DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP = 0x00000004;

        // Use this flag to request that the Global Catalog be searched when
        // searching for objects in the scope described by the DSOP_SCOPE_INIT_INFO
        // structure.
        public const int DSOP_SCOPE_FLAG_WANT_PROVIDER_GC = 0x00000008;

        // Use this flag to request that the objectSid path be returned for integrated
        // scopes where the returned paths are normally the full provider and path.
        public const int DSOP_SCOPE_FLAG_WANT_SID_PATH = 0x00000010;

        // Use this flag to request that downlevel (NT4) builtin paths be
        // returned when searching uplevel scopes (Windows 2000 and later).
        public const int DSOP_SCOPE_FLAG_WANT_DOWNLEVEL_BUILTIN_PATH = 0x00000020;

        // Automatically request that users be filtered from the list view.
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS = 0x00000040;

        // Automatically request that groups be filtered from the list view.
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS = 0x00000080;

        // Automatically request that computers be filtered from the list view.
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS = 0x00000100;

        // Automatically request that contacts be filtered from the list view.
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_CONTACTS = 0x00000200;

        // Use the DSOP_FILTER_INCLUDE_ADVANCED_VIEW flag in the flWithContextMenu field
        // of the DSOP_SCOPE_INIT_INFO structure to request that the search results include
        // all objects visible in Advanced View of the Active Directory Users and Computers MMC snap-in.
        public const int DSOP_FILTER_INCLUDE_ADVANCED_VIEW = 0x00000001;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for user accounts that satisfy the filter.
        public const int DSOP_FILTER_USERS = 0x00000002;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for builtin group accounts that satisfy the filter.
        // This flag is valid only for searching downlevel scopes.
        // This flag has been deprecated and is now ignored.
        public const int DSOP_FILTER_BUILTIN_GROUPS = 0x00000004;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for well-known builtin accounts and security principals that satisfy the filter.
        // This flag is valid only for searching downlevel scopes.
        // This flag has been deprecated and is now ignored.
        public const int DSOP_FILTER_WELL_KNOWN_PRINCIPALS = 0x00000008;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for universal distribution group accounts that satisfy the filter.
        public const int DSOP_FILTER_UNIVERSAL_GROUPS_DL = 0x00000010;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for universal security group accounts that satisfy the filter.
        public const int DSOP_FILTER_UNIVERSAL_GROUPS_SE = 0x00000020;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for global distribution group accounts that satisfy the filter.
        public const int DSOP_FILTER_GLOBAL_GROUPS_DL = 0x00000040;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for global security group accounts that satisfy the filter.
        public const int DSOP_FILTER_GLOBAL_GROUPS_SE = 0x00000080;

        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for domain local distribution group accounts that satisfy the filter.
        public const int DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL = 0x00000100;
        
        // Use this flag in the flUplevel field of the DSOP_SCOPE_INIT_INFO structure
        // to search for domain local security group accounts that satisfy the filter.
        public const int DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE = 0x00000200;

        /// <summary>
        /// Uplevel filters continuing the same bit sequence for the flUplevel field: contacts and
        /// computers.
        /// </summary>
        public const int DSOP_FILTER_CONTACTS = 0x00000400;
        public const int DSOP_FILTER_COMPUTERS = 0x00000800;
        /// <summary>
        /// Downlevel filters all carry the high bit 0x80000000 plus one low bit; unchecked is
        /// needed because that value does not fit in a positive int. Combining them with OR keeps
        /// the high bit once, e.g. USERS | COMPUTERS gives 0x80000009.
        /// </summary>
        public const int DSOP_DOWNLEVEL_FILTER_USERS              = unchecked((int)0x80000001);
        public const int DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS       = unchecked((int)0x80000002);
        public const int DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS      = unchecked((int)0x80000004);
        public const int DSOP_DOWNLEVEL_FILTER_COMPUTERS          = unchecked((int)0x80000008);
        public const int DSOP_DOWNLEVEL_FILTER_WORLD              = unchecked((int)0x80000010);
        public const int DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER = unchecked((int)0x80000020);
        public const int DSOP_DOWNLEVEL_FILTER_ANONYMOUS          = unchecked((int)0x80000040);
        public const int DSOP_DOWNLEVEL_FILTER_BATCH              = unchecked((int)0x80000080);
        public const int DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER      = unchecked((int)0x80000100);
        public const int DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP      = unchecked((int)0x80000200);
        public const int DSOP_DOWNLEVEL_FILTER_DIALUP             = unchecked((int)0x80000400);
        public const int DSOP_DOWNLEVEL_FILTER_INTERACTIVE        = unchecked((int)0x80000800);
        public const int DSOP_DOWNLEVEL_FILTER_NETWORK            = unchecked((int)0x80001000);
        public const int DSOP_DOWNLEVEL_FILTER_SERVICE            = unchecked((int)0x80002000);
        public const int DSOP_DOWNLEVEL_FILTER_SYSTEM             = unchecked((int)0x80004000);
        public const int DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS = unchecked((int)0x80008000);
        public const int DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER    = unchecked((int)0x80010000);
        public const int DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS = unchecked((int)0x80020000);
        public const int DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE      = unchecked((int)0x80040000);
        public const int DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE    = unchecked((int)0x80080000);
        public const int DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON       = unchecked((int)0x80100000);


        // Use this flag in the flOptions field of the DSOP_INIT_INFO structure
        // to allow multiple objects to be returned in the dialog.
        public const int DSOP_FLAG_MULTISELECT = 0x00000001;

        // Use this flag in the flOptions field of the DSOP_INIT_INFO structure
        // to skip domain check.
        public const int DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK = 0x00000002;
    }
}
