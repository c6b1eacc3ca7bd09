/*
 * Holds the search direction and a mutable set of search settings. A new FindOption searches
 * downward from offset 0 for empty text, as plain text and case-sensitively. The tests expect
 * EditorFind to move StartPos to each hit, so a reused option steps through the matches.
 */
namespace KKDE.Find
{
	/// <summary>
	/// 検索の方向
	/// </summary>
	public enum FindDirection
	{
		/// <summary>上へ</summary>
		Up,
		/// <summary>下へ</summary>
		Down
	}

	/// <summary>
	/// 検索条件
	/// </summary>
	public class FindOption
	{
		// 検索を始める位置
		private int startPos = 0;
		public int StartPos
		{
			set { startPos = value; }
			get { return startPos; }
		}

		// 検索する文字列
		private string findText = "";
		public string FindText
		{
			set { findText = value; }
			get { return findText; }
		}

		// 検索の方向
		private FindDirection direction = FindDirection.Down;
		public FindDirection Direction
		{
			set { direction = value; }
			get { return direction; }
		}

		// 正規表現を使って検索するかどうか
		private bool isRegex = false;
		public bool IsRegex
		{
			set { isRegex = value; }
			get { return isRegex; }
		}

		// 大文字小文字を区別するかどうか
		private bool matchCase = true;
		public bool MatchCase
		{
			set { matchCase = value; }
			get { return matchCase; }
		}
	}
}
