/*
 * One PDF page in a page list: its source file path, page number, background color and three bound
 * properties. ThumbnailPath, IsSelected and Degree raise PropertyChanged on every set, even when
 * the value is unchanged. Assigning a thumbnail path, selection or rotation angle therefore always
 * notifies the view.
 */
using Xamarin.Forms;

namespace Talnodex.Sigma.Models
{
    public class PageModel : BaseDataObject
    {
        private string _thumbnailPath = null;
        private bool _isSelected = false;
        private double _degree = 0.0;

        public string FilePath { get; set; }

        public int PageNumber { get; set; }

        public Color BackColor { get; set; }

        public string ThumbnailPath 
        { 
            get
            {
                return _thumbnailPath;
            }
            set
            {
                _thumbnailPath = value;
                OnPropertyChanged(nameof(ThumbnailPath));
            }
        }

        public bool IsSelected 
        { 
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public double Degree 
        { 
            get
            {
                return _degree;
            }
            set
            {
                _degree = value;
                OnPropertyChanged(nameof(Degree));
            }
        }
    }
}
