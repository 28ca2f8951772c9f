using System;

using Garrotro.Adf;

namespace Garrotro.Adf
{
	/// <summary>
	/// Represents a service to evaluate expression.
	/// </summary>
	public class ExpressionService
	{
		private EvaluateExpression chain;

		public ExpressionService()
		{
		}

		/// <summary>
		/// Evaluates expresion using delegates sequence.
		/// </summary>
		/// <param name="expression">the expression to evaluate.</param>
		/// <returns></returns>
		public object Evaluate(string expression)
		{
			// context must be called to initialize context
			App.Context.Events.InvokeOnStarted(EventArgs.Empty);

			if (chain != null)
			{
				Delegate[] commands = chain.GetInvocationList();
				object value = null;
				// Evaluators are tried in the order they were added; the first that returns true
				// supplies the value.
				foreach (EvaluateExpression command in commands)
				{
					if (command(expression, out value))
					{
						return value;
					}
				}
			}

			// Also thrown when no evaluator is registered.
			throw new ArgumentException(string.Format("invalid expression: {0}", expression), "expression");
		}

		/// <summary>
		/// Adds new delegate to sequence.
		/// </summary>
		/// <param name="value">the delegate to add.</param>
		public void Add(EvaluateExpression value)
		{
			// Delegate.Combine appends, so later additions are consulted after earlier ones;
			// adding the same delegate twice makes it run twice.
			chain = (EvaluateExpression)Delegate.Combine(chain, value);
		}

		/// <summary>
		/// Removes existing delegate from sequence.
		/// </summary>
		/// <param name="value">the delegate to remove.</param>
		public void Remove(EvaluateExpression value)
		{
			chain = (EvaluateExpression)Delegate.Remove(chain, value);
		}
	}
}
