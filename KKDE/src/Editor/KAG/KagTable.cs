using System.Collections;
using System.Text.RegularExpressions;

namespace KKDE.Editor.KAG
{
	/// <summary>
	/// 開いている KAG ファイルの本文を保持し、位置の情報を返します。
	/// </summary>
	public class KagTable
	{
		/// <summary>ファイル名から本文へ</summary>
		private Hashtable texts = new Hashtable();

		/// <summary>[iscript] タグ、@iscript 行とそれぞれの終わり</summary>
		private static Regex scriptMark = new Regex(@"\[(iscript|endscript)\b[^\]]*\]|^[ \t]*@(iscript|endscript)\b", RegexOptions.Multiline);

		/// <summary>
		/// ファイルの現在の本文を設定します。
		/// </summary>
		public void SetText(string fileName, string text)
		{
			if(fileName != null)
				texts[fileName] = text;
		}

		/// <summary>
		/// offset が [iscript] ～ [endscript]（または @iscript ～ @endscript）の中にあるかどうか
		/// </summary>
		public bool IsTjsScriptPosition(string fileName, int offset)
		{
			string text = (string)texts[fileName];
			if(text == null)
				return false;
			bool inScript = false;
			foreach(Match m in scriptMark.Matches(text))
			{
				if(m.Index + m.Length > offset)
					break;
				inScript = m.Value.IndexOf("iscript") >= 0;
			}
			return inScript;
		}
	}
}
