// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Web.Services.Protocols;
using System.Xml;

namespace Chill.Framework.Web.Service
{
    /// <summary>Why the server refused a login.</summary>
    public enum AuthenticationReason { SessionDetached, InvalidAccount, InvalidIdentity, Locked, Unknown }

    /// <summary>A login refused by the server, with the reason and the server's reason code.</summary>
    [Serializable]
    public class AuthenticationException : Exception
    {
        public AuthenticationException() : this(AuthenticationReason.Unknown, 0, null) { }

        public AuthenticationException(AuthenticationReason reason, int reasonCode)
            : this(reason, reasonCode, null) { }

        public AuthenticationException(AuthenticationReason reason, int reasonCode, string message)
            : base(string.IsNullOrEmpty(message) ? "Authentication failed: " + reason : message)
        {
            Reason = reason;
            ReasonCode = reasonCode;
        }

        public AuthenticationReason Reason { get; private set; }
        public int ReasonCode { get; private set; }
    }

    /// <summary>Recovers server-side exceptions carried in SOAP faults.</summary>
    public static class SoapUtility
    {
        /// <summary>
        /// Reads the fault's Detail, whose child elements (any namespace, any case) may be
        /// ExceptionType (or Type), Message, Reason (name or number) and ReasonCode (or Code).
        /// A type named *AuthenticationException, or a Reason element alone, gives an
        /// AuthenticationException; another type that loads as an Exception gives an instance
        /// of it with the message; anything else gives null.
        /// </summary>
        public static Exception UnwrapException(SoapException exception)
        {
            if (exception == null || exception.Detail == null) return null;
            XmlNode detail = exception.Detail;
            string type = Find(detail, "ExceptionType") ?? Find(detail, "Type");
            string message = Find(detail, "Message");
            string reasonText = Find(detail, "Reason");

            if ((type != null && type.EndsWith("AuthenticationException", StringComparison.OrdinalIgnoreCase))
                || (type == null && reasonText != null))
            {
                int code;
                if (!int.TryParse(Find(detail, "ReasonCode") ?? Find(detail, "Code"), out code)) code = 0;
                AuthenticationReason reason;
                int number;
                if (reasonText != null && int.TryParse(reasonText, out number))
                    reason = Enum.IsDefined(typeof(AuthenticationReason), number) ? (AuthenticationReason)number : AuthenticationReason.Unknown;
                else if (reasonText == null || !Enum.TryParse(reasonText, true, out reason))
                    reason = AuthenticationReason.Unknown;
                return new AuthenticationException(reason, code, message);
            }

            if (type == null) return null;
            Type found = Type.GetType(type, false);
            if (found == null || !typeof(Exception).IsAssignableFrom(found)) return null;
            try
            {
                return (Exception)Activator.CreateInstance(found, message ?? exception.Message);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Find(XmlNode root, string localName)
        {
            foreach (XmlNode node in root.SelectNodes("descendant::*"))
                if (string.Equals(node.LocalName, localName, StringComparison.OrdinalIgnoreCase))
                    return node.InnerText.Trim();
            return null;
        }
    }
}
