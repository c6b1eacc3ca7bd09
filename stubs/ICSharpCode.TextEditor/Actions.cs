// ICSharpCode.TextEditor のスタンドイン: エディタのコマンド
namespace ICSharpCode.TextEditor.Actions
{
	/// <summary>
	/// テキストエリアに対して実行するコマンドの基底クラスです。
	/// </summary>
	public abstract class AbstractEditAction
	{
		public abstract void Execute(TextArea textArea);
	}
}
