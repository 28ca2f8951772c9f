namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Тип организации, к которой обращается пользователь.
    /// </summary>
    public enum AccessibleCompanyType
    {
        /// <summary>
        /// Все компании, добавленные в справочник организаций.
        /// </summary>
        All = 0,
        /// <summary>
        /// Только организации-поставщики.
        /// </summary>
        Supplier = 1,
        /// <summary>
        /// Только организации-покупатели.
        /// </summary>
        Customer = 2
    }
}
