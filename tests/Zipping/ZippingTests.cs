using System;
using System.IO;
using System.Linq;
using Garrotro.Adf.Zipping;
using ICSharpCode.SharpZipLib.Zip;
using Janus.Windows.EditControls;
using Xunit;

namespace Garrotro.Tests.Zipping
{
	/// <summary>Garrotro.Adf.Zipping's Compressor and Decompressor on folders under the temporary folder.</summary>
	public class ZippingTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "zipping-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		[Fact]
		public void FolderTreeZippedThenUnzippedComesBackTheSameWithTheProgressBarRunToItsEnd()
		{
			string source = Path.Combine(root, "source");
			Directory.CreateDirectory(Path.Combine(source, "sub", "deeper"));
			File.WriteAllText(Path.Combine(source, "top.txt"), "top level");
			File.WriteAllText(Path.Combine(source, "sub", "a.txt"), new string('a', 5000));
			byte[] bytes = new byte[20000];
			new Random(1).NextBytes(bytes);
			File.WriteAllBytes(Path.Combine(source, "sub", "deeper", "b.bin"), bytes);
			string zip = Path.Combine(root, "out", "tree.zip");
			string target = Path.Combine(root, "target");
			UIProgressBar zipProgress = new UIProgressBar();

			Compressor.Zip(source, zip, Compressor.CompressionLevel.BestCompression, zipProgress);
			Decompressor.Unzip(zip, target, new UIProgressBar());

			Assert.Equal(zipProgress.Maximum, zipProgress.Value);
			string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories).Select(f => f.Substring(source.Length)).OrderBy(f => f).ToArray();
			Assert.Equal(files, Directory.GetFiles(target, "*", SearchOption.AllDirectories).Select(f => f.Substring(target.Length)).OrderBy(f => f));
			foreach (string file in files)
				Assert.Equal(File.ReadAllBytes(source + file), File.ReadAllBytes(target + file));
		}

		[Fact]
		public void EntryThatWouldLandOutsideTheTargetFolderIsRefused()
		{
			Directory.CreateDirectory(root);
			string zip = Path.Combine(root, "evil.zip");
			using (ZipOutputStream stream = new ZipOutputStream(File.Create(zip)))
			{
				stream.PutNextEntry(new ZipEntry("../escaped.txt"));
				stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
			}

			Assert.Throws<IOException>(() => Decompressor.Unzip(zip, Path.Combine(root, "target")));
			Assert.False(File.Exists(Path.Combine(root, "escaped.txt")));
		}
	}
}
