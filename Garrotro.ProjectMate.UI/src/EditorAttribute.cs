using System;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Names the editor control (a MailItemEditor) that shows a kind of mail item.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class EditorAttribute : Attribute
	{
		private Type editorType;

		public EditorAttribute(Type editorType)
		{
			this.editorType = editorType;
		}

		public Type EditorType
		{
			get { return editorType; }
		}
	}
}
