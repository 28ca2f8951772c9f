using System;
using System.Security.Permissions;

namespace Garrotro.Adf.DirectoryServices.UI
{
    /// <summary>
    /// Holds only constants, grouped by the dialog field they belong to. Values are reused across
    /// groups, for example 0x00000001 means target computer, starting scope, advanced view and
    /// multiselect. A constant must only be ORed with others from its own group.
    /// </summary>
    internal class DsObjectPickerConst
    {
        /// <summary>
        /// Clipboard format name. The string value must stay exactly equal to the constant's name,
        /// because the selection data is looked up by this text.
        /// </summary>
        public const string CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";

        //
        //  Scope type flags allow you to specify any combination of scopes that
        //  will be displayed in the same tree view.  Each enumeration corresponds to
        //  one container type in the tree view.
        // 
        public const int DSOP_SCOPE_TYPE_TARGET_COMPUTER = 0x00000001; //  the target computer's local SAM
        /// <summary>
        /// Scope type bits are single powers of two, so any set of scopes can be ORed into one
        /// value that the tree view shows together.
        /// </summary>
        public const int DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN = 0x00000002; //  for a target that's joined to an up-level domain (NT5/AD and above)
        public const int DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN = 0x00000004; //  for a target that's joined to a down-level domain (NT4 and earlier)
        public const int DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN = 0x00000008; //  NT5/AD forest that the joined domain is a member of.
        // Non-joined scopes
        public const int DSOP_SCOPE_TYPE_GLOBAL_CATALOG = 0x00000010; //  The global catalog corresponding to the joined enterprise domain.
        public const int DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN = 0x00000020; //  An up-level (NT5) domain, external to the joined enterprise.
        public const int DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN = 0x00000040; //  A down-level (NT4) domain, external to the joined enterprise.
        public const int DSOP_SCOPE_TYPE_WORKGROUP = 0x00000080; //  For a target that's joined to a workgroup
        public const int DSOP_SCOPE_TYPE_USER_ENTERED_UPLEVEL_SCOPE = 0x00000100; //  For targets that are up-level, user is allowed to enter additional 
        //  up-level scopes.  Only valid for targets that are joined to a domain.
        public const int DSOP_SCOPE_TYPE_USER_ENTERED_DOWNLEVEL_SCOPE = 0x00000200; //  For targets that are up-level, user is allowed to enter additional 
        //  down-level scopes.  Only valid for targets that are joined to a 
        //  domain.

        ////////////////////////////////////////////////////////////////
        //  scope initialization info
        ////////////////////////////////////////////////////////////////
        // Scope flags to be used by the Dialog for scope management
        public const int DSOP_SCOPE_FLAG_STARTING_SCOPE = 0x00000001; //  Indicates the scope that will be initially selected
        // in the scope combobox.
        // Flags to modify the data that's returned in the DS_SELECTION structure
        public const int DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT = 0x00000002; //  Include the WinNT provider in the adspath.
        /// <summary>
        /// Provider flags control how returned ADsPaths are formed.
        /// </summary>
        public const int DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP = 0x00000004; //  Include the LDAP provider in the adspath
        public const int DSOP_SCOPE_FLAG_WANT_PROVIDER_GC = 0x00000008; //  Include the GC provider in the adspath
        /// <summary>
        /// Combine this with a provider flag rather than using it on its own.
        /// </summary>
        public const int DSOP_SCOPE_FLAG_WANT_SID_PATH = 0x00000010; //  Include the sid binding path in the ADsPath
        public const int DSOP_SCOPE_FLAG_WANT_DOWNLEVEL_BUILTIN_PATH = 0x00000020; //  Include the alias for BUILTIN directory Administrators
        // scope specific filter flags
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS = 0x00000040; //  Include users (default for down-level)
        /// <summary>
        /// These default-filter bits sit above the provider bits (0x40 to 0x200), so both kinds can
        /// be ORed into the same scope flag value without colliding.
        /// </summary>
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS = 0x00000080; //  Include groups (default for down-level)
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS = 0x00000100; //  Include computers (default)
        public const int DSOP_SCOPE_FLAG_DEFAULT_FILTER_CONTACTS = 0x00000200; //  Include contacts

        ////////////////////////////////////////////////////////////////
        //   DSPROP_FILTER_FLAGS
        // 
        //  These flags are used to filter the set of objects
        // displayed in the UI.
        // 
        // Some of the flags are valid only for up-level scopes, some are valid
        // only for downlevel scopes, and some of the them are valid for both
        // up-level and down-level scopes.
        // 
        // By default, the dialog displays up to the object class attribute for
        // all up-level scopes.  If DSOP_FLAG_INCLUDE_ADVANCED_VIEW is specified
        // then all objects are shown
        ////////////////////////////////////////////////////////////////
        public const int DSOP_FILTER_INCLUDE_ADVANCED_VIEW = 0x00000001; //  Valid for up-level scopes.  If specified,
        //  the filter will contain objectClass=*.
        //  Note that all objects in DS have an objectClass attribute.  
        //  If not specified the default is objectClass=user,
        //  objectClass=group,objectClass=contact,objectClass=computer
        // 
        // Flags for up-level scopes
        public const int DSOP_FILTER_USERS = 0x00000002; //  Valid for up-level and joined domain scopes
        /// <summary>
        /// Up-level filter bits run from 0x00000002 to 0x00000800 and never set the high bit, so
        /// they can always be told apart from the down-level flags below.
        /// </summary>
        public const int DSOP_FILTER_BUILTIN_GROUPS = 0x00000004; //  Valid for up-level and joined domain scopes
        public const int DSOP_FILTER_WELL_KNOWN_PRINCIPALS = 0x00000008; //  Valid for up-level scopes
        /// <summary>
        /// The _DL and _SE pairs select distribution and security groups separately. Set both bits
        /// to list both kinds.
        /// </summary>
        public const int DSOP_FILTER_UNIVERSAL_GROUPS_DL = 0x00000010; //  Valid for up-level and non joined native
        public const int DSOP_FILTER_UNIVERSAL_GROUPS_SE = 0x00000020; //  Valid for up-level and non joined native
        public const int DSOP_FILTER_GLOBAL_GROUPS_DL = 0x00000040; //  Valid for up-level scopes
        public const int DSOP_FILTER_GLOBAL_GROUPS_SE = 0x00000080; //  Valid for up-level scopes
        public const int DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL = 0x00000100; //  Valid for up-level scopes
        public const int DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE = 0x00000200; //  Valid for up-level scopes
        public const int DSOP_FILTER_CONTACTS = 0x00000400; //  Valid for up-level scopes
        public const int DSOP_FILTER_COMPUTERS = 0x00000800; //  Valid for up-level scopes

        /// <summary>
        /// The high bit 0x80000000 marks every down-level filter flag. Each constant ORs that bit
        /// with its own low bit, so several down-level flags can be combined and still carry the
        /// marker. unchecked is required because 0x80000000 does not fit in an int. For example,
        /// 0x80000000 | 0x00000001 becomes -2147483647, so these values are always negative.
        /// </summary>
        public const int DSOP_DOWNLEVEL_FILTER_USERS = unchecked((int)(0x80000000 | 0x00000001));
        public const int DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS = unchecked((int)(0x80000000 | 0x00000002));
        public const int DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS = unchecked((int)(0x80000000 | 0x00000004));
        public const int DSOP_DOWNLEVEL_FILTER_COMPUTERS = unchecked((int)(0x80000000 | 0x00000008));
        public const int DSOP_DOWNLEVEL_FILTER_WORLD = unchecked((int)(0x80000000 | 0x00000010));
        public const int DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER = unchecked((int)(0x80000000 | 0x00000020));
        public const int DSOP_DOWNLEVEL_FILTER_ANONYMOUS = unchecked((int)(0x80000000 | 0x00000040));
        public const int DSOP_DOWNLEVEL_FILTER_BATCH = unchecked((int)(0x80000000 | 0x00000080));
        public const int DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER = unchecked((int)(0x80000000 | 0x00000100));
        public const int DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP = unchecked((int)(0x80000000 | 0x00000200));
        public const int DSOP_DOWNLEVEL_FILTER_DIALUP = unchecked((int)(0x80000000 | 0x00000400));
        public const int DSOP_DOWNLEVEL_FILTER_INTERACTIVE = unchecked((int)(0x80000000 | 0x00000800));
        public const int DSOP_DOWNLEVEL_FILTER_NETWORK = unchecked((int)(0x80000000 | 0x00001000));
        public const int DSOP_DOWNLEVEL_FILTER_SERVICE = unchecked((int)(0x80000000 | 0x00002000));
        public const int DSOP_DOWNLEVEL_FILTER_SYSTEM = unchecked((int)(0x80000000 | 0x00004000));
        /// <summary>
        /// This flag removes objects rather than adding them, unlike its neighbours. Combining it
        /// with DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS narrows the local groups that are listed.
        /// </summary>
        public const int DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS = unchecked((int)(0x80000000 | 0x00008000));
        public const int DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER = unchecked((int)(0x80000000 | 0x00010000));
        /// <summary>
        /// This is still a single bit, 0x00020000, plus the marker. It is not a union of the
        /// well-known principal bits above it.
        /// </summary>
        public const int DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS = unchecked((int)(0x80000000 | 0x00020000));
        public const int DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE = unchecked((int)(0x80000000 | 0x00040000));
        public const int DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE = unchecked((int)(0x80000000 | 0x00080000));
        public const int DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON = unchecked((int)(0x80000000 | 0x00100000));

        ////////////////////////////////////////////////////////////////
        //   DSOP INIT INFO FLAGS
        ////////////////////////////////////////////////////////////////

        public const int DSOP_FLAG_MULTISELECT = 0x00000001; //  allow multi-select
        /// <summary>
        /// Without this flag the dialog first works out the target computer's domain controller and
        /// domain.
        /// </summary>
        public const int DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK = 0x00000002; //  Skip the normalization procedure to determine
        //  the domain controller and domain

        public DsObjectPickerConst()
        {
        }
    }

}
