using System.Drawing;
using System.IO;
using System.Windows.Forms;
using KKDE.Editor;
using KKDE.Image;
using KKDE.Main;
using Xunit;

namespace KKDE.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensScriptIntoEditorAndImageIntoPreview()
		{
			string dir = TestEnv.NewFolder();
			string ks = Path.Combine(dir, "first.ks");
			File.WriteAllText(ks, "[cm]");
			new Bitmap(3, 2).Save(Path.Combine(dir, "bg.png"));
			MainForm form = new MainForm();
			form.Show();

			form.OpenFile(ks);
			form.OpenFile(Path.Combine(dir, "bg.png"));

			TextEditorEx editor = (TextEditorEx)form.Controls[0];
			Assert.Equal(ks, editor.FileName);
			Assert.Equal("[cm]", editor.ActiveTextArea.Text);
			ImageViewForm view = null;
			foreach(Form open in Application.OpenForms)
				if(open is ImageViewForm)
					view = (ImageViewForm)open;
			Assert.True(view.Visible);
			Assert.Equal("bg.png [3×2]", view.Controls[1].Text);
			view.Close();
			form.Close();
		}
	}
}
