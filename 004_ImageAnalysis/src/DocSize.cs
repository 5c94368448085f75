namespace ImageAnalysis
{
    #region プロパティ

    /// <summary>
    /// 用紙サイズ。計3サイズ。
    ///（規定値変更を考えて）列挙子で管理しておく。
    /// </summary>
    public enum DocSize
    {
        /// <summary>
        /// 325×750
        /// </summary>
        W325H750,

        /// <summary>
        /// 850×1200
        /// </summary>
        W850H1200,

        /// <summary>
        /// 900×1200
        /// </summary>
        W900H1200,

        DOC_B4 = W850H1200,
        canaeru = W850H1200,
    }

    /// <summary>
    /// 枠線間隔設定。
    ///（規定値変更を考えて）列挙子で管理しておく。
    /// </summary>
    public enum Spacings
    {
        /// <summary>
        /// Names follow the pattern of InLine plus horizontal and vertical counts, used to build
        /// SkewMarks.
        /// </summary>
        InLine6H6V,
        InLine6H5V,
        InLine6H8V,

        Imageing_Origin = InLine6H6V,
        Normal = InLine6H6V,
    }
    #endregion プロパティ
}
