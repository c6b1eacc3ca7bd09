/*
 * Tests code completion end to end on real files. OpenEditor writes the text into a new folder and
 * loads it into an editor on a shown form; Complete puts the caret at an offset, runs the
 * completion action and returns the selected first candidate, or null when no window opened. The
 * checks: a .ks file offers KAG tags outside [iscript] and @iscript blocks and TJS words inside
 * them, the KAG table follows edits, .tjs gives TJS words and .txt gives nothing.
 */
using System.IO;
using System.Windows.Forms;
using KKDE.Editor;
using Xunit;

namespace KKDE.Tests
{
	public class CompletionTests
	{
		static TextEditorEx OpenEditor(string fileName, string text)
		{
			string path = Path.Combine(TestEnv.NewFolder(), fileName);
			File.WriteAllText(path, text);
			TextEditorEx editor = new TextEditorEx();
			Form form = new Form();
			form.Controls.Add(editor);
			form.Show();
			editor.LoadFile(path);
			return editor;
		}

		static string Complete(TextEditorEx editor, int offset)
		{
			// This is cleared first so that a window left by the previous call is not read as this
			// call's result.
			editor.codeCompletionWindow = null;
			editor.ActiveTextArea.Caret.Offset = offset;
			new CodeCompletionAction().Execute(editor.ActiveTextArea);
			return editor.codeCompletionWindow == null ? null : editor.codeCompletionWindow.SelectedData.Text;
		}

		[Fact]
		public void CtrlSpaceListsKagTagsOrTjsWordsByFileKindAndPosition()
		{
			string scene = "[cm]\n[iscript]\nvar abc;\n[endscript]\n@iscript\nzz\n";
			TextEditorEx ks = OpenEditor("scene.ks", scene);
			Assert.Equal("animstart", Complete(ks, 0));
			ks.codeCompletionWindow.InsertSelectedItem();
			// Inserting "animstart" at 0 shifts the text by 9, which is why later offsets come
			// from IndexOf on the current text.
			Assert.Equal("animstart" + scene, ks.ActiveTextArea.Text);
			// 変更後の本文で [iscript] ～ [endscript] の中を見る
			Assert.Equal("abc", Complete(ks, ks.ActiveTextArea.Text.IndexOf("var")));
			// 11 is the length of "[endscript]", so the caret sits right after the closing tag.
			// The tag's match ends at the offset and still counts, which leaves inScript false, so
			// the offset is outside the block.
			Assert.Equal("animstart", Complete(ks, ks.ActiveTextArea.Text.IndexOf("[endscript]") + 11));
			Assert.Equal("abc", Complete(ks, ks.ActiveTextArea.Text.IndexOf("zz")));

			// TJS words sort culture-aware, so "class" comes before "Foo", "var" and "x".
			Assert.Equal("class", Complete(OpenEditor("lib.tjs", "class Foo { var x; }"), 0));
			Assert.Null(Complete(OpenEditor("note.txt", "[cm]"), 0));
		}
	}
}
