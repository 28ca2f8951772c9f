/*
 * Builds a parameterized SQL condition one clause at a time and collects the matching SqlParameter
 * objects. AppendCondition picks a clause shape from the operator. One of the MakeCondition
 * helpers or MakeLikeCondition renders the clause, and CreateParameter supplies each value as a
 * numbered @P parameter. Each non-empty clause is parenthesized and joined to the accumulated text
 * with AND. The counter, text and parameter list are shared across calls until Clear resets all
 * three, so Condition and Parameters should be read before clearing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;

namespace Garrotro.Adf.UI
{
	public class ConditionBuilder
	{
		int parameterCount;
		StringBuilder condition = new StringBuilder();
		/// <summary>
		/// Holds the SqlParameter objects in the order their names were generated, matching the
		/// order they appear in the text.
		/// </summary>
		ArrayList parameters = new ArrayList();
		
		/// <summary>
		/// Only code in the same assembly can create a builder.
		/// </summary>
		internal ConditionBuilder()
		{
		}
		
		SqlParameter CreateParameter(SqlDbType type, object value)
		{
			string parameterName = string.Format("@P{0}", ++parameterCount);
			SqlParameter param = new SqlParameter(parameterName, type);
			param.Direction = ParameterDirection.Input;
			param.Value = value;
			return param;
		}

		string MakeCondition(string dataColumn, string conditionOperator, object value, SqlDbType dbtype)
		{
			SqlParameter param = CreateParameter(dbtype, value);
			parameters.Add(param);
			return string.Format("{0} {1} {2}", dataColumn, conditionOperator, param.ParameterName);
		}
		
		/// <summary>
		/// Only the first value is used, and an empty array yields an empty string, which
		/// AppendCondition drops. A DBNull first value becomes IS NULL or IS NOT NULL with no
		/// parameter, because comparing with NULL through = or != would not match rows; any other
		/// operator throws.
		/// </summary>
		string MakeCondition(string dataColumn, string conditionOperator, object[] values, SqlDbType dbtype)
		{
			if (values.Length == 0)
				return string.Empty;
			if (values[0] == DBNull.Value) {
				if (conditionOperator == "=")
					return string.Format("{0} IS NULL", dataColumn);
				else if (conditionOperator == "!=")
					return string.Format("{0} IS NOT NULL", dataColumn);
				else
					throw new ArgumentException("MakeCondition() failed. Invalid condition operator.", "conditionOperator");
			}
			return MakeCondition(dataColumn, conditionOperator, values[0], dbtype);
		}
		
		string MakeLikeCondition(string dataColumn, ConditionOperator conditionOperator, object[] values, SqlDbType dbtype)
		{
			if (values.Length == 0)
				return string.Empty;
			// A DBNull value turns NotContains into IS NOT NULL and every other LIKE operator into
			// IS NULL, again without a parameter.
			if (values[0] == DBNull.Value) {
				if (conditionOperator == ConditionOperator.NotContains)
					return string.Format("{0} IS NOT NULL", dataColumn);
				else
					return string.Format("{0} IS NULL", dataColumn);
			}
			// The wildcards go into the parameter value, not the SQL text: Contains with "ab" on
			// Name gives "Name LIKE @P1" with @P1 = "%ab%". A value that is not a string fails the
			// cast.
			switch (conditionOperator) {
			case ConditionOperator.Contains:
				return MakeCondition(dataColumn, "LIKE", "%" + (string)values[0] + "%", dbtype);
			case ConditionOperator.NotContains:
				return MakeCondition(dataColumn, "NOT LIKE", "%" + (string)values[0] + "%", dbtype);
			case ConditionOperator.BeginsWith:
				return MakeCondition(dataColumn, "LIKE", (string)values[0] + "%", dbtype);
			case ConditionOperator.EndsWith:
				return MakeCondition(dataColumn, "LIKE", "%" + (string)values[0], dbtype);
			default:
				throw new ArgumentException("MakeLikeCondition() failed. Invalid condition operator", "conditionOperator");
			}
		}
		
		string MakeCondition(string dataColumn, string conditionOperator, string prefix, string separator, string suffix, object[] values, SqlDbType dbtype)
		{
			if (values.Length == 0)
				return string.Empty;
			// This local builder shadows the field, so the partial clause never touches the
			// accumulated condition.
			StringBuilder condition = new StringBuilder();
			condition.AppendFormat("{0} {1} {2}", dataColumn, conditionOperator, prefix);
			int count = values.Length;
			for (int i = 0; i < count; i++ ) {
				SqlParameter param = CreateParameter(dbtype, values[i]);
				parameters.Add(param);
				if (i < count - 1)
					condition.AppendFormat("{0}{1}", param.ParameterName, separator);
				else
					condition.AppendFormat("{0}", param.ParameterName);
			}
			condition.Append(suffix);
			return condition.ToString();
		}
		
		/// <summary>
		/// None, and any empty value array, add nothing to the condition.
		/// </summary>
		internal void AppendCondition(string dataColumn, SqlDbType dbtype, ConditionOperator conditionOperator, object[] values)
		{
			string expression;
			switch (conditionOperator) {
			case ConditionOperator.None:
				expression = string.Empty;
				break;
			case ConditionOperator.Equal:
				expression = MakeCondition(dataColumn, "=", values, dbtype);
				break;
			case ConditionOperator.LessThan:
				expression = MakeCondition(dataColumn, "<", values, dbtype);
				break;
			case ConditionOperator.LessThanOrEqualTo:
				expression = MakeCondition(dataColumn, "<=", values, dbtype);
				break;
			case ConditionOperator.GreaterThan:
				expression = MakeCondition(dataColumn, ">", values, dbtype);
				break;
			case ConditionOperator.GreaterThanOrEqualTo:
				expression = MakeCondition(dataColumn, ">=", values, dbtype);
				break;
			case ConditionOperator.Contains:
			case ConditionOperator.NotContains:
			case ConditionOperator.BeginsWith:
			case ConditionOperator.EndsWith:
				expression = MakeLikeCondition(dataColumn, conditionOperator, values, dbtype);
				break;
			case ConditionOperator.NotEqual:
				expression = MakeCondition(dataColumn, "!=", values, dbtype);
				break;
			case ConditionOperator.Between:
				expression = MakeCondition(dataColumn, "BETWEEN", string.Empty, " AND ", string.Empty, values, dbtype);
				break;
			case ConditionOperator.NotBetween:
				expression = MakeCondition(dataColumn, "NOT BETWEEN", string.Empty, " AND ", string.Empty, values, dbtype);
				break;
			case ConditionOperator.In:
				expression = MakeCondition(dataColumn, "IN", "(", ", ", ")", values, dbtype);
				break;
			case ConditionOperator.NotIn:
				expression = MakeCondition(dataColumn, "NOT IN", "(", ", ", ")", values, dbtype);
				break;
			default:
				throw new ArgumentException("Append condition failed. Invalid condition operator", "conditionOperator");
			}
			// Each clause gets its own parentheses so operators inside it cannot bind across the
			// AND. For example, two calls give "(A = @P1) AND (B IN (@P2, @P3))".
			if (condition.Length == 0) {
				if (expression.Length != 0) {
					condition.Append("(");
					condition.Append(expression);
					condition.Append(")");
				}
			}
			else {
				if (expression.Length != 0) {
					condition.Append(" AND (");
					condition.Append(expression);
					condition.Append(")");
				}
			}
		}

		public string Condition
		{
			get { return condition.ToString(); }
		}
		
		public SqlParameter[] Parameters
		{
			get {
				// A fresh copy is built on each call, so changes to the returned array do not
				// affect the builder.
				SqlParameter[] result = new SqlParameter[parameters.Count];
				parameters.CopyTo(result);
				return result;
			}
		}
		
		internal void Clear()
		{
			if (parameters != null)
				parameters.Clear();
			parameters = new ArrayList();
			condition = new StringBuilder();
			parameterCount = 0;
		}
	}
}
