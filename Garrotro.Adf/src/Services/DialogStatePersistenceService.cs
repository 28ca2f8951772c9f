/*
 * Persists per-view-model state as strings in an application settings store, under keys made of
 * the type's short name, an underscore and the property name. Every public load and save overload
 * first builds that key, from either a generic type argument or a Type object, and then hands off
 * to one private load or save method. Saving stores value.ToString(). Loading returns the default
 * when the key holds null, and otherwise turns the stored string back into a value: strings come
 * back as they are, enums are parsed case-insensitively, and bool, int, short and byte use
 * TryParse.
 */
using System;

namespace Garrotro.Adf.Services
{
    public class DialogStatePersistenceService : IDialogStatePersistenceService
    {
        /// <summary>
        /// Read and written by key; a null read is treated as nothing stored.
        /// </summary>
        private readonly IApplicationSettings applicationSettings;

        public DialogStatePersistenceService(IApplicationSettings applicationSettings)
        {
            this.applicationSettings = applicationSettings;
        }

        public TProperty LoadStateValue<TContainingViewModel, TProperty>(string propertyName, TProperty defaultValue) where TProperty : struct
        {
            var key = MakePropertySerializableName<TContainingViewModel>(propertyName);
            return LoadStateValueInternal(key, defaultValue);
        }

        public TProperty LoadStateValue<TProperty>(Type containingViewModelType, string propertyName, TProperty defaultValue) where TProperty : struct
        {
            var key = MakePropertySerializableName(containingViewModelType, propertyName);
            return LoadStateValueInternal(key, defaultValue);
        }

        public string LoadStateValue<TContainingViewModel>(string propertyName, string defaultValue = null)
        {
            var key = MakePropertySerializableName<TContainingViewModel>(propertyName);
            return LoadStateValueInternal(key, defaultValue);
        }

        public string LoadStateValue(Type containingViewModelType, string propertyName, string defaultValue = null)
        {
            var key = MakePropertySerializableName(containingViewModelType, propertyName);
            return LoadStateValueInternal(key, defaultValue);
        }

        public void SaveStateValue<TContainingViewModel>(string propertyName, object value)
        {
            var key = MakePropertySerializableName<TContainingViewModel>(propertyName);
            SaveStateValueInternal(key, value);
        }

        public void SaveStateValue(Type containingViewModelType, string propertyName, object value)
        {
            var key = MakePropertySerializableName(containingViewModelType, propertyName);
            SaveStateValueInternal(key, value);
        }

        private TProperty LoadStateValueInternal<TProperty>(string key, TProperty defaultValue)
            where TProperty : struct
        {
            // The stored value must be a string, because every branch below casts it; any other
            // type throws InvalidCastException.
            object value = applicationSettings[key];
            if (value == null)
            {
                return defaultValue;
            }
            // Enum names match case-insensitively, so a stored "large" yields an enum member
            // Large; numeric text also parses, and unparseable text returns the default.
            if (typeof(TProperty).IsEnum)
            {
                TProperty result;
                if (Enum.TryParse((string)value, true, out result))
                {
                    return result;
                }
                return defaultValue;
            }
            bool booleanResult;
            // A failed parse here does not return the default: it falls through the remaining
            // checks to the exception, so int with stored "abc", or byte with stored "300",
            // throws.
            if (typeof(TProperty) == typeof(bool) && bool.TryParse((string)value, out booleanResult))
            {
                // Boxing and then unboxing turns the concrete result into TProperty, which is
                // valid because the type test just matched.
                return (TProperty)(object)booleanResult;
            }
            int intResult;
            if (typeof(TProperty) == typeof(int) && Int32.TryParse((string)value, out intResult))
            {
                return (TProperty)(object)intResult;
            }
            short shortResult;
            if (typeof(TProperty) == typeof(short) && Int16.TryParse((string)value, out shortResult))
            {
                return (TProperty)(object)shortResult;
            }
            byte byteResult;
            if (typeof(TProperty) == typeof(byte) && Byte.TryParse((string)value, out byteResult))
            {
                return (TProperty)(object)byteResult;
            }
            // Reached by any other struct type, such as long or double, and by a failed bool, int,
            // short or byte parse.
            throw new Exception("Unsupported type");
        }

        /// <summary>
        /// Returns the stored text without parsing it, or the given default when nothing is stored.
        /// </summary>
        private string LoadStateValueInternal(string key, string defaultValue = null)
        {
            object value = applicationSettings[key];
            if (value == null)
            {
                return defaultValue;
            }
            return (string)value;
        }

        private void SaveStateValueInternal(string key, object value)
        {
            // A null value throws here. Bools are saved as "True" or "False" and enums by name,
            // and the parse paths above read both back.
            applicationSettings[key] = value.ToString();
        }

        private string MakePropertySerializableName<T>(string propertyName)
        {
            return MakePropertySerializableName(typeof(T), propertyName);
        }

        private string MakePropertySerializableName(Type containingViewModelType, string propertyName)
        {
            // Type.Name has no namespace, so view models with the same name in different
            // namespaces share keys; for example, MainViewModel and "Width" give
            // "MainViewModel_Width".
            return string.Format("{0}_{1}", containingViewModelType.Name, propertyName);
        }
    }
}
