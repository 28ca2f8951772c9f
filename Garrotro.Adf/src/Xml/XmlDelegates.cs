/*
 * Declares an item predicate and a property validator that may replace the value through its ref
 * parameter.
 */
namespace Garrotro.Adf.Xml
{
    using System.Xml;

    public delegate bool ItemOperationDelegate<TItem>(TItem item);

    public delegate bool ValidatePropertyCallback(object instance, string propertyName, ref object propertyValue);
}
