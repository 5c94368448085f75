/*
 * Runs a single image import through the main form's ImageRead reader and reports each stage as a
 * logged string progress event. StartOneShot(fullPath) minimizes the form, hooks the reader's read
 * and analyze events, makes the path relative to RootPath and starts the import. The UiOneShot
 * handed over when the read completes gets scrutiny and output handlers. Analyze, scrutiny and
 * output each raise EvProgress with an empty string, and output also unhooks all four handlers.
 * SetArchive and SetYear only check the year range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Checkmates.Properties;
using GeneralClass;

namespace Checkmates.Navigator.Core
{
    internal class LegacyProvider
    {
        protected internal event EventHandler<GenericEventArgs<string>> EvProgress;

        private void OnProgress(GenericEventArgs<string> e)
        {
            //Write Log
            TraceTextWriter.TraceWithTimeStamp("Navigator.Core.LegacyProvider Progress! @ " +
                e.ToString());
            EvProgress.Run(this, e);
        }

        internal string RootPath
        {
            get
            {
                // Builds the year folder with a WorkOMR subfolder beneath Common.RootPath, as
                // Common.RootPath\<four-digit year>\WorkOMR.
                return Path.Combine(Common.RootPath, Common.FourDigitYear + 
                    @"\WorkOMR");
            }
        }

        internal MainMenu MdiMain { get; private set; }

        internal LegacyProvider(MainMenu frmMain)
        {
            MdiMain = frmMain;
        }

        public bool SetArchive(int year, List<string> top = null, List<string> second = null, List<string> third = null)
        {
            // The result is that of SetYear: false for a year it does not accept.
            return SetYear(year);
        }

        public bool SetYear(int year)
        {
            var isOK = false;
            // Both bounds are inclusive: 2020 and 2050 pass, while 2019 and 2051 fail.
            if (year >= 2020 && year <= 2050) isOK = true;
            return isOK;
        }

        /// <summary>
        /// This overload only reports whether inputPath exists as a file and starts no import.
        /// </summary>
        internal bool StartOneShot(string inputPath, string fullPath)
        {
            var isOK = false;
            if (File.Exists(inputPath)) isOK = true;
            return isOK;
        }

        internal void StartOneShot(string fullPath)
        {
            MdiMain.WindowState = FormWindowState.Minimized;
            uiImgRead = MdiMain.GetImageRead();
            // A read that never started (no sheet definition) leaves them hooked: never hook them twice.
            uiImgRead.EvOneReadDone -= OneReadDone;
            uiImgRead.EvOneAnalizeDone -= OneAnalizeDone;
            uiImgRead.EvOneReadDone += OneReadDone;
            uiImgRead.EvOneAnalizeDone += OneAnalizeDone;

            // Strips the root prefix. For example, RootPath\A\b.jpg becomes A\b.jpg, and a path
            // outside RootPath passes through unchanged.
            fullPath = fullPath.Replace(RootPath + @"\", @"");
            uiImgRead.CallJpgImport(fullPath);
        }

        #region CallOneScrutiny

        private ImageRead uiImgRead { get; set; }

        UiOneShot oneShot { get; set; }

        private void OneReadDone(object sender, GenericEventArgs<UiOneShot> e)
        {
            oneShot = e.Value;
            oneShot.EvOneScrutinyDone += OneScrutinyDone;
            oneShot.EvOneOutputDone += OneOutputDone;
        }

        private void OneAnalizeDone(object sender, GenericEventArgs<long> e)
        {
            OnProgress(GenericEventArgs.Create(string.Empty));
        }

        private void OneScrutinyDone(object sender, GenericEventArgs<string> e)
        {
            OnProgress(GenericEventArgs.Create(string.Empty));
        }

        private void OneOutputDone(object sender, GenericEventArgs<long> e)
        {
            // Detaches every handler once the chain has ended (UiOneShot raises this however it ends),
            // so the next StartOneShot call does not stack a second set on the same reader.
            uiImgRead.EvOneReadDone -= OneReadDone;
            uiImgRead.EvOneAnalizeDone -= OneAnalizeDone;
            oneShot.EvOneScrutinyDone -= OneScrutinyDone;
            oneShot.EvOneOutputDone -= OneOutputDone;
            OnProgress(GenericEventArgs.Create(string.Empty));
        }

        #endregion

    }


}
