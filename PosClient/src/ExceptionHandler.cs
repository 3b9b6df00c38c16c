/*
 * Shows a user-facing message for an exception. A SOAP fault is first unwrapped to the exception
 * it carries. An AuthenticationException gets a login-failure box whose text depends on its
 * Reason, and anything else is passed to ExceptionUtility.ShowMessageBox.
 */
using System;
using System.Windows.Forms;

using Chill.Framework.Common;
using Chill.Framework.Web.Service;

namespace PosClient
{
    /// <summary>
    /// 异常处理器。
    /// </summary>
    public sealed class ExceptionHandler
    {
        /// <summary>
        /// Private so the class is never instantiated; callers use the static method.
        /// </summary>
        private ExceptionHandler()
        {
        }

        /// <summary>
        /// 处理异常。
        /// </summary>
        /// <param name="exception">异常。</param>
        public static void ProcessException(Exception exception)
        {
            Exception currentException = exception;

            // When UnwrapException yields null the original fault is kept, so the checks below
            // still see the SOAP exception itself.
            if (exception is System.Web.Services.Protocols.SoapException)
            {
                currentException = SoapUtility.UnwrapException((System.Web.Services.Protocols.SoapException)exception);

                if (currentException == null)
                {
                    currentException = exception;
                }
            }

            if (currentException is AuthenticationException)
            {
                switch (((AuthenticationException)currentException).Reason)
                {
                    case AuthenticationReason.SessionDetached:
                        MessageBox.Show("您尚未通过身份验证，或者当前登录已被注销，请重新登录系统。", "系统登录失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case AuthenticationReason.InvalidAccount:
                        MessageBox.Show("无效的登录帐号。", "系统登录失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case AuthenticationReason.InvalidIdentity:
                        MessageBox.Show("无效的登录口令。", "系统登录失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case AuthenticationReason.Locked:
                        MessageBox.Show("当前登录帐号已经被锁定。", "系统登录失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case AuthenticationReason.Unknown:
                        // Only the Unknown case adds the numeric ReasonCode, in brackets, to the
                        // message.
                        MessageBox.Show("登录被拒绝，原因不明[" + ((AuthenticationException)currentException).ReasonCode.ToString() + "]。", "系统登录失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    // Any other Reason value shows no box at all, and the exception is not passed
                    // on.
                    default:
                        break;
                }
            }
            else
            {
                // Non-authentication exceptions, including ones unwrapped from a SOAP fault, go to
                // the shared display helper.
                ExceptionUtility.ShowMessageBox(currentException);
            }
        }
    }
}
