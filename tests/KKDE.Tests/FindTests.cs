using KKDE.Editor;
using KKDE.Find;
using Xunit;

namespace KKDE.Tests
{
	public class FindTests
	{
		const string text = "Abc abc xyz abc";

		static FindOption Option(string findText, bool isRegex, bool ignoreCase, FindDirection direction, int startPos)
		{
			FindOption option = new FindOption();
			option.FindText = findText;
			option.IsRegex = isRegex;
			option.IgnoreCase = ignoreCase;
			option.Direction = direction;
			option.StartPos = startPos;
			return option;
		}

		[Fact]
		public void SearchReportsHitsAndMissesThroughFound()
		{
			EditorFind find = new EditorFind();
			FindEventArgs last = null;
			find.Found += delegate(object sender, FindEventArgs e) { last = e; };
			FindOption option = Option("abc", false, true, FindDirection.Down, 0);

			find.Search(text, option);
			Assert.True(last.Found);
			Assert.Equal(4, last.Pos);
			Assert.Equal(7, option.StartPos);
			find.Search(text, option);
			Assert.Equal(12, last.Pos);
			find.Search(text, option);
			Assert.False(last.Found);
			Assert.Equal(-1, last.Pos);
			Assert.Equal(-1, option.StartPos);

			Assert.Equal(8, find.SearchPos(text, Option("x.z", true, true, FindDirection.Down, 0)));
			Assert.Equal(-1, find.SearchPos(text, Option("q", true, true, FindDirection.Down, 0)));
		}

		[Fact]
		public void UpAfterAHitMovesToTheEarlierMatch()
		{
			EditorFind find = new EditorFind();
			foreach(bool isRegex in new bool[] { false, true })
			{
				FindOption option = Option("abc", isRegex, true, FindDirection.Up, text.Length);
				Assert.Equal(12, find.SearchPos(text, option));
				Assert.Equal(12, option.StartPos);
				Assert.Equal(4, find.SearchPos(text, option));
				Assert.Equal(-1, find.SearchPos(text, option));
			}
		}

		[Fact]
		public void RegexAndPlainAgreeOnTheCaseRule()
		{
			EditorFind find = new EditorFind();
			foreach(bool isRegex in new bool[] { false, true })
			{
				// IgnoreCase が true なら大文字小文字を区別する
				Assert.Equal(4, find.SearchPos(text, Option("abc", isRegex, true, FindDirection.Down, 0)));
				Assert.Equal(0, find.SearchPos(text, Option("abc", isRegex, false, FindDirection.Down, 0)));
				Assert.Equal(-1, find.SearchPos(text, Option("ABC", isRegex, true, FindDirection.Down, 0)));
				Assert.Equal(12, find.SearchPos(text, Option("ABC", isRegex, false, FindDirection.Up, text.Length)));
			}
		}

		[Fact]
		public void GrepOptionSplitsItsFileFilter()
		{
			Assert.Equal(new string[] { "*.ks", "*.tjs", "" }, new GrepOption("a", "dir", "*.ks;*.tjs;", true, true, true).GetFilterList());
			Assert.Equal(new string[] { "*.*" }, new GrepOption("a", "dir").GetFilterList());
		}

		[Fact]
		public void LineTerminatorNamesAndCodes()
		{
			Assert.Equal("\n", new LineTerminatorState("LF").Code);
			Assert.Equal("CRLF", new LineTerminatorState("EOL").Name);
			Assert.Equal("CR", LineTerminatorState.CodeToName("\r"));
			Assert.Equal("\r\n", LineTerminatorState.NameToCode("?"));
			Assert.Equal("Mac (CR)", new LineTerminatorState("CR").ToString());
			Assert.Equal("不明？？？", new LineTerminatorState().ToString());
		}
	}
}
