/*
 * Static helpers; WarningBoxShow shows a modal, OK-only warning box captioned 警告.
 */
using System.Windows.Forms;

namespace KKDE.Main
{
	/// <summary>
	/// 共通の小さな処理
	/// </summary>
	public class Utils
	{
		private Utils()
		{
		}

		/// <summary>
		/// 警告のメッセージボックスを表示します。
		/// </summary>
		public static void WarningBoxShow(string message)
		{
			MessageBox.Show(message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
