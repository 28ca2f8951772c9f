using System.Collections;
using System.Drawing;
using System.IO;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.Workflow
{
	/// <summary>
	/// A workflow state of a document type, as stored in the database; state 0 is the document
	/// not yet created.
	/// </summary>
	public class State
	{
		private readonly short @class;
		private readonly int value;
		private readonly string name;
		private readonly string uiText;
		private readonly byte[] imageData;
		private Image image;
		internal StateCollection Owner;

		public State(short @class, int value, string name, string uiText, byte[] image)
		{
			this.@class = @class;
			this.value = value;
			this.name = name;
			this.uiText = uiText;
			this.imageData = image;
		}

		public short Class
		{
			get { return @class; }
		}

		public int Value
		{
			get { return value; }
		}

		public string Name
		{
			get { return name; }
		}

		public string UIText
		{
			get { return uiText; }
		}

		/// <summary>
		/// The state's picture, or null when it has none.
		/// </summary>
		public Image Image
		{
			get
			{
				if (image == null && imageData != null && imageData.Length > 0)
					image = Image.FromStream(new MemoryStream(imageData));
				return image;
			}
		}

		/// <summary>
		/// The commands of the transitions that leave this state.
		/// </summary>
		public Command[] Actions
		{
			get
			{
				ArrayList result = new ArrayList();
				if (Owner != null)
				{
					foreach (Transition transition in Owner.Document.Transitions)
					{
						if (transition.FromState != this || transition.Command.Length == 0)
							continue;
						Command command = ApplicationCommandCollection.Instance[transition.Command];
						if (command != null && !result.Contains(command))
							result.Add(command);
					}
				}
				return (Command[])result.ToArray(typeof(Command));
			}
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
