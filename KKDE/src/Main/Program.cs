/*
 * Starts the app. Settings load first, so a bad settings file stops startup before any window;
 * each argument then opens in order, and a later text file replaces an earlier one.
 */
using System;
using System.Windows.Forms;

namespace KKDE.Main
{
	/// <summary>
	/// KKDE の起動
	/// </summary>
	public class Program
	{
		/// <summary>
		/// 設定を読み込み、コマンドラインのファイルを開いてメインウィンドウを実行します。
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Global.KKDEOption = KKDEOption.Load(KKDEOption.FILE_NAME);
			MainForm mainForm = new MainForm();
			mainForm.Show();
			foreach(string arg in args)
				mainForm.OpenFile(arg);
			Application.Run(mainForm);
		}
	}
}
