#region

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
}
