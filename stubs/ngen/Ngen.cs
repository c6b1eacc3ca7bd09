// ngen.exe のスタンドインです。.NET Framework の ngen.exe がないマシンで、NgenExec が呼ぶ二つの形だけを Mono の AOT で行います。
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace NgenStub
{
	class Ngen
	{
		static int Main(string[] args)
		{
			// ネイティブイメージは ngen.exe の隣の NativeImages フォルダに置く
			string cache = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "NativeImages");
			if(args.Length == 2 && args[0] == "/delete")
			{
				bool found = false;
				foreach(string ext in new string[] { ".exe.so", ".dll.so" })
				{
					string image = Path.Combine(cache, args[1] + ext);
					if(File.Exists(image))
					{
						File.Delete(image);
						found = true;
					}
				}
				Console.WriteLine(found ? "{0} のネイティブイメージを削除しました。" : "{0} のネイティブイメージはありません。", args[1]);
				return 0;
			}
			if(args.Length != 1)
			{
				Console.WriteLine("使い方: ngen \"<path>\" | ngen /delete \"<name>\"");
				return 1;
			}
			Directory.CreateDirectory(cache);
			string outFile = Path.Combine(cache, Path.GetFileName(args[0]) + ".so");
			// Unlike ngen.exe, which builds native images with the .NET Framework's own compiler,
			// this stub starts a program named mono with its --aot option and reports that
			// program's exit code and output.
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("--aot=outfile=\"{0}\" \"{1}\"", outFile, args[0]));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			Process mono = Process.Start(info);
			string output = mono.StandardOutput.ReadToEnd() + mono.StandardError.ReadToEnd();
			mono.WaitForExit();
			if(mono.ExitCode != 0 || !File.Exists(outFile))
			{
				Console.Error.WriteLine(output);
				return mono.ExitCode != 0 ? mono.ExitCode : 1;
			}
			Console.WriteLine("{0} を作成しました。", outFile);
			return 0;
		}
	}
}
