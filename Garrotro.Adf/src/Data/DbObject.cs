using System.ComponentModel;
using System.Data;

namespace Garrotro.Adf.Data
{
    /// <summary>
    /// Базовый класс для объектов связанных с таблицами бд
    /// </summary>
    public abstract class DbObject : Component
    {
        /// <summary>
        /// Fills the fields of the derived object from the row before the derived constructor body
        /// runs, so those fields must not rely on state the derived constructor sets.
        /// </summary>
        protected DbObject(DataRow row)
        {
            DbObjectReader.ReadObject(this, row);
        }
    }
}
