/*
 * Entry point: applies an optional /lang= argument as the UI culture, runs the backup with its
 * progress dialog, then reports the returned error text or a localized completion message.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Text.RegularExpressions;
using DBBackup.Properties;

namespace DBBackup
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				// コマンドライン引数に/lang指定があれば、LCIDを取得
				Regex regex = new Regex(@"/lang=(.+)", RegexOptions.IgnoreCase);
				foreach (string arg in args)
				{
					Match m = regex.Match(arg);
					if (m.Success == true)
					{
						string lang = m.Groups[1].Value;
						// For /lang=ja the group is ja and the culture becomes ja-JP.
						// MessageResources reads this culture, and a later matching argument
						// overrides an earlier one.
						Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(lang);
					}
				}
			}
			catch(Exception ex)
			{
				// An unknown culture name throws, so the message is shown and the program exits
				// without backing up.
				MessageBox.Show(ex.Message
					, Application.ProductName
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error
				);
				return;
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			DataBackup app = new DataBackup();
			string errMsg = app.Exec();
			if (errMsg != null)
			{
				MessageBox.Show(errMsg
					, Application.ProductName
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error
				);
			}
			else
			{
				MessageBox.Show(MessageResources.Completed
					, Application.ProductName
					, MessageBoxButtons.OK
					, MessageBoxIcon.Asterisk
				);
			}
		}
	}
}
