/*
 * Login input: an e-mail address and a password held as a SecureString, passed to LoginAsync.
 */
using System.Security;

namespace Service.Contracts.Data
{
    public sealed class UserLogin
    {
        public UserLogin(string eMail, SecureString password)
        {
            EMail = eMail;
            Password = password;
        }

        public string EMail { get; }

        public SecureString Password { get; }
    }
}
