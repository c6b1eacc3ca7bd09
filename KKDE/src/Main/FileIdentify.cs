/*
 * Chooses how a file is opened from its extension alone. The extension is lower-cased first, so
 * "BG.PNG" is an image. A null name, a name with no extension (GetExtension gives "") and any
 * unlisted extension such as ".txt" all give Text.
 */
using System.IO;

namespace KKDE.Main
{
	/// <summary>
	/// ファイルの種類
	/// </summary>
	public enum FileKind
	{
		/// <summary>KAG シナリオ（.ks）</summary>
		Kag,
		/// <summary>TJS スクリプト（.tjs）</summary>
		Tjs,
		/// <summary>画像（イメージプレビューで開く）</summary>
		Image,
		/// <summary>その他のテキスト</summary>
		Text
	}

	/// <summary>
	/// 拡張子からファイルの種類を判別します。
	/// </summary>
	public class FileIdentify
	{
		private FileIdentify()
		{
		}

		/// <summary>
		/// ファイル名がない（null）ときはその他のテキストです。
		/// </summary>
		public static FileKind GetFileKind(string fileName)
		{
			if(fileName == null)
				return FileKind.Text;
			switch(Path.GetExtension(fileName).ToLower())
			{
				case ".ks"	: return FileKind.Kag;
				case ".tjs"	: return FileKind.Tjs;
				case ".bmp"	:
				case ".jpg"	:
				case ".jpeg":
				case ".png"	:
				case ".tlg"	:
				case ".eri"	: return FileKind.Image;
				default		: return FileKind.Text;
			}
		}
	}
}
