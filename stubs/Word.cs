/***********************
    Description:Stand-in for Word's interop assembly, which can't run here. A document is its
    text in memory, "\r" ending each paragraph; only the members that WordProcess calls. On
    Windows with Office the real interop assembly takes its place.
*************************/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Paragraph alignment.</summary>
    public enum WdParagraphAlignment
    {
        wdAlignParagraphLeft, wdAlignParagraphCenter, wdAlignParagraphRight
    }

    /// <summary>Font colours.</summary>
    public enum WdColor
    {
        wdColorAutomatic, wdColorRed
    }

    /// <summary>Underline kinds.</summary>
    public enum WdUnderline
    {
        wdUnderlineNone, wdUnderlineSingle
    }

    /// <summary>Units of movement.</summary>
    public enum WdUnits
    {
        wdLine, wdStory, wdCell, wdTable
    }

    /// <summary>GoTo directions.</summary>
    public enum WdGoToDirection
    {
        wdGoToAbsolute
    }

    /// <summary>Break kinds.</summary>
    public enum WdBreakType
    {
        wdPageBreak
    }

    /// <summary>What Find.Execute replaces.</summary>
    public enum WdReplace
    {
        wdReplaceNone, wdReplaceOne, wdReplaceAll
    }

    /// <summary>Whether a search goes round the document.</summary>
    public enum WdFindWrap
    {
        wdFindStop, wdFindContinue
    }

    /// <summary>File formats for SaveAs.</summary>
    public enum WdSaveFormat
    {
        wdFormatDocument, wdFormatHTML
    }

    /// <summary>Word itself.</summary>
    public class ApplicationClass
    {
        internal Document ActiveDocument;

        /// <summary>Creates and opens documents.</summary>
        public Documents Documents
        {
            get { return new Documents(this); }
        }

        /// <summary>The active document's selection.</summary>
        public Selection Selection
        {
            get { return ActiveDocument.Selection; }
        }

        /// <summary>Whether Word shows.</summary>
        public bool Visible { get; set; }

        /// <summary>Word itself.</summary>
        public ApplicationClass Application
        {
            get { return this; }
        }

        /// <summary>Ends Word.</summary>
        public void Quit(ref object SaveChanges, ref object a2, ref object a3)
        {
            ActiveDocument = null;
        }
    }

    /// <summary>Creates and opens documents.</summary>
    public class Documents
    {
        private readonly ApplicationClass application;

        internal Documents(ApplicationClass application)
        {
            this.application = application;
        }

        /// <summary>A new empty document, made active.</summary>
        public Document Add(ref object Template, ref object a2, ref object a3, ref object a4)
        {
            return new Document(application, "\r", null);
        }

        /// <summary>Reads a document, one paragraph a line, and makes it active.</summary>
        public Document Open(ref object FileName, ref object a2, ref object ReadOnly, ref object a4,
            ref object a5, ref object a6, ref object a7, ref object a8, ref object a9, ref object a10,
            ref object a11, ref object a12, ref object a13, ref object a14, ref object a15, ref object a16)
        {
            string name = (string)FileName;
            if (!File.Exists(name))
                throw new COMException("No file " + name);
            return new Document(application, string.Join("\r", File.ReadAllLines(name)) + "\r", name);
        }
    }

    /// <summary>A document: its text, and the formatting of each character.</summary>
    public class Document
    {
        internal readonly ApplicationClass Application;
        internal string Text;
        internal readonly List<Dictionary<string, object>> Formats;
        internal readonly List<Range> Ranges = new List<Range>();
        internal readonly Dictionary<string, Range> Marks = new Dictionary<string, Range>();
        internal readonly Selection Selection;
        private string fileName;

        internal Document(ApplicationClass application, string text, string fileName)
        {
            Application = application;
            Text = text;
            Formats = text.Select(c => new Dictionary<string, object>()).ToList();
            Selection = new Selection(this);
            this.fileName = fileName;
            Activate();
        }

        /// <summary>The number of characters.</summary>
        public Characters Characters
        {
            get { return new Characters(Text.Length); }
        }

        /// <summary>Makes bookmarks.</summary>
        public Bookmarks Bookmarks
        {
            get { return new Bookmarks(this); }
        }

        /// <summary>Makes this the active document.</summary>
        public void Activate()
        {
            Application.ActiveDocument = this;
        }

        /// <summary>The range from Start to End.</summary>
        public Range Range(ref object Start, ref object End)
        {
            return Range(Convert.ToInt32(Start), Convert.ToInt32(End));
        }

        /// <summary>Writes to the name opened or saved under.</summary>
        public void Save()
        {
            SaveAs(fileName, Missing.Value);
        }

        /// <summary>Writes the document to FileName.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object a3, ref object a4,
            ref object a5, ref object a6, ref object a7, ref object a8, ref object a9, ref object a10,
            ref object a11, ref object a12, ref object a13, ref object a14, ref object a15, ref object a16)
        {
            SaveAs(FileName, FileFormat);
        }

        /// <summary>Writes one paragraph a line, or with wdFormatHTML an HTML page of paragraphs.</summary>
        public void SaveAs(object FileName, object FileFormat)
        {
            string[] paragraphs = Text.Substring(0, Text.Length - 1).Split('\r');
            if (!(FileFormat is Missing) && Convert.ToInt32(FileFormat) == (int)WdSaveFormat.wdFormatHTML)
                File.WriteAllText((string)FileName, "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head><body>\n"
                    + string.Concat(paragraphs.Select(p => "<p>" + WebUtility.HtmlEncode(p) + "</p>\n")) + "</body></html>\n");
            else
                File.WriteAllText((string)FileName, string.Join("\n", paragraphs) + "\n");
            fileName = (string)FileName;
        }

        internal Range Range(int start, int end)
        {
            return new Range(this, start, end);
        }

        /// <summary>Inserts s at a position, in the formatting of the character before it.</summary>
        internal void Insert(int at, string s, Dictionary<string, object> typing)
        {
            var format = new Dictionary<string, object>(Formats[Math.Max(at - 1, 0)]);
            if (typing != null)
                foreach (var pair in typing)
                    format[pair.Key] = pair.Value;
            Text = Text.Insert(at, s);
            Formats.InsertRange(at, s.Select(c => new Dictionary<string, object>(format)));
            foreach (Range range in Ranges)
            {
                if (range.Start > at)
                    range.Start += s.Length;
                if (range.End > at)
                    range.End += s.Length;
            }
        }

        internal void Delete(int from, int to)
        {
            Text = Text.Remove(from, to - from);
            Formats.RemoveRange(from, to - from);
            foreach (Range range in Ranges)
            {
                range.Start = range.Start > to ? range.Start - (to - from) : Math.Min(range.Start, from);
                range.End = range.End > to ? range.End - (to - from) : Math.Min(range.End, from);
            }
        }

        internal int ParagraphStart(int at)
        {
            return at == 0 ? 0 : Text.LastIndexOf('\r', at - 1) + 1;
        }

        internal int ParagraphEnd(int at)
        {
            return Text.IndexOf('\r', at) + 1;
        }

        internal Paragraph ParagraphAt(int at)
        {
            at = Math.Min(at, Text.Length - 1);
            return new Paragraph(Range(ParagraphStart(at), ParagraphEnd(at)));
        }

        /// <summary>Runs of paragraphs that hold a tab, each as its cells' [start, end].</summary>
        internal List<List<int[]>> Tables()
        {
            var tables = new List<List<int[]>>();
            List<int[]> table = null;
            for (int start = 0; start < Text.Length; start = ParagraphEnd(start))
            {
                int end = ParagraphEnd(start) - 1;
                if (Text.IndexOf('\t', start, end - start) < 0)
                {
                    table = null;
                    continue;
                }
                if (table == null)
                    tables.Add(table = new List<int[]>());
                for (int cell = start; cell <= end; )
                {
                    int tab = Text.IndexOf('\t', cell, end - cell);
                    table.Add(new[] { cell, tab < 0 ? end : tab });
                    cell = tab < 0 ? end + 1 : tab + 1;
                }
            }
            return tables;
        }
    }

    /// <summary>The characters of a document.</summary>
    public class Characters
    {
        internal Characters(int count)
        {
            Count = count;
        }

        /// <summary>The length of the text.</summary>
        public int Count { get; private set; }
    }

    /// <summary>A document's bookmarks.</summary>
    public class Bookmarks
    {
        private readonly Document document;

        internal Bookmarks(Document document)
        {
            this.document = document;
        }

        /// <summary>Marks a range under a name.</summary>
        public void Add(string Name, ref object range)
        {
            document.Marks[Name] = document.Range(((Range)range).Start, ((Range)range).End);
        }
    }

    /// <summary>A span of a document that stays with its text as the document changes.</summary>
    public class Range
    {
        internal readonly Document Document;
        internal Dictionary<string, object> Typing;
        private Find find;

        internal Range(Document document, int start, int end)
        {
            Document = document;
            Start = start;
            End = end;
            document.Ranges.Add(this);
        }

        /// <summary>The first position.</summary>
        public int Start { get; set; }

        /// <summary>The position after the last character.</summary>
        public int End { get; set; }

        /// <summary>The text spanned.</summary>
        public string Text
        {
            get { return Document.Text.Substring(Start, End - Start); }
        }

        /// <summary>The characters' formatting.</summary>
        public Font Font
        {
            get { return new Font(this); }
        }

        /// <summary>The paragraphs' formatting.</summary>
        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat(this); }
        }

        /// <summary>The paragraphs spanned.</summary>
        public Paragraphs Paragraphs
        {
            get { return new Paragraphs(this); }
        }

        /// <summary>Searches from this range.</summary>
        public Find Find
        {
            get { return find ?? (find = new Find(this)); }
        }

        /// <summary>Inserts text at the start, widening the range over it.</summary>
        public void InsertBefore(string Text)
        {
            int at = Start;
            Document.Insert(at, Text, null);
            End = Math.Max(End, at + Text.Length);
        }

        /// <summary>Inserts text at the end, widening the range over it.</summary>
        public void InsertAfter(string Text)
        {
            int at = End;
            Document.Insert(at, Text, null);
            End = at + Text.Length;
        }

        /// <summary>Inserts a paragraph mark at the start.</summary>
        public void InsertParagraphBefore()
        {
            InsertBefore("\r");
        }

        /// <summary>Inserts a paragraph mark at the end.</summary>
        public void InsertParagraphAfter()
        {
            InsertAfter("\r");
        }

        /// <summary>Makes the selection span this range.</summary>
        public void Select()
        {
            Document.Selection.MoveTo(Start, End);
        }

        /// <summary>A character format, or the paragraph format, of the first character or paragraph.</summary>
        internal T Get<T>(bool paragraph, [CallerMemberName] string key = null)
        {
            object value;
            if (!paragraph && Start == End && Typing != null && Typing.TryGetValue(key, out value))
                return (T)value;
            int at = paragraph ? Document.ParagraphEnd(Start) - 1 : Start == End ? Math.Max(Start - 1, 0) : Start;
            return Document.Formats[at].TryGetValue(key, out value) ? (T)value : default(T);
        }

        /// <summary>Sets a format on every character, or every whole paragraph, spanned.</summary>
        internal void Set(object value, bool paragraph, [CallerMemberName] string key = null)
        {
            int from = paragraph ? Document.ParagraphStart(Start) : Start;
            int to = paragraph ? Document.ParagraphEnd(Math.Max(Start, End - 1)) : End;
            if (from == to)
                (Typing ?? (Typing = new Dictionary<string, object>()))[key] = value;
            for (int i = from; i < to; i++)
                Document.Formats[i][key] = value;
        }
    }

    /// <summary>The active document's selection.</summary>
    public class Selection : Range
    {
        internal Selection(Document document)
            : base(document, 0, 0)
        {
        }

        internal void MoveTo(int start, int end)
        {
            Start = start;
            End = end;
            Typing = null;
        }

        /// <summary>Inserts text at the start and leaves an insertion point after it.</summary>
        public void TypeText(string Text)
        {
            int at = Start;
            Document.Insert(at, Text, Typing);
            MoveTo(at + Text.Length, at + Text.Length);
        }

        /// <summary>Types a paragraph mark.</summary>
        public void TypeParagraph()
        {
            TypeText("\r");
        }

        /// <summary>Types a page break.</summary>
        public void InsertBreak(ref object Type)
        {
            TypeText("\f");
        }

        /// <summary>Goes to the start of the document.</summary>
        public void HomeKey(ref object Unit, ref object Extend)
        {
            MoveTo(0, 0);
        }

        /// <summary>Goes to the end, before the final paragraph mark.</summary>
        public void EndKey(ref object Unit, ref object Extend)
        {
            MoveTo(Document.Text.Length - 1, Document.Text.Length - 1);
        }

        /// <summary>Selects a bookmark (What -1 and its Name) or goes to the Count-th table.</summary>
        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            Range mark;
            if (Convert.ToInt32(What) == -1)
            {
                if (!Document.Marks.TryGetValue((string)Name, out mark))
                    throw new COMException("No bookmark " + Name);
                MoveTo(mark.Start, mark.End);
            }
            else
            {
                var tables = Document.Tables();
                int n = Convert.ToInt32(Count);
                if (n >= 1 && n <= tables.Count)
                    MoveTo(tables[n - 1][0][0], tables[n - 1][0][0]);
            }
            return this;
        }

        /// <summary>Selects the next cell.</summary>
        public int MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            return MoveCell(1);
        }

        /// <summary>Selects the previous cell.</summary>
        public int MoveLeft(ref object Unit, ref object Count, ref object Extend)
        {
            return MoveCell(-1);
        }

        /// <summary>Goes to the same offset in the next paragraph.</summary>
        public int MoveDown(ref object Unit, ref object Count, ref object Extend)
        {
            return MoveLine(1);
        }

        /// <summary>Goes to the same offset in the previous paragraph.</summary>
        public int MoveUp(ref object Unit, ref object Count, ref object Extend)
        {
            return MoveLine(-1);
        }

        private int MoveCell(int step)
        {
            foreach (var cells in Document.Tables())
            {
                int k = cells.FindIndex(c => c[0] <= Start && Start <= c[1]) + step;
                if (k - step < 0)
                    continue;
                if (k < 0 || k >= cells.Count)
                    return 0;
                MoveTo(cells[k][0], cells[k][1]);
                return 1;
            }
            return 0;
        }

        private int MoveLine(int step)
        {
            int start = Document.ParagraphStart(Start);
            int other = step > 0 ? Document.ParagraphEnd(Start) : start - 1;
            if (other < 0 || other >= Document.Text.Length)
                return 0;
            int at = Math.Min(Document.ParagraphStart(other) + Start - start, Document.ParagraphEnd(other) - 1);
            MoveTo(at, at);
            return 1;
        }
    }

    /// <summary>The paragraphs of a range.</summary>
    public class Paragraphs
    {
        private readonly Range range;

        internal Paragraphs(Range range)
        {
            this.range = range;
        }

        /// <summary>The paragraph that holds the first character.</summary>
        public Paragraph First
        {
            get { return range.Document.ParagraphAt(range.Start); }
        }

        /// <summary>The paragraph that holds the last character.</summary>
        public Paragraph Last
        {
            get { return range.Document.ParagraphAt(Math.Max(range.Start, range.End - 1)); }
        }
    }

    /// <summary>A paragraph, staying with its text.</summary>
    public class Paragraph
    {
        private readonly Range range;

        internal Paragraph(Range range)
        {
            this.range = range;
        }

        /// <summary>The paragraph with its mark.</summary>
        public Range Range
        {
            get { return range.Document.Range(range.Start, range.End); }
        }

        /// <summary>The paragraph Count on, or null.</summary>
        public Paragraph Next(ref object Count)
        {
            return Move(Count, 1);
        }

        /// <summary>The paragraph Count back, or null.</summary>
        public Paragraph Previous(ref object Count)
        {
            return Move(Count, -1);
        }

        private Paragraph Move(object count, int step)
        {
            Document document = range.Document;
            int at = range.Start;
            for (int i = count is Missing ? 1 : Convert.ToInt32(count); i > 0; i--)
            {
                at = step > 0 ? document.ParagraphEnd(at) : at == 0 ? -1 : document.ParagraphStart(at - 1);
                if (at < 0 || at >= document.Text.Length)
                    return null;
            }
            return document.ParagraphAt(at);
        }
    }

    /// <summary>Character formatting.</summary>
    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        /// <summary>Font name.</summary>
        public string Name { get { return range.Get<string>(false); } set { range.Set(value, false); } }

        /// <summary>Size in points.</summary>
        public float Size { get { return range.Get<float>(false); } set { range.Set(value, false); } }

        /// <summary>Bold, non-zero for on.</summary>
        public int Bold { get { return range.Get<int>(false); } set { range.Set(value, false); } }

        /// <summary>Italic, non-zero for on.</summary>
        public int Italic { get { return range.Get<int>(false); } set { range.Set(value, false); } }

        /// <summary>Subscript, non-zero for on.</summary>
        public int Subscript { get { return range.Get<int>(false); } set { range.Set(value, false); } }

        /// <summary>Bold for right-to-left text.</summary>
        public int BoldBi { get { return range.Get<int>(false); } set { range.Set(value, false); } }

        /// <summary>Colour.</summary>
        public WdColor Color { get { return range.Get<WdColor>(false); } set { range.Set(value, false); } }

        /// <summary>Underline kind.</summary>
        public WdUnderline Underline { get { return range.Get<WdUnderline>(false); } set { range.Set(value, false); } }

        /// <summary>Underline colour.</summary>
        public WdColor UnderlineColor { get { return range.Get<WdColor>(false); } set { range.Set(value, false); } }
    }

    /// <summary>Paragraph formatting.</summary>
    public class ParagraphFormat
    {
        private readonly Range range;

        internal ParagraphFormat(Range range)
        {
            this.range = range;
        }

        /// <summary>Alignment.</summary>
        public WdParagraphAlignment Alignment { get { return range.Get<WdParagraphAlignment>(true); } set { range.Set(value, true); } }

        /// <summary>First-line indent in points.</summary>
        public float FirstLineIndent { get { return range.Get<float>(true); } set { range.Set(value, true); } }

        /// <summary>Left indent in points.</summary>
        public float LeftIndent { get { return range.Get<float>(true); } set { range.Set(value, true); } }

        /// <summary>Right indent in points.</summary>
        public float RightIndent { get { return range.Get<float>(true); } set { range.Set(value, true); } }
    }

    /// <summary>The text that Find puts in place of a match.</summary>
    public class Replacement
    {
        /// <summary>Replacement text.</summary>
        public string Text { get; set; }
    }

    /// <summary>Searches a document from a range, moving the range to each match.</summary>
    public class Find
    {
        private readonly Range range;
        private int lastStart = -1, lastEnd = -1;

        internal Find(Range range)
        {
            this.range = range;
            Forward = true;
            Replacement = new Replacement { Text = "" };
        }

        /// <summary>Text to find.</summary>
        public string Text { get; set; }

        /// <summary>What replaces a match.</summary>
        public Replacement Replacement { get; private set; }

        /// <summary>Whether to search towards the end.</summary>
        public bool Forward { get; set; }

        /// <summary>Whether the last Execute found a match.</summary>
        public bool Found { get; private set; }

        /// <summary>Clears format search, of which there is none.</summary>
        public void ClearFormatting()
        {
        }

        /// <summary>Finds the next match, replacing it or every match when asked; returns Found.</summary>
        public bool Execute(ref object FindText, ref object a2, ref object a3, ref object a4, ref object a5,
            ref object a6, ref object Forward, ref object Wrap, ref object a9, ref object a10,
            ref object Replace, ref object a12, ref object a13, ref object a14, ref object a15)
        {
            string text = FindText is Missing ? Text : (string)FindText;
            bool forward = Forward is Missing ? this.Forward : Convert.ToBoolean(Forward);
            bool wrap = !(Wrap is Missing) && Convert.ToInt32(Wrap) == (int)WdFindWrap.wdFindContinue;
            int replace = Replace is Missing ? 0 : Convert.ToInt32(Replace);
            string all = range.Document.Text;
            if (string.IsNullOrEmpty(text))
                return Found = false;
            int from = forward && range.Start == lastStart && range.End == lastEnd ? range.End : range.Start;
            int at = forward ? all.IndexOf(text, from, StringComparison.Ordinal)
                : from == 0 ? -1 : all.LastIndexOf(text, from - 1, StringComparison.Ordinal);
            if (at < 0 && wrap)
                at = forward ? all.IndexOf(text, StringComparison.Ordinal) : all.LastIndexOf(text, StringComparison.Ordinal);
            Found = at >= 0;
            if (!Found)
                return false;
            int length = text.Length;
            if (replace == (int)WdReplace.wdReplaceAll)
            {
                for (; at >= 0; at = range.Document.Text.IndexOf(text, at + Replacement.Text.Length, StringComparison.Ordinal))
                    Substitute(at, length);
                return true;
            }
            if (replace == (int)WdReplace.wdReplaceOne)
                length = Substitute(at, length);
            range.Start = lastStart = at;
            range.End = lastEnd = at + length;
            return true;
        }

        private int Substitute(int at, int length)
        {
            range.Document.Delete(at, at + length);
            range.Document.Insert(at, Replacement.Text, null);
            return Replacement.Text.Length;
        }
    }
}
