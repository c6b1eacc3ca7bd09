// ICSharpCode.TextEditor のスタンドイン: エディタコントロールと、その編集面
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// テキストエリアをひとつ持つエディタコントロールです。
	/// </summary>
	public class TextEditorControl : UserControl
	{
		private TextArea textArea;
		private string fileName;

		public TextEditorControl()
		{
			textArea = new TextArea(this);
			textArea.Dock = DockStyle.Fill;
			Controls.Add(textArea);
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public TextArea ActiveTextArea
		{
			get { return textArea; }
		}
	}

	/// <summary>
	/// 編集面。複数行のテキストボックスです。
	/// </summary>
	public class TextArea : TextBox
	{
		/// <summary>
		/// In this stub TextArea is a WinForms TextBox, which supplies SelectionStart, Select and
		/// ScrollToCaret; the library's TextArea derives from Control and draws its text itself.
		/// </summary>
		private TextEditorControl motherTextEditorControl;
		private Caret caret;
		private DefaultDocument document;

		public TextArea(TextEditorControl motherTextEditorControl)
		{
			this.motherTextEditorControl = motherTextEditorControl;
			Multiline = true;
			AcceptsTab = true;
			ScrollBars = ScrollBars.Both;
			WordWrap = false;
			// フォーカスがなくても選択を表示する
			HideSelection = false;
			caret = new Caret(this);
			document = new DefaultDocument(this);
		}

		public TextEditorControl MotherTextEditorControl
		{
			get { return motherTextEditorControl; }
		}

		public Caret Caret
		{
			get { return caret; }
		}

		public DefaultDocument Document
		{
			get { return document; }
		}
	}

	/// <summary>
	/// キャレット。位置はテキストボックスの選択開始位置です。
	/// </summary>
	public class Caret
	{
		private TextBox box;

		public Caret(TextBox box)
		{
			this.box = box;
		}

		public int Offset
		{
			get { return box.SelectionStart; }
			set { box.SelectionStart = value; box.SelectionLength = 0; }
		}
	}
}
