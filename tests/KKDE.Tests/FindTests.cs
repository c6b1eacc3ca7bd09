/*
 * Tests the find feature through the window and through EditorFind.SearchPos on "Abc abc xyz abc",
 * plus GrepOption's filter splitting and LineTerminatorState's name and code mapping. Option fills
 * all five FindOption settings. The window test reaches controls by their index in
 * FindForm.Controls, so it depends on the order in which that form adds them.
 */
using System.IO;
using System.Windows.Forms;
using KKDE.Editor;
using KKDE.Find;
using KKDE.Main;
using Xunit;

namespace KKDE.Tests
{
	public class FindTests
	{
		/// <summary>
		/// "abc" starts at 0 (as "Abc"), 4 and 12, "xyz" starts at 8, and the length is 15.
		/// </summary>
		const string text = "Abc abc xyz abc";

		static FindOption Option(string findText, bool isRegex, bool matchCase, FindDirection direction, int startPos)
		{
			FindOption option = new FindOption();
			option.FindText = findText;
			option.IsRegex = isRegex;
			option.MatchCase = matchCase;
			option.Direction = direction;
			option.StartPos = startPos;
			return option;
		}

		[Fact]
		public void FindWindowSelectsEachHitInTheEditorAndReportsAMiss()
		{
			string path = Path.Combine(TestEnv.NewFolder(), "scene.ks");
			File.WriteAllText(path, text);
			MainForm form = new MainForm();
			form.Show();
			form.OpenFile(path);
			TextBox textArea = ((TextEditorEx)form.Controls[0]).ActiveTextArea;
			// 編集 → 検索...
			form.Menu.MenuItems[1].MenuItems[0].PerformClick();
			FindForm find = null;
			// MainForm keeps its find window private, so the test finds it among the open forms.
			foreach(Form open in Application.OpenForms)
				if(open is FindForm)
					find = (FindForm)open;
			find.Controls[0].Text = "abc";
			((CheckBox)find.Controls[2]).Checked = true;

			find.AcceptButton.PerformClick();
			// Case-sensitive and searching down from the empty selection at 0, the search skips
			// "Abc" and selects 4 with length 3.
			Assert.Equal(4, textArea.SelectionStart);
			Assert.Equal(3, textArea.SelectionLength);
			find.AcceptButton.PerformClick();
			// The next search starts at the selection end 7 and reaches 12.
			Assert.Equal(12, textArea.SelectionStart);

			// 見つからなければ警告のメッセージボックスを出し、選択はそのまま
			Assert.Equal("警告", TestEnv.CloseModal(delegate { find.AcceptButton.PerformClick(); }));
			// Starting at 15 there is no hit, and the miss leaves the selection at 12.
			Assert.Equal(12, textArea.SelectionStart);

			((CheckBox)find.Controls[2]).Checked = false;
			((RadioButton)find.Controls[3]).Checked = true;
			find.AcceptButton.PerformClick();
			// With case off and direction up, the search starts at the selection start 12 and
			// finds 4, then from 4 it finds "Abc" at 0.
			Assert.Equal(4, textArea.SelectionStart);
			find.AcceptButton.PerformClick();
			Assert.Equal(0, textArea.SelectionStart);

			find.Controls[0].Text = "X.Z";
			((CheckBox)find.Controls[1]).Checked = true;
			((RadioButton)find.Controls[4]).Checked = true;
			find.AcceptButton.PerformClick();
			// The selection is "Abc" at 0, so down starts at 3; "X.Z" as a case-insensitive regex
			// matches "xyz" at 8.
			Assert.Equal(8, textArea.SelectionStart);
			find.Close();
			form.Close();
		}

		[Fact]
		public void UpAfterAHitMovesToTheEarlierMatch()
		{
			EditorFind find = new EditorFind();
			foreach(bool isRegex in new bool[] { false, true })
			{
				FindOption option = Option("abc", isRegex, true, FindDirection.Up, text.Length);
				// Searching up from 15 finds 12 and moves StartPos there; from 12 it finds 4; from
				// 4 it finds nothing, because "Abc" fails the case rule.
				Assert.Equal(12, find.SearchPos(text, option));
				Assert.Equal(12, option.StartPos);
				Assert.Equal(4, find.SearchPos(text, option));
				Assert.Equal(-1, find.SearchPos(text, option));
				// 一文字でも同じ所にとどまらない
				option = Option("c", isRegex, true, FindDirection.Up, text.Length);
				// The 'c' hits are at 2, 6 and 14: up from 15 gives 14, then from 14 gives 6, not
				// 14 again.
				Assert.Equal(14, find.SearchPos(text, option));
				Assert.Equal(6, find.SearchPos(text, option));
			}
		}

		[Fact]
		public void RegexAndPlainAgreeOnTheCaseRule()
		{
			EditorFind find = new EditorFind();
			foreach(bool isRegex in new bool[] { false, true })
			{
				// MatchCase が true なら大文字小文字を区別する
				Assert.Equal(4, find.SearchPos(text, Option("abc", isRegex, true, FindDirection.Down, 0)));
				Assert.Equal(0, find.SearchPos(text, Option("abc", isRegex, false, FindDirection.Down, 0)));
				Assert.Equal(-1, find.SearchPos(text, Option("ABC", isRegex, true, FindDirection.Down, 0)));
				Assert.Equal(12, find.SearchPos(text, Option("ABC", isRegex, false, FindDirection.Up, text.Length)));
			}
		}

		[Fact]
		public void GrepOptionSplitsItsFileFilter()
		{
			// A trailing ';' gives an empty last entry, and the two-argument constructor's filter
			// is "*.*".
			Assert.Equal(new string[] { "*.ks", "*.tjs", "" }, new GrepOption("a", "dir", "*.ks;*.tjs;", true, true, true).GetFilterList());
			Assert.Equal(new string[] { "*.*" }, new GrepOption("a", "dir").GetFilterList());
		}

		[Fact]
		public void LineTerminatorNamesAndCodes()
		{
			// The expected mapping: "EOL" names CRLF, an unknown name gives "\r\n", and a default
			// state prints 不明？？？.
			Assert.Equal("\n", new LineTerminatorState("LF").Code);
			Assert.Equal("CRLF", new LineTerminatorState("EOL").Name);
			Assert.Equal("CR", LineTerminatorState.CodeToName("\r"));
			Assert.Equal("\r\n", LineTerminatorState.NameToCode("?"));
			Assert.Equal("Mac (CR)", new LineTerminatorState("CR").ToString());
			Assert.Equal("不明？？？", new LineTerminatorState().ToString());
		}
	}
}
