using System;
using Garrotro.Adf;
using System.Data;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    /// <summary>
    /// This class can be compared with the DataRow class and also contains a TimeScaleValue instance method.
    /// </summary>
    class MsTimeScaleValueData
    {
        /// <summary>
        /// This field holds the time scale value instance.
        /// </summary>
        MsTimeScaleValue _timeScaleValue = new MsTimeScaleValue();

        /// <summary>
        /// The constructor for the TimeScaleValueData class.
        /// </summary>
        public MsTimeScaleValueData()
        {
        }

        /// <summary>
        /// This is an accessor method for the time scale value.
        /// </summary>
        public MsTimeScaleValue TimeScaleValue
        {
            get
            {
                return _timeScaleValue;
            }
        }

        /// <summary>
        /// Initializes the time scale value and obtains the value from the database.
        /// </summary>
        /// <param name="row">The row to obtain containing the information on the time scale value.</param>
        public void Initialize(DataRow row)
        {
            _timeScaleValue.StartDate = (DateTime)row["Date"];
            // Each value covers exactly one day: the end is the start plus 24 hours, including any
            // time part.
            _timeScaleValue.EndDate = _timeScaleValue.StartDate.AddDays(1);
            // Parsing the text form accepts any numeric column type; it uses the current culture.
            _timeScaleValue.Value = double.Parse(row["Value"].ToString());
            // The Type column must hold the enum's underlying type, or the unboxing cast throws.
            _timeScaleValue.ValueType = (TimeScaleValueType)row["Type"];
        }
    }
}
