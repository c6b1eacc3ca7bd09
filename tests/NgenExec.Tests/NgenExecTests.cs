using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
	/// <summary>
	/// ビルドした NgenExec.exe を mono で起動し、ngen.exe（スタンドイン）が残すネイティブイメージを見ます。
	/// </summary>
	public class NgenExecTests
	{
		static readonly string cache = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "NativeImages");

		static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ngentest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The cache must exist before a test writes an old image into it.
			Directory.CreateDirectory(cache);
			return dir;
		}

		/// <summary>小さなアセンブリを mcs でコンパイルし、そのアセンブリ名を返します。</summary>
		static string Compile(string dir, string ext)
		{
			// A GUID name keeps each image in the shared cache distinct across tests and runs.
			string name = "T" + Guid.NewGuid().ToString("N");
			CompilerParameters p = new CompilerParameters();
			p.GenerateExecutable = ext == ".exe";
			p.OutputAssembly = Path.Combine(dir, name + ext);
			CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(p, "class C { static void Main() {} }");
			Assert.False(r.Errors.HasErrors);
			return name;
		}

		static string Run(string workDir, string args)
		{
			string exe = Path.Combine(workDir, "NgenExec.exe");
			// The tool is copied into the folder it scans so the no-argument test can check that
			// it skips itself.
			if(!File.Exists(exe))
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NgenExec.exe"), exe);
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args);
			info.WorkingDirectory = workDir;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.StandardOutputEncoding = Encoding.UTF8;
			// A UTF-8 locale lets the Japanese not-found message decode under the UTF-8 reader.
			info.EnvironmentVariables["LANG"] = "C.UTF-8";
			Process p = Process.Start(info);
			// Read all output before waiting, or the child can block on a full pipe and never
			// exit.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}

		[Fact]
		public void NoArgumentsTakesTheCurrentFolderButItself()
		{
			string dir = NewFolder();
			string dll = Compile(dir, ".dll");
			string exe = Compile(dir, ".exe");
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			string inSub = Compile(Path.Combine(dir, "sub"), ".dll");
			// Drops any image left by earlier runs; otherwise the final Assert.False would fail.
			File.Delete(Path.Combine(cache, "NgenExec.exe.so"));

			Run(dir, "");

			Assert.True(File.Exists(Path.Combine(cache, dll + ".dll.so")));
			Assert.True(File.Exists(Path.Combine(cache, exe + ".exe.so")));
			Assert.False(File.Exists(Path.Combine(cache, inSub + ".dll.so")));
			Assert.False(File.Exists(Path.Combine(cache, "NgenExec.exe.so")));
		}

		[Fact]
		public void FileFolderAndMissingNameEachDoTheirPart()
		{
			string dir = NewFolder();
			string dll = Compile(dir, ".dll");
			string folder = Path.Combine(dir, "folder");
			Directory.CreateDirectory(folder);
			string exe = Compile(folder, ".exe");
			// 古いイメージは /delete で消えてから作り直される
			File.WriteAllText(Path.Combine(cache, dll + ".exe.so"), "old");

			string output = Run(dir, string.Format("\"{0}.dll\" nothing \"{1}\"", dll, folder));

			Assert.Contains("\"nothing\"は見つかりませんでした。", output);
			Assert.False(File.Exists(Path.Combine(cache, dll + ".exe.so")));
			Assert.True(File.Exists(Path.Combine(cache, dll + ".dll.so")));
			Assert.True(File.Exists(Path.Combine(cache, exe + ".exe.so")));
		}
	}
}
