/*
 * Copies an application data folder into a new folder on the user's desktop on a worker thread,
 * while a modal progress dialog runs on the calling thread. Exec starts Backup as an asynchronous
 * delegate call and then blocks in Application.Run. When Backup returns, Completed asks the dialog
 * to close, which ends Application.Run so that Exec can return the recorded error text.
 */
namespace DBBackup
{
    using System;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;
    using System.Xml;
    using DBBackup.Properties;

	//サブルーチン(デリゲート)型の定義
	public delegate void SubDelegate();

	class DataBackup
	{
		private delegate void BackupDelegate();
		//プログレス用Windowの作成
		private FormProgress f = new FormProgress();
		//処理結果メッセージ
		private string pErrorMessage = null;

		/// <summary>
		/// メイン
		/// </summary>
		public string Exec()
		{
			BackupDelegate d = new BackupDelegate(this.Backup);
			// Backup's SetProgress and Completed's BeginInvoke need the form's handle, so it is
			// created before the worker starts.
			IntPtr handle = f.Handle;
			//返り値：IAsyncResult(非同期処理が終了したときに呼ばれるかのObject)
			//引数：AsyncCallback（非同期操作が終了したときに呼ばれるデリゲート）
			IAsyncResult res = d.BeginInvoke(new AsyncCallback(Completed), d);
			//フォームを表示し、終了時まで待つ
			Application.Run(f);
			// Null when Backup finished without an exception, otherwise the caught exception's
			// message. Backup sets it before returning, and the close that ends Application.Run is
			// queued only after that, so the value is final here.
			return (pErrorMessage);
		}
		/// <summary>
		/// Backup終了時の処理
		/// </summary>
		/// <param name="result"></param>
		private void Completed(IAsyncResult result)
		{
			//非同期処理終了、Windowから操作する。
			SubDelegate s = new SubDelegate(f.CloseMySelf);
			// Completed runs on a thread-pool thread rather than the UI thread, so the close is
			// queued onto the form's thread with BeginInvoke.
			f.BeginInvoke(s);
		}

		/// <summary>
		/// 取り込み用フォルダにファイルをコピーする
		/// </summary>
		private void Backup()
		{
			try
			{
				// バックアップ元のディレクトリ
				string fromFolder = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					"Zalnodor_Corporation"
				);
				// ユーザーのデスクトップ
				string outFolder = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
					,"Zalnodor Music Editor Database"
				);
				if (Directory.Exists(fromFolder) == false)
				{
					DirectoryNotFoundException ex = new DirectoryNotFoundException();
					// Source holds the missing path, but the catch below keeps only Message.
					ex.Source = fromFolder;
					throw(ex);
				}
				if (Directory.Exists(outFolder) == true)
				{
					// Any earlier backup is removed first, because File.Copy with two arguments
					// throws when the target file already exists.
					Directory.Delete(outFolder, true);
				}
				string outputPath = "";
				string fromPath = "";

				outputPath = outFolder;
				Directory.CreateDirectory(outputPath);
				//システム属性を付加
				File.SetAttributes(outputPath, File.GetAttributes(outputPath) | FileAttributes.System);

				// 1.実行ファイル
				outputPath = Path.Combine(outFolder, "DBRestore.exe");
				using (Stream sOut = File.Create(outputPath))
				{
					byte[] bytes = Resources.DBRestore;
					sOut.Write(bytes, 0, bytes.Length);
				}
				// From here on, outFolder names the DataFiles subfolder, so every later output
				// lands inside it.
				outFolder = Path.Combine(outFolder, "DataFiles");
				outputPath = outFolder;
				Directory.CreateDirectory(outputPath);
				// This first SetProgress call also switches the bar from marquee to blocks.
				f.SetProgress(20);

				// 2-1 データベース
				fromPath = Path.Combine(fromFolder, "zalnodor.db");
				outputPath = Path.Combine(outFolder, Path.GetFileName(fromPath));
				File.Copy(fromPath, outputPath);
				f.SetProgress(40);

				// 2-2 データベース用dll
				outputPath = Path.Combine(outFolder, "System.Data.SQLite.dll");
				using (Stream sOut = File.Create(outputPath))
				{
					byte[] bytes = Resources.System_Data_SQLite;
					sOut.Write(bytes, 0, bytes.Length);
				}
				// 3 フォルダ情報xml
				outputPath = Path.Combine(outFolder, "folders.xml");
				XmlDocument xml = new XmlDocument();
				// Escape replaces XML special characters, so a path containing & or < still loads.
				xml.LoadXml( string.Format(
					"<Folders>\r\n"
					+ "    <Folder type='LocalApplicationData'>{0}</Folder>\r\n"
					+ "    <Folder type='Desktop'>{1}</Folder>\r\n"
					+ "    <Folder type='MyMusic'>{2}</Folder>\r\n"
					+ "    <Folder type='Personal'>{3}</Folder>\r\n"
					+ "</Folders>"
				, SecurityElement.Escape(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))
				, SecurityElement.Escape(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
				, SecurityElement.Escape(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic))
				, SecurityElement.Escape(Environment.GetFolderPath(Environment.SpecialFolder.Personal))
				));
				xml.Save(outputPath);
				f.SetProgress(60);

				// フェード用プリセットをバックアップ
				fromPath = Path.Combine(fromFolder, "KmeCrossFade");
				// The preset folder is optional, and when it is absent this step is skipped
				// without error. Only files directly inside it are copied, not subfolders.
				if (Directory.Exists(fromPath) == true)
				{
					//出力先のフォルダを作成する
					outputPath = Path.Combine(outFolder, Path.GetFileName(fromPath));
					Directory.CreateDirectory(outputPath);
					//クロスフェード用のプリセットファイルをすべてコピーする
					foreach(string subFromfile in Directory.GetFiles(fromPath))
					{
						string filePath = Path.Combine(outputPath, Path.GetFileName(subFromfile));
						File.Copy(subFromfile, filePath);
					}
				}
				f.SetProgress(100);
			}
			catch (Exception ex)
			{
				// Files written before the failure stay on the desktop. Completed still runs
				// because the exception does not escape Backup.
				pErrorMessage = ex.Message;
			}
		}

	}
}
