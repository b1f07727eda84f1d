/*
 * Extracts a zip archive into a folder with SharpZipLib and exposes progress for a UI to poll.
 * unZipFileCnt gives an entry count to use as a progress maximum, while unZipFile updates a file
 * counter and the current file name that unzipProgress and unzipFn read. This state lives in the
 * fields of the shared instance from GetInstance. Success deletes the archive; any failure shows
 * an error box and returns "NG".
 */
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace LabelPrint
{
    public class CFileUnZip
    {
        //読み込みプログレス用
        int unzipProcess;
        //読み込み中ファイル名出力用
        string unzipFileNm;

        private static CFileUnZip m_instance = new CFileUnZip();

        public CFileUnZip()
        {
            //初期化
            unzipProcess = 0;
            unzipFileNm = "";
        }
        public static CFileUnZip GetInstance()
        {
            return m_instance;
        }

        //ファイル解凍する際にプログレスバーのMax値を取得
        public object unZipFileCnt(string zipPath)
        {
            int retryCnt = 0;       //何個のファイルがあるかカウントする。

            try
            {
                //zipファイルを開く (both are disposed on every path, failures included)
                using FileStream fileStreamIn = new FileStream(zipPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                using ZipInputStream zipInStream = new ZipInputStream(fileStreamIn);

                ZipEntry entry;

                // Directory entries are counted too, while unZipFile's progress counts only files:
                // an archive holding "a/" and "a/b.txt" gives 2 here but progress stops at 1.
                while ((entry = zipInStream.GetNextEntry()) != null)
                {
                    retryCnt += 1;
                }

                zipInStream.Close();        //解凍用ENDの印？
                fileStreamIn.Close();       //zipファイルを閉じる

                return retryCnt;

            }
            catch (Exception ex)
            {
                // The return type is object, so the caller gets either a boxed int or the string
                // "NG" and must check which.
                return "NG";
            }
        }

        //現在のファイルを解凍
        public int unzipProgress()
        {
            return unzipProcess;
        }

        public string unzipFn()
        {
            return unzipFileNm;
        }

        //主に解凍する処理
        public string unZipFile(string zipPath, string extractDir)
        {
            int prz = 0;
            bool ok = false;
            try
            {
                //zipファイルを開く (both are disposed on every path, failures included)
                using FileStream fileStreamIn = new FileStream(zipPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                using ZipInputStream zipInStream = new ZipInputStream(fileStreamIn);

                ZipEntry entry;
                while ((entry = zipInStream.GetNextEntry()) != null)
                {
                    if (entry.IsDirectory == false)
                    {
                        // Only the constructor sets unzipProcess to zero, so a second archive on
                        // the same instance counts on from the earlier total.
                        unzipProcess += 1;
                        ok = true;

                        //●ファイル名を取得。
                        string fileName = Path.GetFileName(entry.Name);

                        //読み込み時のバージョン確認
                        int version = entry.Version;

                        //プログレスが動いてる際はどのファイルか出力(テキストボックスに)
                        unzipFileNm = fileName;

                        //解凍先のディレクトリ作成
                        string dirName = Path.Combine(extractDir, Path.GetDirectoryName(entry.Name));
                        string outName = Path.Combine(dirName, fileName);   //ファイル名作成？
                        // Rejects entry names such as "../x.txt" that would land outside
                        // extractDir; the exception ends the whole extraction, and files already
                        // written stay on disk.
                        if (!IsInsideDirectory(extractDir, outName))
                        {
                            throw new Exception();
                        }
                        System.IO.Directory.CreateDirectory(dirName);

                        //解凍主メイン処理？
                        using FileStream fileStreamOut = new FileStream(outName, FileMode.Create, FileAccess.Write, FileShare.Write);
                        // Read returns 0 at the end of the current entry, not of the archive, so
                        // the loop copies one file in 2048-byte chunks.
                        byte[] buf = new byte[2048];
                        int r;

                        //out
                        while ((r = zipInStream.Read(buf, 0, buf.Length)) > 0)
                        {
                            fileStreamOut.Write(buf, 0, r);
                        }
                        fileStreamOut.Close();
                    }
                }
                //解凍するファイルが無い場合はエラー
                if (!ok)
                {
                    // An archive with no file entries, only folders or nothing at all, counts as a
                    // failure.
                    throw new Exception();
                }
                //保存先画面を閉じて、保存中を閉じる
                My.MyProject.Forms.UnzipForm.StatusBarFalse();

                // The read handle must be closed before File.Delete, because it was opened without
                // FileShare.Delete and would block deleting the archive.
                zipInStream.Close();        //解凍用ENDの印？
                fileStreamIn.Close();       //zipファイルを閉じる

                //解凍先が正常に動いた場合は圧縮したファイル自体減らす
                if (ok)
                {
                    File.Delete(zipPath);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "圧縮ファイルを確認してください。",
                    "エラー",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);


                // On any failure the archive is kept, the streams are closed, and the user sees a
                // message box.
                return "NG";
            }

            return "OK";
        }

        //解凍先ディレクトリ配下のパスかどうか
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // Example: extractDir "C:\out" with path "C:\out\..\x.txt" gives root "C:\out\" and
            // full path "C:\x.txt", so the result is false. The added separator stops
            // "C:\output\x" from matching "C:\out". An empty baseDir means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

    }
}
