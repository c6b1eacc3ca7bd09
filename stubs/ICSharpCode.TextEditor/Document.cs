// ICSharpCode.TextEditor のスタンドイン: テキストエリアが編集するドキュメント
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// テキストエリアが編集するドキュメント。本文はテキストエリアの Text です。
	/// </summary>
	public class DefaultDocument
	{
		private TextBox box;

		public DefaultDocument(TextBox box)
		{
			this.box = box;
		}

		public string TextContent
		{
			get { return box.Text; }
			set
			{
				box.Text = value;
				// テキストボックスがフォーカスを得たときに全体を選択しないよう、キャレットを先頭に置く
				box.Select(0, 0);
			}
		}

		/// <summary>
		/// offset の位置に text を挿入します。
		/// </summary>
		public void Insert(int offset, string text)
		{
			box.Text = box.Text.Insert(offset, text);
		}
	}
}
