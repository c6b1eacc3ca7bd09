/*
 * An immutable result of one search, handed to Found handlers: where the hit starts, whether there
 * was one, the searched text and the direction. FindForm selects FindText.Length characters from
 * Pos and names FindText in its not-found warning.
 */
using System;

namespace KKDE.Find
{
	/// <summary>
	/// 検索結果を Found のハンドラへ渡します。
	/// </summary>
	public class FindEventArgs : EventArgs
	{
		private int pos;
		private bool found;
		private string findText;
		private FindDirection direction;

		public FindEventArgs(int pos, bool found, string findText, FindDirection direction)
		{
			this.pos = pos;
			this.found = found;
			this.findText = findText;
			this.direction = direction;
		}

		/// <summary>見つかった位置（見つからなければ -1）</summary>
		public int Pos
		{
			get { return pos; }
		}

		/// <summary>見つかったかどうか</summary>
		public bool Found
		{
			get { return found; }
		}

		/// <summary>検索した文字列</summary>
		public string FindText
		{
			get { return findText; }
		}

		/// <summary>検索の方向</summary>
		public FindDirection Direction
		{
			get { return direction; }
		}
	}
}
