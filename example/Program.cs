/***********************
    Description:The library's example. Arguments: an output folder, a text with $ between its
    paragraphs, and optionally a presentation file.
*************************/
using System;
using System.IO;

namespace CourseWare.OfficeProcess.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // CreateDirectory also returns an existing folder, and FullName makes every output
            // path below absolute.
            string folder = Directory.CreateDirectory(args[0]).FullName;
            string document = Path.Combine(folder, "document.doc");
            var word = new WordProcess();
            Console.WriteLine("InsertTextBySelection: " + word.InsertTextBySelection(args[1], document));
            // The conversion below runs on a separate WordProcess, after this one has written
            // document.doc and quit.
            word.Quit();
            Console.WriteLine("WordToHtml: " + new WordProcess().WordToHtml(document, Path.Combine(folder, "document.html")));
            // The presentation file is optional; with only two arguments just the Word steps run.
            if (args.Length > 2)
            {
                var powerPoint = new PowerPointProcess();
                Console.WriteLine("PowerPointToHtml: " + powerPoint.PowerPointToHtml(args[2], Path.Combine(folder, "presentation.html")));
                Console.WriteLine("PowerPointToHtmlV3: " + powerPoint.PowerPointToHtmlV3(args[2], Path.Combine(folder, "presentation-v3.html")));
            }
        }
    }
}
