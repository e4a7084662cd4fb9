namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    /// <summary>
    /// The name and password a user signs a write with.
    /// </summary>
    public class UserCredential
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
