/*
 * An entry in a file's options list that pairs an OptionCommand with its title and icon.
 */
namespace Talnodex.Sigma.Models
{
    public class OptionItem : BaseDataObject
    {
        public OptionCommand Command { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }
    }
}
