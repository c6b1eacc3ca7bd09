/*
 * Defines the one-character-at-a-time input the TJS lexer reads, and a string reader that keeps a
 * single index into its text.
 */
namespace KKDE.Editor.TJS
{
	/// <summary>
	/// 字句解析器が一文字ずつ読む入力
	/// </summary>
	public interface IReader
	{
		/// <summary>終わりを越えて読んだら true</summary>
		bool Eos();
		/// <summary>次の文字を返して進みます。終わりでは '\0'。</summary>
		char GetNext();
		/// <summary>次の文字を進まずに返します。終わりでは '\0'。</summary>
		char Peek();
		/// <summary>一文字戻ります。</summary>
		void UnGet();
	}

	/// <summary>
	/// 文字列を読む IReader
	/// </summary>
	public class TjsStringReader : IReader
	{
		private string text;
		private int pos = 0;

		public TjsStringReader(string text)
		{
			this.text = text;
		}

		public bool Eos()
		{
			return pos > text.Length;
		}

		public char GetNext()
		{
			if(pos < text.Length)
				return text[pos++];
			// Reading past the end parks pos at Length + 1 instead of counting on. Eos turns true
			// only after a '\0' has been returned, and one UnGet brings pos back to Length.
			pos = text.Length + 1;
			return '\0';
		}

		public char Peek()
		{
			return pos < text.Length ? text[pos] : '\0';
		}

		public void UnGet()
		{
			--pos;
		}
	}
}
