/*
 * A read-only record of one lexer token that keeps its number, text and line exactly as they were
 * passed to the constructor.
 */
namespace KKDE.Editor.TJS
{
	/// <summary>
	/// 字句解析器が返すトークン
	/// </summary>
	public class TjsTokenState
	{
		private int token;
		private string value;
		private int line;

		public TjsTokenState(int token, string value, int line)
		{
			this.token = token;
			this.value = value;
			this.line = line;
		}

		/// <summary>トークンの番号（Token または TjsKeywords の番号）</summary>
		public int Token
		{
			get { return token; }
		}

		/// <summary>トークンの文字列</summary>
		public string Value
		{
			get { return value; }
		}

		/// <summary>行番号</summary>
		public int Line
		{
			get { return line; }
		}
	}
}
