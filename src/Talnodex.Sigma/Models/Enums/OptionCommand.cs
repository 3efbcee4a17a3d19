/*
 * Actions offered in a file's options list.
 */
namespace Talnodex.Sigma.Models
{
    public enum OptionCommand 
    {
        Open,
        Share,
        Detail,
        Rename,
        Delete,
        Retry
    }
}
