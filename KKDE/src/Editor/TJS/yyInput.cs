namespace yyParser
{
	/// <summary>
	/// jay 形式のパーサが字句解析器に求めるインターフェイス
	/// </summary>
	public interface yyInput
	{
		/// <summary>次のトークンへ進みます。トークンがなければ false。</summary>
		bool advance();
		/// <summary>現在のトークン</summary>
		int token();
		/// <summary>現在のトークンの値</summary>
		object value();
		/// <summary>現在の行番号</summary>
		int getline();
		/// <summary>ファイル名</summary>
		string getfilename();
	}
}
