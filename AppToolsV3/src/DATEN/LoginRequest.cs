namespace DATEN
{
    /// <summary>
    /// The credentials of a login.
    /// </summary>
    public class LoginRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
