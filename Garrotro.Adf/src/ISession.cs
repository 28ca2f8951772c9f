using System.Xml;

namespace Garrotro.Adf
{
    #region Usings

    using Data;

    using Security;

    /// <summary>
    /// Tells whether a parameter is stored in the database or defined in code.
    /// </summary>
    public enum ParameterType
    {
        DB = 0,
        Code = 1,
        Class = Code
    }

    #endregion

    /// <summary>
    /// The logged-in session: connection, user, flags that switch modules on or off, and global
    /// parameters. Members under WPF belong to the later (WPF-era) session, which nothing here
    /// implements or calls.
    /// </summary>
    public interface ISession
    {
        #region Properties

        string ConnectionString { get; }

#if WPF
        /// <summary>
        /// Null means the setting has not been defined.
        /// </summary>
        bool? GroupExpenditureTypes { get; }

        bool? ExpenditureEntryAdditionFieldsVisible { get; }
#endif

        /// <summary>
        /// Opens a new connection on each call; the caller owns it and must dispose of it.
        /// </summary>
        AdfConnection CreateConnection();

        IUser User { get; }

#if WPF
        bool ShowCourtModule { get; }
#endif
        /// <summary>
        /// Jeśli true, system jest skonfigurowany tak żeby obsługiwać zlecenia, kreator zleceń
        /// ma zostać włączony. Jeśli false, system nie jest skonfigurowany do robienia zleceń,
        /// kreatora zleceń nie należy włączać, a funkcje z nim zwiazane należy ukryć/odrzucić.
        /// </summary>
        bool? EnabledServiceRequest { get; set; }

#if WPF
        bool ShouldShowFactures { get; }

        /// <summary>
        /// Odpowiada parametrowi #ASSET_DO_NOT_USE_SIDEBAR#, który określa czy pasek z bocznym menu ma być widoczny
        /// </summary>
        bool ShouldHideIssues { get; }
#endif

        #endregion

        #region Public methods

        // Ewaluacja warunków uzywanych do montowania/niemontowania elementow GUI w zaleosci od hierarchii zleceniobiorcow
        bool CheckCondition(XmlNode conditionNode);

        /// <summary>
        /// Values may come from a cache; call RefreshGlobalParametersCache to reload them.
        /// </summary>
        object GetParameterValue(string groupName, string parameterName);

#if WPF
        void RefreshGlobalParametersCache();
#endif

#if WPF
        // PUAKAC
        string AccessToken { get; }
        HostingMode HostingMode { get; }
#endif

        #endregion
    }
}
