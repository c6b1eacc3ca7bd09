/*
 * Shows one image inside a scrolling panel and lets the caller step to the previous or next
 * supported file in the same folder. Common raster formats load through System.Drawing, and other
 * extensions load through the spilib plugin loader. The display mode is not stored in a field;
 * getMode derives it from the picture box SizeMode together with the panel AutoScroll flag, so
 * SetImageStretch, SetImageAuto and the zoom methods switch mode just by setting those two values.
 * Each LoadImage ends by reapplying the stretch fit and the current zoom step, and each of these
 * acts only in its own mode. Mouse handlers on both the panel and the picture box feed one
 * drag-to-scroll routine.
 */
#region Imports

using System;
using System.Drawing;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using spilib;

#endregion

namespace KKDE.Image
{
	/// <summary>
	/// 画面イメージ表示用パネル。
	/// </summary>
	/// <example> 使用例 
	/// <code>
	/// KKDE.Image.PicturePanel ipanel = new KKDE.Image.PicturePanel();
	/// ipanel.LoadImage("C:\\newimage.gif");
	/// myPanel.Add(ipanel);
	/// </code>
	/// </example>
	public class PicturePanel : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Index of the 1.0 entry in magniArray, so zoom restarts at actual size.
		/// </summary>
		private const int MAGNI_FIRSTPOS = 14;

		#region ImageViewMode

		private enum ImageViewMode
		{
			/// <summary>自動</summary>
			Auto,
			/// <summary>自動かつフォームサイズに合わせる</summary>
			Stretch,
			/// <summary>拡大縮小</summary>
			EnlargedReduction
		}

		#endregion

		#region "プロパティ"

		/// <summary>
		/// ファイル名を返します。
		/// </summary>
		/// <example> 使用例
		/// <code>
		/// filename = this.FileName;
		/// </code>
		/// </example>
		public string FileName
		{
			get
			{
				return fileName;
			}
		}

		/// <summary>
		/// イメージサイズを返します。
		/// </summary>
		/// <example> 使用例
		/// <code>
		/// size = this.ImageSize;
		/// </code>
		/// </example>
		public Size ImageSize
		{
			get
			{
				if(picBox.Image != null)
					return picBox.Image.Size;
				return new Size(0,0);
			}
		}

		#endregion

		#region プライベート変数

		/// <summary>イメージ表示用ピクチャボックス</summary>
		private PictureBox picBox = null;
		private int magniPos = MAGNI_FIRSTPOS;
		/// <summary>
		/// Zoom steps in ascending order, 28 entries; EnlargeImage and ReduceImage move magniPos
		/// one entry at a time and stop at 0.01 and 16.0.
		/// </summary>
		private readonly double[] magniArray = {
											 0.01,
											 0.015,
											 0.02,
											 0.03,
											 0.04,
											 0.05,
											 0.0625,
											 0.0833,
											 0.125,
											 0.1667,
											 0.25,
											 0.3333,
											 0.5,
											 0.6667,
											 1.0,
											 1.5,
											 2.0,
											 2.5,
											 3.0,
											 3.5,
											 4.0,
											 4.5,
											 5.0,
											 6.0,
											 7.0,
											 8.0,
											 12.0,
											 16.0};

		/// <summary>
		/// Stays null when plugin discovery throws in the constructor; the load, folder-list and
		/// about-text paths test for null before using it.
		/// </summary>
		private SpiLib spiLib = null;
		/// <summary>
		/// Set only while a button is held down over a panel that shows a scroll bar; the move
		/// handler scrolls only while it is true.
		/// </summary>
		private bool movingMouse = false;
		private Point nowMousePos = new Point(0,0);
		private string fileName = "";
		/// <summary>
		/// Sorted full paths of the supported files in the folder of the current file, walked by
		/// PreImage and NextImage.
		/// </summary>
		private StringCollection fileList = new StringCollection();

		#endregion

		#region パネル設定

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public PicturePanel(string pluginFolder)
		{
			// InitializeComponent leaves AutoScroll false and the picture box below is set to
			// StretchImage, so the panel starts in Stretch mode.
			InitializeComponent();

			//イメージ表示用ピクチャボックス設定
			picBox = new PictureBox();
			picBox.Location = new Point(0,0);
			picBox.Size = new Size(500,500);
			picBox.Dock = DockStyle.None;
			picBox.SizeMode = PictureBoxSizeMode.StretchImage;
			picBox.Cursor = Cursors.Hand;
			
			//~ 壁紙ピクチャ設定
			picBox.BackgroundImage = System.Drawing.Image.FromFile(KKDE.Main.Global.KKDEOption.ImageviewBackgroundPath);

			//マウスイベント追加
			picBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseDown);
			// The picture box covers the panel, so its mouse events are forwarded to the panel
			// handlers; this lets a drag started on the image scroll the panel.
			picBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseMove);
			picBox.MouseUp += new MouseEventHandler(this.picBox_MouseUp);
			
			//イメージ表示用ピクチャボックスパネルに追加
			Controls.Add(picBox);

			// spi プラグイン検出
			try 
			{
				// A SpiException here is shown to the user and leaves spiLib null, so the panel
				// still works for the built-in formats.
				this.spiLib = new SpiLib(pluginFolder);
			} 
			catch(SpiException e)
			{
				// spi 初期化例外
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// メソッドは、パネル上にあるコントロールの内容と外観を設定します。
		/// </summary>
		private void InitializeComponent()
		{
			AutoScroll = false;
			Dock = DockStyle.Fill;
			Resize += new EventHandler(this.PicturePanel_Resize);
			MouseUp += new MouseEventHandler(this.PicturePanel_MouseUp);
			MouseMove += new MouseEventHandler(this.PicturePanel_MouseMove);
			MouseDown += new MouseEventHandler(this.PicturePanel_MouseDown);
		}

		/// <summary>
		/// イメージのクリアします。
		/// </summary>
		private void initImage()
		{
			// Disposes the shown image before it is replaced and clears fileName; with no image
			// shown, fileName is left as it was.
			if( picBox.Image != null )
			{
				picBox.Image.Dispose();
				picBox.Image = null;
				fileName = "";
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。壁紙のファイルもここで閉じます。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Releases the wallpaper loaded with Image.FromFile in the constructor, which
				// keeps its file open until the image is disposed.
				picBox.BackgroundImage.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region LoadImage

		/// <summary>
		/// 指定したファイルからイメージを読み込みます。
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <returns>None</returns>
		/// <example> 使用例
		/// <code>
		/// LoadImage("c:\\sample.bmp");
		/// </code>
		/// </example>
		public void LoadImage(string fileName)
		{
			// サポートしている拡張子か調べる
			string ext = Path.GetExtension(fileName ).ToLower();
			
			// The extension is lowercased first, so .PNG and .png take the same branch; a name
			// with no extension falls to the default branch and is looked up as "*".
			switch( ext )
			{
					// アプリケーションで対応する拡張子
				case ".bmp":
				case ".jpg":
				case ".jpeg":
				case ".png":
					this.initImage();
					picBox.Image = System.Drawing.Image.FromFile( fileName );
					this.setFileNameList(fileName);					
					break;
					// SPIで対応する拡張子
				default:
					// Plugin discovery failed in the constructor when spiLib is null, so no plugin
					// format is supported then.
					if( spiLib != null && spiLib.IsSupportExt("*" + ext ) == true )
					{
						// 初期化
						this.initImage();

						try
						{
							// 読み込み
							picBox.Image = spiLib.GetPicture( fileName );
							this.setFileNameList(fileName);					
						} 
						catch( SpiException sse )
						{
							// On a decode failure the previous image is already disposed, so the
							// panel is left empty, with the failed file as the position for next/previous.
							this.setFileNameList(fileName);
							MessageBox.Show(sse.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					// An extension that neither branch accepts reaches here without changing the
					// image, fileName or file list.
					break;
			}
			// Both calls run after every load. The first refits the image only in Stretch mode,
			// and the second reapplies the current zoom step only in EnlargedReduction mode, so a
			// new image keeps the zoom level of the one before it.
			resizeStretchImage();
			resetEnlargedReduction();
		}

		/// <summary>
		/// フォルダ内のファイルリストを作成します。
		/// </summary>
		/// <param name="newFileName">新しく読み込んだファイル</param>
		private void setFileNameList(string newFileName)
		{
			// 前回のフォルダと異なったらリストを作成しなおす
			if( ( fileName == "" ) || ( Path.GetDirectoryName(fileName) != Path.GetDirectoryName(newFileName) ) )
			{
				// ファイルリストの作成
				string[] files = System.IO.Directory.GetFiles(Path.GetDirectoryName(newFileName));

				// ソート
				Array.Sort(files);
				
				// 対応ファイルリストのクリア
				fileList.Clear();

				// 対応ファイル抽出
				for( int i=0; i < files.Length; i++ )
				{
					// Uses the same extension filter as LoadImage, so the list holds exactly the
					// files LoadImage accepts by extension.
					string ext = Path.GetExtension( files[i] ).ToLower();
					switch( ext )
					{
						case ".bmp":
						case ".jpg":
						case ".jpeg":
						case ".png":
							fileList.Add( files[i] );
							break;
						default:
							if( spiLib != null && spiLib.IsSupportExt("*" + ext ) == true )
							{
								fileList.Add( files[i] );
							}
							break;
					}
				}
			}
			// Because initImage clears fileName whenever an image was showing, the list is rebuilt
			// on most loads. The folder comparison above matters mainly when the panel was empty,
			// as after a failed plugin decode.
			fileName = newFileName;
		}

		#endregion

		#region イメージを自分の大きさに合わせて表示

		/// <summary>
		/// 自分の大きさに合わせて表示するように設定します。
		/// </summary>
		/// <returns>None</returns>
		/// <example> 使用例 
		/// <code>
		/// SetImageStretch()
		/// </code>
		/// </example>
		public void SetImageStretch()
		{
			// StretchImage with AutoScroll off is what getMode reports as Stretch.
			picBox.SizeMode = PictureBoxSizeMode.StretchImage;
			this.AutoScroll = false;
			resizeStretchImage();
		}

		/// <summary>
		/// 自分の大きさに合わせて、イメージをリサイズします。
		/// </summary>
		private void resizeStretchImage()
		{
			// Fits the whole image inside the panel, keeping its aspect ratio, by taking the
			// smaller of the two scale factors. Example: a 400x400 image in an 800x600 panel gives
			// vImag 1.5 and hImag 2.0, so the box becomes 600x600.
			if( picBox.Image != null && getMode() == ImageViewMode.Stretch )
			{
				Size imgSize = picBox.Image.Size;
				Size mySize = this.Size;
				
				double vImag = (double)mySize.Height / (double)imgSize.Height;
				double hImag = (double)mySize.Width / (double)imgSize.Width;

				if( vImag < hImag )
				{
					picBox.Height = mySize.Height;
					picBox.Width = (int)(imgSize.Width * vImag);
				}
				else
				{
					picBox.Width = mySize.Width;
					picBox.Height = (int)(imgSize.Height * hImag);
				}
			}
		}

		#endregion

		#region イメージを自動で表示

		/// <summary>
		/// イメージを大きさに合わせて自動で表示するように設定します。
		/// </summary>
		/// <returns>None</returns>
		/// <example> 使用例 
		/// <code>
		/// SetImageAuto()
		/// </code>
		/// </example>
		public void SetImageAuto()
		{
			// AutoSize makes getMode report Auto, where neither resize routine acts; the picture
			// box sizes itself to the image and the panel scrolls.
			picBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.AutoScroll = true;
		}
		#endregion

		#region パネルイベント

		/// <summary>
		/// Only Stretch mode depends on the panel size, so zoomed and Auto views are not refitted.
		/// </summary>
		private void PicturePanel_Resize(object sender, EventArgs e)
		{
			resizeStretchImage();
		}
		#endregion

		#region 拡大縮小
		/// <summary>
		/// イメージを拡大します。
		/// </summary>
		/// <returns>None</returns>
		public void EnlargeImage()
		{
			// Entering zoom from another mode first resets the step to 1.0, so the first
			// EnlargeImage shows 1.5x and the first ReduceImage shows 0.6667x.
			initEnlargedReduction();

			// At the last step (16.0) the call does nothing, not even a resize.
			if(magniPos < magniArray.Length-1)
			{
				magniPos++;
				resizeEnlargedReduction( magniArray[magniPos] );
			}

		}

		/// <summary>
		/// イメージを縮小します。
		/// </summary>
		/// <returns>None</returns>
		public void ReduceImage()
		{
			initEnlargedReduction();

			if(magniPos > 0)
			{
				magniPos--;
				resizeEnlargedReduction( magniArray[magniPos] );
			}
		}

		/// <summary>
		/// 表示形式を初期化します。
		/// </summary>
		private void initEnlargedReduction()
		{
			// StretchImage with AutoScroll on is the EnlargedReduction mode; once in that mode,
			// magniPos is kept between calls.
			if( getMode() != ImageViewMode.EnlargedReduction )
			{
				picBox.SizeMode = PictureBoxSizeMode.StretchImage;
				this.AutoScroll = true;
				magniPos = MAGNI_FIRSTPOS;
			}
		}

		/// <summary>
		/// 等倍で表示するように調整します。
		/// </summary>
		private void resetEnlargedReduction()
		{
			resizeEnlargedReduction( magniArray[magniPos] );
		}

		/// <summary>
		/// イメージを等倍のイメージをリサイズします。
		/// </summary>
		/// <param name="magnifi">拡大縮小率</param>
		private void resizeEnlargedReduction(double magnifi)
		{
			// Scales from the image's own pixel size, not from the current box size, so steps do
			// not compound. Example: a 640x480 image at step 0.3333 becomes 213x159 after
			// truncation.
			if( picBox.Image != null && getMode() == ImageViewMode.EnlargedReduction )
			{
				picBox.Width = (int)(picBox.Image.Width * magnifi);
				picBox.Height = (int)(picBox.Image.Height * magnifi);
			}
		}

		#endregion

		#region マウスイベント。画面移動用

		private void picBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PicturePanel_MouseDown(sender, e);
		}

		private void picBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PicturePanel_MouseMove(sender, e);
		}

		private void picBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PicturePanel_MouseUp(sender, e);
		}

		/// <summary>
		/// マウスボタン押下イベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">マウスイベント</param>
		private void PicturePanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// VScroll and HScroll are true only while the matching scroll bar is shown, so a press
			// on a view that fits the panel starts no drag.
			if( this.VScroll || this.HScroll )
			{
				movingMouse = true;
				nowMousePos = new Point(e.X,e.Y);
			}
		}

		/// <summary>
		/// マウスカーソル移動イベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">マウスイベント</param>
		private void PicturePanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( movingMouse )
			{
				// AutoScrollPosition reads back as negative offsets but is set with positive ones,
				// hence the negation. Example: it reads (-100,-50), the press was at (10,10) and
				// the pointer is now at (30,10), so the new X is -(20 - 100) = 80 and the view
				// follows the mouse.
				AutoScrollPosition = new Point (
					-(e.X - nowMousePos.X + AutoScrollPosition.X),
					-(e.Y - nowMousePos.Y + AutoScrollPosition.Y) );
			}
		}

		/// <summary>
		/// マウスボタン解除イベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">マウスイベント</param>
		private void PicturePanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			movingMouse = false;
			nowMousePos = new Point (0,0);
		}

		#endregion

		#region 画像の状態確認

		/// <summary>
		/// 画像の表示モード
		/// </summary>
		/// <returns>画像の表示モード</returns>
		private ImageViewMode getMode()
		{
			// SizeMode and AutoScroll together encode the mode; any other SizeMode counts as Auto.
			if( picBox.SizeMode == PictureBoxSizeMode.AutoSize )
				return ImageViewMode.Auto;
			else if( picBox.SizeMode == PictureBoxSizeMode.StretchImage && this.AutoScroll == false )
				return ImageViewMode.Stretch;
			else if( picBox.SizeMode == PictureBoxSizeMode.StretchImage && this.AutoScroll == true )
				return ImageViewMode.EnlargedReduction;
			return ImageViewMode.Auto;
		}

		#endregion

		#region 前の画像を表示

		/// <summary>
		/// 前の画像を表示
		/// </summary>
		/// <returns>成功：true　失敗：false</returns>
		public bool PreImage()
		{
			// Looks up fileName by exact string match. Returns false without loading when fileName
			// is not in the list or is its first entry.
			string preFileName = "";
			for( int i=0; i<fileList.Count; i++ )
			{
				if( fileList[i] == fileName  )
				{
					if( i == 0 )
						break;
					preFileName = fileList[i-1];
					break;
				}
			}
			if( preFileName != "" )
			{
				LoadImage(preFileName);
				return true;
			}
			return false;
		}

		#endregion

		#region 次の画像を表示

		/// <summary>
		/// 次の画像を表示
		/// </summary>
		/// <returns>成功：true　失敗：false</returns>
		public bool NextImage()
		{
			// Same lookup as PreImage, but returns false when fileName is missing or is the last
			// entry.
			string nextFileName = "";
			for( int i=0; i<fileList.Count; i++ )
			{
				if( fileList[i] == fileName  )
				{
					if( i == fileList.Count-1 )
						break;
					nextFileName = fileList[i+1];
					break;
				}
			}
			if( nextFileName != "" )
			{
				LoadImage(nextFileName);
				return true;
			}
			return false;
		}

		#endregion

		#region Spiプラグイン

		/// <summary>
		/// Spiプラグインの情報の取得
		/// </summary>
		/// <param name="infoNo">取得対象番号</param>
		/// <param name="ext">拡張子（*.tlg）</param>
		/// <returns>プラグイン情報</returns>
		public string GetSpiInfo(int infoNo, string ext)
		{
			// ext takes the wildcard form used by IsSupportExt, such as "*.tlg"; an unsupported
			// extension yields an empty string.
			if( spiLib.IsSupportExt(ext) )
			{
				return spiLib.GetPluginInfo(ext,infoNo);
			}
			return string.Empty;
		}

		/// <summary>
		/// Spiプラグインの情報の表示情報の取得(about表示用)
		/// </summary>
		/// <returns>プラグイン情報</returns>
		public string GetSpiInfo()
		{
			string strBuf="";

			// Reports only these two extensions, each with two info entries. When no plugin
			// handles an extension, or plugin discovery failed, a not-installed line is shown in
			// its place.
			string strTlg = "*.tlg";
			string strEri = "*.eri";

			strBuf += "TLGプラグイン：\r\n";
			
			if( spiLib != null && spiLib.IsSupportExt(strTlg) )
			{
				strBuf += spiLib.GetPluginInfo(strTlg,3) + "\r\n";
				strBuf += spiLib.GetPluginInfo(strTlg,1) + "\r\n";
			}
			else
			{
				strBuf += "TLGプラグインはインストールされていません。\r\n";
			}

			strBuf += "\r\n";
			strBuf += "ERIプラグイン：\r\n";
		
			if( spiLib != null && spiLib.IsSupportExt(strEri) )
			{
				strBuf += spiLib.GetPluginInfo(strEri,3) + "\r\n";
				strBuf += spiLib.GetPluginInfo(strEri,1) + "\r\n";
			}
			else
			{
				strBuf += "ERIプラグインはインストールされていません。";
			}
			return strBuf;
		}

		/// <summary>
		/// プラグインダイアログ表示
		/// </summary>
		/// <param name="ext">拡張子</param>
		/// <returns>成功：true　失敗：false</returns>
		public bool ShowSpiConfigDlg(string ext)
		{
			// Forwards ext and this panel's window handle to the plugin configuration dialog call
			// and returns that call's result.
			return spiLib.ConfigurationDlg(ext, this.Handle, 1);
		}

		#endregion
	}
}
