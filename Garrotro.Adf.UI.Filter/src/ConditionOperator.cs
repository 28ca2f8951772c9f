namespace Garrotro.Adf.UI
{
	/// <summary>
	/// How a filter value is compared with its column; the names are read from the "operator"
	/// attribute of the filter XML, ignoring case.
	/// </summary>
	public enum ConditionOperator
	{
		None,
		Default,
		Equal,
		NotEqual,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Contains,
		NotContains,
		BeginsWith,
		EndsWith,
		Between,
		NotBetween,
		In,
		NotIn
	}
}
