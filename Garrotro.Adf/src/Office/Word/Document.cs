/*
 * Wraps a Word document object: the public constructor creates one from the "Word.Document"
 * ProgID, and the internal one wraps an existing instance. Each member forwards to the property or
 * method of the same name on the wrapped object through the base GetPropertyValue,
 * SetPropertyValue and InvokeMethod helpers. Words and Characters are fetched once and cached in
 * fields, while Content, SpellingErrors and Range build a new wrapper on every call.
 */
using System;

namespace Garrotro.Adf.Office.Word
{
	public class Document : ComWrapper
	{
		/// <summary>
		/// Filled on the first read of Words and returned unchanged after that; nothing resets it.
		/// </summary>
		private WordCollection _words;
        private CharacterCollection _characters;

		public Document() : base(Type.GetTypeFromProgID("Word.Document"))
		{
		}

		/// <summary>
		/// Takes the type from the passed object at runtime, so a null document throws
		/// NullReferenceException here.
		/// </summary>
		internal Document(object document) : base(document.GetType(), document)
		{
		}

		#region Properties

		public Range Content
		{
			get
			{
				return new Range(this.GetPropertyValue("Content"));
			}
		}

		#endregion

		#region Methods

		public void CheckSpelling()
		{
			InvokeMethod("CheckSpelling");
		}

		public Range Range(int start, int end)
		{
			return new Range(InvokeMethod("Range", start, end));
		}

		public WordCollection Words
		{
			get
			{
				if (_words == null)
				{
					_words = new WordCollection(this.GetPropertyValue("Words"));
				}
				return _words;
			}
		}

        public bool Saved
        {
            // The cast assumes the property comes back boxed as a bool; any other type throws
            // InvalidCastException.
            get { return (bool)this.GetPropertyValue("Saved"); }
            set { this.SetPropertyValue("Saved", value); }
        }

        public CharacterCollection Characters
        {
            get
            {
                if (_characters == null)
                {
                    _characters = new CharacterCollection(this.GetPropertyValue("Characters"));
                }
                return _characters;
            }
        }

        public void Select()
        {
            InvokeMethod("Select");
        }

        public void Close(bool save)
        {
            InvokeMethod("Close", save);
        }

		#endregion

		#region spelling

		public ProofreadingErrorCollection SpellingErrors
		{
			get
			{
				return new ProofreadingErrorCollection(this.GetPropertyValue("SpellingErrors"));
			}
		}

		#endregion

        #region file io

        public void SaveAs(string name)
        {
            InvokeMethod("SaveAs", name);
        }

        public void Save()
        {
            InvokeMethod("Save");
        }

        #endregion
        #region tracking changes

        public void AcceptAllRevisions()
        {
            InvokeMethod("AcceptAllRevisions");
        }

        #endregion
	}
}
