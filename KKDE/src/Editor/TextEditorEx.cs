/*
 * An editor control that loads files and opens code completion on Ctrl+Space. After loading, and
 * again on every text change, it stores the current text in the shared Global.KagTable under
 * FileName, so script-position checks see edits.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using KKDE.Main;

namespace KKDE.Editor
{
	/// <summary>
	/// KKDE のテキストエディタ。Ctrl+Space でコード補完を行います。
	/// </summary>
	public class TextEditorEx : TextEditorControl
	{
		/// <summary>表示中のコード補完ウィンドウ</summary>
		public CodeCompletionWindow codeCompletionWindow = null;

		public TextEditorEx()
		{
			ActiveTextArea.KeyDown += new KeyEventHandler(textArea_KeyDown);
			ActiveTextArea.TextChanged += new EventHandler(textArea_TextChanged);
		}

		/// <summary>
		/// ファイルを読み込みます。
		/// </summary>
		public void LoadFile(string fileName)
		{
			FileName = fileName;
			ActiveTextArea.Document.TextContent = File.ReadAllText(fileName, Encoding.Default);
			Global.KagTable.SetText(FileName, ActiveTextArea.Document.TextContent);
		}

		private void textArea_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Control && e.KeyCode == Keys.Space)
			{
				new CodeCompletionAction().Execute(ActiveTextArea);
				// Marking the key handled and suppressing the key press keeps the space from being
				// typed into the text.
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		private void textArea_TextChanged(object sender, EventArgs e)
		{
			// Until a file is loaded, FileName is null, and SetText skips a null name, so nothing
			// is recorded.
			Global.KagTable.SetText(FileName, ActiveTextArea.Document.TextContent);
		}
	}
}
