using System.IO;
using System.Text;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A StringWriter that reports the given encoding (StringWriter always reports UTF-16).
	/// </summary>
	internal class StringWriterWithEncoding : StringWriter {
		private readonly Encoding encoding;

		public StringWriterWithEncoding(StringBuilder sb, Encoding encoding) : base(sb) {
			this.encoding = encoding;
		}

		public override Encoding Encoding {
			get { return encoding; }
		}
	}
}
