/*
 * Settings read by XmlSerializer. The serializer builds the object with the default constructor
 * and sets only the elements found, so missing ones keep their defaults: extension copying on and
 * an empty background path. Load opens the file read-only and catches nothing, so a missing or
 * malformed file throws to the caller.
 */
using System.IO;
using System.Xml.Serialization;

namespace KKDE.Main
{
	/// <summary>
	/// KKDE の設定。KKDE.exe の隣の設定ファイル（XML）から読み込みます。
	/// </summary>
	public class KKDEOption
	{
		/// <summary>設定ファイル名</summary>
		public const string FILE_NAME = "KKDEOption.xml";

		private bool kagWriteFileExt = true;
		/// <summary>
		/// ファイル名をコピーするとき拡張子を付けるかどうか
		/// </summary>
		public bool KagWriteFileExt
		{
			get { return kagWriteFileExt; }
			set { kagWriteFileExt = value; }
		}

		private string imageviewBackgroundPath = "";
		/// <summary>
		/// イメージプレビューの壁紙のパス
		/// </summary>
		public string ImageviewBackgroundPath
		{
			get { return imageviewBackgroundPath; }
			set { imageviewBackgroundPath = value; }
		}

		/// <summary>
		/// 設定ファイルを読み込みます。
		/// </summary>
		public static KKDEOption Load(string fileName)
		{
			// The using block closes the stream even when deserialization throws.
			using(FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				return (KKDEOption)new XmlSerializer(typeof(KKDEOption)).Deserialize(stream);
			}
		}
	}
}
