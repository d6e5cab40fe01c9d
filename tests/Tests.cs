using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

// The tests change the process's environment and culture, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Tests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string data;
		private readonly string desktop;

		public Tests()
		{
			// Mono reads both variables on each GetFolderPath call.
			data = Path.Combine(root, "data");
			desktop = Path.Combine(root, "desktop");
			Directory.CreateDirectory(data);
			Directory.CreateDirectory(desktop);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		private string WriteSource()
		{
			string from = Path.Combine(data, "Zalnodor_Corporation");
			Directory.CreateDirectory(Path.Combine(from, "KmeCrossFade", "sub"));
			File.WriteAllBytes(Path.Combine(from, "zalnodor.db"), new byte[] { 1, 2, 3 });
			File.WriteAllText(Path.Combine(from, "KmeCrossFade", "a.kcf"), "a");
			File.WriteAllText(Path.Combine(from, "KmeCrossFade", "b.kcf"), "b");
			return from;
		}

		[Fact]
		public void MessageLanguageFollowsUICultureElseEnglish()
		{
			CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
				Assert.Equal("完了しました", DBBackup.Properties.MessageResources.getString("Completed"));
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
				Assert.Equal("Completed", DBBackup.Properties.MessageResources.getString("Completed"));
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = saved;
			}
		}

		[Fact]
		public void RestoreCopiesDataFilesBack()
		{
			string backup = Path.Combine(root, "backup");
			Directory.CreateDirectory(Path.Combine(backup, "DataFiles", "KmeCrossFade"));
			File.WriteAllBytes(Path.Combine(backup, "DataFiles", "zalnodor.db"), new byte[] { 4, 5 });
			File.WriteAllText(Path.Combine(backup, "DataFiles", "KmeCrossFade", "a.kcf"), "new");
			// An existing database and preset are replaced.
			string to = WriteSource();

			Assert.Null(DBRestore.basMain.Restore(backup));

			Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(Path.Combine(to, "zalnodor.db")));
			Assert.Equal("new", File.ReadAllText(Path.Combine(to, "KmeCrossFade", "a.kcf")));
		}

		[Fact]
		public void RestoreWithoutDataFilesReturnsMessage()
		{
			Assert.NotNull(DBRestore.basMain.Restore(root));
			Assert.False(File.Exists(Path.Combine(data, "Zalnodor_Corporation", "zalnodor.db")));
		}
	}
}
