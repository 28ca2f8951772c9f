/*
 * Carries the IConstraint behind a clicked description link; RuleDescription.LinkClicked creates
 * it when it raises ConstraintClicked.
 */
using System;

namespace Garrotro.ProjectMate.Notification
{
	internal delegate void ConstraintClickedEventHandler(object sender, ConstraintClickedEventArgs e);

	internal class ConstraintClickedEventArgs : EventArgs
	{
		private IConstraint constraint;

		public ConstraintClickedEventArgs(IConstraint constraint)
		{
			this.constraint = constraint;
		}

		public IConstraint Constraint
		{
			get { return constraint; }
		}

	}

}
