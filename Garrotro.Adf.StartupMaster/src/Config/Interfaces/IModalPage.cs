using Garrotro.Adf.StartupMaster.Config.Dialog;
using Garrotro.Adf.StartupMaster.Config.Pages;
using System.Data;

namespace Garrotro.Adf.StartupMaster.Config.Interfaces
{
    /// <summary>
    /// Contract only: every member is abstract, so what validity, saving or reloading actually mean
    /// is set by each implementing page; NeedRefreshResult is write-only, so callers cannot read
    /// back the flag they set.
    /// </summary>
    interface IModalPage
    {

        /// <summary>
        /// Валидация
        /// </summary>
        bool IsValid { get; }
        
       
        /// <summary>
        /// Если true, то при 'Да' на запрос при создании елемента >> сохранить->создать
        /// </summary>
        bool SaveAndCreate { get; }
        /// <summary>
        /// Результат Окна
        /// </summary>
        DataTable Result { get;}
        /// <summary>
        /// Выставить в true если для обновления результата нужно сделать перезагрузку объекта
        /// </summary>
        bool NeedRefreshResult { set; }
        /// <summary>
        /// Обновить результат 
        /// </summary>
        void Refresh();
    }
}
