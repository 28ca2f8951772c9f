using System;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
    /// <summary>
    /// Предоставляет данные для событий операций ссылочных объектов.
    /// </summary>
    public class DocumentOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null when the instance is built from a bare identifier, so handlers must check it
        /// before use.
        /// </summary>
        private IDataItem dataItem;
        private Guid documentGuid;
        private Operation operation;
        private FrameWindowBase window;


        /// <summary>
        /// Создает экземпляр <see cref="DocumentOperationEventArgs"/> с заданными параметрами.
        /// </summary>
        /// <param name="dataItem">Элемент данных ссылочного объекта.</param>
        public DocumentOperationEventArgs(FrameWindowBase window, IDataItem dataItem, Operation operation)
        {
            this.dataItem = dataItem;
            this.operation = operation;
            this.documentGuid = dataItem.Guid;
            this.window = window;
        }

        /// <summary>
        /// Создает экземпляр <see cref="DocumentOperationEventArgs"/> с заданным идентификатором ссылочного объекта.
        /// </summary>
        public DocumentOperationEventArgs(FrameWindowBase window, Guid documentGuid, Operation operation)
        {
            this.documentGuid = documentGuid;
            this.operation = operation;
            this.window = window;
        }

        /// <summary>
        /// Возвращает окно, в котором открыт ссылочный объект.
        /// </summary>
        /// <value>Окно, в котором открыт ссылочный объект.</value>
        public FrameWindowBase Window
        {
            get { return window; }
        }

        /// <summary>
        /// Возвращает элемент данных ссылочного объекта.
        /// </summary>
        /// <value>Элемент данных ссылочного объекта.</value>
        public IDataItem DataItem
        {
            get { return dataItem; }
        }

        /// <summary>
        /// Возвращает идентификатор ссылочного объекта.
        /// </summary>
        /// <value>Идентификатор ссылочного объекта.</value>
        public Guid DocumentGuid
        {
            get { return documentGuid; }
        }

        /// <summary>
        /// Возвращает идентификатор выполняемой операции.
        /// </summary>
        /// <value>Идентификатор выполняемой операции.</value>
        public Operation Operation
        {
            get { return operation; }
        }
    }
}
