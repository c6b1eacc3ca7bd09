/*
 * Opens a code-completion popup for the active editor and picks the word list from the kind of
 * file being edited. KAG files are also checked by caret position, so the TJS list is offered
 * inside script regions of a KAG file. Both paths store the shown window in the editor's
 * codeCompletionWindow field.
 */
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using ICSharpCode.TextEditor.Document;
using System.Windows.Forms;
using KKDE.Editor.TJS;
using KKDE.Editor.KAG;
using KKDE.Main;

namespace KKDE.Editor
{
	public class CodeCompletionAction : AbstractEditAction
	{


		public override void Execute(ICSharpCode.TextEditor.TextArea textArea)
		{
			// The text area must belong to a TextEditorEx, because any other control makes this
			// cast throw InvalidCastException.
			TextEditorEx editor = (TextEditorEx)textArea.MotherTextEditorControl;
			switch ( FileIdentify.GetFileKind(editor.FileName) ) {
				case FileKind.Kag:
					createKagCompletionWindow (editor);
					break;
				case FileKind.Tjs:
					createTjsCompletionWindow (editor);
					break;
				default:
					return;
			}
			
		}

		public void createKagCompletionWindow (TextEditorEx textEditor)
		{
			int offset = textEditor.ActiveTextArea.Caret.Offset;
			// The caret offset decides the provider: inside a TJS script region of this KAG file,
			// the TJS list is shown instead of the KAG list.
			if ( Global.KagTable.IsTjsScriptPosition(textEditor.FileName, offset) ) {
				createTjsCompletionWindow (textEditor);
				return;
			}


			textEditor.codeCompletionWindow = CodeCompletionWindow.ShowCompletionWindow(
	            textEditor.ParentForm, textEditor, textEditor.FileName, new KagCompletionDataProvider(), '\0');
		}

		public void createTjsCompletionWindow (TextEditorEx textEditor)
		{
			textEditor.codeCompletionWindow = CodeCompletionWindow.ShowCompletionWindow(
	            textEditor.ParentForm, textEditor, textEditor.FileName, new TjsCompletionDataProvider(), '\0');
		}
	}
}
