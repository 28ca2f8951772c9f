using System;
using DSOFile;

namespace Garrotro.ProjectMate.Folder
{
    public partial class OleMSOfficeDocument
    {
        /// <summary>
        /// Writes the value in the property's own type; a missing value (null or DBNull) clears
        /// the property: an empty text, zero or false. A date property without a value keeps its
        /// date.
        /// </summary>
        private void SetPropertyValue(CustomProperty prop, object value)
        {
            bool empty = value == null || value == DBNull.Value;
            switch (prop.Type)
            {
                case dsoFilePropertyType.dsoPropTypeLong:
                    prop.Value = empty ? 0 : Convert.ToInt32(value);
                    break;
                case dsoFilePropertyType.dsoPropTypeDouble:
                    prop.Value = empty ? 0.0 : Convert.ToDouble(value);
                    break;
                case dsoFilePropertyType.dsoPropTypeBool:
                    prop.Value = !empty && Convert.ToBoolean(value);
                    break;
                case dsoFilePropertyType.dsoPropTypeDate:
                    if (!empty)
                        prop.Value = Convert.ToDateTime(value);
                    break;
                default:
                    prop.Value = empty ? string.Empty : value.ToString();
                    break;
            }
        }
    }
}
