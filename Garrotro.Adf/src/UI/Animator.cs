using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Event arguments for animation purposes.
	/// </summary>
	public class AnimateEventArgs : EventArgs
	{
		#region Fields (3) 

		private bool cancel;
		public double _value;
		public object data;

		#endregion Fields 

		/// <summary>
		/// Initializes a new instance with the animation value and a custom object.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="data"></param>
		public AnimateEventArgs( double value, object data )
		{
			this._value = value;
			this.data = data;
			this.cancel = false;
		}

		#region Properties (3) 

		/// <summary>
		/// Indicates whether to cancel the animation.
		/// </summary>
		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}

		/// <summary>
		/// Gets the animation value.
		/// </summary>
		public double Value
		{
			get { return this._value; }
		}

		/// <summary>
		/// Gets the user's custom object.
		/// </summary>
		public object Data
		{
			get { return data; }
		}

		#endregion Properties 
	}

	/// <summary>
	/// Represents the animator class. Animator provides simple animation implementation using System.Windows.Forms.Timer.
	/// </summary>
	/// <example>
	/// Change opacity gradually:
	/// 
	/// Animator.Animate( 3000, 0, 255, delegate( object sender, AnimateEventArgs e ){ form.Opacity = e.Value; } );
	/// </example>
	public class Animator : IDisposable
	{
		#region Fields (3) 

		/// <summary>
		/// One shared instance drives every animation from a single timer.
		/// </summary>
		private static readonly Animator instance = new Animator( );
		private System.Collections.ArrayList entries = new System.Collections.ArrayList( );
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer( );

		#endregion Fields 

		#region Constructors (1) 

		private Animator( )
		{
			// 40 ms gives about 25 updates per second. A Windows Forms timer ticks on the UI
			// thread, so callbacks may touch controls directly.
			timer.Interval = 40;
			timer.Tick += new EventHandler( timer_Tick );
		}

		#endregion Constructors 

		#region Methods (4) 

		/// <summary>
		/// Animates the target in provided timespan. After the value-setting operation finished, Animator removes the entry.
		/// </summary>
		/// <param name="start">Starting time of the callback.</param>
		/// <param name="interval">An interval, in which how much the callback will be invoked.</param>
		/// <param name="startValue">Start value.</param>
		/// <param name="endValue">End value.</param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public static int Animate( DateTime start, TimeSpan interval, double startValue, double endValue, AnimateEventHandler callback )
		{
			AnimatorEntry entry = new AnimatorEntry( start, interval, startValue, endValue, callback );
			return instance.AddEntry( entry );
		}

		// Public Methods (4) 

		public static int Animate( TimeSpan interval, double startValue, double endValue, AnimateEventHandler callback )
		{
			return Animate( DateTime.Now, interval, startValue, endValue, callback );
		}

		public static int Animate( int milliseconds, double startValue, double endValue, AnimateEventHandler callback )
		{
			return Animate( new TimeSpan( 0, 0, 0, 0, milliseconds ), startValue, endValue, callback );
		}


		public static int Animate( DateTime start, int milliseconds, double startValue, double endValue, AnimateEventHandler callback )
		{
			return Animate( start, new TimeSpan( 0, 0, 0, 0, milliseconds ), startValue, endValue, callback );
		}

		/// <summary>
		/// Removes the AnimatorEntry with the provided identification value.
		/// For the action, please keep the ID which is returning from Animate.
		/// </summary> 
		/// <param name="id"></param>
		public static void Remove( int id )
		{
			// An unknown or already removed id is ignored.
			int index = instance.IndexFromId( id );
			if( index >= 0 ) instance.RemoveAt( index );
		}

		private void RemoveAt( int index )
		{
			entries.RemoveAt( index );
			// The timer stops once the list is empty, and AddEntry starts it again.
			Enabled = entries.Count > 0;
		}

		private int IndexFromId( int id )
		{
			for( int i = 0; i < entries.Count; i++ )
			{
				if( this[ i ].ID == id ) return i;
			}

			return -1;
		}

		private int AddEntry( AnimatorEntry entry )
		{
			entries.Add( entry );
			Enabled = true;
			return entry.ID;
		}

		private bool Enabled
		{
			get { return timer.Enabled; }
			set { timer.Enabled = value; }
		}

		private void timer_Tick( object sender, EventArgs e )
		{
			// Remove the entries are finished.

			for( int i = this.entries.Count - 1; i >= 0; i-- )
			{
				// The loop runs backwards so removing index i does not shift entries that are
				// still to be checked.
				if( this[ i ].IsCompleted )
					RemoveAt( i );
			}

			// Invoke the registered callbacks.

			foreach( AnimatorEntry entry in this.entries.ToArray( ) )
			{
				// Entries whose start lies in the future get no callback yet. An entry that
				// completes here stays in the list until the next tick removes it.
				if( entry.Start < DateTime.Now && this.entries.Contains( entry ) ) entry.InvokeCallback( );
			}
		}

		private AnimatorEntry this[ int index ]
		{
			get { return ( AnimatorEntry )entries[ index ]; }
		}

		void IDisposable.Dispose( )
		{
			Enabled = false;

			if( timer != null )
			{
				timer.Dispose( );
				timer = null;
			}
		}

		#endregion Methods 

		/// <summary>
		/// This class is for more detailed setting for the individuals.
		/// </summary>
		private class AnimatorEntry
		{
			#region Fields (8) 

			private AnimateEventHandler callback;
			private TimeSpan interval;
			private int id;
			private bool isCompleted;
			private double startValue;
			private double endValue;
			private static int GlobalIndex = 0;
			private DateTime start;

			#endregion Fields 

			#region Constructors (2) 

			public AnimatorEntry( TimeSpan interval, double startValue, double endValue, AnimateEventHandler callback )
				: this( DateTime.Now, interval, startValue, endValue, callback )
			{

			}

			public AnimatorEntry( DateTime start, TimeSpan interval, double startValue, double endValue, AnimateEventHandler callback )
			{
				this.start = start;
				// Ids come from a counter shared by all entries, starting at 1, so each entry gets
				// a distinct id.
				this.id = ++GlobalIndex;
				this.interval = interval;
				this.startValue = startValue;
				this.endValue = endValue;
				this.callback = callback;
				// Equal start and end values count as done at once: the callback is never invoked
				// and the first tick removes the entry.
				this.isCompleted = ( this.startValue == this.endValue );
			}

			#endregion Constructors 

			#region Properties (3) 

			public int ID
			{
				get { return id; }
			}

			public bool IsCompleted
			{
				get { return this.isCompleted; }
			}

			public DateTime Start
			{
				get { return this.start; }
			}

			#endregion Properties 

			#region Methods (2) 

			// Public Methods (1) 

			public void InvokeCallback( )
			{
				if( !this.IsCompleted )
				{
					AnimateEventArgs arguments = new AnimateEventArgs( CurrentValue, null );
					this.callback( this, arguments );

					// A callback ends its animation by setting Cancel.
					this.isCompleted = this.isCompleted || arguments.Cancel;
				}
			}

			// Private Methods (1) 

			private double CurrentValue
			{
				get
				{
					TimeSpan timeSpan = DateTime.Now - Start;
					// Linear interpolation over elapsed time. For example, 0 to 255 over 3000 ms
					// gives 102 at 1200 ms.
					double rtn = this.startValue + ( this.endValue - this.startValue ) * timeSpan.TotalMilliseconds / this.interval.TotalMilliseconds;

					// The direction decides which side counts as overshoot. A value at or past
					// endValue is clamped to it and marks the entry completed.
					if( this.startValue < this.endValue )
					{
						if( rtn >= this.endValue )
						{
							rtn = this.endValue;
							this.isCompleted = true;
						}
					}
					else
					{
						if( rtn <= this.endValue )
						{
							rtn = this.endValue;
							this.isCompleted = true;
						}
					}

					return rtn;
				}
			}

			#endregion Methods 
		}
	}
}
