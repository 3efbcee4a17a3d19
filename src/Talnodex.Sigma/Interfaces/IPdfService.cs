/*
 * Platform PDF access: it reports a file's page count and orientation, and renders one page as a
 * thumbnail sized to a view, returning a string result.
 */
using System.Threading.Tasks;
using PCLStorage;

namespace Talnodex.Sigma.Interfaces
{
    public class PdfInfo
    {
        public int PageCount { get; set; }

        public PdfMode PdfMode { get; set; }
    }

    public enum PdfMode
    { 
        Portrait,
        Landscape
    }

	public interface IPdfService
	{
        PdfInfo GetPdfInfo(string pdfFilePath);

        Task<string> CreateThumbnail(string pdfFilePath, int pageNumber, int viewWidth, int viewHeight);
	}
}
