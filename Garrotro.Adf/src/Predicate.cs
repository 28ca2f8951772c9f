/*
 * Declares a non-generic predicate over object, separate from System.Predicate<T>.
 */
namespace Garrotro.Adf
{
    public delegate bool Predicate(object value);

}
