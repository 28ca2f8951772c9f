/*
 * Wraps an Exchange Web Services Appointment as a court meeting, mapping its subject, times and
 * reminder to the sync interfaces and writing them as a CourtMeeting XML element. The static
 * constructor builds three property sets once. GetPropertySet picks between them, and both the
 * static Load methods and the Load override go through it. The Start and End setters first fill in
 * missing time zones through UpdateTimeZones, then convert from the service time zone except on
 * Exchange 2007 SP1. ExchangeCourtMeetingCollection indexes wrappers by ExchangeId.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.Exchange.WebServices.Data;

namespace Garrotro.ProjectMate.ExchangeSync
{
	public class ExchangeCourtMeeting : ExchangeItem<Appointment>, ICommonAppointment, IItemWithCategories, IExchangeCourtMeeting
	{
		/// <summary>
		/// Built once in the static constructor and shared by every instance, so each caller of
		/// GetPropertySet receives the same object.
		/// </summary>
		private static readonly PropertySet MinPropertySet;
		private static readonly PropertySet FullPropertySet2007;
		private static readonly PropertySet FullPropertySet2010;

		#region Init Property Sets

		static ExchangeCourtMeeting()
		{
			//
			// Create Min Property Set
			//
			MinPropertySet = new PropertySet
			{
				ItemSchema.Id,
				ItemSchema.ItemClass,
				ItemSchema.Subject,
				ItemSchema.Categories,
				ItemSchema.DateTimeCreated,
				ItemSchema.LastModifiedTime,
				AppointmentSchema.Start,
				AppointmentSchema.End,
				AppointmentSchema.Duration,
				ItemSchema.IsReminderSet,
				ItemSchema.ReminderDueBy,
				ItemSchema.ReminderMinutesBeforeStart,
				AppointmentSchema.IsMeeting,
				ExchangeItem.ProjectMateClass
			};
			MinPropertySet.RequestedBodyType = BodyType.Text;

			//
			// Create Full Property Set (Exchange 2007)
			//
			FullPropertySet2007 = new PropertySet
			{
				ItemSchema.Id,
				ItemSchema.ItemClass,
				ItemSchema.Subject,
				ItemSchema.Body,
				ItemSchema.Categories,
				ItemSchema.DateTimeCreated,
				ItemSchema.LastModifiedTime,
				AppointmentSchema.Start,
				AppointmentSchema.End,
				AppointmentSchema.Duration,
				ItemSchema.IsReminderSet,
				ItemSchema.ReminderDueBy,
				ItemSchema.ReminderMinutesBeforeStart,
				AppointmentSchema.IsMeeting,
				ExchangeItem.ProjectMateClass
			};
			// The 2007 set is the minimal set plus Body. The 2010 set below also adds
			// StartTimeZone and EndTimeZone, which UpdateTimeZones reads when they are loaded.
			FullPropertySet2007.RequestedBodyType = BodyType.Text;

			//
			// Create Full Property Set (Exchange 2010)
			//
			FullPropertySet2010 = new PropertySet
			{
				ItemSchema.Id,
				ItemSchema.ItemClass,
				ItemSchema.Subject,
				ItemSchema.Body,
				ItemSchema.Categories,
				ItemSchema.DateTimeCreated,
				ItemSchema.LastModifiedTime,
				AppointmentSchema.Start,
				AppointmentSchema.StartTimeZone,
				AppointmentSchema.End,
				AppointmentSchema.EndTimeZone,
				AppointmentSchema.Duration,
				ItemSchema.IsReminderSet,
				ItemSchema.ReminderDueBy,
				ItemSchema.ReminderMinutesBeforeStart,
				AppointmentSchema.IsMeeting,
				ExchangeItem.ProjectMateClass
			};
			FullPropertySet2010.RequestedBodyType = BodyType.Text;
		}

		/// <summary>
		/// MinDefinition wins whatever the version. Any other value returns a full set: the 2007
		/// one only when the requested version is exactly Exchange2007_SP1, and the 2010 set for
		/// every other version.
		/// </summary>
		public static PropertySet GetPropertySet(ExchangeService service, ExchangePropertySet propertySet)
		{
			if (propertySet == ExchangePropertySet.MinDefinition)
			{
				return MinPropertySet;
			}
			else if (service.RequestedServerVersion == ExchangeVersion.Exchange2007_SP1)
			{
				return FullPropertySet2007;
			}
			return FullPropertySet2010;
		}

		#endregion

		#region Constructors

		public ExchangeCourtMeeting(Appointment native)
			: base(native)
		{
		}

		/// <summary>
		/// Wraps a new appointment that has not yet been saved to the server.
		/// </summary>
		public ExchangeCourtMeeting(ExchangeService service)
			: base(new Appointment(service))
		{
		}
		#endregion

		#region Exchange Methods

		public static ExchangeCourtMeeting Load(ExchangeService service, string uniqueId)
		{
			// Defaults to the full set, so Body and, on versions other than 2007 SP1, the time
			// zones are fetched.
			return Load(service, uniqueId, ExchangePropertySet.Full);
		}

		public static ExchangeCourtMeeting Load(ExchangeService service, string uniqueId, ExchangePropertySet propertySet)
		{
			return new ExchangeCourtMeeting(Appointment.Bind(service, new ItemId(uniqueId), GetPropertySet(service, propertySet)));
		}

		public override void Load(ExchangePropertySet propertySet)
		{
			// Reloads the wrapped item, choosing the set by the same version rule.
			Native.Load(GetPropertySet(Native.Service, propertySet));
		}

		public override void Delete(IExchangeSyncLogger logger)
		{
			// Moves the item to Deleted Items rather than removing it permanently.
			Native.Delete(DeleteMode.MoveToDeletedItems);
		}

		public override void Save(Microsoft.Exchange.WebServices.Data.WellKnownFolderName folder)
		{
			Native.Save(folder, SendInvitationsMode.SendToNone);
		}

		public override void Update()
		{
			// Local values replace any server-side changes, and no attendee is notified.
			Native.Update(ConflictResolutionMode.AlwaysOverwrite, SendInvitationsOrCancellationsMode.SendToNone);
		}

		#endregion

		#region Properties

		public string FileAs
		{
			get { return Native.Subject; }
			set { Native.Subject = value; }
		}

		public DateTime? Reminder
		{
			get
			{
				bool isReminderSet;
				// Returns a value only when the reminder flag is loaded and true and a due time is
				// present; otherwise it returns null.
				if (Native.TryGetProperty<bool>(ItemSchema.IsReminderSet, out isReminderSet) && isReminderSet)
				{
					DateTime? reminderDueBy;
					if (Native.TryGetProperty<DateTime?>(ItemSchema.ReminderDueBy, out reminderDueBy) && reminderDueBy.HasValue)
					{
						var value = reminderDueBy.Value;
						// Rebuilt field by field with Unspecified kind, which drops fractions of a
						// second: 09:30:15.250 Utc becomes 09:30:15 Unspecified.
						return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Unspecified);
					}
				}
				return null;
			}
			set
			{
				if (value.HasValue)
				{
					Native.IsReminderSet = true;
					Native.ReminderDueBy = value.Value;
				}
				else
				{
					// Only the flag is cleared; any earlier ReminderDueBy stays on the item.
					Native.IsReminderSet = false;
				}
			}
		}

		public Int32 ReminderMinutesBeforeStart
		{
			get { return Native.ReminderMinutesBeforeStart; }
			// Negative values are clamped, so -15 is stored as 0.
			set { Native.ReminderMinutesBeforeStart = value <= 0 ? 0 : value; }
		}

		public DateTime Start
		{
			get
			{
				DateTime utcTime = Native.Start;
				return new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, utcTime.Hour, utcTime.Minute, utcTime.Second, DateTimeKind.Unspecified);
			}
			set
			{
				// Must run first so that StartTimeZone is set before ConvertTime uses it.
				UpdateTimeZones();
				if (Native.Service.RequestedServerVersion == ExchangeVersion.Exchange2007_SP1)
				{
					Native.Start = value;
				}
				else
				{
					// The value is read as service-zone time and converted to the appointment's
					// start zone: 10:00 in a UTC+1 service zone with a UTC start zone becomes
					// 09:00.
					Native.Start = TimeZoneInfo.ConvertTime(value, Native.Service.TimeZone, Native.StartTimeZone);
				}
			}
		}

		public DateTime End
		{
			get
			{
				var utcTime = Native.End;
				return new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, utcTime.Hour, utcTime.Minute, utcTime.Second, DateTimeKind.Unspecified);
			}
			set
			{
				UpdateTimeZones();
				if (Native.Service.RequestedServerVersion == ExchangeVersion.Exchange2007_SP1)
				{
					Native.End = value;
				}
				else
				{
					Native.End = TimeZoneInfo.ConvertTime(value, Native.Service.TimeZone, Native.EndTimeZone);
				}
			}
		}

		/// <summary>
		/// Fills in each missing zone from the service zone. EndTimeZone is left alone on 2007 SP1,
		/// where End is stored unconverted.
		/// </summary>
		private void UpdateTimeZones()
		{
			if (GetTimeZoneInfo(AppointmentSchema.StartTimeZone) == null)
			{
				Native.StartTimeZone = Native.Service.TimeZone;
			}

			if (Native.Service.RequestedServerVersion != ExchangeVersion.Exchange2007_SP1
				&& GetTimeZoneInfo(AppointmentSchema.EndTimeZone) == null)
			{
				Native.EndTimeZone = Native.Service.TimeZone;
			}
		}

		private TimeZoneInfo GetTimeZoneInfo(PropertyDefinition timeZoneProperty)
		{
			// Reads the value only when the property is among the loaded definitions; otherwise it
			// returns null, which UpdateTimeZones treats as missing.
			if (Native.GetLoadedPropertyDefinitions().Contains(timeZoneProperty))
			{
				return GetPropertyValue<TimeZoneInfo>(timeZoneProperty, null);
			}
			return null;
		}
		
		public TimeSpan Duration
		{
			get { return Native.Duration; }
		}
		
		public Int64 RowVersion
		{
			// A constant 0 for Exchange-backed meetings.
			get { return 0; }
		}
		
		#endregion
		
		#region Serialization
		
		public String ToXml()
		{
			using (var stringWriter = new StringWriter())
			{
				var settings = new XmlWriterSettings {OmitXmlDeclaration = true};
				using (var writer = XmlWriter.Create(stringWriter, settings))
				{
					WriteXml(writer);
				}
				// The XmlWriter is disposed before this point, so its buffered output has already
				// reached the StringWriter.
				stringWriter.Flush();
				return stringWriter.ToString();
			}
		}

		private void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("CourtMeeting");

			// ID is written as a constant 0; the Exchange identity goes into ExchangeID.
			writer.WriteAttribute("ID", 0);
			writer.WriteAttribute("FileAs", FileAs);
			writer.WriteAttribute("Start", Start);
			writer.WriteAttribute("End", End);
			writer.WriteAttribute("Comments", Comments);
			writer.WriteAttribute("Created", Created);
			writer.WriteAttribute("Modified", Modified);
			writer.WriteAttribute("ExchangeID", ExchangeId);

			// The child element appears only when the reminder flag is set and a due time exists.
			if (Reminder.HasValue)
			{
				writer.WriteStartElement("Reminder");
				writer.WriteAttribute("EventTime", Reminder);
				writer.WriteAttribute("NextInterval", ReminderMinutesBeforeStart);
				writer.WriteEndElement();
			}
			
			writer.WriteEndElement();
		}
		
		#endregion
		
		#region Other Methods
		
		public override string ToString()
		{
			return FileAs;
		}
		
		protected override String GetDefaultClassName()
		{
			return "Pjm10.CourtMeeting";
		}
		
		#endregion
	}

	public class ExchangeCourtMeetingCollection : System.Collections.ObjectModel.KeyedCollection<String, IExchangeCourtMeeting>
	{
		protected override String GetKeyForItem(IExchangeCourtMeeting item)
		{
			// Adding a second meeting with an ExchangeId already in the collection throws
			// ArgumentException.
			return item.ExchangeId;
		}
	}
}
