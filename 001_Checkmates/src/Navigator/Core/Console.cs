namespace Checkmates.Navigator.Core;

/// <summary>
/// Starter の操作窓口(メインメニューの各工程を呼び出す)
/// </summary>
internal class Console
{
    /// <summary>
    /// メインメニュー
    /// </summary>
    internal MainMenu MdiMain { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="frmMain">メインメニュー</param>
    internal Console(MainMenu frmMain)
    {
        MdiMain = frmMain;
    }
}
