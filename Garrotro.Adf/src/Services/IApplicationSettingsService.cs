namespace Garrotro.Adf.Services
{
    /// <summary>
    /// Описывает сервис для работы с общими настройками приложения, данными в AdfSettings.xml.
    /// </summary>
    public interface IApplicationSettingsService
    {
        /// <summary>
        /// Значение настройки по ключу key.
        ///. применяется сначала к локальной таблице, потом к глобальной.
        /// перекрывает значения para_default и para_value.
        /// </summary>
        object this[string key] { get; set; }
    }
}
