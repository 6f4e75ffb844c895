using System.Threading.Tasks;
using Domain.Account;

namespace Service.Account
{
    /// <summary>
    /// The account server that signs users in.
    /// </summary>
    public interface IAccountServer
    {
        /// <summary>
        /// The signed-in user with a token; a refused pair throws a LoginException with the
        /// server's message.
        /// </summary>
        Task<User> SignInAsync(string eMail, string password);
    }
}
