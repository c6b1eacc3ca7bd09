/*
 * A dockable preview window made of a toolbar, a panel holding a PicturePanel, and a status bar
 * that shows the current file name and pixel size. Toolbar clicks are routed by each button's Tag
 * string to small handlers, and each handler forwards to the PicturePanel. Only the handlers that
 * change which image is shown (LoadImage, previous and next) refresh the status bar afterwards.
 * HideOnClose is set, so closing the window hides it instead of disposing it, and the same
 * instance and its loaded image stay in place when it is shown again.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using KKDE.Main;

namespace KKDE.Image
{
	/// <summary>
	/// イメージプレビューウィンドウ
	/// </summary>
	public class ImageViewForm : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton toolBarNextImage;
		private System.Windows.Forms.ToolBarButton toolBarSep1;
		private System.Windows.Forms.ToolBarButton toolBarSep2;
		private System.Windows.Forms.ToolBarButton toolBarStretchSize;
		private System.Windows.Forms.ToolBarButton toolBarActualSize;
		private System.Windows.Forms.ToolBarButton toolBarEnlarged;
		private System.Windows.Forms.ToolBarButton toolBarReduction;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton toolBarSep3;
		private System.Windows.Forms.ToolBarButton toolBarFileName;
		private System.Windows.Forms.ToolBarButton toolBarPreImage;
		private System.Windows.Forms.Panel basePanel;
		private System.Windows.Forms.StatusBar imageInfoStatusBar;
		private System.Windows.Forms.ToolBarButton toolBarSep4;
		private System.Windows.Forms.ToolBarButton toolBarAbout;
		private System.Windows.Forms.ImageList toolIconList;
		/// <summary>
		/// Built in the constructor rather than by the designer, and every handler below uses it
		/// without a null check.
		/// </summary>
		private PicturePanel picPanel;

		/// <summary>
		/// Read only once, when the PicturePanel is constructed, so changing it later has no effect
		/// on the panel.
		/// </summary>
		private string pluginFolder = "plugin";

		/// <summary>
		/// The picture panel is added after InitializeComponent, because basePanel exists only once
		/// that has run.
		/// </summary>
		public ImageViewForm()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

			picPanel = new PicturePanel(pluginFolder);
			basePanel.Controls.Add(picPanel);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's component container is released here; the PicturePanel sits in
			// basePanel's Controls and is disposed by base.Dispose along with the other child
			// controls.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッド内のコードを
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageViewForm));
			this.toolIconList = new System.Windows.Forms.ImageList(this.components);
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarPreImage = new System.Windows.Forms.ToolBarButton();
			this.toolBarNextImage = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarStretchSize = new System.Windows.Forms.ToolBarButton();
			this.toolBarActualSize = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarEnlarged = new System.Windows.Forms.ToolBarButton();
			this.toolBarReduction = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarFileName = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarAbout = new System.Windows.Forms.ToolBarButton();
			this.basePanel = new System.Windows.Forms.Panel();
			this.imageInfoStatusBar = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// toolIconList
			// 
			this.toolIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.toolIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolIconList.ImageStream")));
			this.toolIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.toolBarPreImage,
																					   this.toolBarNextImage,
																					   this.toolBarSep1,
																					   this.toolBarStretchSize,
																					   this.toolBarActualSize,
																					   this.toolBarSep2,
																					   this.toolBarEnlarged,
																					   this.toolBarReduction,
																					   this.toolBarSep3,
																					   this.toolBarFileName,
																					   this.toolBarSep4,
																					   this.toolBarAbout});
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.toolIconList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(292, 28);
			this.toolBar.TabIndex = 0;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBarPreImage
			// 
			this.toolBarPreImage.ImageIndex = 0;
			this.toolBarPreImage.Tag = "PreImage";
			this.toolBarPreImage.ToolTipText = "前の画像を表示";
			// 
			// toolBarNextImage
			// 
			this.toolBarNextImage.ImageIndex = 1;
			this.toolBarNextImage.Tag = "NextImage";
			this.toolBarNextImage.ToolTipText = "次の画像を表示";
			// 
			// toolBarSep1
			// 
			this.toolBarSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarStretchSize
			// 
			this.toolBarStretchSize.ImageIndex = 2;
			this.toolBarStretchSize.Tag = "StretchSize";
			this.toolBarStretchSize.ToolTipText = "ウィンドウに合わせる";
			// 
			// toolBarActualSize
			// 
			this.toolBarActualSize.ImageIndex = 3;
			this.toolBarActualSize.Tag = "ActualSize";
			this.toolBarActualSize.ToolTipText = "原寸大";
			// 
			// toolBarSep2
			// 
			this.toolBarSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarEnlarged
			// 
			this.toolBarEnlarged.ImageIndex = 4;
			this.toolBarEnlarged.Tag = "Enlarged";
			this.toolBarEnlarged.ToolTipText = "拡大";
			// 
			// toolBarReduction
			// 
			this.toolBarReduction.ImageIndex = 5;
			this.toolBarReduction.Tag = "Reduction";
			this.toolBarReduction.ToolTipText = "縮小";
			// 
			// toolBarSep3
			// 
			this.toolBarSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarFileName
			// 
			this.toolBarFileName.ImageIndex = 6;
			this.toolBarFileName.Tag = "FileName";
			this.toolBarFileName.ToolTipText = "ファイル名をコピーする";
			// 
			// toolBarSep4
			// 
			this.toolBarSep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarAbout
			// 
			this.toolBarAbout.ImageIndex = 7;
			this.toolBarAbout.Tag = "About";
			this.toolBarAbout.ToolTipText = "Susie Plug-inの情報を表示する";
			// 
			// basePanel
			// 
			this.basePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.basePanel.Location = new System.Drawing.Point(0, 28);
			this.basePanel.Name = "basePanel";
			this.basePanel.Size = new System.Drawing.Size(292, 223);
			this.basePanel.TabIndex = 1;
			// 
			// imageInfoStatusBar
			// 
			this.imageInfoStatusBar.Location = new System.Drawing.Point(0, 251);
			this.imageInfoStatusBar.Name = "imageInfoStatusBar";
			this.imageInfoStatusBar.Size = new System.Drawing.Size(292, 22);
			this.imageInfoStatusBar.TabIndex = 2;
			this.imageInfoStatusBar.Text = "NoImage";
			// 
			// ImageViewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.basePanel);
			this.Controls.Add(this.imageInfoStatusBar);
			this.Controls.Add(this.toolBar);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ImageViewForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.Text = "イメージプレビュー";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 対象の画像を開く
		/// </summary>
		public void LoadImage(string fileName)
		{
			// The panel's FileName and ImageSize change after this call, and updateStatusBar reads
			// both, so the refresh must come after it.
			picPanel.LoadImage(fileName);
			updateStatusBar();
		}

		/// <summary>
		/// Shows "name [width×height]" only when a file is loaded and its size is not empty,
		/// otherwise "NoImage", the same text the designer sets.
		/// </summary>
		private void updateStatusBar()
		{
			string fileName = picPanel.FileName;
			Size imageSize = picPanel.ImageSize;
			// For a file C:\img\bg.png of 640 by 480 this shows "bg.png [640×480]"; an empty name
			// or a zero-sized image shows NoImage instead.
			if(fileName != "" && !imageSize.IsEmpty)
			{
				imageInfoStatusBar.Text
					= string.Format("{0} [{1}×{2}]", Path.GetFileName(fileName),
					imageSize.Width, imageSize.Height);
			}
			else
			{
				imageInfoStatusBar.Text = "NoImage";
			}
		}

		#region ボタン操作
		/// <summary>
		/// ツールバーボタンクリック時の動作
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their Tag string, so a Tag changed in the designer must
			// change here too; separators and unknown tags do nothing.
			switch((string)e.Button.Tag)
			{
				case "PreImage" : toolBarPreImage_Click(); break;
				case "NextImage" : toolBarNextImage_Click(); break;
				case "StretchSize": toolBarStretchSize_Click(); break;
				case "ActualSize": toolBarActualSize_Click(); break;
				case "Enlarged": toolBarEnlarged_Click(); break;
				case "Reduction" : toolBarReduction_Click(); break;
				case "FileName" : toolBarFileName_Click(); break;
				case "About" : toolBarAbout_Click(); break;
			}
		}

		private void toolBarPreImage_Click()
		{
			picPanel.PreImage();
			// Changing the image changes the name and size, so the status bar is refreshed; the
			// resize and zoom buttons keep the file and skip this.
			updateStatusBar();
		}

		private void toolBarNextImage_Click()
		{
			picPanel.NextImage();
			updateStatusBar();
		}

		private void toolBarStretchSize_Click()
		{
			picPanel.SetImageStretch();
		}

		private void toolBarActualSize_Click()
		{
			picPanel.SetImageAuto();
		}

		private void toolBarEnlarged_Click()
		{
			picPanel.EnlargeImage();
		}

		private void toolBarReduction_Click()
		{
			picPanel.ReduceImage();
		}

		private void toolBarFileName_Click()
		{
			// File.Exists is false for an empty name as well, so one warning covers both no image
			// and a file since deleted.
			if(File.Exists(picPanel.FileName))
			{
				string content = "";
				// The option decides whether the name goes to the clipboard with its extension, as
				// in "bg.png", or without it, as "bg".
				if(Global.KKDEOption.KagWriteFileExt)
					content = Path.GetFileName(picPanel.FileName);
				else
					content = Path.GetFileNameWithoutExtension(picPanel.FileName);
				// The one-argument overload does not keep the text on the clipboard after the
				// program exits.
				System.Windows.Forms.Clipboard.SetDataObject(content);
			}
			else
			{
				Utils.WarningBoxShow("画像を表示していないか、現在表示している画像のファイルが見つかりませんでした。");
			}
		}

		private void toolBarAbout_Click()
		{
			// ShowDialog blocks until the version window is closed.
			SpiVersionForm sv = new SpiVersionForm(picPanel);
			sv.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly here once the dialog returns.
			sv.Dispose();
		}
		#endregion
	}
}
