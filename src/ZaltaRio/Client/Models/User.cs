namespace ZaltaRio.Client.Models
{
    /// <summary>
    /// Prijavljeni korisnik, sastavljen iz tokena (AuthenticationResultHelper) i čuvan u data/userSetting.json.
    /// </summary>
    public class User
    {
        public string Id { get; set; }
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string TenantId { get; set; }
        public string[] Roles { get; set; }
    }
}
