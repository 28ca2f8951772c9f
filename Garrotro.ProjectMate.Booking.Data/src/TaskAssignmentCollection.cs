using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// The assignments of a task in the order they came, by their Assignment key.
	/// </summary>
	public class TaskAssignmentCollection : IEnumerable
	{
		private Task task;
		private ArrayList items = new ArrayList();
		private Hashtable byAssignment = new Hashtable();

		internal TaskAssignmentCollection( Task task )
		{
			this.task = task;
		}

		/// <summary>
		/// Null when the assignment is not one of the task's.
		/// </summary>
		public TaskAssignment this[Assignment assignment]
		{
			get { return ( TaskAssignment )byAssignment[assignment]; }
		}

		public bool Contains( Assignment assignment )
		{
			return byAssignment.ContainsKey( assignment );
		}

		/// <summary>
		/// Adds an active assignment with the given units and work (hours) and plans its work.
		/// </summary>
		public TaskAssignment Add( Assignment assignment,decimal units,decimal work )
		{
			TaskAssignment taskAssignment = new TaskAssignment( task,assignment,TaskAssignmentState.Active,units,work,true,0 );
			Add( taskAssignment );
			taskAssignment.Plan();
			return taskAssignment;
		}

		public void Remove( Assignment assignment )
		{
			items.Remove( byAssignment[assignment] );
			byAssignment.Remove( assignment );
		}

		public void Activate( Assignment assignment )
		{
			this[assignment].State = TaskAssignmentState.Active;
		}

		public void Unactivate( Assignment assignment )
		{
			this[assignment].State = TaskAssignmentState.Inactive;
		}

		internal void Add( TaskAssignment taskAssignment )
		{
			items.Add( taskAssignment );
			byAssignment[taskAssignment.Assignment] = taskAssignment;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
