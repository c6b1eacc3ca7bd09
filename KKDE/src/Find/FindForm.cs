/*
 * A modeless find window tied to one TextEditorEx. Each click on its accept button turns the
 * controls into a FindOption and passes the editor's text to an EditorFind, whose Found event is
 * handled by editorFind_Found: a hit is selected and scrolled into view, and a miss gives a
 * warning box. The only state carried between searches is the editor's selection, so repeated
 * clicks step from hit to hit. The controls are added as text box, regex, case, up, down and
 * button, and the tests reach them by that index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using KKDE.Editor;
using KKDE.Main;

namespace KKDE.Find
{
	/// <summary>
	/// エディタの文字列を検索するウィンドウ
	/// </summary>
	public class FindForm : Form
	{
		private TextEditorEx editor;
		private EditorFind editorFind = new EditorFind();
		private TextBox findText;
		private CheckBox regexCheck;
		private CheckBox caseCheck;
		private RadioButton upRadio;

		public FindForm(TextEditorEx editor)
		{
			this.editor = editor;
			editorFind.Found += new EditorFind.FoundEventHandler(editorFind_Found);

			findText = new TextBox();
			findText.SetBounds(8, 8, 264, 20);
			regexCheck = new CheckBox();
			regexCheck.Text = "正規表現";
			regexCheck.SetBounds(8, 36, 180, 20);
			caseCheck = new CheckBox();
			caseCheck.Text = "大文字と小文字を区別する";
			caseCheck.SetBounds(8, 60, 180, 20);
			upRadio = new RadioButton();
			upRadio.Text = "上へ";
			upRadio.SetBounds(196, 36, 76, 20);
			// downRadio is a local, and only upRadio is read when searching; the two share the
			// form as container, so checking one unchecks the other.
			RadioButton downRadio = new RadioButton();
			downRadio.Text = "下へ";
			downRadio.SetBounds(196, 60, 76, 20);
			downRadio.Checked = true;

			Button findButton = new Button();
			findButton.Text = "次を検索";
			findButton.SetBounds(172, 88, 100, 24);
			findButton.Click += new EventHandler(findButton_Click);

			Controls.AddRange(new Control[] { findText, regexCheck, caseCheck, upRadio, downRadio, findButton });
			// AcceptButton lets Enter in the text box run the search.
			AcceptButton = findButton;
			ClientSize = new Size(280, 120);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			Text = "検索";
		}

		/// <summary>
		/// 画面の条件で、下へは選択の終わりから、上へは選択の始めから検索します。
		/// </summary>
		private void findButton_Click(object sender, EventArgs e)
		{
			TextArea textArea = editor.ActiveTextArea;
			FindOption option = new FindOption();
			option.FindText = findText.Text;
			option.IsRegex = regexCheck.Checked;
			option.MatchCase = caseCheck.Checked;
			// Downward searches start at the end of the selection, and upward ones at its start.
			// With "abc" selected at 4 (length 3), down starts at 7 and up starts at 4, so neither
			// finds the current hit again.
			option.StartPos = textArea.SelectionStart + textArea.SelectionLength;
			if(upRadio.Checked)
			{
				option.Direction = FindDirection.Up;
				option.StartPos = textArea.SelectionStart;
			}
			editorFind.Search(textArea.Text, option);
		}

		/// <summary>
		/// 見つかった文字列をエディタで選択します。次の検索はその先から始まります。
		/// </summary>
		private void editorFind_Found(object sender, FindEventArgs e)
		{
			if(e.Found)
			{
				editor.ActiveTextArea.Select(e.Pos, e.FindText.Length);
				editor.ActiveTextArea.ScrollToCaret();
			}
			else
				Utils.WarningBoxShow("\"" + e.FindText + "\"は見つかりませんでした。");
		}

		/// <summary>
		/// 閉じるボタンでは隠すだけにして、検索の条件を残します。
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Only a user close is cancelled and turned into Hide, which keeps the form and its
			// settings for MainForm to show again. Other close reasons, such as application exit,
			// close it normally.
			if(e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
