/*
 * A named pair of user and owner passwords; FullPassword joins them with " - ", e.g. "a - b".
 */
namespace Talnodex.Sigma.Models
{
    public class Credential : BaseDataObject
    {
        public string Name { get; set; }

        public string UserPassword { get; set; }

        public string OwnerPassword { get; set; }

        public string FullPassword => UserPassword + " - " + OwnerPassword;
    }
}
