/*
 * Loads every .spi DLL in a folder and maps each file pattern it reports, such as "*.tlg", to that
 * plug-in, then calls its exports through delegates. A later plug-in claiming the same pattern
 * replaces an earlier one. GetPicture picks the plug-in by "*" plus the file's extension, lets it
 * decode the file into two local memory handles (a BITMAPINFO header and the pixel bits), copies
 * them into a managed Bitmap and frees the handles. Failures surface as SpiException, with plug-in
 * error codes turned into text by getErrorMessage.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace spilib
{
	/// <summary>
	/// フォルダ内の Spi プラグイン（*.spi）を読み込み、対応する画像を展開します。
	/// </summary>
	public class SpiLib
	{
		/// <summary>
		/// The plug-in fills buf up to bufLen characters; getPluginInfo treats a return of 0 as no
		/// entry for infoNo.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private delegate int GetPluginInfoHandler(int infoNo, StringBuilder buf, int bufLen);

		/// <summary>
		/// GetPicture calls this with the file name, offset 0, flag 0 and no progress callback; a
		/// nonzero return is an error code.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private delegate int GetPictureHandler(string buf, int len, uint flag, out IntPtr hBInfo, out IntPtr hBm, IntPtr progressCallback, int data);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		private delegate int ConfigurationDlgHandler(IntPtr parent, int fnc);

		/// <summary>拡張子（"*.tlg"、小文字）から SpiInfo へ</summary>
		private Hashtable plugins = new Hashtable();

		/// <summary>
		/// フォルダ内の Spi プラグインを読み込みます。フォルダがなければプラグインはありません。
		/// </summary>
		public SpiLib(string pluginFolder)
		{
			if(!Directory.Exists(pluginFolder))
				return;
			foreach(string file in Directory.GetFiles(pluginFolder, "*.spi"))
			{
				// An absolute path makes LoadLibrary load that exact file instead of searching for
				// it. A file that fails to load, or lacks the info export, makes the whole
				// constructor throw.
				IntPtr handle = NativeAPI.LoadLibrary(Path.GetFullPath(file));
				if(handle == IntPtr.Zero)
					throw new SpiException(string.Format("{0} を Spi プラグインとして読み込めませんでした。", Path.GetFileName(file)));
				SpiInfo info = new SpiInfo(handle);
				if(info.FuncAddrGetPluginInfo == IntPtr.Zero)
					throw new SpiException(string.Format("{0} は Spi プラグインではありません。", Path.GetFileName(file)));
				// 情報番号 2, 4, … がファイルの種類（"*.tlg"、複数は ';' 区切り）
				for(int infoNo = 2; ; infoNo += 2)
				{
					// The loop stops at the first even number with no entry. For example, "*.TLG;
					// *.tlg5" at 2 and nothing at 4 maps "*.tlg" and "*.tlg5" after trimming and
					// lower-casing.
					string filter = getPluginInfo(info, infoNo);
					if(filter == "")
						break;
					foreach(string ext in filter.Split(';'))
						plugins[ext.Trim().ToLower()] = info;
				}
			}
		}

		/// <summary>
		/// 拡張子（"*.tlg"）に対応するプラグインがあるかどうか
		/// </summary>
		public bool IsSupportExt(string ext)
		{
			// Keys are lower-cased patterns, so "*.TLG" matches but "tlg" and ".tlg" do not.
			return plugins.ContainsKey(ext.ToLower());
		}

		/// <summary>
		/// 拡張子に対応するプラグインの情報を取得します。
		/// </summary>
		public string GetPluginInfo(string ext, int infoNo)
		{
			return getPluginInfo(getSpiInfo(ext), infoNo);
		}

		private static string getPluginInfo(SpiInfo info, int infoNo)
		{
			GetPluginInfoHandler func = (GetPluginInfoHandler)Marshal.GetDelegateForFunctionPointer(info.FuncAddrGetPluginInfo, typeof(GetPluginInfoHandler));
			StringBuilder buf = new StringBuilder(256);
			if(func(infoNo, buf, buf.Capacity) == 0)
				return "";
			return buf.ToString();
		}

		private SpiInfo getSpiInfo(string ext)
		{
			SpiInfo info = (SpiInfo)plugins[ext.ToLower()];
			if(info == null)
				throw new SpiException(string.Format("{0} に対応する Spi プラグインがありません。", ext));
			return info;
		}

		/// <summary>
		/// プラグインで画像ファイルを展開します。
		/// </summary>
		public Bitmap GetPicture(string fileName)
		{
			// GetExtension keeps the dot, so "bg.tlg" looks up "*.tlg"; a name with no extension
			// looks up "*", which throws unless a plug-in reported "*".
			SpiInfo info = getSpiInfo("*" + Path.GetExtension(fileName));
			if(info.FuncAddrGetPicture == IntPtr.Zero)
				throw new SpiException(getErrorMessage(-1));
			GetPictureHandler func = (GetPictureHandler)Marshal.GetDelegateForFunctionPointer(info.FuncAddrGetPicture, typeof(GetPictureHandler));
			IntPtr hBInfo, hBm;
			int ret = func(fileName, 0, 0, out hBInfo, out hBm, IntPtr.Zero, 0);
			if(ret != 0)
				throw new SpiException(getErrorMessage(ret));
			// The finally block unlocks and frees both handles after the pixels are copied, and
			// also when createBitmap throws, for example on an unsupported bit depth.
			try
			{
				return createBitmap(NativeAPI.LocalLock(hBInfo), NativeAPI.LocalLock(hBm));
			}
			finally
			{
				NativeAPI.LocalUnlock(hBInfo);
				NativeAPI.LocalUnlock(hBm);
				NativeAPI.LocalFree(hBInfo);
				NativeAPI.LocalFree(hBm);
			}
		}

		/// <summary>
		/// BITMAPINFO と DIB（下の行から、各行 4 バイト境界、24 または 32 ビット）から Bitmap を作ります。
		/// </summary>
		private static Bitmap createBitmap(IntPtr bInfo, IntPtr bits)
		{
			// These offsets follow the Windows BITMAPINFOHEADER layout: width at 4, height at 8
			// and the 16-bit bit count at 14.
			int width = Marshal.ReadInt32(bInfo, 4);
			int height = Marshal.ReadInt32(bInfo, 8);
			int bitCount = Marshal.ReadInt16(bInfo, 14);
			if(bitCount != 24 && bitCount != 32)
				throw new SpiException(getErrorMessage(2));
			// DIB rows are padded to 4 bytes. At 24 bits a width of 3 gives lineBytes 9 and stride
			// (9 + 3) & ~3 = 12, while 32-bit rows need no padding.
			int lineBytes = width * bitCount / 8;
			int stride = (lineBytes + 3) & ~3;
			Bitmap bmp = new Bitmap(width, height, bitCount == 32 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bmp.PixelFormat);
			byte[] line = new byte[lineBytes];
			for(int y = 0; y < height; y++)
			{
				// The DIB stores its rows bottom-up, so output row y reads source row height - 1 -
				// y; with height 4, row 0 comes from offset 3 * stride.
				Marshal.Copy(new IntPtr(bits.ToInt64() + (long)(height - 1 - y) * stride), line, 0, lineBytes);
				// Only lineBytes are written per row, at the Bitmap's own stride, so the padding
				// of both buffers is never copied.
				Marshal.Copy(line, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), lineBytes);
			}
			bmp.UnlockBits(data);
			return bmp;
		}

		/// <summary>
		/// Turns a plug-in return code into a message; -1 is also used here for a missing export,
		/// and any unlisted code gives the generic message with its number.
		/// </summary>
		private static string getErrorMessage(int code)
		{
			switch(code)
			{
				case -1	: return "その機能はインプリメントされていません。";
				case 1	: return "コールバック関数が非0を返したので展開を中止しました。";
				case 2	: return "未知のフォーマットです。";
				case 3	: return "データが壊れています。";
				case 4	: return "メモリーが確保出来ません。";
				case 5	: return "メモリーエラーです。";
				case 6	: return "ファイルリードエラーです。";
				case 8	: return "内部エラーです。";
				default	: return string.Format("不明なエラーです（{0}）。", code);
			}
		}

		/// <summary>
		/// プラグインの設定ダイアログを表示します。プラグインが 0 を返せば true、ダイアログがなければ false。
		/// </summary>
		public bool ConfigurationDlg(string ext, IntPtr hwnd, int fnc)
		{
			SpiInfo info = getSpiInfo(ext);
			if(info.FuncAddrConfigurationDlg == IntPtr.Zero)
				return false;
			ConfigurationDlgHandler func = (ConfigurationDlgHandler)Marshal.GetDelegateForFunctionPointer(info.FuncAddrConfigurationDlg, typeof(ConfigurationDlgHandler));
			return func(hwnd, fnc) == 0;
		}
	}
}
