/*
 * Pairs an email with a code, both plain strings defaulting to null.
 */
namespace CommonRegister.Models.HttpJsons
{
    public class OrderInfoJson
    {
        public string Email { get; set; }
        public string Code { get; set; }
    }
}
