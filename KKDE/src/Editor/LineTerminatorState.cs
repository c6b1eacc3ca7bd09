/*
 * Holds a line-ending choice as one of three names, CRLF, LF or CR, and converts between those
 * names, the actual characters and a display label. Unknown names or codes fall back to CRLF in
 * the constructor and in both static converters, so Code returns one of the three sequences even
 * for a default struct whose name is null.
 */
namespace KKDE.Editor
{
	/// <summary>
	/// 改行コードの状態
	/// </summary>
	public struct LineTerminatorState
	{
		private string name;
		public LineTerminatorState(string name)
		{
			// The match is exact and case-sensitive, so "crlf" or "" is stored as "CRLF".
			switch(name)
			{
				case "CRLF"	:
				case "LF"	:
				case "CR"	:
					this.name = name;
					break;
				default		:
					this.name = "CRLF";
					break;
			}
		}

		public string Name
		{
			get{ return name; }
		}

		/// <summary>
		/// 改行コードを名前ではなく改行コードで返す（"CRLF"→"\r\n"みたいな感じ）
		/// </summary>
		public string Code
		{
			get{ return NameToCode(name); }
		}

		/// <summary>
		/// 改行コードの名前から改行コードの本体を返す
		/// </summary>
		/// <param name="name">改行コードの名前</param>
		public static string NameToCode(string name)
		{
			string code = "";
			switch(name)
			{
				case "CRLF"	: code = "\r\n"; break;
				case "LF"	: code = "\n"; break;
				case "CR"	: code = "\r"; break;
				default		: code = "\r\n"; break;
			}
			return code;
		}

		/// <summary>
		/// 改行コードの本体から改行コードの名前を返す
		/// </summary>
		/// <param name="code">改行コードの本体</param>
		public static string CodeToName(string code)
		{
			string name = "";
			switch(code)
			{
				case "\r\n"	: name = "CRLF"; break;
				case "\n"	: name = "LF";   break;
				case "\r"	: name = "CR";   break;
				default		: name = "CRLF"; break;
			}
			return name;
		}

		/// <summary>
		/// ToString関数（逆強引にオーバーライド）
		/// </summary>
		public override string ToString()
		{
			string ret = "";
			switch(name)
			{
				case "CRLF"	: ret = "Windows (CRLF)";break;
				case "LF"	: ret = "Unix (LF)"; break;
				case "CR"   : ret = "Mac (CR)"; break;
				// This is reached only by a default-constructed struct, where name is still null.
				default		: ret = "不明？？？"; break;
			}
			return ret;
		}
	}
}
