/*
 * Holds an account's email, password, display name and score (kept in hundredths).
 */
namespace Network.Model
{
    public class User
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string Name { get; set; }

        public Score Score { get; set; }
    }
}
