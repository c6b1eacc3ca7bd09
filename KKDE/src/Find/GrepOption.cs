/*
 * Carries the settings for a search across files: the text, the folder, a file filter, and flags
 * for subfolders, regex and case matching. By default it searches every file ("*.*"), including
 * subfolders, with regex and case matching on. The filter stays one string until GetFilterList
 * splits it.
 */
using System;
using KKDE.Main;

namespace KKDE.Find
{
	// GREP検索条件クラス
	public class GrepOption
	{

		// 検索する文字列
		private string text = "";
		public string Text
		{
			set { text = value; }
			get { return text; }
		}

		// 検索対象フォルダ名
		private string folderName = "";
		public string FolderName
		{
			set { folderName = value; }
			get{ return folderName; }
		}

		// 検索対象ファイルフィルター
		private string fileFilter = "*.*";
		public string FileFilter
		{
			set{ fileFilter = value; }
			get{ return fileFilter; }
		}

		// サブフォルダも検索するかどうか
		private bool checkSubFolder = true;
		public bool CheckSubFolder
		{
			set { checkSubFolder = value; }
			get { return checkSubFolder; }
		}

		// 正規表現を使って検索するかどうか
		private bool useRegex = true;
		public bool UseRegex
		{
			set { useRegex = value; }
			get { return useRegex; }
		}
        
		// 大文字小文字を区別するかどうか
		private bool matchCase = true;
		public bool MatchCase
		{
			set { matchCase = value; }
			get { return matchCase; }
		}

		// ファイルフィルタ分割文字
		private char filterSeparate = ';';
		public char FilterSeparate
		{
			set { filterSeparate = value; }
			get { return filterSeparate; }
		}

		public GrepOption()
		{
		}

		/// <summary>
		/// Every setting not passed here keeps its default.
		/// </summary>
		public GrepOption(string text, string folderName)
		{
			this.text = text;
			this.folderName = folderName;
		}

		public GrepOption(string text, string folderName, string fileFilter, bool checkSubFolder, 
			bool useRegex, bool matchCase)
		{
			this.text = text;
			this.folderName = folderName;
			this.fileFilter = fileFilter;
			this.checkSubFolder = checkSubFolder;
			this.useRegex = useRegex;
			this.matchCase = matchCase;
		}

		/// <summary>
		/// ファイルフィルタを分割して返す
		/// </summary>
		/// <returns>分割されたファイルフィルタ</returns>
		public string[] GetFilterList()
		{
			// For example, "*.cs;*.txt" with ';' gives {"*.cs", "*.txt"}. Split keeps empty items,
			// so "*.cs;" gives {"*.cs", ""}.
			string[] list = fileFilter.Split(filterSeparate);

			return list;
		}
	}
}
