using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CourseWare.OfficeProcess.Tests
{
    /// <summary>
    /// These tests run one after another, since the assembly attribute above disables parallel
    /// runs.
    /// </summary>
    public class WordProcessTests
    {
        /// <summary>
        /// A new empty folder for a test's files.
        /// </summary>
        internal static string Folder()
        {
            // A GUID name gives each call its own folder, so tests never see each other's files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// Closes every dialog that opens while the returned timer runs.
        /// </summary>
        internal static Timer CloseDialogs()
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // ToArray copies the forms first, because Close removes them from OpenForms while
                // the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    form.Close();
            };
            timer.Start();
            // Callers dispose the timer with using, which stops it once the guarded call returns.
            return timer;
        }

        /// <summary>
        /// Writes plain text lines under a .doc name; the tests expect each line to open as one
        /// paragraph.
        /// </summary>
        private static WordProcess OpenLines(params string[] lines)
        {
            string file = Path.Combine(Folder(), "in.doc");
            File.WriteAllLines(file, lines);
            var word = new WordProcess();
            Assert.True(word.Open(file));
            return word;
        }

        private static string Text(WordProcess word)
        {
            object start = 0;
            // Ending at Characters.Count takes the final paragraph mark too, so "ab" alone reads
            // back as "ab\r".
            object end = word.Document.Characters.Count;
            return word.Document.Range(ref start, ref end).Text;
        }

        [Fact]
        public void OpenCreateAndSave()
        {
            string folder = Folder();
            WordProcess word = OpenLines("one", "two");
            word.InsertText("new ");
            Assert.True(word.SaveAs(folder + "/opened.doc"));
            // InsertText writes at the start of the opened document, so "new " lands before "one".
            Assert.Equal(new[] { "new one", "two" }, File.ReadAllLines(folder + "/opened.doc"));
            // Open with no path starts an empty document, so the second file holds only "created".
            Assert.True(word.Open());
            word.InsertText("created");
            Assert.True(word.SaveAs(folder + "/created.doc"));
            Assert.Equal(new[] { "created" }, File.ReadAllLines(folder + "/created.doc"));
            // An empty path makes Open and SaveAs return false rather than throw.
            Assert.False(word.Open(""));
            Assert.False(word.SaveAs(""));
            using (CloseDialogs())
                Assert.False(word.SaveAs());
            word.Quit();
        }

        [Fact]
        public void WordToHtml()
        {
            string folder = Folder();
            File.WriteAllLines(folder + "/in.doc", new[] { "first", "a < b" });
            Assert.True(new WordProcess().WordToHtml(folder + "/in.doc", folder + "/out.html"));
            string page = File.ReadAllText(folder + "/out.html");
            Assert.Matches("<p>first</p>\\s*<p>a &lt; b</p>", page);
            Assert.False(new WordProcess().WordToHtml(folder + "/none.doc", folder + "/none.html"));
            using (CloseDialogs())
                Assert.False(new WordProcess().WordToHtml(folder + "/in.doc", folder + "/none/out.html"));
        }

        [Fact]
        public void InsertTextBySelection()
        {
            string folder = Folder();
            string[] pieces = Enumerable.Range(1, 10).Select(i => "piece " + i).ToArray();
            var word = new WordProcess();
            Assert.True(word.InsertTextBySelection(string.Join("$", pieces), folder + "/out.doc", 12, 14, 1, 1, "Arial"));
            // The ninth piece is expected with six runs of the line characters appended.
            pieces[8] += string.Concat(Enumerable.Repeat("━━━━", 6));
            // The output starts with a dated heading line, followed by one line per $-separated
            // piece.
            Assert.Equal(new[] { "今天是：" + DateTime.Now.ToString("yyyy-MM-dd") }.Concat(pieces), File.ReadAllLines(folder + "/out.doc"));
            Word.Selection selection = word.Application.Selection;
            word.GoToEndParagraph().Range.Select();
            Assert.Equal(new object[] { "Arial", 14f, 1 }, new object[] { selection.Font.Name, selection.Font.Size, selection.Font.BoldBi });
            word.GoToTheBeginning();
            Assert.Equal(new object[] { "Arial", 20f, 1, 12f, Word.WdParagraphAlignment.wdAlignParagraphCenter },
                new object[] { selection.Font.Name, selection.Font.Size, selection.Font.BoldBi, selection.ParagraphFormat.FirstLineIndent, selection.ParagraphFormat.Alignment });
            // Empty text returns false and writes no file.
            Assert.False(new WordProcess().InsertTextBySelection("", folder + "/empty.doc"));
            Assert.False(File.Exists(folder + "/empty.doc"));
        }

        [Fact]
        public void InsertTextAndBreaks()
        {
            var word = new WordProcess();
            Assert.True(word.Open());
            word.InsertText("ab");
            word.InsertText("c", 2);
            word.InsertLineBreakBySelection();
            word.InsertLineBreakBySelection(2);
            word.InsertPagebreak();
            // Three \r come from one plus two line breaks; \f is the page break, and the last \r
            // is the final paragraph mark.
            Assert.Equal("abcc\r\r\r\f\r", Text(word));
            word.GoToTheBeginning();
            Word.Paragraph paragraph = word.GoToFirstParagraph();
            word.InsertTextBeforeByParagraph(paragraph, "<");
            // ">" goes after the paragraph mark, so it begins the next paragraph: "<abcc\r>".
            word.InsertTextAfterByParagraph(paragraph, ">");
            Assert.Equal("<abcc\r>\r\r\f\r", Text(word));
            word.InsertParagraphAfterByParagraph(paragraph);
            word.InsertParagraphAfterByParagraph(paragraph, 2);
            word.InsertParagraphBeforeByParagraph(paragraph);
            word.InsertParagraphBeforeByParagraph(paragraph, 2);
            // Each side gets one plus two empty paragraphs, so three \r come before "<abcc\r" and
            // three between it and ">".
            Assert.Equal("\r\r\r<abcc\r\r\r\r>\r\r\f\r", Text(word));
        }

        [Fact]
        public void FormatSelection()
        {
            WordProcess word = OpenLines("one", "two");
            Word.Selection selection = word.Application.Selection;
            word.GoToFirstParagraph().Range.Select();
            word.SetAlignment(Word.WdParagraphAlignment.wdAlignParagraphRight);
            word.SetFirstLineIndent(1);
            word.SetLeftIndent(2);
            word.SetRightIndent(3);
            word.SetFont("Bold");
            word.SetFont("Italic");
            word.SetFont("Underlined");
            word.SetFontName("Arial");
            word.SetFontColor(Word.WdColor.wdColorRed);
            word.SetFontSize(14);
            word.setBoldBi(1);
            word.SetUnderLineColor(Word.WdColor.wdColorRed);
            // Moving to the end shows that the formatting stayed on the selected first paragraph
            // only.
            word.GoToTheEnd();
            Assert.Equal(new object[] { 0, Word.WdUnderline.wdUnderlineNone, Word.WdParagraphAlignment.wdAlignParagraphLeft },
                new object[] { selection.Font.Bold, selection.Font.Underline, selection.ParagraphFormat.Alignment });
            word.GoToTheBeginning();
            Assert.Equal(new object[] { Word.WdParagraphAlignment.wdAlignParagraphRight, 1f, 2f, 3f, 1, 1, Word.WdUnderline.wdUnderlineSingle,
                    "Arial", Word.WdColor.wdColorRed, 14f, 1, Word.WdColor.wdColorRed },
                new object[] { selection.ParagraphFormat.Alignment, selection.ParagraphFormat.FirstLineIndent, selection.ParagraphFormat.LeftIndent,
                    selection.ParagraphFormat.RightIndent, selection.Font.Bold, selection.Font.Italic, selection.Font.Underline, selection.Font.Name,
                    selection.Font.Color, selection.Font.Size, selection.Font.BoldBi, selection.Font.UnderlineColor });
            word.GoToFirstParagraph().Range.Select();
            // With no argument, SetFont clears bold, italic and underline together.
            word.SetFont();
            Assert.Equal(new object[] { 0, 0, Word.WdUnderline.wdUnderlineNone }, new object[] { selection.Font.Bold, selection.Font.Italic, selection.Font.Underline });
            word.SetBoldSize(1);
            word.SetUnderLine(Word.WdUnderline.wdUnderlineSingle);
            word.GoToTheEnd();
            // Collapsing the selection at the start makes Font report that paragraph's formatting.
            word.GoToTheBeginning();
            Assert.Equal(new object[] { 1, Word.WdUnderline.wdUnderlineSingle }, new object[] { selection.Font.Bold, selection.Font.Underline });
        }

        [Fact]
        public void MoveThroughDocument()
        {
            WordProcess word = OpenLines("alpha", "beta", "c1\tc2", "c3\tc4", "omega");
            Word.Selection selection = word.Application.Selection;
            string text = Text(word);
            word.GoToTheEnd();
            // The end sits one character short of the length, before the final paragraph mark.
            Assert.Equal(text.Length - 1, selection.Start);
            Assert.Equal("omega\r", word.GoToEndParagraph().Range.Text);
            word.GoToTheBeginning();
            Word.Paragraph paragraph = word.GoToFirstParagraph();
            Assert.Equal("alpha\r", paragraph.Range.Text);
            object one = 1, two = 2;
            word.GoToNextParagraph(ref paragraph, ref one);
            Assert.Equal("beta\r", paragraph.Range.Text);
            word.GoToNextParagraph(ref paragraph, ref two);
            Assert.Equal("c3\tc4\r", paragraph.Range.Text);
            word.GoToPreviousParagraph(ref paragraph, ref one);
            Assert.Equal("c1\tc2\r", paragraph.Range.Text);
            word.GoToPreviousParagraph(ref paragraph, ref two);
            Assert.Equal("alpha\r", paragraph.Range.Text);
            // Stepping back past the first paragraph sets it to null.
            word.GoToPreviousParagraph(ref paragraph, ref one);
            Assert.Null(paragraph);
            // "alpha\r" fills characters 0 to 5, so the range 6 to 10 is "beta".
            object start = 6, end = 10;
            object mark = word.Document.Range(ref start, ref end);
            word.Document.Bookmarks.Add("mark", ref mark);
            word.GotoBookMark("mark");
            Assert.Equal("beta", selection.Text);
            // The tests expect the tab-separated lines to form table 1, whose first cell starts at
            // "c1".
            word.GoToTheTable(1);
            Assert.Equal(text.IndexOf("c1"), selection.Start);
            word.GoToRightCell();
            Assert.Equal("c2", selection.Text);
            // Moving right from the last cell of a row wraps to the first cell of the next.
            word.GoToRightCell();
            Assert.Equal("c3", selection.Text);
            word.GoToLeftCell();
            Assert.Equal("c2", selection.Text);
            word.GoToDownCell();
            Assert.Equal(text.IndexOf("c4"), selection.Start);
            word.GoToUpCell();
            Assert.Equal(text.IndexOf("c2"), selection.Start);
        }

        [Fact]
        public void FindAndReplace()
        {
            WordProcess word = OpenLines("cat dog cat", "bird cat");
            Word.Selection selection = word.Application.Selection;
            Assert.True(word.ExecuteFind(selection.Find, "cat"));
            Assert.Equal(0, selection.Start);
            Assert.True(word.FindInSelection(selection, "cat"));
            Assert.Equal(8, selection.Start);
            Assert.True(word.FindInSelection(selection, "cat"));
            // Without wrapping, the search stops at the end and the selection stays on the match
            // at 17.
            Assert.False(word.FindInSelection(selection, "cat"));
            Assert.Equal(17, selection.Start);
            // wdFindContinue wraps around to the match at 0.
            Assert.True(word.FindInSelection(selection, "cat", Word.WdFindWrap.wdFindContinue, Type.Missing));
            Assert.Equal(0, selection.Start);
            Assert.False(word.ExecuteFind(selection.Find, "cow"));
            word.GoToTheEnd();
            // Passing false searches backward from the end: 17 first, then 8.
            Assert.True(word.ExecuteFind(selection.Find, "cat", Type.Missing, false));
            Assert.Equal(17, selection.Start);
            Assert.True(word.FindInSelection(selection, "cat", Type.Missing, false));
            Assert.Equal(8, selection.Start);
            word.GoToTheBeginning();
            selection.Find.Text = "dog";
            // With no text given, the search uses the Find.Text set just above.
            Assert.True(word.ExecuteFind(selection.Find));
            Assert.Equal("dog", selection.Text);
            object start = 0, end = 3;
            // The test expects the match to lie beyond the 0 to 3 range given, with the selection
            // moving to it.
            Assert.True(word.FindInRange(word.Document.Range(ref start, ref end), "bird"));
            Assert.Equal("bird", selection.Text);
            word.GoToTheBeginning();
            selection.Find.Text = "cat";
            selection.Find.Replacement.Text = "cow";
            Assert.True(word.ExecuteReplace(selection.Find, Word.WdReplace.wdReplaceOne));
            Assert.Equal("cow dog cat\rbird cat\r", Text(word));
            // The default replaces every remaining match, whereas wdReplaceOne replaced only the
            // first.
            Assert.True(word.ExecuteReplace(selection.Find));
            Assert.Equal("cow dog cow\rbird cow\r", Text(word));
        }

        [Fact]
        public void FindInAllDocument()
        {
            WordProcess word = OpenLines("the cat sat", "cat");
            using (CloseDialogs())
                word.FindInAllDocument("cat");
            // The matches lie at 4 and at 12, just after "the cat sat\r".
            foreach (int at in new[] { 4, 12 })
            {
                // The one-character ranges on either side check that the highlighting covers only
                // the match.
                object start = at, end = at + 3, before = at - 1, after = at + 4;
                Word.Font found = word.Document.Range(ref start, ref end).Font;
                Assert.Equal(Word.WdColor.wdColorRed, found.Color);
                Assert.NotEqual(0, found.Bold);
                Assert.Equal(Word.WdColor.wdColorAutomatic, word.Document.Range(ref before, ref start).Font.Color);
                Assert.Equal(0, word.Document.Range(ref end, ref after).Font.Bold);
            }
        }
    }
}
