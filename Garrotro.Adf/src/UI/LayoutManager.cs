using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// абстрактный класс, методы которого отвечают за расположение компонентов управления  на форме
    /// LayoutManager хранит ссылку на компонент на который он назначен.
    /// В производных классах компоненты управления просто размещаются на контейнере и задаются с ним некоторые зависимости
    /// </summary>
    public abstract class LayoutManager
    {
        /// <summary>
        /// Set only by the constructor and never reassigned here, so a manager stays bound to one
        /// container; no null check is made.
        /// </summary>
        private Control parent;

        /// <summary>
        /// Метод генерирует связи между компонентами управления в производных классах
        /// </summary>
        public abstract void Layout();

        /// <summary>
        /// Метод генерирует компоненты управления в производных классах:
        ///  - деленные панели
        ///  -панели с вложенными компонентами
        ///  -обычные компоненты
        /// и связи между ними
        /// </summary>
        public abstract void InitLayout();

        /// <summary>
        /// Конструктор класса 
        /// В нем задается управление на котором будет располагаться компонент 
        /// </summary>
        /// <param name="parent"></param>
        public  LayoutManager(Control parent)
        {
            // A null parent is accepted here and only fails when a derived class uses Parent.
            this.parent = parent;
        }

        /// <summary>
        /// Свойство получения родительского компонента
        /// </summary>
        public Control Parent
        {
            get
            {
                return parent;
            }
        }
    }
}
