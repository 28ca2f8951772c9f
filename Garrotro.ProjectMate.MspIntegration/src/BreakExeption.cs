using System;

namespace Garrotro.ProjectMate.MspIntegration

{
	/// <summary>
	/// Class BreakExeption
	/// </summary>
    public class BreakExeption : Exception
    {
		/// <summary>
		/// The _text
		/// </summary>
        private string _text;

		/// <summary>
		/// Initializes a new instance of the <see cref="BreakExeption"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		public BreakExeption(string text)
		{
			// The text is kept in its own field and not passed to the base, so Exception.Message
			// does not carry it; read Text instead.
			_text = text;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BreakExeption"/> class.
		/// </summary>
		public BreakExeption()
			: base()
		{
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get
			{
				return _text;
			}
		}

    }
}
