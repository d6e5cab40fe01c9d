/*
 * Tests a backup program and a restore program inside a throwaway folder under the temp path. The
 * constructor points XDG_DATA_HOME and XDG_DESKTOP_DIR at subfolders of that folder, so the
 * LocalApplicationData and Desktop special folders resolve there, and Dispose deletes the whole
 * tree. WriteSource fills the data folder with a database and presets, and NewBackup builds a
 * DataBackup whose private form is swapped for one that is slow to create its window. A null
 * result from Exec or Restore means success, and a non-null message means failure.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

// The tests change the process's environment and culture, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Tests : IDisposable
	{
		/// <summary>
		/// A random name gives each test instance its own root, so files left by one test never
		/// reach another.
		/// </summary>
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
			// The recursive delete also removes backup output written to the desktop folder.
			Directory.Delete(root, true);
		}

		private string WriteSource()
		{
			// This is the source folder that backup reads and restore writes into; the empty "sub"
			// folder is there to show that nested folders are not copied.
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
				// ja-JP has a translated string, while ko-KR has none, so its lookup falls back to
				// English.
				Assert.Equal("完了しました", DBBackup.Properties.MessageResources.getString("Completed"));
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
				Assert.Equal("Completed", DBBackup.Properties.MessageResources.getString("Completed"));
			}
			finally
			{
				// The saved culture is put back so later tests do not run under ko-KR.
				Thread.CurrentThread.CurrentUICulture = saved;
			}
		}

		// Creating the window late makes the worker reach the form (SetProgress, or Completed when
		// it ends at once) before its handle exists unless Exec creates it first.
		private class SlowFormProgress : DBBackup.FormProgress
		{
			protected override void CreateHandle()
			{
				Thread.Sleep(500);
				base.CreateHandle();
			}
		}

		private static DBBackup.DataBackup NewBackup()
		{
			DBBackup.DataBackup app = new DBBackup.DataBackup();
			// The field is looked up by its name "f", so renaming that field makes GetField return
			// null and this line throw.
			typeof(DBBackup.DataBackup).GetField("f", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, new SlowFormProgress());
			return app;
		}

		[Fact]
		public void BackupWritesTheBackupFolder()
		{
			WriteSource();
			// A leftover of an earlier run is replaced.
			string outFolder = Path.Combine(desktop, "Zalnodor Music Editor Database");
			Directory.CreateDirectory(Path.Combine(outFolder, "DataFiles"));
			File.WriteAllText(Path.Combine(outFolder, "DataFiles", "zalnodor.db"), "old");

			Assert.Null(NewBackup().Exec());

			string files = Path.Combine(outFolder, "DataFiles");
			// Only DBRestore.exe sits at the top level, and everything else goes under DataFiles,
			// where the old "old" database is overwritten.
			Assert.Equal(new[] { Path.Combine(outFolder, "DBRestore.exe") }, Directory.GetFiles(outFolder));
			// The restore executable must be a byte-for-byte copy of the assembly that defines
			// DBRestore.SubDelegate.
			Assert.Equal(File.ReadAllBytes(typeof(DBRestore.SubDelegate).Assembly.Location), File.ReadAllBytes(Path.Combine(outFolder, "DBRestore.exe")));
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(files, "zalnodor.db")));
			Assert.Equal(DBBackup.Properties.Resources.System_Data_SQLite, File.ReadAllBytes(Path.Combine(files, "System.Data.SQLite.dll")));
			Assert.Equal("System.Data.SQLite", AssemblyName.GetAssemblyName(Path.Combine(files, "System.Data.SQLite.dll")).Name);
			string xml = File.ReadAllText(Path.Combine(files, "folders.xml"));
			// folders.xml records the resolved special-folder paths, here the temp data and
			// desktop folders.
			Assert.Contains("<Folder type=\"LocalApplicationData\">" + data + "</Folder>", xml);
			Assert.Contains("<Folder type=\"Desktop\">" + desktop + "</Folder>", xml);
			// Only the files directly inside KmeCrossFade are copied.
			string[] presets = Array.ConvertAll(Directory.GetFileSystemEntries(Path.Combine(files, "KmeCrossFade")), Path.GetFileName);
			Array.Sort(presets);
			Assert.Equal(new[] { "a.kcf", "b.kcf" }, presets);
			Assert.Equal("b", File.ReadAllText(Path.Combine(files, "KmeCrossFade", "b.kcf")));
		}

		[Fact]
		public void BackupWithoutSourceFolderReturnsMessageAndWritesNothing()
		{
			Assert.NotNull(NewBackup().Exec());
			// A failed backup must not leave even an empty output folder on the desktop.
			Assert.Empty(Directory.GetFileSystemEntries(desktop));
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
			// root has no DataFiles subfolder, so Restore returns a message, and nothing is
			// created in the data folder.
			Assert.NotNull(DBRestore.basMain.Restore(root));
			Assert.False(File.Exists(Path.Combine(data, "Zalnodor_Corporation", "zalnodor.db")));
		}
	}
}
