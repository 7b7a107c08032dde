/***********************
	Description:WordHelper
*************************/
using System;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using System.Reflection;

namespace CourseWare.OfficeProcess
{
    public class WordProcess
    {
        /// <summary>
        /// Output names built without a caller-supplied path join this folder, a timestamp and one
        /// of the two extensions below.
        /// </summary>
        const string DefaultFolder = @"F:\";
        const string PostfixForWord = ".doc";
        const string PostfixForHtml = ".Html";
        #region 新方法

        /// <summary>
        /// Assigned only in the constructor and set back to null only by GCForQuit. After Quit this
        /// instance holds no Word application, so further work needs a new WordProcess.
        /// </summary>
        private Word.ApplicationClass oWordApplic;

        /// <summary>
        /// The document most recently added by Open() or opened by Open(string, bool). SaveAs,
        /// Save, WordToHtml and FindInAllDocument act on it, while most editing and formatting
        /// members act on the application's Selection instead.
        /// </summary>
        private Word.Document oDoc;

        /// <summary>
        /// Starting Word here means each instance owns one Word application from construction until
        /// Quit.
        /// </summary>
        public WordProcess()
        {
            oWordApplic = new Word.ApplicationClass();
        }

        /// <summary>
        /// Word文档
        /// </summary>
        public Word.Document Document
        {
            get { return oDoc; }
        }

        /// <summary>
        /// Word程序
        /// </summary>
        public Word.ApplicationClass Application
        {
            get { return oWordApplic; }
        }

        /// <summary>
        /// 功能：退出 使用GC强行卸载
        /// </summary>
        private void GCForQuit()
        {
            // Word is told to quit before its wrappers are released. The three missing arguments
            // leave the save, format and routing choices to Word's defaults.
            Object missing = System.Reflection.Missing.Value;
            oWordApplic.Application.Quit(ref missing, ref missing, ref missing);

            // The document wrapper is released before the application's, and each field is set to
            // null once released.
            if (oDoc != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(oDoc))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oDoc);
                oDoc = null;
            }
            if (oWordApplic != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(oWordApplic))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oWordApplic);
                oWordApplic = null;
            }
            GC.Collect();   
        }

        /// <summary>
        /// 功能：保存filename
        /// </summary>
        /// <param name="strDefaultExt">扩展名</param>
        /// <param name="strFilter">要保存的类型</param>
        /// <returns></returns>
        private string SaveFileName(string strDefaultExt, string strFilter)
        {
            // Returns an empty string when the user cancels the dialog. SaveAs(string) treats an
            // empty name as "do not save", so a cancelled dialog saves nothing and SaveAs returns
            // false.
            String strFileNameForResult = "";
            SaveFileDialog fDialogSave = new SaveFileDialog();
            fDialogSave.DefaultExt = strDefaultExt;
            fDialogSave.Filter = strFilter;
            if (fDialogSave.ShowDialog() == DialogResult.OK)
                strFileNameForResult = fDialogSave.FileName;
            return strFileNameForResult;
        }
        /// <summary>
        /// 功能：保存为html文件
        /// <returns></returns>
        /// </summary>
        private string SaveFileToHtmlForName()
        {
            // Same flow as SaveFileName with the extension and filter fixed; a cancelled dialog
            // gives an empty string.
            String strFileNameForResult = "";
            SaveFileDialog fDialogSave = new SaveFileDialog();
            fDialogSave.DefaultExt = "Html";
            fDialogSave.Filter = "html文件 (*.html)|*.htm";
            if (fDialogSave.ShowDialog() == DialogResult.OK)
                strFileNameForResult = fDialogSave.FileName;
            return strFileNameForResult;
        }

        /// <summary>
        /// 功能：保存
        /// </summary>
        private void Save()
        {
            // Saves oDoc in place, under its current name and format.
            oDoc.Save();
        }

        /// <summary>
        /// 功能：设置是否可见
        /// </summary>
        public void SetVisible(bool InEnabled)
        {
             oWordApplic.Visible = InEnabled;
        }

        /// <summary>
        /// 功能：打开新的WORD
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            Boolean InvokeResult = false;
            try
            {
                Object missing = System.Reflection.Missing.Value;
                // With every Add argument missing, Word adds a blank document from its default
                // template. Activating it makes the application's Selection point into this
                // document, which the Selection-based members rely on.
                oDoc = oWordApplic.Documents.Add(ref missing, ref missing, ref missing, ref missing);
                oDoc.Activate();
                InvokeResult = true;
            }
            catch
            {
                // A failure shuts Word down and releases it, so a false result here also leaves
                // this instance without an application.
                Quit();
            }
            return InvokeResult;
        }

        /// <summary>
        /// 功能：退出
        /// </summary>
        public void Quit()
        {
            // Runs a second collection after the one GCForQuit already made.
            GCForQuit();
            GC.Collect();
        }

        /// <summary>
        /// 功能：打开WORD
        /// </summary>
        /// <param name="strFileName">打开文件</param>
        /// <returns></returns>
        public bool Open(string strFileName)
        {
            // Opens the file and leaves Word visible.
            return Open(strFileName, true);
        }

        /// <summary>
        /// 功能：打开WORD
        /// </summary>
        /// <param name="strFileName">打开文件</param>
        /// <returns></returns>
        public bool Open(string strFileName, bool isEnabled)
        {
            Boolean InvokeResult = false;
            // A null or empty name returns false without calling Word.
            if (!(strFileName == null || strFileName == ""))
            {
                try
                {
                    object File = strFileName;
                    object ReadOnly = false;
                    Object OpenAndRepair = false;

                    Object missing = System.Reflection.Missing.Value;
                    // Positional arguments of Documents.Open: the first is the file, the third is
                    // ReadOnly, the thirteenth is OpenAndRepair; all others keep Word's defaults.
                    oDoc = oWordApplic.Documents.Open(
                         ref File, ref missing, ref ReadOnly, ref missing,
                         ref missing, ref missing, ref missing, ref missing,
                         ref missing, ref missing, ref missing, ref missing,
                         ref OpenAndRepair,
                         ref missing, ref missing, ref missing
                         );


                    oDoc.Activate();
                    // Visibility is set only after the document has opened. WordToHtml passes
                    // false, so its conversion runs without showing Word.
                    oWordApplic.Visible = isEnabled;
                    InvokeResult = true;
                }
                catch
                {
                    // On any failure, including a file Word cannot open, Word is shut down and
                    // released before returning false.
                    Quit();
                }
            }
            return InvokeResult;
        }

        /// <summary>
        /// 功能：另存为WORD
        /// </summary>
        /// <returns></returns>
        public bool SaveAs()
        {
            // The dialog's result goes straight to SaveAs(string); if the user cancels, the empty
            // name makes it return false.
            return SaveAs(SaveFileName("doc", "doc文件 (*.doc)|*.doc"));
        }

        /// <summary>
        /// 功能：另存为WORD
        /// <param name="strFileName">要另存为的文件名称,如果为空就不保存</param>
        /// </summary>
        public Boolean SaveAs(String strFileName)
        {
            //是否保存了文件
            Boolean InvokeResult = false;
            //判断传进来的参数是否有效,以及是否成功打开Word
            if (!(strFileName == null || strFileName == ""))
            {
                // Applies to the document held in oDoc. The one-argument Open() and Open(string,
                // bool) are the two members that set it.
                try
                {
                    object missing = System.Reflection.Missing.Value;
                    object File = strFileName;
                    // Every SaveAs option except the file name is left missing, so Word applies
                    // its own defaults for format and the remaining settings.
                    oDoc.SaveAs(
                        ref File, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing);
                    InvokeResult = true;
                }
                catch
                {
                    // A failed save quits Word, so this instance loses both its document and its
                    // application; callers see only false.
                    Quit();
                }
            }
            return InvokeResult;
        }

        /// <summary>
        /// 功能：保存为Html
        /// <returns></returns>
        /// </summary>
        public bool WordToHtml(string strFileNameForWord)
        {
            // The name is the default folder, then year, month, day, hour, minute and second
            // joined by hyphens, then the Html extension. Two calls within the same second
            // therefore produce the same name.
            string InFileName = DefaultFolder + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + PostfixForHtml;
            return WordToHtml(strFileNameForWord, InFileName);
        }

        /// <summary>
        /// 功能：将word文档保存为html文件(乱码）
        /// </summary>
        /// <param name="strFileNameForWord">Word中的源文件(*.doc)</param>
        /// <param name="strSaveFileName">输出文件名(*.html)</param>
        /// <returns>保存成功与否的标志</returns>
        public bool WordToHtml(string strFileNameForWord, string strSaveFileName)
        {
            Boolean InvokeResult = false;
            // A null or empty source name returns false without opening or quitting Word.
            if (strFileNameForWord != null && strFileNameForWord != "")
            {
                // Opens hidden. If opening fails, Open has already called Quit, so this branch is
                // skipped and false is returned with no second Quit.
                if (Open(strFileNameForWord, false))
                {
                    try
                    {
                        Type documentType = oDoc.GetType();

                        // SaveAs is reached by late binding with only two arguments, the target
                        // name and the HTML format; every other SaveAs option keeps Word's
                        // default.
                        documentType.InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, oDoc, new object[2] { strSaveFileName, WdSaveFormat.wdFormatHTML });

                        InvokeResult = true;
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show("在保存Word文件中遇到以下错误:\n" + er.ToString(), "系统消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Returns false after showing the error; the finally block below still
                        // runs and quits Word.
                        return false;
                    }
                    finally
                    {
                        // Word is shut down after every conversion that got past Open, so one
                        // WordProcess instance converts at most one file.
                        Quit();
                    }
                }
            }
            return InvokeResult;
        }

        /// <summary>
        /// 功能：在当前选中区插入文本
        /// </summary>
        /// <param name="strText">要插入的文本</param>
        public void InsertText(string strText)
        {
            // Text is typed at the application's Selection, which is the cursor in the active
            // document, not a position tracked by this class.
            oWordApplic.Selection.TypeText(strText);
        }

        /// <summary>
        /// 功能:插入指定数量的文本
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="iNum"></param>
        public void InsertText(string strText, int iNum)
        {
            // An iNum of zero or less types nothing.
            for (int i = 0; i < iNum; i++)
                InsertText(strText);
        }

        /// <summary>
        /// 功能：根据Paragraph255编辑划分段落成Word
        /// </summary>
        /// <param name="paragraph">编辑器 段落</param>
        /// <param name="strSaveFileName">生成的Word文件位置</param>
        /// <returns></returns>
        public bool InsertTextBySelection(string strText)
        {
            // The name is the default folder, a run of fourteen digits from year down to second
            // with no separators, and the .doc extension.
            string InFileName = DefaultFolder + System.DateTime.Now.ToString("yyyyMMddHHmmss") + PostfixForWord;
            return InsertTextBySelection(strText, InFileName);
        }

        /// <summary>
        /// 功能：根据Paragraph255编辑划分段落成Word
        /// </summary>
        /// <param name="paragraph">编辑器 段落</param>
        /// <param name="strSaveFileName">生成的Word文件位置</param>
        /// <returns></returns>
        public bool InsertTextBySelection(string strText, string strSaveFileName)
        {
            // Defaults passed on: first-line indent 20, font size 20, BoldBi 0, alignment 0 (left)
            // and a fixed font name.
            return InsertTextBySelection(strText, strSaveFileName, 20, 20, 0, 0, "华文仿宋");
        }

        /// <summary>
        /// 功能：开始新的段落中插入文本,解析DBT5这种格式
        /// </summary>
        /// <param name="para">当前光标位置</param>
        /// <param name="strText">要插入的文本</param>
        /// <param name="strSaveFileName">要保存的文本路径</param>
        /// <param name="boldbi">粗体</param>
        /// <param name="paragraphalignment">格式化</param>
        /// <param name="fontname">字体="华文中宋"</param>
        /// <param name="fontsize">字体大小</param>
        public bool InsertTextBySelection(string strText, 
            string strSaveFileName, 
            float firstlineindent, 
            int size,  
            int boldbi, 
            int paragraphalignment, 
            string fontname)
        {
            bool InvokeResult = false;
            // Empty or null text returns false before Word is called, so no new document is
            // created.
            if (strText == "" || strText == null)
                return InvokeResult;
            // Open() adds a fresh blank document, so the output starts with only the date line
            // typed next.
            if (Open())
            {
                try
                {
                    //插入的当前日期到当前文本中
                    oWordApplic.Selection.TypeText("今天是：" + DateTime.Now.ToString("yyyy-MM-dd"));

                    //根据$划分数组
                    string[] strTextArray = strText.Split('$');

                    // Split returns at least one piece. For example, "a$b$" gives "a", "b" and an
                    // empty last piece, and each piece, empty ones included, becomes its own
                    // paragraph.
                    if (strTextArray.Length != 0)
                    {
                        //当前段落
                        Word.Paragraph paraThread;
                        // At this point the first paragraph of the Selection is the one holding
                        // the date line, so the font, indent, size, BoldBi and alignment set below
                        // apply to it.
                        paraThread = GoToFirstParagraph();
                        paraThread.Range.Select();
                        SetFontName(fontname);
                        SetFirstLineIndent(firstlineindent);
                        // The date paragraph is given size 20 here; the size argument is applied
                        // only to the text pieces in the loop.
                        SetFontSize(20);
                        setBoldBi(boldbi);

                        // Values other than 0, 1 and 2 leave the alignment as it was.
                        switch (paragraphalignment)
                        {
                            case 0:
                                SetAlignment(WdParagraphAlignment.wdAlignParagraphLeft);
                                break;
                            case 1:
                                SetAlignment(WdParagraphAlignment.wdAlignParagraphCenter);
                                break;
                            case 2:
                                SetAlignment(WdParagraphAlignment.wdAlignParagraphRight);
                                break;
                        }

                        int i;
                        int nLine = 0;
                        for (i = 0; i < strTextArray.Length; i++)
                        {
                            // For each piece: add an empty paragraph after the current one, move
                            // to the end of the document, take the last paragraph and insert the
                            // piece at its start, then take the last paragraph again and select
                            // it. That final selection is what makes the BoldBi, size and font
                            // settings below land on the text just inserted.
                            InsertParagraphAfterByParagraph(paraThread, 1);
                            GoToTheEnd();
                            paraThread = GoToEndParagraph();
                            InsertTextBeforeByParagraph(paraThread, strTextArray[i]);
                            paraThread = GoToEndParagraph();
                            paraThread.Range.Select();                            
                            setBoldBi(boldbi);
                            SetFontSize(size);
                            SetFontName(fontname);
                            // Traced with 20 pieces, separators follow piece 9 and piece 18, and
                            // pieces 19 and 20 get none.
                            nLine++;
                            // After every ninth piece a run of six separator strings is typed at
                            // the end of that piece, and the count starts over.
                            if (nLine == 9)
                            {
                                GoToTheEnd();
                                // Six copies of the separator string are typed in one run at the
                                // end of the document, after the ninth piece's text.
                                InsertText("━━━━", 6);
                                nLine = 0;
                            }
                        }
                        // The result depends only on SaveAs. On success Word stays open with the
                        // document loaded, so the caller is responsible for calling Quit.
                        if (SaveAs(strSaveFileName))
                            InvokeResult = true;
                    }
                }
                catch
                {
                    // An exception anywhere in building the document quits Word and returns false.
                    Quit();
                }
            }
            return InvokeResult;
        }

        /// <summary>
        /// 功能：在当前选中区插入换行符
        /// </summary>
        public void InsertLineBreakBySelection()
        {
            // Typing a paragraph mark at the Selection starts a new paragraph at the cursor.
            oWordApplic.Selection.TypeParagraph();
        }
        /// <summary>
        /// 功能：在当前选中区插入指定行数的换行符
        /// </summary>
        public void InsertLineBreakBySelection(int nline)
        {
            // An nline of zero or less inserts nothing.
            for (int i = 0; i < nline; i++)
                InsertLineBreakBySelection();
        }
        /// <summary>
        /// 功能：在当前选中区插入分页符
        /// </summary>
        public void InsertPagebreak()
        {
            object breakType = WdBreakType.wdPageBreak;
            oWordApplic.Selection.InsertBreak(ref breakType);
        }
        /// <summary>
        /// 功能：指定段首前插入文本
        /// </summary>
        /// <param name="paragraph">指定段首</param>
        /// <param name="strText">要插入的文本</param>
        public void InsertTextBeforeByParagraph(Word.Paragraph paragraph, string strText)
        {
            // InsertBefore places the text at the start of the paragraph's range, ahead of its
            // existing text. InsertTextBySelection uses this to fill the empty paragraph it has
            // just added.
            paragraph.Range.InsertBefore(strText);
        }

        /// <summary>
        /// 功能：指定段首后插入文本
        /// </summary>
        /// <param name="paragraph">指定段首</param>
        /// <param name="strText">要插入的文本</param>
        public void InsertTextAfterByParagraph(Word.Paragraph paragraph, string strText)
        {
            paragraph.Range.InsertAfter(strText);
        }
        /// <summary>
        /// 功能：指定位置前插入一个换行符
        /// </summary>
        /// <param name="paragraph">指定位置</param>
        public void InsertParagraphBeforeByParagraph(Word.Paragraph paragraph)
        {
            paragraph.Range.InsertParagraphBefore();
        }

        /// <summary>
        /// 功能：指定位置前插入nLine个换行符
        /// </summary>
        /// <param name="paragraph">指定位置</param>
        public void InsertParagraphBeforeByParagraph(Word.Paragraph paragraph, int nLine)
        {
            // An nLine of zero or less inserts nothing.
            for (int i = 0; i < nLine; i++)
                paragraph.Range.InsertParagraphBefore();
        }
        /// <summary>
        /// 功能：指定位置后插入一个换行符
        /// </summary>
        /// <param name="paragraph">指定位置</param>
        public void InsertParagraphAfterByParagraph(Word.Paragraph paragraph)
        {
            paragraph.Range.InsertParagraphAfter();
        }
        /// <summary>
        /// 功能：指定位置后插入nLine个换行符
        /// </summary>
        /// <param name="paragraph">指定位置</param>
        public void InsertParagraphAfterByParagraph(Word.Paragraph paragraph, int nLine)
        {
            // An nLine of zero or less inserts nothing; InsertTextBySelection always passes 1.
            for (int i = 0; i < nLine; i++)
                paragraph.Range.InsertParagraphAfter();
        }
        /// <summary>
        /// 功能:设置对齐方式
        /// </summary>
        /// <param name="alignment">对齐方式</param>
        public void SetAlignment(WdParagraphAlignment alignment)
        {
            // This setter and the ones below act on the Selection, not on a given paragraph, so
            // the target must be selected first, as InsertTextBySelection does with Range.Select.
            oWordApplic.Selection.ParagraphFormat.Alignment = alignment;
        }
        /// <summary>
        /// 首行缩进
        /// </summary>
        /// <param name="fltCount"></param>
        public void SetFirstLineIndent(float fltCount)
        {
            oWordApplic.Selection.ParagraphFormat.FirstLineIndent = fltCount;
        }
        /// <summary>
        /// 左缩进
        /// </summary>
        /// <param name="fltCount"></param>
        public void SetLeftIndent(float fltCount)
        {
            oWordApplic.Selection.ParagraphFormat.LeftIndent = fltCount;
        }
        /// <summary>
        /// 有缩进
        /// </summary>
        /// <param name="fltCount"></param>
        public void SetRightIndent(float fltCount)
        {
            oWordApplic.Selection.ParagraphFormat.RightIndent = fltCount;
        }
        /// <summary>
        /// 功能：设置字体
        /// </summary>
        /// <param name="strType">字体样式</param>
        public void SetFont(string strType)
        {
            // Only these three exact, case-sensitive names are recognised; any other string
            // changes nothing. Each case turns on one style and leaves the other two as they were.
            switch (strType)
            {
                //设置粗体
                case "Bold":
                    oWordApplic.Selection.Font.Bold = 1;
                    break;
                //设置斜体
                case "Italic":
                    oWordApplic.Selection.Font.Italic = 1;
                    break;
                //设置下划线类型为
                case "Underlined":
                    oWordApplic.Selection.Font.Underline = WdUnderline.wdUnderlineSingle;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 功能：设置字体样式
        /// </summary>
        public void SetFont()
        {
            // Turns off all three styles that SetFont(string) can turn on.
            oWordApplic.Selection.Font.Bold = 0;
            oWordApplic.Selection.Font.Italic = 0;
            oWordApplic.Selection.Font.Underline = WdUnderline.wdUnderlineNone;
        }

        /// <summary>
        /// 功能：设置字体
        /// <example>
        /// 华文中宋
        /// </example>
        /// 
        /// </summary>
        /// <param name="strType"></param>
        public void SetFontName(string strType)
        {
            oWordApplic.Selection.Font.Name = strType;
        }

        /// <summary>
        /// 功能：设置字体颜色
        /// </summary>
        /// <param name="Color"></param>
        public void SetFontColor(WdColor Color)
        {
            oWordApplic.Selection.Font.Color = Color;
        }
        /// <summary>
        /// 功能:设置字体大小
        /// </summary>
        /// <param name="nSize"></param>
        public void SetFontSize(int nSize)
        {
            oWordApplic.Selection.Font.Size = nSize;
        }
        /// <summary>
        /// 功能:设置字体粗体
        /// </summary>
        /// <param name="nSize"></param>
        public void setBoldBi(int intBoldBi)
        {
            // BoldBi is Word's bold setting for right-to-left text; InsertTextBySelection passes
            // its boldbi argument here.
            oWordApplic.Selection.Font.BoldBi = intBoldBi;
        }
        /// <summary>
        /// 功能:设置字体细体
        /// </summary>
        /// <param name="nSize"></param>
        public void SetBoldSize(int intBold)
        {
            oWordApplic.Selection.Font.Bold = intBold;
        }
        /// <summary>
        /// 功能：设置下划线模式
        /// </summary>
        /// <param name="underLine">下滑线模式</param>
        public void SetUnderLine(WdUnderline underLine)
        {
            oWordApplic.Selection.Font.Underline = underLine;
        }
        /// <summary>
        /// 功能：设置下划线颜色
        /// </summary>
        /// <param name="Color">颜色</param>
        public void SetUnderLineColor(WdColor Color)
        {
            oWordApplic.Selection.Font.UnderlineColor = Color;
        }
        /// <summary>
        /// 功能：转到在指定位置
        /// </summary>
        /// <param name="what">指定位置</param>
        public void GotoBookMark(string strBookMarkName)
        {
            object missing = System.Reflection.Missing.Value;
            // The bookmark name is passed as the fourth positional GoTo argument, Name; the first
            // argument chooses the kind of item to go to.
            object objBookmark = -1;
            object strBookmark = strBookMarkName;
            oWordApplic.Selection.GoTo(ref objBookmark, ref missing, ref missing, ref strBookmark);
        }

        /// <summary>
        /// 功能：转到在文档开始
        /// </summary>
        public void GoToTheBeginning()
        {
            object missing = System.Reflection.Missing.Value;
            // With the wdStory unit, HomeKey moves to the very start of the text, wherever the
            // Selection was.
            object unit = WdUnits.wdStory;
            oWordApplic.Selection.HomeKey(ref unit, ref missing);
        }
        /// <summary>
        /// 功能：转到在文档最后
        /// </summary>
        public void GoToTheEnd()
        {
            object missing = System.Reflection.Missing.Value;
            object unit = WdUnits.wdStory;
            // InsertTextBySelection calls this before each piece and before each separator run, so
            // new text always lands at the end of the document.
            oWordApplic.Selection.EndKey(ref unit, ref missing);
        }
        /// <summary>
        /// 功能：转到在当前段落第一段
        /// </summary>
        public Word.Paragraph GoToFirstParagraph()
        {
            // Takes the Selection's paragraphs, not the document's: with the cursor inside a
            // document, this is the paragraph that holds the cursor.
            return oWordApplic.Selection.Paragraphs.First;
        }
        /// <summary>
        /// 功能：转到在当前段落最后一段
        /// </summary>
        public Word.Paragraph GoToEndParagraph()
        {
            return oWordApplic.Selection.Paragraphs.Last;
        }
        /// <summary>
        /// 功能：转到在当前段落最后一段
        /// </summary>
        /// <param name ="para">当前段落</param>
        /// <param name ="insertnum">插入行数</param>
        public void GoToNextParagraph(ref Word.Paragraph para, ref object count)
        {
            // The paragraph passed in is replaced by the one count paragraphs after it; the
            // previous-paragraph variant below works the same way in the other direction.
            para = para.Next(ref count);
        }
        /// <summary>
        /// 功能：转到在当前段落最后一段
        /// </summary>
        /// <param name ="para">当前段落</param>
        /// <param name ="insertnum">插入行数</param>
        public void GoToPreviousParagraph(ref Word.Paragraph para, ref object count)
        {
            para = para.Previous(ref count);
        }

        /// <summary>
        /// 转到在某一表格
        /// </summary>
        /// <param name="ntable">定位到第几张表格</param>
        public void GoToTheTable(int ntable)
        {
            object missing = System.Reflection.Missing.Value;
            object unit = WdUnits.wdTable;
            // With wdGoToAbsolute, count is a table number counted from the start of the document;
            // for example, 2 moves to the second table.
            object direction = WdGoToDirection.wdGoToAbsolute;
            object count = ntable;
            oWordApplic.Selection.GoTo(ref unit, ref direction, ref count, ref missing);
        }
        /// <summary>
        /// 功能：转到当前选中区域（表格内）的右一个格
        /// </summary>
        public void GoToRightCell()
        {
            object missing = System.Reflection.Missing.Value;
            object unit = WdUnits.wdCell;
            // With the count missing, the move is a single cell; the up and down variants below
            // move by lines instead of cells.
            oWordApplic.Selection.MoveRight(ref unit, ref missing, ref missing);
        }
        /// <summary>
        /// 功能：转到当前选中区域（表格内）的左一个格
        /// </summary>
        public void GoToLeftCell()
        {
            object missing = System.Reflection.Missing.Value;
            object unit = WdUnits.wdCell;
            oWordApplic.Selection.MoveLeft(ref unit, ref missing, ref missing);
        }
        /// <summary>
        /// 功能：转到当前选中区域（表格内）的下一行
        /// </summary>
        public void GoToDownCell()
        {
            object missing = System.Reflection.Missing.Value;
            object unit = WdUnits.wdLine;
            oWordApplic.Selection.MoveDown(ref unit, ref missing, ref missing);
        }
        /// <summary>
        /// 功能：转到当前选中区域（表格内）的上一行
        /// </summary>
        public void GoToUpCell()
        {
            object missing = System.Reflection.Missing.Value;
            object unit = WdUnits.wdLine;
            oWordApplic.Selection.MoveUp(ref unit, ref missing, ref missing);
        }
        /// <summary>
        /// 功能：伽利略替换 替换所有的
        /// </summary>
        /// <param name="find">Selection.Find</param>
        public bool ExecuteReplace(Word.Find find)
        {
            // Replaces every match in one Execute call. The search text, replacement text and
            // options come from whatever the caller set on find beforehand.
            return ExecuteReplace(find, WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// 功能：伽利略替换
        /// <param name="replaceOption"> 
        ///       wdReplaceAll 替换所有的
        ///       wdReplaceOne 只替换首选的
        /// </param>
        /// </summary>
        /// <param name="find">Selection.Find</param>
        public bool ExecuteReplace(Word.Find find, object replaceOption)
        {
            object missing = System.Type.Missing;
            // replaceOption goes in the eleventh positional Execute slot, Replace. Every other
            // argument, including the search and replacement text, is left missing so the find
            // object's own settings apply.
            return find.Execute(ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing,
                ref replaceOption, ref missing, ref missing,
                ref missing, ref missing);
        }
        /// <summary>
        /// 功能：伽利略查找
        /// <param name="wrapFind"> 查找到文档尾部后停止或继续查找
        ///        false   停止查找
        ///        true    继续查找
        ///  </param>
        ///  <param name="forwardFind"> 查找到文档尾部后停止或继续查找
        ///        false   停止查找
        ///        true    继续查找
        ///  </param>
        /// </summary>
        /// <param name="find">Selection.Find</param>
        public bool ExecuteFind(Word.Find find)
        {
            // Passes the text already set on find; wrap and direction are left missing, so the
            // find object's own settings apply.
            return ExecuteFind(find, find.Text, System.Type.Missing, System.Type.Missing);
        }
        /// <summary>
        /// 功能：伽利略查找
        /// <param name="wrapFind"> 查找到文档尾部后停止或继续查找
        ///       wdFindContinue  继续查找 
        ///       wdFindStop   停止继续查找 
        ///  </param>
        ///  <param name="forwardFind"> 查找到光标前的内容
        ///        false   停止查找
        ///        true    继续查找
        ///  </param>
        /// </summary>
        /// <param name="find">Selection.Find</param>
        public bool ExecuteFind(Word.Find find, string strFindText)
        {
            // Same as the one-argument overload but with an explicit search text; an empty string
            // still falls back to find.Text.
            return ExecuteFind(find, strFindText, System.Type.Missing, System.Type.Missing);
        }
        /// <summary>
        /// 功能：伽利略查找
        ///       满足设置的条件查找一次
        /// <param name="wrapFind"> 查找到文档尾部后停止或继续查找
        ///       wdFindContinue  继续查找 
        ///       wdFindStop   停止继续查找 
        ///  </param>
        ///  <param name="forwardFind"> 查找到光标前的内容
        ///        false   停止查找
        ///        true    继续查找
        ///  </param>
        /// </summary>
        /// <param name="find">Selection.Find</param>
        /// <param name="strFindText">查找内容</param>
        public bool ExecuteFind(Word.Find find, string strFindText, object wrapFind, object forwardFind)
        {
            object missing = System.Type.Missing;
            object FindText;
            // An empty search string falls back to the text already set on find.
            if (strFindText == "")
                FindText = find.Text;
            else
                FindText = strFindText;
            //重置 Find 对象格式
            find.ClearFormatting();

            // forwardFind goes in the seventh positional slot (Forward) and wrapFind in the eighth
            // (Wrap). The result is true when a match was found.
            return find.Execute(ref FindText, ref missing, ref missing,
                                ref missing, ref missing,
                                ref missing, ref forwardFind,
                                ref wrapFind,
                                ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing);
        }

        /// <summary>
        /// 功能：在指定的文档当前选中区搜索
        /// </summary>
        /// <param name="selection">选中部分</param>
        /// <param name="strFindText">搜索字符串</param>
        public bool FindInSelection(Word.Selection Selection, string strFindText)
        {
            // Both FindInSelection overloads search the Selection's own Find object, so a match
            // moves that Selection onto the found text.
            return ExecuteFind(Selection.Find, strFindText, System.Type.Missing, System.Type.Missing);
        }
        /// <summary>
        /// 功能：指定的文档当前选中区搜索
        /// </summary>
        /// <param name="Selection">选中部分</param>
        /// <param name="strFindText">搜索字符串</param>
        public bool FindInSelection(Word.Selection Selection,
            string strFindText,
            object wrapFind,
            object forwardFind)
        {
            return ExecuteFind(Selection.Find, strFindText, wrapFind, forwardFind);
        }
        /// <summary>
        /// 功能：LoopFind
        /// </summary>
        public bool FindInRange(Word.Range range, string strFindText)
        {
            // Searches on the range's Find object; a match moves the range onto the found text.
            bool isFindSuccess = ExecuteFind(range.Find, strFindText, System.Type.Missing, System.Type.Missing);
            // The range is selected whether or not the search succeeded; after a match this makes
            // the found text the Selection.
            range.Select();
            return isFindSuccess;
        }
        /// <summary>
        /// 功能：查找循环和格式
        /// </summary>
        public void FindInAllDocument(string strFindText)
        {
            int nCount = 0;
            //设置查找文本的范围
            object start = 0;
            // The range runs from position 0 to the document's character count, which covers the
            // main text of oDoc.
            object end = oDoc.Characters.Count;
            Word.Range findInRange = oDoc.Range(ref start, ref end);

            // Because the search runs on a range, each successful Execute moves findInRange onto
            // the match. The font changes below therefore touch only the found text, and the next
            // Execute continues after it.
            Word.Find find = findInRange.Find;
            find.ClearFormatting();
            find.Forward = true;
            find.Text = strFindText;
            this.ExecuteFind(find);
            // The loop ends once an Execute finds no further match; nCount counts the matches
            // formatted.
            while (find.Found)
            {
                //把找到的文本的颜色设为红色 
                findInRange.Font.Color = WdColor.wdColorRed;
                findInRange.Font.Bold = 600;
                nCount++;
                // ExecuteFind is called with find.Text, so each search repeats the text set above.
                this.ExecuteFind(find);
            }
            // The count is only shown in a message box, not returned; for example, three matches
            // of "abc" show "abc found 3 times.".
            MessageBox.Show(string.Format("{0} found {1} times.", strFindText, nCount), "FindInLoopAndFormat");
        }

        #endregion
    }
}
