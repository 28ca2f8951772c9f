using System;
using Microsoft.Exchange.WebServices.Data;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// An Exchange item that stands for a ProjectMate item; a new one is marked with its ProjectMate class
    /// (ProjectMateClass), by which the sync finds its items.
    /// </summary>
    public abstract class ExchangeItem
    {
        public static readonly ExtendedPropertyDefinition ProjectMateClass =
            new ExtendedPropertyDefinition(DefaultExtendedPropertySet.PublicStrings, "ProjectMateClass", MapiPropertyType.String);

        protected ExchangeItem(Item native)
        {
            NativeInternal = native;
            if (native.Id == null)
            {
                native.SetExtendedProperty(ProjectMateClass, GetDefaultClassName());
            }
        }

        protected Item NativeInternal { get; }

        public string ExchangeId
        {
            get { return NativeInternal.Id == null ? null : NativeInternal.Id.UniqueId; }
        }

        /// <summary>
        /// The text of the body; null when it was not loaded.
        /// </summary>
        public string Comments
        {
            get
            {
                MessageBody body = GetPropertyValue<MessageBody>(ItemSchema.Body, null);
                return body == null ? null : body.Text;
            }
            set { NativeInternal.Body = value; }
        }

        public DateTime Created
        {
            get { return NativeInternal.DateTimeCreated; }
        }

        public DateTime Modified
        {
            get { return NativeInternal.LastModifiedTime; }
        }

        public ICategoryList Categories
        {
            get { return new ProjectMateCategories(GetPropertyValue(ItemSchema.Categories, new StringList())); }
        }

        /// <summary>
        /// The value of a loaded property, else defaultValue.
        /// </summary>
        public T GetPropertyValue<T>(PropertyDefinition property, T defaultValue)
        {
            T value;
            return NativeInternal.TryGetProperty(property, out value) ? value : defaultValue;
        }

        public abstract void Load(ExchangePropertySet propertySet);

        public abstract void Delete(IExchangeSyncLogger logger);

        public abstract void Save(WellKnownFolderName folder);

        public abstract void Update();

        protected abstract string GetDefaultClassName();
    }
}
