namespace Garrotro.ProjectMate.Booking.Data
{
	public abstract partial class DocumentObject
	{
		/// <summary>
		/// The stored procedure Save sends the object's XML to: pjm5{type name}BookingUpdate.
		/// </summary>
		protected virtual string GetMethodName()
		{
			return "pjm5" + GetType().Name + "BookingUpdate";
		}

		protected void SetState( int state )
		{
			_state = state;
		}
	}
}
