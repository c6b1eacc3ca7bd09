using System.Collections;
using KKDE.Editor.TJS;
using Xunit;

namespace KKDE.Tests
{
	public class TjsTests
	{
		/// <summary>トークンを「値@行」で並べます。</summary>
		static string Lex(string text, params int[] tokens)
		{
			TjsLexer lexer = new TjsLexer("a.tjs", new TjsStringReader(text));
			ArrayList list = new ArrayList();
			ArrayList kinds = new ArrayList();
			while(lexer.advance())
			{
				list.Add(lexer.value() + "@" + lexer.getline());
				kinds.Add(lexer.token());
			}
			for(int i = 0; i < tokens.Length; i++)
				Assert.Equal(tokens[i], (int)kinds[i]);
			return string.Join(" ", (string[])list.ToArray(typeof(string)));
		}

		[Fact]
		public void LexerGivesTokensWithLines()
		{
			Assert.Equal("var@0 x@0 =@0 Integer@0 ;@0 if@1 (@1 x@1 >=@1 String@1 )@1 x@1 +=@1 Octet@1 ;@1",
				Lex("var x = 0x1F;\nif(x >= 'a') x += <% 00 ff %>;",
					TjsKeywords.GetToken("var"), (int)Token.IDENTIFIER, (int)Token.EQUAL, (int)Token.INTEGER_LITERAL));
		}

		[Fact]
		public void NodeTreeHoldsChildrenByIndex()
		{
			TjsNode root = new TjsNode("global", "a.tjs", 0, 9);
			root.Nodes.Add(new TjsClassNode("Foo", "a.tjs", 1, 5, "Bar"));
			root.Nodes.Add(new TjsClassNode("Baz", "a.tjs", 6));
			root[1] = new TjsNode("init", "a.tjs", 7);

			Assert.Equal("block global", root.ToString());
			Assert.Equal("class Foo extends Bar", root[0].ToString());
			Assert.Equal("block init", root[1].ToString());
			Assert.Equal("class Baz", new TjsClassNode("Baz", "a.tjs", 6).ToString());
			Assert.Equal("name=Foo, fileName=a.tjs, startLine=1, endLine=5", root[0].getDebugInfo());
		}

		[Fact]
		public void LexerBranches()
		{
			// '.' の直後のキーワードは識別子
			Assert.Equal("this@0 .@0 class@0", Lex("this.class", TjsKeywords.GetToken("this"), (int)Token.PERIOD, (int)Token.IDENTIFIER));
			// コメントは飛ばし、改行は数える
			Assert.Equal("a@1 b@3 c@4", Lex("// x\na /* y\n\n */ b // z\nc"));
			Assert.Equal("a@0 b@2", Lex("a /* y\n*\n*/ b"));
			// @set、@if、@endif の行は飛ばし、それ以外の @ はそのまま
			Assert.Equal("x@0 y@0", Lex("@set (A=1) x @if (A) @endif y"));
			Assert.Equal("String@0 ;@0", Lex("@\"abc\";"));
			// 文字列のエスケープと連結
			Assert.Equal("String@0 ;@0", Lex("\"a\\\"b\\\\\" ;"));
			Assert.Equal("String@1 x@1", Lex("'a'\n'b' x"));
			// "||" と "&&" は別のトークン
			Lex("a || b && c |= d", (int)Token.IDENTIFIER, (int)Token.SPOR, (int)Token.IDENTIFIER, (int)Token.SPAND,
				(int)Token.IDENTIFIER, (int)Token.OR_EQUAL);
			// 正規表現は SetStartOfRegExp のあとだけ
			TjsLexer lexer = new TjsLexer("a.tjs", new TjsStringReader("/ab+c/gi;"));
			lexer.SetStartOfRegExp();
			Assert.True(lexer.advance());
			Assert.Equal((int)Token.RegExp, lexer.token());
			Assert.True(lexer.advance());
			Assert.Equal(";", lexer.value());
			Assert.Equal("/@0 ab@0", Lex("/ab"));
		}
	}
}
