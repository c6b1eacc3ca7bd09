/*
 * Holds a loaded plugin module handle together with the addresses of five exported entry points.
 * Each address is looked up by export name once in the constructor and afterwards only read
 * through get-only properties. Nothing here calls these functions or releases the handle, so the
 * code that loaded the module decides how long the addresses stay usable.
 */
using System;

namespace spilib
{
	/// <summary>
	/// Spi情報を保持するクラスです。
	/// </summary>
	public class SpiInfo
	{
		/// <summary>
		/// Spiのモジュールハンドルを取得します。
		/// </summary>
        public IntPtr Handle
        {
            // Returns the module handle given to the constructor, unchanged.
            get
            {
                return this.handle;
            }
        }

		/// <summary>
		/// "GetPluginInfo"アドレスを取得します。
		/// </summary>
        public IntPtr FuncAddrGetPluginInfo
        {
            get
            {
                return this.funcAddrGetPluginInfo;
            }
        }

		/// <summary>
		/// "IsSupported"アドレスを取得します。
		/// </summary>
        public IntPtr FuncAddrIsSupported
        {
            get
            {
                return this.funcAddrIsSupported;
            }
        }

		/// <summary>
		/// "GetPictureInfo"アドレスを取得します。
		/// </summary>
        public IntPtr FuncAddrGetPictureInfo
        {
            get
            {
                return this.funcAddrGetPictureInfo;
            }
        }

		/// <summary>
		/// "GetPicture"アドレスを取得します。
		/// </summary>
        public IntPtr FuncAddrGetPicture
        {
            get
            {
                return this.funcAddrGetPicture;
            }
        }

		/// <summary>
		/// "ConfigurationDlg"アドレスを取得します。
		/// </summary>
        public IntPtr FuncAddrConfigurationDlg
        {
            get
            {
                return this.funcAddrConfigurationDlg;
            }
        }

        /// <summary>
        /// All six fields are set only in the constructor and are never changed afterwards.
        /// </summary>
        private IntPtr handle;
        private IntPtr funcAddrGetPluginInfo;
        private IntPtr funcAddrIsSupported;
        private IntPtr funcAddrGetPictureInfo;
        private IntPtr funcAddrGetPicture;
        private IntPtr funcAddrConfigurationDlg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="handle">モジュールハンドル</param>
        public SpiInfo(IntPtr handle)
        {
            // Each entry point is looked up by its exact export name in the module given by
            // handle, and each address is kept just as NativeAPI.GetProcAddress returns it.
            this.handle = handle;
            funcAddrGetPluginInfo = NativeAPI.GetProcAddress(handle, "GetPluginInfo");
            funcAddrIsSupported = NativeAPI.GetProcAddress(handle, "IsSupported");
            funcAddrGetPictureInfo = NativeAPI.GetProcAddress(handle, "GetPictureInfo");
            funcAddrGetPicture = NativeAPI.GetProcAddress(handle, "GetPicture");
            funcAddrConfigurationDlg = NativeAPI.GetProcAddress(handle, "ConfigurationDlg");
        }
    }
}
