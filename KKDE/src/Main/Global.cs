using KKDE.Editor.KAG;

namespace KKDE.Main
{
	/// <summary>
	/// アプリケーション全体で共有するオブジェクト
	/// </summary>
	public class Global
	{
		/// <summary>設定</summary>
		public static KKDEOption KKDEOption;

		/// <summary>KAG ファイルの情報</summary>
		public static KagTable KagTable = new KagTable();

		private Global()
		{
		}
	}
}
