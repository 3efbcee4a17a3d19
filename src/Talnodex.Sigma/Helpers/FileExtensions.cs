/*
 * Sorts file extensions into document families and maps each family to an icon name. The constants
 * hold lowercase extensions with a leading dot. Each Is* check lowercases its argument and
 * compares it against these constants, so ".PDF" matches but "pdf" without the dot does not.
 * DefaultIcon runs the family checks in a fixed order and returns the first match's icon name, or
 * an empty string.
 */
using System;
namespace Talnodex.Sigma.Helpers
{
    /// <summary>
    /// Holds only constants and static methods; instances carry no state.
    /// </summary>
    public class FileExtensions
    {
        //Image
        public const string Bmp = ".bmp";
        public const string Gif = ".gif";
        public const string Giff = ".giff";
        public const string Jpeg = ".jpeg";
        public const string Jpg = ".jpg";
        public const string Png = ".png";
        public const string Tif = ".tif";
        public const string Tiff = ".tiff";

        //Word
        public const string Doc = ".doc";
        public const string Docm = ".docm";
        public const string Docx = ".docx";

        //PowerPoint
        public const string Ppt = ".ppt";
        public const string Pptx = ".pptx";

        //Text
        public const string Rtf = ".rtf";
        public const string Txt = ".txt";

        //Excel
        public const string Xls = ".xls";
        public const string Xlsm = ".xlsm";
        public const string Xlsx = ".xlsx";

        //Html
        public const string Htm = ".htm";
        public const string Html = ".html";
        public const string Mht = ".mht";
        public const string Mhtml = ".mhtml";

        //Zip
        public const string Rar = ".rar";
        public const string Zip = ".zip";
        public const string Sevenzip = ".7z";

        //Email
        public const string Msg = ".msg";
        public const string Eml = ".eml";

        //Pdf
        public const string PDF = ".pdf";

        //Xps
        public const string Xps = ".xps";

        //Svg
        public const string Svg = ".svg";

        //Visio
        public const string Vsdx = ".vsdx";
        public const string Vsd = ".vsd";
        public const string Vsdm = ".vsdm";
        public const string Vss = ".vss";
        public const string Vssx = ".vssx";
        public const string Vssm = ".vssm";
        public const string Vtx = ".vtx";
        public const string Vstm = ".vstm";
        public const string Vdx = ".vdx";
        public const string Vdw = ".vdw";
        public const string Vst = ".vst";
        public const string Vstx = ".vstx";
        public const string Vsx = ".vsx";

        /// <summary>
        /// The argument must include the leading dot, and a null extension throws on ToLower. This
        /// applies to every Is* method here.
        /// </summary>
        public static bool IsImage(string extension)
        {
            extension = extension.ToLower();
            // The variants .giff, .tif and .tiff count as images alongside the common formats.
            return extension == Gif || extension == Giff || extension == Jpg || extension == Jpeg || extension == Tif || extension == Tiff || extension == Png || extension == Bmp;
        }

        /// <summary>
        /// IsPng, IsJpg, IsTiff, IsBmp and IsGif split IsImage into single formats, and together
        /// they cover exactly its eight extensions.
        /// </summary>
        public static bool IsPng(string extension)
        {
            extension = extension.ToLower();
            return extension == Png;
        }

        public static bool IsJpg(string extension)
        {
            extension = extension.ToLower();
            return extension == Jpg || extension == Jpeg;
        }

        public static bool IsTiff(string extension)
        {
            extension = extension.ToLower();
            return extension == Tif || extension == Tiff;
        }

        public static bool IsBmp(string extension)
        {
            extension = extension.ToLower();
            return extension == Bmp;
        }

        public static bool IsGif(string extension)
        {
            extension = extension.ToLower();
            return extension == Gif || extension == Giff;
        }

        public static bool IsWord(string extension)
        {
            extension = extension.ToLower();
            // The macro-enabled .docm counts as Word, just as .xlsm counts as Excel below.
            return extension == Doc || extension == Docx || extension == Docm;
        }

        public static bool IsExcel(string extension)
        {
            extension = extension.ToLower();
            return extension == Xls || extension == Xlsx || extension == Xlsm;
        }

        public static bool IsPowerPoint(string extension)
        {
            extension = extension.ToLower();
            return extension == Ppt || extension == Pptx;
        }

        public static bool IsText(string extension)
        {
            extension = extension.ToLower();
            // Rich text .rtf is grouped with plain text.
            return extension == Txt || extension == Rtf;
        }

        public static bool IsHtml(string extension)
        {
            extension = extension.ToLower();
            // The web archive formats .mht and .mhtml count as HTML.
            return extension == Htm || extension == Html || extension == Mht || extension == Mhtml;
        }

        public static bool IsZip(string extension)
        {
            extension = extension.ToLower();
            // The three archive formats .zip, .rar and .7z all report as zip.
            return extension == Zip || extension == Rar || extension == Sevenzip;
        }

        public static bool IsEmail(string extension)
        {
            extension = extension.ToLower();
            return extension == Eml || extension == Msg;
        }

        public static bool IsPdf(string extension)
        {
            extension = extension.ToLower();
            // The constant is named PDF in capitals but holds the lowercase ".pdf".
            return extension == PDF;
        }

        public static bool IsXps(string extension)
        {
            extension = extension.ToLower();
            return extension == Xps;
        }

        public static bool IsSvg(string extension)
        {
            extension = extension.ToLower();
            return extension == Svg;
        }

        public static bool IsVisio(string extension)
        {
            extension = extension.ToLower();
            // Thirteen Visio drawing, stencil and template extensions all count as Visio.
            return extension == Vsdx || extension == Vsd || extension == Vsdm || extension == Vss || extension == Vssx || extension == Vssm || extension == Vtx || extension == Vstm || extension == Vdx || extension == Vdw || extension == Vst || extension == Vstx || extension == Vsx;
        }

        /// <summary>
        /// No extension belongs to two families, so the check order does not change the result. For
        /// example, ".JPEG" lowercases to ".jpeg", fails IsPdf, passes IsImage and returns "image".
        /// </summary>
        public static string DefaultIcon(string extension)
        {
            if (IsPdf(extension)) return "pdf";
            if (IsImage(extension)) return "image";
            if (IsWord(extension)) return "doc";
            if (IsExcel(extension)) return "xls";
            if (IsPowerPoint(extension)) return "ppt";
            if (IsHtml(extension)) return "html";
            if (IsText(extension)) return "txt";
            if (IsZip(extension)) return "zip";
            if (IsEmail(extension)) return "email";
            if (IsXps(extension)) return "xps";
            if (IsVisio(extension)) return "vsd";
            // Any extension outside the checked families falls through to an empty string.
            return string.Empty;
        }
    }
}
