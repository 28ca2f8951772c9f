using System;

using System.Linq;

namespace Garrotro.Adf.CommandBars
{
    /// <summary>
    /// Состояние задачи
    /// </summary>
    public abstract class CompleteState : ICompleteState
    {
        #region Поля

        /// <summary>
        /// Each subclass must fill this in its constructor. CompareState reads it without a null
        /// check, so a subclass that leaves it unset throws on the first comparison.
        /// </summary>
        protected int[] states;

        #endregion

        #region Construct _ Destruct

        /// <summary>
        /// Создание состояния в зависимости от класса документа
        /// </summary>
        /// <param name="documentClass">Класс документа</param>
        /// <returns>Состояние</returns>
        public static ICompleteState CreateCompleteState(string documentClass)
        {
            // The checks are ordinal, case-sensitive substring tests, and the first match wins. A
            // class name containing both "Поручение" and "Задача" gets the Поручение states, so
            // reordering these lines changes results. A null documentClass throws
            // NullReferenceException.
            if (documentClass.Contains("Поручение"))
                return new TaskRequestCompleteState();
            if (documentClass.Contains("Запрос"))
                return new IssueCompleteState();
            if (documentClass.Contains("Задача"))
                return new TaskCompleteState();
            if (documentClass.Contains("Заявка"))
                return new OrderCompleteState();
            if (documentClass.Contains("Позиция прайс-листа"))
                return new ServiceCompleteState();
            // An unrecognised class gets no state object, so callers must handle null rather than
            // assume every document has complete states.
            return null;
        }


        #endregion

        #region Методы

        /// <summary>
        /// Сравнить состояние со списком
        /// </summary>
        /// <param name="toState">Состояние</param>
        /// <returns>Состояние найдено в списке</returns>
        public bool CompareState(int toState)
        {
            // This is a plain membership test over a few values. An empty array always gives
            // false.
            for (int i = 0; i < states.Count(); i++)
                if (states[i] == toState)
                    return true;
            return false;
        }

        #endregion

    }

    /// <summary>
    /// Завершенные запросы
    /// </summary>
    public class IssueCompleteState : CompleteState
    {
        public IssueCompleteState()
        {
            // закрыт
            states = new[] { 5 };
        }
    }

    /// <summary>
    /// Завершенные заявки
    /// </summary>
    class OrderCompleteState : CompleteState
    {
        /// <summary>
        /// Any one of these four values counts as complete. Their order does not matter because
        /// only membership is tested.
        /// </summary>
        public OrderCompleteState()
        {
            states = new[] { 4, 5, 6, 7 };
        }
    }

    /// <summary>
    /// Завершенные позиции прайса
    /// </summary>
    class ServiceCompleteState : CompleteState
    {
        public ServiceCompleteState()
        {
            // архив
            states = new[] { 5 };
        }
    }

    /// <summary>
    /// Завершенные задачи
    /// </summary>
    class TaskCompleteState : CompleteState
    {
        public TaskCompleteState()
        {
            // Any one of these three values counts as complete.
            states = new[] { 3, 5, 6 };
        }
    }

    /// <summary>
    /// Завершенные поручения
    /// </summary>
    class TaskRequestCompleteState : CompleteState
    {
        public TaskRequestCompleteState()
        {
            // выполнен, закрыт
            states = new[] { 3, 5 };
        }
    }
}
