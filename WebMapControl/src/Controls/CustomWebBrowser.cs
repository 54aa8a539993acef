using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace WebMapControl.Controls
{
    /// <summary>
    /// Browser that subclasses the inner IE window to swallow two-finger-tap gestures.
    /// </summary>
    class CustomWebBrowser : WebBrowser
    {
        /// <summary>WindowsAPI.SetWindowLong apiset</summary>
        [DllImport("User32.dll", EntryPoint = "SetWindowLong")]
        static extern IntPtr SetWindowLong(IntPtr hwnd, int nIndex, IntPtr dwNewLong);

        /// <summary>WindowsAPI.CallWindowProc apiset</summary>
        [DllImport("User32.dll", EntryPoint = "CallWindowProc")]
        static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>GWL_WNDPROC constant</summary>
        const int GWL_WNDPROC = -4;

        /// <summary>WM_GESTURE domain</summary>
        const uint WM_GESTURE = 0x0119;

        // <summary>WindowsAPI.GetWindow コード</summary>
        private const uint GW_HWNDNEXT = 2;
        /// <summary>WindowsAPI.GetWindow コード</summary>
        private const uint GW_CHILD = 5;

        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_BEGIN = 1;
        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_END = 2;
        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_ZOOM = 3;
        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_PAN = 4;
        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_ROTATE = 5;
        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_TWOFINGERTAP = 6;
        // <summary>WindowsAPI.GetGestureInfo dwId</summary>
        private const int GID_ROLLOVER = 7;

        private const string PIEHTML = "PIEHTML";
        private const string IESERVER = "Internet Explorer_Server";
        private const int MAX_CLASSNAME = 64;

        /// <summary>WindowsAPI.GetClassName apiset</summary>
        [DllImport("User32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>WindowsAPI.GetWindow apiset</summary>
        [DllImport("User32.dll", EntryPoint = "GetWindow")]
        private static extern IntPtr GetWindow(IntPtr hwnd, uint uCmd);

        /// <summary>WindowsAPI.GetGestureInfo apiset</summary>
        [DllImport("User32.dll", EntryPoint = "GetGestureInfo")]
        private static extern bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo);

        /// <summary>WindowsAPI.CloseGestureInfoHandle apiset</summary>
        [DllImport("User32.dll", EntryPoint = "CloseGestureInfoHandle")]
        private static extern bool CloseGestureInfoHandle(IntPtr hGestureInfo);

        /// <summary>GESTUREINFO</summary>
        private struct GESTUREINFO
        {
            public int cbSize;         // Size, in bytes, of this structure (including variable length Args field)
            public int dwFlags;      // see GF_* flags
            public int dwID;        // gesture ID, see GID_* defines
            public IntPtr hwndTarget;     // Handle of the Gesture target window ID
            [MarshalAs(UnmanagedType.Struct)]
            public POINTS ptsLocation;   // Gesture location coordinates. If the dwFlags field specifies GF_BEGIN, then the coordinates are an absolute position, otherwise relative to the previous location
            public int dwInstanceID;     // Used for other purposes
            public int dwSequenceID;     // Used for other purposes
            public ulong ullArguments;    // Specific arguments for gestures other then Zoom, Pan, and Rotate. If cbExtraArgs contains 0 then ullArguents may be used directly to store 8 byte of custom information. Otherwise, it is a pointer to extended arguments within this structure.
            public uint cbExtraArgs;     // Size, in bytes, of extra arguments, if any, that accompany this gesture
        }
        /// <summary>POINTS</summary>
        private struct POINTS
        {
            public short x;
            public short y;
        }

        private delegate int WndProcDelegate(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Keeps the delegate alive. The native window holds only a raw function pointer, so a
        /// collected delegate would crash on the next message.
        /// </summary>
        private WndProcDelegate _wndProc;
        private IntPtr _oldWndProcPtr, _newWndProcPtr;
        private IntPtr _hWndIESERVER;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IntPtr.Zero != _hWndIESERVER)
                {
                    // 元に戻す
                    SetWindowLong(_hWndIESERVER, GWL_WNDPROC, _oldWndProcPtr);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>ウィンドウメッセージ処理（IEサーバーのウィンドウ処理の差し替えを行う）</summary>
        protected override void WndProc(ref Message m)
        {
            // Runs on every message until the IE window exists and has been hooked. After that
            // SetWndProc returns immediately.
            SetWndProc();

            base.WndProc(ref m);
        }

        /// <summary>ジェスチャー制御</summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        protected virtual int WndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            if (WM_GESTURE == msg)
            {
                GESTUREINFO gestureInfo = new GESTUREINFO();
                gestureInfo.cbSize = Marshal.SizeOf(typeof(GESTUREINFO));

                // ジェスチャー情報を取得する
                if (GetGestureInfo(lParam, ref gestureInfo) &&
                    GID_TWOFINGERTAP == gestureInfo.dwID)
                {
                    // 2本指のジェスチャー処理は処理しない
                    CloseGestureInfoHandle(lParam);
                    return 0;
                }
            }

            // Every other message goes to the original procedure.
            return CallWindowProc(_oldWndProcPtr, hwnd, msg, wParam, lParam);
        }

        /// <summary>WndProcの処理書き換え</summary>
        private void SetWndProc()
        {
            // 一度だけトライする
            if (IntPtr.Zero != _hWndIESERVER)
            {
                return;
            }

            _hWndIESERVER = IntPtr.Zero;

            // IE を操作する
            IntPtr hWnd = GetWindow(this.Handle, GW_CHILD);
            if (IntPtr.Zero != hWnd)
            {
                // シェルDocObjVieを検索する
                for (IntPtr hWndChild = GetWindow(hWnd, GW_CHILD); IntPtr.Zero != hWndChild; hWndChild = GetWindow(hWndChild, GW_CHILD))
                {
                    // クラス名を取得する
                    StringBuilder sbClassName = new StringBuilder(MAX_CLASSNAME);
                    GetClassName(hWndChild, sbClassName, sbClassName.Capacity);

                    // IE呼び出し
                    if (IESERVER == sbClassName.ToString())
                    {
                        _hWndIESERVER = hWndChild;
                        break;
                    }
                }
            }

            if (IntPtr.Zero != _hWndIESERVER)
            {
                // ウィンドウメッセージ処理関数をオーバーライドし、ジェスチャー無効状態にする
                _wndProc = WndProc;
                _newWndProcPtr = Marshal.GetFunctionPointerForDelegate(_wndProc);

                // On 32-bit processes SetWindowLong returns the previous procedure, which is kept
                // for chaining and restoring.
                _oldWndProcPtr = SetWindowLong(_hWndIESERVER, GWL_WNDPROC, _newWndProcPtr);
            }
        }
    }
}
