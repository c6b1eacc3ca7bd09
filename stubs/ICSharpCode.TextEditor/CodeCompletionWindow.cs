// ICSharpCode.TextEditor のスタンドイン: 補完候補の一覧ウィンドウ
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
	/// <summary>
	/// 補完候補をひとつ持ちます。
	/// </summary>
	public class DefaultCompletionData
	{
		private string text;

		public DefaultCompletionData(string text)
		{
			this.text = text;
		}

		public string Text
		{
			get { return text; }
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// 補完候補を作るクラスのインターフェイスです。
	/// </summary>
	public interface ICompletionDataProvider
	{
		DefaultCompletionData[] GenerateCompletionData(string fileName, TextArea textArea, char charTyped);
	}

	/// <summary>
	/// キャレットの位置に補完候補の一覧を表示し、選ばれた候補をキャレットの位置に挿入するウィンドウです。
	/// </summary>
	public class CodeCompletionWindow : Form
	{
		private TextArea textArea;
		private ListBox list;

		/// <summary>
		/// 候補がなければ何も表示せず null を返します。
		/// </summary>
		public static CodeCompletionWindow ShowCompletionWindow(Form parent, TextEditorControl control, string fileName, ICompletionDataProvider provider, char firstChar)
		{
			DefaultCompletionData[] data = provider.GenerateCompletionData(fileName, control.ActiveTextArea, firstChar);
			if(data == null || data.Length == 0)
				return null;
			CodeCompletionWindow window = new CodeCompletionWindow(control.ActiveTextArea, data);
			window.Show(parent);
			return window;
		}

		private CodeCompletionWindow(TextArea textArea, DefaultCompletionData[] data)
		{
			this.textArea = textArea;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(160, 120);
			// キャレットの文字の下に出す
			Point caret = textArea.GetPositionFromCharIndex(textArea.Caret.Offset);
			Location = textArea.PointToScreen(new Point(caret.X, caret.Y + textArea.Font.Height));

			list = new ListBox();
			list.Dock = DockStyle.Fill;
			list.Items.AddRange(data);
			list.SelectedIndex = 0;
			list.KeyDown += new KeyEventHandler(list_KeyDown);
			list.DoubleClick += new System.EventHandler(list_DoubleClick);
			Controls.Add(list);
		}

		/// <summary>
		/// 一覧で選ばれている候補です。
		/// </summary>
		public DefaultCompletionData SelectedData
		{
			get { return (DefaultCompletionData)list.SelectedItem; }
		}

		/// <summary>
		/// 選ばれている候補をキャレットの位置に挿入して閉じます。
		/// </summary>
		public void InsertSelectedItem()
		{
			int offset = textArea.Caret.Offset;
			// In this stub the candidate is only inserted at the caret. The library's completion
			// window also removes the text typed since it opened before inserting, and this stub
			// keeps no such range.
			textArea.Document.Insert(offset, SelectedData.Text);
			textArea.Caret.Offset = offset + SelectedData.Text.Length;
			Close();
		}

		private void list_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
				InsertSelectedItem();
			else if(e.KeyCode == Keys.Escape)
				Close();
		}

		private void list_DoubleClick(object sender, System.EventArgs e)
		{
			InsertSelectedItem();
		}

		/// <summary>
		/// 閉じたらキー入力をテキストエリアへ戻します。
		/// </summary>
		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);
			textArea.Focus();
		}
	}
}
