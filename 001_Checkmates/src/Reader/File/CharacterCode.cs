namespace Checkmates.Reader.File
{
    /// <summary>
    /// FileReader で使う文字コード。
    /// </summary>
    public enum CharacterCode
    {
        /// <summary>Shift_JIS (cp932)</summary>
        SJIS,
        /// <summary>UTF-8 (BOM 付き)</summary>
        UTF8,
    }
}
