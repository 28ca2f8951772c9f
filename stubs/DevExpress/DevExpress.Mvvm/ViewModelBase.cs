// Stand-in for DevExpress.Mvvm.ViewModelBase: properties kept by name with change notification, and a service container.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DevExpress.Mvvm
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly ServiceContainer serviceContainer = new ServiceContainer();

        public event PropertyChangedEventHandler PropertyChanged;

        protected ServiceContainer ServiceContainer
        {
            get { return serviceContainer; }
        }

        protected T GetService<T>() where T : class
        {
            return serviceContainer.GetService<T>();
        }

        protected T GetProperty<T>(Expression<Func<T>> expression)
        {
            object value;
            return values.TryGetValue(NameOf(expression), out value) ? (T)value : default(T);
        }

        protected bool SetProperty<T>(Expression<Func<T>> expression, T value)
        {
            if (EqualityComparer<T>.Default.Equals(GetProperty(expression), value))
                return false;
            string name = NameOf(expression);
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            return true;
        }

        private static string NameOf<T>(Expression<Func<T>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }
}
