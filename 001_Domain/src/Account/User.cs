/*
 * Account identity holding e-mail, id, name and a token; IsLoggedIn is true exactly when the token
 * is neither null nor empty.
 */
namespace Domain.Account
{
    public class User
    {
        /// <summary>
        /// Shared placeholder built with empty strings and id 0, so it always reports not logged
        /// in.
        /// </summary>
        public static readonly User None = new User();

        private User()
        {
            EMail = string.Empty;
            Id = 0;
            Name = string.Empty;
            Token = string.Empty;
        }

        public User(string eMail, int id, string name, string token)
        {
            EMail = eMail;
            Id = id;
            Name = name;
            Token = token;
        }

        public string EMail
        {
            get;
        }

        public int Id
        {
            get;
        }

        public string Name
        {
            get;
        }

        public bool IsLoggedIn => !string.IsNullOrEmpty(Token);
        public string Token { get; private set; }
    }
}
