/*
 * Typed base that casts the stored untyped native item back to T.
 */
using Microsoft.Exchange.WebServices.Data;

namespace Garrotro.ProjectMate.ExchangeSync
{
	public abstract class ExchangeItem<T> : ExchangeItem where T : Item
	{
		protected ExchangeItem(T native) : base(native)
		{
		}

		protected T Native
		{
			get { return (T)NativeInternal; }
		}
	}

}
