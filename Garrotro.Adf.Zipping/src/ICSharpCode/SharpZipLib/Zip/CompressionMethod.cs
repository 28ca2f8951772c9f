namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The possible compression methods
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// The software imlementation of an algorithm is "stored" meaning that
		/// the bytes are not compressed.
		/// </summary>
		Stored = 0,
		/// <summary>
		/// Deflation compression method using a 32KB window size.
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// Deflation with 64KB window size.
		/// </summary>
		Deflate64 = 9,

		/// <summary>
		/// BZip2 compression
		/// </summary>
		BZip2 = 11,

		/// <summary>
		/// WinZip special release of AES encrypted entries
		/// </summary>
		WinZipAES = 99
	}
}
