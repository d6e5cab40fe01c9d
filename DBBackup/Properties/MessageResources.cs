using DBBackup.Properties;
using System.Threading;

namespace DBBackup.Properties
{
	class MessageResources
	{
		/// <summary>
		/// マシンに設定されている言語に対応するリソース文字列取得
		/// </summary>
		/// <param name="baseName">リソースのベース名</param>
		/// <returns>取得した文字列、ベース名と言語名に該当するリソースが見つからない場合は、nullを返します。</returns>
		internal static string getString(string baseName)
		{
			// The key is the base name plus the two-letter UI language, e.g. "Completed" under a
			// German UI gives "Completed_de".
			string name = string.Format("{0}_{1}", baseName, Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
			string msg = Resources.ResourceManager.GetString(name);
			// A language with no entry falls back to the English key; null is returned only if
			// that is missing too.
			if (msg == null)
			{
				name = string.Format("{0}_en", baseName);
				msg = Resources.ResourceManager.GetString(name);
			}
			return msg;
		}

		/// <summary>
		/// Looks up a localized string similar to Completed.
		/// </summary>
		internal static string Completed
		{
			get
			{
				return getString("Completed");
			}
		}

		/// <summary>
		/// Looks up a localized string similar to Wait for a while....
		/// </summary>
		internal static string WaitAWhile
		{
			get
			{
				return getString("WaitAWhile");
			}
		}

		/// <summary>
		/// Looks up a localized string similar to Error has occurred.
		/// </summary>
		internal static string ErrorHasOccurred
		{
			get
			{
				return getString("ErrorHasOccurred");
			}
		}

	}
}
