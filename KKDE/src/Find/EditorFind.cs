/*
 * Finds the next match of FindOption.FindText in a text, as a regular expression or as a plain
 * substring, searching down or up from option.StartPos. Search and SearchPos store the text and
 * option in fields that the private helpers then read, so those helpers work only after one of
 * them has run. After each search StartPos is moved for the next call: past the match going down,
 * to the match start going up, or to -1 on a miss. Search reports the outcome through the Found
 * event, while SearchPos returns the position.
 */
using System;
using System.Text.RegularExpressions;

namespace KKDE.Find
{
	/// <summary>
	/// 検索を実行するクラス
	/// </summary>
	public class EditorFind
	{
		#region 定数の定義
		/// <summary>見つかった場合</summary>
		public const int FOUNDED = 1;

		/// <summary>見つからなかった場合</summary>
		public const int NOT_FOUND = -1;

		/// <summary>キャンセルされた場合</summary>
		public const int FIND_CANCEL = -2;

		/// <summary>全て置換</summary>
		public const int REPLACE_ALL = -3;
		#endregion

		#region 外部イベントの定義と発行
		/// <summary>検索処理メソッド</summary>
		public event FoundEventHandler Found;

		/// <summary>実行メソッド外部から呼ぶこと</summary>
		public void OnFound(object sender, FindEventArgs e)
		{
			// The event is raised only when a handler is attached, so a null delegate is never
			// called.
			if (Found != null)
				Found(sender, e);
		}

		public delegate void FoundEventHandler(object sender, FindEventArgs e);
		#endregion

		#region パブリック・プロパティの設定
		private FindOption option;
		private string text;
		#endregion

		public EditorFind()
		{
		}

		public void Search(string text, FindOption option)
		{
			this.option = option;
			this.text = text;
			int pos = getFindPos();
			if (pos != -1)
			{
				// For example, "abc" found at 10 going down sets StartPos to 13, so the next
				// search does not find the same match again. Going up, StartPos stays 10, and the
				// next search looks only before it.
				option.StartPos = GetStartPosDirection(pos, option.FindText.Length, option.Direction);
				OnFound(this, new FindEventArgs(pos, true, option.FindText, option.Direction));
			} 
			else
			{
				option.StartPos = -1;
				OnFound(this, new FindEventArgs(pos, false, option.FindText, option.Direction));
			}
		}

		public int SearchPos(string text, FindOption option)
		{
			this.option = option;
			this.text = text;
			return searchPos();
		}

		private int searchPos()
		{
			int findPos = getFindPos();
			if (findPos != -1)
				option.StartPos = GetStartPosDirection(findPos, option.FindText.Length, option.Direction);
			else
				option.StartPos = -1;

			return findPos;
		}

		private int replaceAll()
		{
			return REPLACE_ALL;
		}

		private int getFindPos()
		{
			int retPos = -1;
			if (option.IsRegex)
				retPos = getSearchResultRegex();
			else
				retPos = getSearchResultString();

			return retPos;
		}

		/// <summary>
		/// Any direction other than Down or Up returns pos unchanged.
		/// </summary>
		public int GetStartPosDirection(int pos, int length, FindDirection direction)
		{
			int startPos = pos;
			if (direction == FindDirection.Down)
				startPos = pos + length;
			else if (direction == FindDirection.Up)
				startPos = pos;

			return startPos;
		}

		private int getSearchResultRegex()
		{
			int retPos = -1;
			Regex rep = new Regex(option.FindText, getRegexOptions());
			// With RightToLeft set, Match scans leftward from StartPos, so an upward regex search
			// also covers only text before StartPos.
			Match m = rep.Match(text, option.StartPos);
			if (m.Success)
			{
				retPos = m.Index;
			}
			return retPos;
		}

		/// <summary>
		/// A true MatchCase gives a case-sensitive match here and false adds
		/// RegexOptions.IgnoreCase; the string search follows the same rule, so both modes agree.
		/// </summary>
		private RegexOptions getRegexOptions()
		{
			// Multiline lets ^ and $ match at each line break, not only at the ends of the text.
			RegexOptions opt = RegexOptions.Multiline;
			if (option.MatchCase)
			{
				if (option.Direction == FindDirection.Down)
					opt = RegexOptions.Multiline;
				else if (option.Direction == FindDirection.Up)
					opt = RegexOptions.Multiline | RegexOptions.RightToLeft;
			}
			else
			{
				if (option.Direction == FindDirection.Down)
					opt = RegexOptions.IgnoreCase | RegexOptions.Multiline;
				else if (option.Direction == FindDirection.Up)
					opt = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.RightToLeft;
			}

			return opt;
		}

		/// <summary>
		/// When MatchCase is false both strings are upper-cased, so a search for "abc" also finds
		/// "ABC".
		/// </summary>
		private int getSearchResultString()
		{
			int retPos = -1;
			if (option.MatchCase)
			{
				if (option.Direction == FindDirection.Down)
					retPos = text.IndexOf(option.FindText, option.StartPos);
				else if (option.Direction == FindDirection.Up)
					retPos = text.Substring(0, option.StartPos).LastIndexOf(option.FindText);
			}
			else //大文字、小文字を無視する場合は一旦両方とも大文字にしている（確かに美しくはないが・・・）
			{
				if (option.Direction == FindDirection.Down)
					retPos = text.ToUpper().IndexOf(option.FindText.ToUpper(), option.StartPos);
				else if (option.Direction == FindDirection.Up)
					retPos = text.Substring(0, option.StartPos).ToUpper().LastIndexOf(option.FindText.ToUpper());

			}
			return retPos;
		}
	}
}
