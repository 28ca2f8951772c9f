namespace Garrotro.Adf.Security
{
    /// <summary>
    /// Этот интерфейс описывает общие свойства пользователя, работающего с
    /// приложениями в составе ADF.
    /// </summary>
    public interface IUser
    {
        /// <summary>
        /// Определяет, имеет ли текущий пользователь права на заданное действие.
        /// </summary>
        /// <param name="right">Наименование действия.</param>
        /// <returns>True - действие разрешено, иначе - False.</returns>
        bool HasAccess(string right);

        /// <summary>
        /// Определяет, имеет ли текущий пользователь роль с переданным названием.
        /// </summary>
        /// <param name="rightName">Наименование роли.</param>
        /// <returns>True - действие разрешено, иначе - False.</returns>
        bool HasActiveRight(string rightName);

        /// <summary>
        /// Объект, представляющий сотрудника, соответствующего пользователю.
        /// </summary>
        Employee Employee {get;}
    }
}
