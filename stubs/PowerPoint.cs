/***********************
    Description:Stand-in for PowerPoint's interop assembly and Office's MsoTriState, which can't
    run here. A presentation is a text file, each block of lines between blank lines a slide; only
    the members that PowerPointProcess calls. On Windows with Office the real interop takes its place.
*************************/
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    /// <summary>Office's three-valued flag.</summary>
    public enum MsoTriState
    {
        /// <summary>
        /// Numbered 0, 1, 2 here; in Office msoTrue is -1 and msoFalse is 0.
        /// </summary>
        msoTrue, msoFalse, msoCTrue
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>Formats for Presentation.SaveAs.</summary>
    public enum PpSaveAsFileType
    {
        ppSaveAsHTML, ppSaveAsHTMLv3
    }

    /// <summary>PowerPoint itself.</summary>
    public class Application
    {
        /// <summary>Opens presentations.</summary>
        public Presentations Presentations
        {
            get { return new Presentations(); }
        }

        /// <summary>Ends PowerPoint.</summary>
        public void Quit()
        {
        }
    }

    /// <summary>PowerPoint itself.</summary>
    public class ApplicationClass : Application
    {
    }

    /// <summary>Opens presentations.</summary>
    public class Presentations
    {
        /// <summary>Reads a presentation file.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            // This stub ignores ReadOnly, Untitled and WithWindow, unlike PowerPoint, which
            // honours them.
            if (!File.Exists(FileName))
                throw new COMException("No file " + FileName);
            return new Presentation(Regex.Split(File.ReadAllText(FileName).Replace("\r", "").Trim('\n'), "\n\\s*\n"));
        }
    }

    /// <summary>A presentation: its slides' lines.</summary>
    public class Presentation
    {
        private readonly string[] slides;

        internal Presentation(string[] slides)
        {
            this.slides = slides;
        }

        /// <summary>Writes one HTML page with every slide: its first line a heading, the rest paragraphs.</summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            string page = FileFormat == PpSaveAsFileType.ppSaveAsHTMLv3 ? "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 3.2 Final//EN\">\n" : "<!DOCTYPE html>\n";
            page += "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>\n";
            foreach (string[] lines in slides.Select(s => s.Split('\n').Select(WebUtility.HtmlEncode).ToArray()))
                page += "<h1>" + lines[0] + "</h1>\n" + string.Concat(lines.Skip(1).Select(l => "<p>" + l + "</p>\n"));
            File.WriteAllText(FileName, page + "</body></html>\n");
        }

        /// <summary>Closes the presentation.</summary>
        public void Close()
        {
        }
    }
}
