/***********************
    Description:PowerPointProcess
*************************/
using System;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Windows.Forms;

namespace CourseWare.OfficeProcess
{
    public class PowerPointProcess
    {
        /// <summary>
        /// Holds the PowerPoint instance only while one conversion runs. Each conversion method
        /// creates a new instance here, and Quit releases it and sets it to null, so the field is
        /// null between calls.
        /// </summary>
        private PowerPoint.Application ppt_Application;

        public PowerPointProcess()
        {
        }

        /// <summary>
        ///   ppt 格式转换成html
        /// </summary>
        /// <param name="sourceFile">原始ppt文件路径和文件名</param>
        /// <param name="targetFile">转换后HTML文件路径和文件名</param>
        public bool PowerPointToHtmlV3(string sourceFile, string targetFile)
        {
            // The presentation opens read-only, as untitled and without a window, and is then
            // written in the HTML v3 format with TrueType font embedding off. Any exception shows
            // its full text in a message box and the method returns false instead of rethrowing.
            try{
                ppt_Application=new PowerPoint.ApplicationClass();
                PowerPoint.Presentation _pp = ppt_Application.Presentations.Open(sourceFile,
                    MsoTriState.msoTrue, MsoTriState.msoCTrue, MsoTriState.msoFalse);
                _pp.SaveAs(targetFile, PowerPoint.PpSaveAsFileType.ppSaveAsHTMLv3, MsoTriState.msoFalse);
                _pp.Close();
                _pp = null;
                return true;
            }catch(Exception err){
                MessageBox.Show("转换PowerPoint过程中遇到以下错误:\n" + err.ToString(), "系统消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }finally{
                // Runs on success and on failure, after the return value is fixed, so PowerPoint
                // is shut down whichever way the method leaves.
                Quit();
            }      
        }

        /// <summary>
        ///   ppt 格式转换成html
        /// </summary>
        /// <param name="sourceFile">原始ppt文件路径和文件名</param>
        /// <param name="targetFile">转换后HTML文件路径和文件名</param>
        public bool PowerPointToHtml(string sourceFile, string targetFile)
        {
            // Same steps and error handling as PowerPointToHtmlV3; only the save format passed to
            // SaveAs differs.
            try
            {
                ppt_Application = new PowerPoint.ApplicationClass();
                PowerPoint.Presentation _pp = ppt_Application.Presentations.Open(sourceFile,
                    MsoTriState.msoTrue, MsoTriState.msoCTrue, MsoTriState.msoFalse);
                _pp.SaveAs(targetFile, PowerPoint.PpSaveAsFileType.ppSaveAsHTML, MsoTriState.msoFalse);
                _pp.Close();
                _pp = null;
                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show("转换PowerPoint过程中遇到以下错误:\n" + err.ToString(), "系统消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                Quit();
            }
        }

        public void Quit()
        {
            GCForQuit();
        }

        private void GCForQuit()
        {
            // The null check lets Quit run before any conversion, or a second time, without
            // calling into PowerPoint.
            if (ppt_Application != null)
            {
                ppt_Application.Quit();
                // Releasing the runtime wrapper drops this object's reference to PowerPoint after
                // it is told to quit. GC.Collect then runs whether or not anything was released.
                if (System.Runtime.InteropServices.Marshal.IsComObject(ppt_Application))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ppt_Application);
                ppt_Application = null;
            }
            GC.Collect();
        }
    }
}
