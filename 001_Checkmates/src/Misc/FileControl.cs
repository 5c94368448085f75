using System;
using System.IO;
using System.Windows.Forms;

namespace Checkmates.Misc;

public static class FileControl
{
    /// <summary>
    /// ディレクトリごとコピーする
    /// </summary>
    /// <param name="src"></param>
    /// <param name="dest"></param>
    /// <returns></returns>
    public static bool DirectoryCopy(string src, string dest)
    {
        try
        {
            var srcinfo = new DirectoryInfo(src);
            var dstinfo = new DirectoryInfo(dest);
            // Attributes are copied only when the folder is new. An existing destination keeps its
            // own attributes.
            if (!dstinfo.Exists)
            {
                dstinfo.Create();
                // Mono keeps the "does not exist" state read above until refreshed.
                dstinfo.Refresh();
                dstinfo.Attributes = srcinfo.Attributes;
            }

            var fileinfo = srcinfo.GetFiles();
            foreach (var f in fileinfo)
            {
                var p = Path.Combine(dstinfo.FullName, f.Name);
                // Existing files of the same name are overwritten.
                f.CopyTo(p, true);
            }

            var subdirinfo = srcinfo.GetDirectories();
            foreach (var d in subdirinfo)
            {
                // A failure deep in the recursion shows a message there and returns false, which
                // ends the copy here too.
                if (!DirectoryCopy(d.FullName, Path.Combine(dstinfo.FullName, d.Name))) return false;
            }
        }
        catch (Exception ex)
        {
            // Any error is shown to the user and reported as false. Files copied before the error
            // stay in place.
            Common.MessageBoxEx(ex, "");
            return false;
        }

        return true;
    }

    /// <summary>
    /// 指定フォルダの中身のみを削除する
    /// </summary>
    /// <param name="path">フルパスのフォルダ名</param>
    /// <remarks>フォルダそのものは削除しない。</remarks>
    public static bool ClearFolder(string path)
    {
        if (Directory.Exists(path))
        {
            // Only top-level files are deleted. Subfolders stay. A file that fails to delete is
            // shown to the user and false is returned.
            var array = Directory.GetFiles(path);
            foreach (var fileName in array)
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "警告", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    return false;
                }
            }
        }
        else
        {
            try
            {
                Directory.CreateDirectory(path);
                // On failure the creation is tried once more before the user is warned.
                if (!Directory.Exists(path))
                {
                    // もう一度試してあかんかったら終わり
                    Directory.CreateDirectory(path);
                    if (!Directory.Exists(path))
                    {
                        MessageBox.Show(
                            path + "の作成に失敗しました。\nファイルを開いているか確認し、再度作成してみて下さい。",
                            "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "警告", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 指定フォルダを削除する
    /// </summary>
    /// <param name="dir">フルパスのフォルダ名</param>
    /// <remarks>クラス外のライブラリ。フォルダそのものを削除する</remarks>
    public static void DeleteDirectory(string dir)
    {
        var dirInfo = new DirectoryInfo(dir);
        if (!dirInfo.Exists) return;

        // Despite its name, this call also deletes the folder and everything under it.
        RemoveReadonlyAttribute(dirInfo);
    }

    /// <summary>
    /// 指定フォルダ直下のファイルを全て削除する
    /// </summary>
    /// <param name="dirInfo">指定フォルダ</param>
    public static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
    {
        //ディレクトリの属性を削除
        if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            dirInfo.Attributes = FileAttributes.Normal;
        //ディレクトリ内のすべてのファイル、ディレクトリに対して「再帰的」に処理
        foreach (var fileInfo in dirInfo.GetFiles())
        {
            //ファイルの属性を削除
            if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                //ファイルの属性を削除
                fileInfo.Attributes = FileAttributes.Normal;
        }

        // Children are handled first so that read-only flags do not block the recursive delete.
        foreach (var directoryInfo in dirInfo.GetDirectories())
            //ディレクトリに対して再帰的に呼び出し
            RemoveReadonlyAttribute(directoryInfo);
        //ディレクトリを一括削除
        dirInfo.Delete(true);
    }
}
