/*
 * Null-propagating helper: With runs the evaluator only on a non-null input and otherwise returns
 * null.
 */
using System;

namespace Garrotro.Adf
{
    public static class Monads
    {
        public static TResult With<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator)
            where TResult : class
            where TInput : class
        {
            return o == null ? (TResult) null : evaluator(o);
        }
    }
}
