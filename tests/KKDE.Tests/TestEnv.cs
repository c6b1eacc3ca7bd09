using System;
using System.IO;
using System.Windows.Forms;
using KKDE.Main;

namespace KKDE.Tests
{
	/// <summary>
	/// KKDE.exe と同じく、出力フォルダ（設定と plugin のあるところ）から設定を読み込んだ状態にします。
	/// </summary>
	static class TestEnv
	{
		static TestEnv()
		{
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			Global.KKDEOption = KKDEOption.Load(KKDEOption.FILE_NAME);
		}

		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "kkdetest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>action の間に開いたモーダルのウィンドウ（メッセージボックスなど）を閉じ、その題を返します。</summary>
		public static string CloseModal(MethodInvoker action)
		{
			string title = null;
			Timer timer = new Timer();
			timer.Tick += delegate(object sender, EventArgs e)
			{
				foreach(Form open in Application.OpenForms)
					if(open.Modal)
					{
						title = open.Text;
						open.Close();
						break;
					}
			};
			timer.Start();
			action();
			timer.Stop();
			return title;
		}
	}
}
