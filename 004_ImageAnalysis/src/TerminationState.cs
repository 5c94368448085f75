using System.Drawing.Imaging;

using GeneralClass;
using OpenCvSharp;

using ImageApi;
using ms = System.Diagnostics.Debug;

namespace ImageAnalysis
{
    #region 処理状態管理フラグ
    /// <summary>
    /// Stepで呼ばれた。処理結果を受けたクライアントが処理不備を示す。
    /// </summary>
    public enum TerminationState
    {
        /// <summary>
        /// None is the default value of the enum.
        /// </summary>
        None,
        Complete,

        /// <summary>
        /// 審査対象枠外のカラーがある。
        /// </summary>
        ErrNoColors,

        /// <summary>
        /// 定型部分と先頭の回答部分のインターバルが異常。
        /// 記入位置が不正、審査対象外シートも含む。
        /// </summary>
        ErrNgFormId,

        /// <summary>
        /// 科目欄がない
        /// </summary>
        ErrNoSubjectMark,

        /// <summary>
        /// 科目欄が複数
        /// </summary>
        ErrMultipleSubjects,

        /// <summary>
        /// Deskew failures: finder count, missing timing marks, too few timing marks, or corners
        /// not found.
        /// </summary>
        ErrDeskewNot8finder,

        ErrDeskewNoTimmingMark,

        ErrDeskewTmNotEnough,

        ErrDeskewFailureDetectVerticesFourCorners,

        /// <summary>
        /// 表裏エラー（必要無し記入欄に記入があります）
        /// 表側は記入不要枠とバッティング。
        /// </summary>
        ErrFrontIsBack,

        /// <summary>
        /// 表裏エラー（裏面が表側として判定された）
        /// </summary>
        ErrBackIsFront,

        /// <summary>
        /// 表裏エラー（おもて・うら状態が不正です）
        /// おもて、上下決定不能
        /// </summary>
        ErrNgFormIdUpDownBoth,

        /// <summary>
        /// 枠線外なのに、分類できないごみが検出された
        /// </summary>
        ErrOutedgeNotEnough,

        /// <summary>
        /// 結果書き込みエラー
        /// </summary>
        ErrResultWrite,

        /// <summary>
        ///  その他エラー
        /// </summary>
        ErrUnknown,
    }
    #endregion 処理状態管理フラグ
}
