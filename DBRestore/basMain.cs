#region

using System;
using System.IO;
using System.Threading;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;

using DBRestore.Properties;

#endregion

namespace DBRestore
{
  /// <summary>
  /// Parameterless void callback type, declared here in the DBRestore namespace.
  /// </summary>
  public delegate void SubDelegate();

  static class basMain
  {
    /// <summary>
    /// Restores the backup that sits beside this program.
    /// </summary>
    [STAThread]
    static void Main()
    {
      string errMsg = Restore(Application.StartupPath);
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
        // The rule of DBBackup's MessageResources: the UI language's entry, else the English one.
        string msg = Resources.ResourceManager.GetString("Completed_" + Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
        MessageBox.Show(msg ?? Resources.Completed_en
          , Application.ProductName
          , MessageBoxButtons.OK
          , MessageBoxIcon.Asterisk
        );
      }
    }

    /// <summary>
    /// The reverse of DataBackup.Backup: copies the database and the cross-fade presets from
    /// DataFiles back into LocalApplicationData.
    /// </summary>
    /// <returns>Null on success, else the message of the exception that stopped the restore.</returns>
    internal static string Restore(string folder)
    {
      try
      {
        string fromFolder = Path.Combine(folder, "DataFiles");
        string toFolder = Path.Combine(
          Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
          "Zalnodor_Corporation"
        );
        Directory.CreateDirectory(toFolder);
        File.Copy(Path.Combine(fromFolder, "zalnodor.db"), Path.Combine(toFolder, "zalnodor.db"), true);

        string fromPath = Path.Combine(fromFolder, "KmeCrossFade");
        if (Directory.Exists(fromPath) == true)
        {
          string outputPath = Path.Combine(toFolder, "KmeCrossFade");
          Directory.CreateDirectory(outputPath);
          foreach (string subFromfile in Directory.GetFiles(fromPath))
          {
            File.Copy(subFromfile, Path.Combine(outputPath, Path.GetFileName(subFromfile)), true);
          }
        }
      }
      catch (Exception ex)
      {
        return ex.Message;
      }
      return null;
    }
  }
}
