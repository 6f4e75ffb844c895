// Stand-in for the account server: the accounts come from accounts.json beside the program.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Domain.Account;
using Newtonsoft.Json.Linq;
using Service.Account;
using Service.Contracts.Exceptions;

namespace Stubs
{
    /// <summary>
    /// Rereads the accounts file on each call and matches the trimmed e-mail ignoring case and the
    /// password exactly; no match throws LoginException.
    /// </summary>
    public sealed class SignInServer : IAccountServer
    {
        private readonly string accountsFile;

        public SignInServer(string accountsFile)
        {
            this.accountsFile = accountsFile;
        }

        public Task<User> SignInAsync(string eMail, string password)
        {
            var account = JArray.Parse(File.ReadAllText(accountsFile)).FirstOrDefault(a =>
                string.Equals((string)a["EMail"], eMail?.Trim(), StringComparison.OrdinalIgnoreCase)
                && (string)a["Password"] == password);

            if (account == null)
            {
                throw new LoginException("The e-mail address or the password is wrong.");
            }

            return Task.FromResult(new User((string)account["EMail"], (int)account["Id"], (string)account["Name"], (string)account["Token"]));
        }
    }
}
