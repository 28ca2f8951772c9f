/*
 * Holds one time-phased amount of an assignment and moves it in and out of XML. WriteXml and
 * SyncWriteData write the same four child elements, differing only in the order of the two dates.
 * ReadXml parses the dates and the value, then takes the value type and the owning assignment from
 * the reader's Context. Assignment stays null until ReadXml has run.
 */
using System;
using System.Xml;
using Garrotro.ProjectMate.MspIntegration.Properties;

namespace Garrotro.ProjectMate.MspIntegration {
    /// <summary>
    /// One time-phased value of an assignment, covering the period from StartDate to EndDate.
    /// </summary>
    public class MsTimeScaleValue {
        private TimeScaleValueType _valueType;
        private DateTime _startDate;
        private DateTime _endDate;
        private double _value;

        /// <summary>
        /// Has no setter, so ReadXml is the only place that sets it.
        /// </summary>
        private MsAssignment _assignment;

        public MsTimeScaleValue() {
        }

        public MsAssignment Assignment {
            get { return _assignment; }
        }

        public TimeScaleValueType ValueType {
            get { return _valueType; }
            set { _valueType = value; }
        }

        public DateTime StartDate {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime EndDate {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public double Value {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// The element name comes from the runtime type, so a subclass writes its own name.
        /// XmlConvert formats the number and dates without using the current culture. The
        /// Unspecified mode writes the dates with no time-zone offset.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("Type", XmlConvert.ToString((int)ValueType));
            writer.WriteElementString("StartDate", XmlConvert.ToString(StartDate, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("EndDate", XmlConvert.ToString(EndDate, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("Value", XmlConvert.ToString(Value));
            writer.WriteEndElement();
        }

        /// <summary>
        /// The reader must be positioned on a TimeScaleValue element, and only StartDate, EndDate
        /// and Value are accepted.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            reader.MoveToContent();
            if ((reader.NodeType != XmlNodeType.Element) || (reader.LocalName != "TimeScaleValue")) {
                throw new InvalidOperationException("unknown tag");
            }

            reader.ReadStartElement();
            reader.MoveToContent();
            // The closing TimeScaleValue tag is not an element node, so it ends the loop. A
            // missing child leaves its field at the earlier value. A repeated child overwrites it,
            // so the last one wins.
            while ((reader.NodeType == XmlNodeType.Element)) {
                if (reader.LocalName == "StartDate") {
                    // Local mode treats offset-free text, as written by WriteXml, as local time.
                    _startDate = XmlConvert.ToDateTime(reader.ReadElementString(), XmlDateTimeSerializationMode.Local);
                }
                else if (reader.LocalName == "EndDate") {
                    _endDate = XmlConvert.ToDateTime(reader.ReadElementString(), XmlDateTimeSerializationMode.Local);
                }
                else if (reader.LocalName == "Value") {
                    _value = XmlConvert.ToDouble(reader.ReadElementString());
                }
                else {
                    throw new InvalidOperationException("unknown tag");
                }

                // Skips whitespace and comments between children, so the loop test sees either the
                // next element or the end tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
            // ValueType is not read from the XML. It is copied from the enclosing MsAssignment,
            // which must be registered in Context or this line throws.
            _assignment = Context.Get<MsAssignment>(reader);
            _valueType = _assignment.TimeScaleValueType;
        }

        public override string ToString() {
            // D formats StartDate as a long date, so the time of day is not shown.
            return string.Format("{{ {0}: {1:D} {2} }}", ValueType, StartDate, Value);
        }

        /// <summary>
        /// Unlike WriteXml, this writes EndDate before StartDate and reads the backing fields
        /// directly rather than going through the properties.
        /// </summary>
        public void SyncWriteData(XmlWriter writer) {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("Type", XmlConvert.ToString((int)_valueType));
            writer.WriteElementString("EndDate", XmlConvert.ToString(_endDate, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("StartDate", XmlConvert.ToString(_startDate, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("Value", XmlConvert.ToString(_value));
            writer.WriteEndElement();
        }
    }
}
