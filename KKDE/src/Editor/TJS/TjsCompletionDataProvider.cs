/*
 * Builds TJS completion candidates by lexing the whole document text and keeping each identifier
 * or keyword value once. The SortedList keyed by the word drops repeats and orders keys with its
 * default culture-aware string comparison, so "class" sorts before "Foo".
 */
using System.Collections;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Gui.CompletionWindow;

namespace KKDE.Editor.TJS
{
	/// <summary>
	/// TJS の補完候補。ドキュメントの本文に現れる識別子とキーワードです。
	/// </summary>
	public class TjsCompletionDataProvider : ICompletionDataProvider
	{
		public DefaultCompletionData[] GenerateCompletionData(string fileName, TextArea textArea, char charTyped)
		{
			TjsLexer lexer = new TjsLexer(fileName, new TjsStringReader(textArea.Document.TextContent));
			SortedList words = new SortedList();
			while(lexer.advance())
			{
				string word = (string)lexer.value();
				if(lexer.token() == (int)Token.IDENTIFIER || TjsKeywords.IsKeyword(word))
					words[word] = word;
			}
			DefaultCompletionData[] data = new DefaultCompletionData[words.Count];
			for(int i = 0; i < words.Count; i++)
				data[i] = new DefaultCompletionData((string)words.GetKey(i));
			return data;
		}
	}
}
