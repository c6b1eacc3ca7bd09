/*
 * The main window: one editor filling the client area, a File menu with open and exit, and an Edit
 * menu with find. OpenFile sends images to a single ImageViewForm; every other file replaces the
 * editor's text and sets the title. The image window and the find window are both made on first
 * use and reused afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using KKDE.Editor;
using KKDE.Find;
using KKDE.Image;

namespace KKDE.Main
{
	/// <summary>
	/// KKDE のメインウィンドウ
	/// </summary>
	public class MainForm : Form
	{
		private TextEditorEx editor;
		private ImageViewForm imageView = null;
		private FindForm findForm = null;

		public MainForm()
		{
			editor = new TextEditorEx();
			editor.Dock = DockStyle.Fill;
			Controls.Add(editor);

			MenuItem openItem = new MenuItem("開く(&O)...", new EventHandler(openItem_Click));
			MenuItem exitItem = new MenuItem("終了(&X)", new EventHandler(exitItem_Click));
			MenuItem findItem = new MenuItem("検索(&F)...", new EventHandler(findItem_Click));
			Menu = new MainMenu(new MenuItem[] { new MenuItem("ファイル(&F)", new MenuItem[] { openItem, exitItem }),
				new MenuItem("編集(&E)", new MenuItem[] { findItem }) });
			ClientSize = new Size(640, 480);
			Text = "KKDE";
		}

		/// <summary>
		/// ファイルを開きます。画像はイメージプレビューに、それ以外はエディタに開きます。
		/// </summary>
		public void OpenFile(string fileName)
		{
			// Relative names, such as command-line arguments, are resolved against the current
			// directory here, so the editor's FileName, and with it the KAG table key, is a full
			// path.
			fileName = Path.GetFullPath(fileName);
			if(FileIdentify.GetFileKind(fileName) == FileKind.Image)
			{
				if(imageView == null)
					imageView = new ImageViewForm();
				imageView.LoadImage(fileName);
				imageView.Show();
			}
			else
			{
				editor.LoadFile(fileName);
				Text = "KKDE - " + Path.GetFileName(fileName);
			}
		}

		private void openItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if(dialog.ShowDialog(this) == DialogResult.OK)
				OpenFile(dialog.FileName);
		}

		/// <summary>
		/// エディタの検索ウィンドウを表示します。
		/// </summary>
		private void findItem_Click(object sender, EventArgs e)
		{
			if(findForm == null)
				findForm = new FindForm(editor);
			// Show makes a new or hidden find window visible, and Activate brings it to the front
			// if it was already open behind.
			findForm.Show();
			findForm.Activate();
		}

		private void exitItem_Click(object sender, EventArgs e)
		{
			// Closing the main form ends the Application.Run loop in Program.
			Close();
		}
	}
}
