// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Windows.Forms;

namespace Chill.Framework.Common
{
    /// <summary>Shows unexpected exceptions to the user.</summary>
    public static class ExceptionUtility
    {
        /// <summary>A message box with the exception's message, titled "系统错误".</summary>
        public static void ShowMessageBox(Exception exception)
        {
            if (exception == null) return;
            MessageBox.Show(exception.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
