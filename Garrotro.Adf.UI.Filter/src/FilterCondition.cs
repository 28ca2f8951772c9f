/*
 * Reads one filter mapping from an XML element. It records which control and property supply a
 * value, which data column it filters, its SQL type and its operator, and these values stay fixed
 * once parsed.
 */
using System;
using System.Xml;

namespace Garrotro.Adf.UI
{
	public class FilterCondition
	{
		string controlName;
		string propertyName;
		string dataColumn;
		ConditionOperator conditionOperator;
		System.Data.SqlDbType dbtype;
		
		internal FilterCondition(XmlNode root)
		{
			// control, data-column and dbtype are required; when one is missing the indexer gives
			// null and reading its Value throws.
			controlName = root.Attributes["control"].Value;
			dataColumn = root.Attributes["data-column"].Value;
			// Parsing ignores case, so "nvarchar" gives SqlDbType.NVarChar.
			dbtype = (System.Data.SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), root.Attributes["dbtype"].Value, true);
			XmlAttribute attribute = root.Attributes["property"];
			if (attribute != null)
				propertyName = attribute.Value;
			else
				propertyName = string.Empty;
			// Without an operator attribute the condition uses ConditionOperator.Default.
			attribute = root.Attributes["operator"];
			if (attribute != null)
				conditionOperator = (ConditionOperator)Enum.Parse(typeof(ConditionOperator), attribute.Value, true);
			else
				conditionOperator = ConditionOperator.Default;
		}
		
		public string ControlName
		{
			get { return controlName; }
		}
		
		public string PropertyName
		{
			get { return propertyName; }
		}
		
		public string DataColumn
		{
			get { return dataColumn; }
		}
		
		public ConditionOperator ConditionOperator
		{
			get { return conditionOperator; }
		}
		
		public System.Data.SqlDbType DbType
		{
			get { return dbtype; }
		}
	}
}
