// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>A calendar item. Its times are wall-clock times of the service's zone.</summary>
	public class Appointment : Item
	{
		public Appointment(ExchangeService service) : base(service)
		{
		}

		public static Appointment Bind(ExchangeService service, ItemId id, PropertySet propertySet)
		{
			Appointment appointment = new Appointment(service);
			appointment.Read(service.Call("Get", new System.Xml.Linq.XAttribute("Id", id.UniqueId)).Element("Item"), propertySet);
			return appointment;
		}

		public DateTime Start
		{
			get { return Get<DateTime>(AppointmentSchema.Start); }
			set { Set(AppointmentSchema.Start, value); }
		}

		public DateTime End
		{
			get { return Get<DateTime>(AppointmentSchema.End); }
			set { Set(AppointmentSchema.End, value); }
		}

		public TimeSpan Duration
		{
			get { return End - Start; }
		}

		public TimeZoneInfo StartTimeZone
		{
			get { return Get<TimeZoneInfo>(AppointmentSchema.StartTimeZone); }
			set { Set(AppointmentSchema.StartTimeZone, value); }
		}

		public TimeZoneInfo EndTimeZone
		{
			get { return Get<TimeZoneInfo>(AppointmentSchema.EndTimeZone); }
			set { Set(AppointmentSchema.EndTimeZone, value); }
		}

		public void Save(WellKnownFolderName destinationFolderName, SendInvitationsMode sendInvitationsMode)
		{
			Save(destinationFolderName.ToString());
		}

		public void Update(ConflictResolutionMode conflictResolutionMode, SendInvitationsOrCancellationsMode sendInvitationsOrCancellationsMode)
		{
			Update();
		}
	}
}
