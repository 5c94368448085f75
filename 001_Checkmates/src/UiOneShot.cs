/*
 * Runs the steps after reading without showing their screens: image processing, data check, then
 * grading summary output. Each step comes from a MainMenu getter called with false and runs RunJob
 * on the same job folder. A step returning false stops the chain.
 */
using System;
using System.Configuration;
using GeneralClass;

namespace Checkmates
{
    /// <summary>
    /// 読み取り後の一括処理（処理→精査→出力）。ImageReadがEvOneReadDoneで渡す
    /// </summary>
    public class UiOneShot
    {
        /// <summary>
        /// 精査終了（値：業務フォルダ）
        /// </summary>
        internal event EventHandler<GenericEventArgs<string>> EvOneScrutinyDone;

        /// <summary>
        /// 一括処理の終了。途中で止まった時も来る（値：-1）
        /// </summary>
        internal event EventHandler<GenericEventArgs<long>> EvOneOutputDone;

        private readonly MainMenu mainMenu;
        private readonly string jobFolder;

        internal UiOneShot(MainMenu mainMenu, string jobFolder)
        {
            this.mainMenu = mainMenu;
            this.jobFolder = jobFolder;
        }

        /// <summary>
        /// アプリ設定ExcuteOneShotがtrueの時だけ、残りの工程を画面を出さずに実行する
        /// </summary>
        internal void Run()
        {
            try
            {
                // A missing or non-boolean ExcuteOneShot setting counts as false.
                if (!bool.TryParse(ConfigurationManager.AppSettings["ExcuteOneShot"], out var excute) || !excute) return;

                if (!mainMenu.GetImageProcess(false).RunJob(jobFolder)) return;
                if (!mainMenu.GetDataCheck(false).RunJob(jobFolder)) return;
                EvOneScrutinyDone.Run(this, GenericEventArgs.Create(jobFolder));

                // Its result is not checked, and EvOneScrutinyDone has already fired.
                mainMenu.GetGradingSummaryOutput(false).RunJob(jobFolder);
            }
            finally
            {
                // Raised in every case with -1: when the setting is off, on success, and when an
                // exception passes through.
                EvOneOutputDone.Run(this, GenericEventArgs.Create(-1L));
            }
        }
    }
}
