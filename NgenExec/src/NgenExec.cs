/*
 * Runs the runtime's ngen.exe over assemblies named on the command line, or over the current
 * directory when none are given. Main fills the static ngen and self paths, then sends files to
 * NgenRun, directories to NgenDirectory, and reports other arguments as not found. NgenDirectory
 * keeps only top-level .exe and .dll files and skips any sharing this program's file name. NgenRun
 * deletes the cached native image by name, then builds a new one, waiting for each ngen process in
 * turn.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace NgenExec
{
    class NgenExec
    {
        // ngen.exeへのパスおよびアプリケーションへのパス
        static string ngenPath;
        static string appPath;

        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("NgenExec version 1.1 Copyright (C) 2005-2006 Example Works\n");
            // ngen.exe comes from the directory of the runtime running this program, so images are
            // built for that runtime.
            ngenPath = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe");
            appPath = Assembly.GetExecutingAssembly().Location;
            if (args.Length < 1)
            {
                NgenDirectory(".");
                return;
            }
            // 引数の数だけ繰り返し
            foreach (string arg in args)
            {
                // 引数がファイルの場合
                if (File.Exists(arg))
                {
                    // 第一引数にNgenの起動、第二引数にファイル名
                    NgenRun(ngenPath, arg);
                }
                // 引数がフォルダの場合
                else if (Directory.Exists(arg))
                {
                    NgenDirectory(arg);
                }
                else
                {
                    Console.WriteLine("\"{0}\"は見つかりませんでした。", arg);
                }
            }
        }

        /// <param name="dir">Ngenを実行する対象のディレクトリ</param>
        private static void NgenDirectory(string dir)
        {
            // Without a SearchOption only the top level is listed, so subfolders are not
            // processed.
            string[] files = Directory.GetFiles(dir, "*.*");
            string ext;
            // フォルダ内部のファイルを順次実行
            foreach (string file in files)
            {
                ext = Path.GetExtension(file).ToLower();
                // ファイルが実行可能ファイル、または、DLLのみを実行
                if (ext == ".exe" || ext == ".dll")
                {
                    // このアプリケーション自身はかならず除外
                    if (Path.GetFileName(file) != Path.GetFileName(appPath))
                    {
                        // 第一引数にNgenの起動、第二引数にファイル名
                        NgenRun(ngenPath, file);
                    }
                }
            }
        }

        /// <summary>
        /// Ngenを実行します。
        /// </summary>
        /// <param name="fileName">Ngenを実行するファイル名</param>
        /// <returns>なし</returns>
        private static void NgenRun(string ngenPath, string fileName)
        {
            string app = Path.GetFileNameWithoutExtension(fileName);
            Console.WriteLine("{0}のキャッシュが存在するとき削除します。。。", app);
            // Delete takes the name without extension, e.g. "C:\app\Foo.dll" becomes "Foo".
            Process ngenDel = Process.Start(ngenPath, string.Format("/delete \"{0}\"", app));
            // Waiting makes the delete finish before the new image is created.
            ngenDel.WaitForExit();
            ngenDel.Close();

            Console.WriteLine("{0}のキャッシュを新しく作成します。。。", fileName);
            Process ngen = Process.Start(ngenPath, string.Format("\"{0}\"", fileName));
            ngen.WaitForExit();
            ngen.Close();
        }
    }
}
