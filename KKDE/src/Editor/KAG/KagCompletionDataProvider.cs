/*
 * Supplies the KAG built-in tag names as completion candidates. GenerateCompletionData returns one
 * DefaultCompletionData per entry of the ascending tagNames table, whatever the file, text area or
 * typed character. The list is therefore the same on every call, and its first entry is the
 * alphabetically first tag; the completion tests rely on that first entry being "animstart".
 */
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Gui.CompletionWindow;

namespace KKDE.Editor.KAG
{
	/// <summary>
	/// KAG のタグ名の補完候補
	/// </summary>
	public class KagCompletionDataProvider : ICompletionDataProvider
	{
		/// <summary>KAG の組み込みタグ名（昇順）</summary>
		private static readonly string[] tagNames = {
			"animstart", "animstop", "autowc", "backlay", "bgmopt", "button", "call", "cancelautomode",
			"cancelskip", "ch", "checkbox", "clearsysvar", "clearvar", "clickskip", "close", "cm",
			"commit", "copybookmark", "copylay", "ct", "current", "cursor", "deffont", "defstyle",
			"delay", "disablestore", "edit", "else", "elsif", "emb", "endhact", "endif",
			"endignore", "endindent", "endlink", "endmacro", "endnowait", "endscript", "er", "erasebookmark",
			"erasemacro", "eval", "fadebgm", "fadeinbgm", "fadeinse", "fadeoutbgm", "fadeoutse", "fadese",
			"font", "freeimage", "glyph", "goback", "gotostart", "graph", "hact", "hch",
			"hidemessage", "history", "hr", "if", "ignore", "image", "indent", "iscript",
			"jump", "l", "laycount", "layopt", "link", "load", "loadplugin", "locate",
			"locklink", "locksnapshot", "macro", "mapaction", "mapdisable", "mapimage", "mappfont", "move",
			"nowait", "openvideo", "p", "pausebgm", "pimage", "playbgm", "playse", "playvideo",
			"position", "preparevideo", "ptext", "quake", "r", "rclick", "record", "resetfont",
			"resetstyle", "resetwait", "resumebgm", "return", "rewindvideo", "ruby", "s", "save",
			"seopt", "setbgmlabel", "setbgmstop", "showhistory", "startanchor", "stopbgm", "stopmove", "stopquake",
			"stopse", "stoptrans", "stopvideo", "store", "style", "tempload", "tempsave", "title",
			"trace", "trans", "unlocklink", "unlocksnapshot", "video", "wa", "wait", "waitclick",
			"waittrig", "wb", "wc", "wf", "wl", "wm", "wp", "wq",
			"ws", "wt", "wv", "xchgbgm"
		};

		public DefaultCompletionData[] GenerateCompletionData(string fileName, TextArea textArea, char charTyped)
		{
			// Each call builds a new array, index for index with tagNames, so the candidates keep
			// the table's order. A new tag must go in its sorted place, or the candidates come
			// back out of order.
			DefaultCompletionData[] data = new DefaultCompletionData[tagNames.Length];
			for(int i = 0; i < tagNames.Length; i++)
				data[i] = new DefaultCompletionData(tagNames[i]);
			return data;
		}
	}
}
