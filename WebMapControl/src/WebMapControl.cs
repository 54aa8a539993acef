/*
 * Hosts a map page in the embedded browser, drives its JavaScript functions by name, and receives
 * calls back from that page through the public methods exposed via ObjectForScripting. Load first
 * shows a placeholder page, then DocumentCompleted redirects to the index.html resource inside the
 * assembly. OnHtmlInitialize, when given "true", sets the state to Run and replays the saved view
 * settings, trail, markers and car position. Every call into the page goes through invokeScript,
 * which does nothing while no document is loaded or the state is None. Setters also keep their
 * values in the ini fields, so Init can apply them again after a reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WebMapControl
{
    [ComVisibleAttribute(true)]
    public partial class WebMapControl : UserControl
    {
        /// <summary>出発地座標(初期化処理用)</summary>
        private decimal? iniCenterLat = null;
        /// <summary>出発地座標(初期化処理用)</summary>
        private decimal? iniCenterLng = null;
        /// <summary>地図タイプのID(初期化処理用)</summary>
        private string iniMapTypeId = null;
        /// <summary>地図の大きさ(初期化処理用)</summary>
        private int? iniZoom = null;
        /// <summary>吹き出しの表示状態(初期化処理用)</summary>
        private bool? iniDispBalloon = null;

        /// <summary>初期化処理フラグ</summary>
        private bool flgInit = false;
        /// <summary>軌跡移動フラグ</summary>
        private bool flgPoly = false;
        /// <summary>マーカー移動フラグ</summary>
        private bool flgMarker = false;

        /// <summary>スクリプト呼び出し用制御フラグ</summary>
        MapState currentMapState;
        /// <summary>
        /// Read-only view of the state. It starts as None, becomes Reading while a page load or
        /// reload is under way, and becomes Run once OnHtmlInitialize receives "true".
        /// </summary>
        public MapState CurrentMapState
        {
            get { return currentMapState; }
        }

        /// <summary>登録する座標情報（マーカー除く）</summary>
        private MapPoint currentPoint = new MapPoint();
        private MapPoint lastPolyPoint = new MapPoint();
        /// <summary>
        /// Trail points kept on the C# side so that DrawPolyline can resend the whole trail to the
        /// page; AddPolyPoint filters what goes in.
        /// </summary>
        private List<MapPoint> polyList = new List<MapPoint>();

        /// <summary> マーカー情報</summary>
        private OrderedDictionary markerList = new OrderedDictionary();

        /// <summary>
        /// Used by MarkerClick, which OnClick raises with the stored indexes of the clicked marker.
        /// </summary>
        public delegate void MarkerClickHandler(object sender, MapEventArgs e);
        /// <summary>マーカークリック時の処理</summary>
        [Browsable(true), Category("QTENカスタム"), Description("マーカーがクリックされた場合に発生するイベントです。")]
        public event MarkerClickHandler MarkerClick;

        /// <summary>
        /// Used by HideClick, raised from OnHideClick, a public method that page script can reach
        /// because the control is set as ObjectForScripting.
        /// </summary>
        public delegate void HideClickHandler(object sender, EventArgs e);
        /// <summary>非表示クリック時の処理</summary>
        [Browsable(true), Category("QTENカスタム"), Description("非表示ボタンがクリックされた場合に発生するイベントです。")]
        public event HideClickHandler HideClick;

        /// <summary>
        /// Used by PopupClick, raised from OnPopupClick in the same way as HideClick.
        /// </summary>
        public delegate void PopupClickHandler(object sender, EventArgs e);
        /// <summary>ポップアップクリック時の処理</summary>
        [Browsable(true), Category("QTENカスタム"), Description("ポップアップボタンがクリックされた場合に発生するイベントです。")]
        public event PopupClickHandler PopupClick;

        /// <summary>リソースのタグ</summary>
        private string urlFilePath = "Resource\\index.html";
        [Browsable(true), Category("QTENカスタム"), Description("コントロールに表示されるURLのリソースパスです。"), DefaultValue("Resource\\index.html")]
        public string UrlFilePath
        {
            get { return urlFilePath; }
            set { urlFilePath = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WebMapControl()
        {
            // This creates webBrowser, which the next two lines need. Exposing this ComVisible
            // control as ObjectForScripting lets page script call its public methods, such as
            // OnClick and OnHtmlInitialize.
            InitializeComponent();

            // windowsのボタンイベントとの連携に必要
            webBrowser.ObjectForScripting = this;
            // ブラウザの右クリックメニュー非表示
            webBrowser.IsWebBrowserContextMenuEnabled = false;
        }

        /// <summary>
        /// ブラウザ初期表示終了イベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">WebBrowserDocumentCompletedイベント</param>
        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);

            // リソースを埋め込んでローカルリクエストによって高速読み込みを可能にする
            if (!webBrowser.Url.ToString().Contains("res://"))
            {
                webBrowser.ScriptErrorsSuppressed = true;
                // 「res://<exe>/<file name>」
                string url = string.Format("res://{0}/index.html", Assembly.GetExecutingAssembly().Location);
                // Reading still lets invokeScript run while the resource page loads;
                // OnHtmlInitialize later moves the state to Run or None.
                currentMapState = MapState.Reading;
                webBrowser.Navigate(url);
            }
        }

        /// <summary>
        /// エラー発生時、処理キャンセル
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">HtmlElementErrorEventArgs</param>
        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Marking the error as handled keeps the browser from showing its own script error
            // dialog for errors on this page.
            e.Handled = true;
        }

        /// <summary>
        /// ロード時処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void WebMapControl_Load(object sender, EventArgs e)
        {
            // Only the executable's file name is used as the registry value name, so every copy of
            // the same exe shares these settings for the current user.
            string appName = System.IO.Path.GetFileName(Application.ExecutablePath);

            // Skipped in the designer, so opening the form writes no registry values and starts no
            // navigation.
            if (!DesignMode)
            {
                // IE11互換モード
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
                    key.SetValue(appName, 11000, RegistryValueKind.DWord);
                // Both keys are created if they are missing, and both are written on every load
                // before the first Navigate below.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_DOCUMENT_COMPATIBLE_MODE"))
                    key.SetValue(appName, 110000, RegistryValueKind.DWord);

                webBrowser.ScriptErrorsSuppressed = false;
                // The handler is attached before navigating, so the placeholder's completion is
                // caught and triggers the redirect to the resource page.
                webBrowser.DocumentCompleted += browser_DocumentCompleted;
                // 初回表示でスクリプト・例外が発生しないように HTMLデータを指定する
                webBrowser.Navigate(@"https://maps.googleapis.com/maps/api/staticmap?center=38.2586,137.6850&zoom=5&size=400x400&sensor=false");
                webBrowser.ScriptErrorsSuppressed = true;
            }
        }

        /// <summary>
        /// 地図画面初期化
        /// </summary>
        public void OnHtmlInitialize(string ret)
        {
            bool result = false;
            // Any text other than one that parses to true, including null, "false" or unparseable
            // text, ends with state None. After that, invokeScript skips every call until a later
            // load changes the state.
            if (bool.TryParse(ret, out result))
            {
                if (result)
                {
                    currentMapState = MapState.Run;
                    // With Run set first, MapUpdate pushes the saved settings, the trail, the
                    // markers and the car position into the page.
                    MapUpdate();
                    return;
                }
            }

            currentMapState = MapState.None;
        }
        public void OnClick(string id)
        {
            // Ids that are not in markerList, such as markers already removed with RemoveMarker,
            // are ignored.
            if (markerList.Contains(id))
            {
                MapPoint value = (MapPoint)markerList[id];
                // NORMAL markers report their trip and chapter indexes, and any other kind reports
                // its event index; the unused values arrive as -1 in MapEventArgs.
                if (value.Marker == MarkerType.NORMAL)
                {
                    MarkerClick(this, new MapEventArgs(id, value.Marker, value.TripIndex, value.ChapterIndex));
                }
                else
                {
                    MarkerClick(this, new MapEventArgs(id, value.Marker, value.EventIndex));
                }
            }
        }
        public void OnHideClick()
        {
            HideClick(this, new EventArgs());
        }
        public void OnPopupClick()
        {
            PopupClick(this, new EventArgs());
        }

        /// <summary> ブラウザをリロードする </summary>
        public void Reload()
        {
            // With no network available, the whole reload is skipped and nothing changes.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // The previous state is kept only so it can be restored if reading the current
                // view throws.
                MapState stateTemp = currentMapState;
                // Reading still lets invokeScript run, so the getters below can read the live map
                // before it refreshes.
                currentMapState = MapState.Reading;

                try
                {
                    // 初期化用の情報
                    decimal? centerLat = GetCenterLat();
                    decimal? centerLng = GetCenterLng();
                    // A center is saved only when both coordinates parse; a null from either
                    // getter leaves the earlier saved center in place.
                    if (centerLat != null && centerLng != null)
                    {
                        iniCenterLat = centerLat.Value;
                        iniCenterLng = centerLng.Value;
                    }

                    // Unlike the other values, this one is overwritten even when the getter
                    // returns null, and Init then skips a null or empty map type.
                    iniMapTypeId = GetMapTypeId();

                    int? zoom = GetZoom();
                    if (zoom != null)
                    {
                        iniZoom = zoom.Value;
                    }

                    bool? dispBalloon = GetDispBalloon();
                    if (dispBalloon != null)
                    {
                        iniDispBalloon = dispBalloon.Value;
                    }
                }
                catch
                {
                    currentMapState = stateTemp;
                }

                // Clearing flgInit makes the next MapUpdate call Init again, so the saved values
                // reach the refreshed page.
                flgInit = false;

                // After a successful read, the state stays Reading until OnHtmlInitialize sets it
                // again.
                webBrowser.Refresh();
            }
        }

        /// <summary> 追加のコントローラーを除去する </summary>
        public void RemoveCustomControl()
        {
            invokeScript("removeCustomControl");
        }
        /// <summary> 追加のコントローラーを再設置する </summary>
        public void SetCustomControl()
        {
            invokeScript("setCustomControl");
        }

        /// <summary>地図表示用の座標情報をリスト格納する</summary>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        public void AddPolyPoint(double lat, double lng)
        {
            // A point at exactly (0, 0) is treated as no position and dropped.
            if (lat != 0 || lng != 0)
            {
                // 2回連続で同じ座標の場合は無視する
                if (polyList.Count > 0)
                {
                    // Example: when the list ends in A, adding A again is dropped.
                    MapPoint last = polyList.Last();
                    if (lat == last.Lat && lng == last.Lng)
                    {
                        return;
                    }
                }
                // 停車中の座標の場合は無視する
                if (polyList.Count > 1)
                {
                    // This also drops a point equal to the second-to-last one. If the list ends A,
                    // B, a new A is not added, so going back and forth between two positions adds
                    // nothing after the first two points.
                    MapPoint prev2 = polyList[polyList.Count - 2];
                    if (lat == prev2.Lat && lng == prev2.Lng)
                    {
                        return;
                    }
                }

                // 軌跡用の座標リスト
                polyList.Add(new MapPoint(lat, lng));
            }
        }

        /// <summary>地図表示用の座標情報をリスト削除する</summary>
        public void RemovePolyPointAll()
        {
            // Both the page's points and the local list are cleared, so a later DrawPolyline
            // starts from nothing.
            invokeScript("removePolyPointAll");

            polyList.Clear();
        }

        /// <summary>地図上に軌跡を書き込む</summary>
        public void DrawPolyline()
        {
            if (flgInit)
            {
                // Each stored point is sent separately and the line is drawn once at the end; the
                // whole list is resent on every call, not just the new points.
                foreach (MapPoint point in polyList)
                {
                    invokeScript("addPolyPoint", point.Lat, point.Lng);
                }
                invokeScript("drawPolyline");
            }
            else
            {
                // Before Init has run, the trail is only flagged, and MapUpdate draws it once the
                // page is ready. flgPoly is never reset, so every later MapUpdate draws it again.
                flgPoly = true;
            }
        }
        /// <summary>地図上の軌跡を削除する</summary>
        public void RemovePolyLine()
        {
            // Like RemovePolyPointAll, this also empties polyList. ClearPolyLine and ShowPolyLine
            // below leave the list untouched.
            invokeScript("removePolyLine");

            polyList.Clear();
        }
        /// <summary>地図上の軌跡を消去する</summary>
        public void ClearPolyLine()
        {
            invokeScript("clearPolyLine");
        }
        /// <summary> 再走行用CSVを読み込んで車両走行軌跡を再表示する </summary>
        public void ShowPolyLine()
        {
            invokeScript("showPolyLine");
        }

        /// <summary>地図上に現在地アイコンのマーカーを書き込む</summary>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        /// <param name="iconId">アイコンの識別Id</param>
        /// <param name="isGps">現在地のはGPSか</param>
        public void DrawMyCar(double lat, double lng, IconId iconId, bool isGps)
        {
            // The script is called only when a value has changed. currentPoint is updated even
            // when invokeScript skipped the call, so MapUpdate can draw the stored position later.
            if (lat != currentPoint.Lat || lng != currentPoint.Lng || iconId != currentPoint.Icon || isGps != currentPoint.IsGps)
            {
                invokeScript("drawMyCar", lat, lng, iconId, isGps);

                currentPoint.SetPoint(lat, lng, iconId, isGps);
            }
        }

        /// <summary>地図上の現在地アイコンのマーカーを削除する</summary>
        public void RemoveMyCar()
        {
            invokeScript("removeMyCar");

            // The reset point equals a default MapPoint, which MapUpdate reads as no car to draw;
            // the next DrawMyCar calls the script unless it passes (0, 0, NONE, false).
            currentPoint.ClearPoint();
        }

        /// <summary>地図上にマーカーをリストから書き込む</summary>
        public void DrawMarker()
        {
            if (flgInit)
            {
                // Sends every stored marker in insertion order; calling this again sends each
                // marker again.
                foreach (DictionaryEntry entry in markerList)
                {
                    MapPoint value = (MapPoint)entry.Value;
                    invokeScript("addMarker", entry.Key, value.Lat, value.Lng, value.Msg, value.Marker);
                }
            }
            else
            {
                // Deferred like the trail: MapUpdate draws the markers once the page is ready.
                // flgMarker is never reset, so every later MapUpdate draws them again.
                flgMarker = true;
            }
        }

        /// <summary>地図上にマーカー情報をリスト格納する</summary>
        /// <param name="id">ID</param>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="marker">クリックメッセージを返すコントロールの識別子</param>
        /// <param name="eventIndex">イベントリストの添字</param>
        public void AddMarker(string id, double lat, double lng, string msg, MarkerType marker, int eventIndex)
        {
            // OrderedDictionary.Add throws ArgumentException for an id that is already stored and
            // ArgumentNullException for a null id. The marker reaches the page only when
            // DrawMarker runs.
            markerList.Add(id, new MapPoint(lat, lng, msg, marker, eventIndex));
        }

        /// <summary>地図上にマーカー情報をリスト格納する</summary>
        /// <param name="id">ID</param>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="marker">クリックメッセージを返すコントロールの識別子</param>
        /// <param name="tripIndex">工程リストの添字</param>
        /// <param name="chapterIndex">単回リストの添字</param>
        public void AddMarker(string id, double lat, double lng, string msg, MarkerType marker, int tripIndex, int chapterIndex)
        {
            // Same storage rules as the other overload, but this records the trip and chapter
            // indexes and leaves EventIndex at -1.
            markerList.Add(id, new MapPoint(lat, lng, msg, marker, tripIndex, chapterIndex));
        }

        /// <summary>地図上のマーカーを削除する</summary>
        /// <param name="id">ID</param>
        public void RemoveMarker(string id)
        {
            invokeScript("removeMarker", id);

            // Removing an id that is not in the dictionary changes nothing.
            markerList.Remove(id);
        }

        /// <summary>地図上のマーカーを削除する</summary>
        /// <param name="marker">クリックメッセージを返すコントロールの識別子</param>
        public void RemoveMarker(MarkerType marker)
        {
            // The matching keys are copied to a list first, because removing entries from the
            // OrderedDictionary while enumerating it would throw.
            foreach (string key in markerList.OfType<DictionaryEntry>()
                                        .Where(entry => ((MapPoint)entry.Value).Marker == marker)
                                        .Select(entry => entry.Key).ToList())
            {
                invokeScript("removeMarker", key);

                markerList.Remove(key);
            }
        }

        /// <summary>地図上のマーカーを全て削除する</summary>
        public void RemoveMarkerAll()
        {
            invokeScript("removeMarkerAll");

            // The page and the local list are both emptied, so neither DrawMarker nor OnClick sees
            // the old markers afterwards.
            markerList.Clear();
        }
        /// <summary>地図上のマーカーを消去する</summary>
        /// <param name="id">ID</param>
        public void ClearMarker(string id)
        {
            // This call and the Show and info box calls below only change what the page displays.
            // markerList keeps the entries, so DrawMarker would send them again.
            invokeScript("clearMarker", id);
        }

        /// <summary>地図上のマーカーを全て消去する</summary>
        public void ClearMarkerAll()
        {
            invokeScript("clearMarkerAll");
        }
        /// <summary>地図上のマーカーを表示する</summary>
        /// <param name="id">ID</param>
        public void ShowMarker(string id)
        {
            invokeScript("showMarker", id);
        }
        /// <summary>地図上のマーカーを全て表示する</summary>
        public void ShowMarkerAll()
        {
            invokeScript("showMarkerAll");
        }

        /// <summary> 地図上の情報ウィンドウを消去する</summary>
        /// <param name="id">ID</param>
        public void ClearInfoBox(string id)
        {
            invokeScript("clearInfoBox", id);
        }
        /// <summary> 地図上の情報ウィンドウを全て消去する</summary>
        public void ClearInfoBoxAll()
        {
            invokeScript("clearInfoBoxAll");
        }
        /// <summary> 地図上の情報ウィンドウを表示する</summary>
        /// <param name="id">ID</param>
        public void ShowInfoBox(string id)
        {
            invokeScript("showInfoBox", id);
        }
        /// <summary> 地図上の情報ウィンドウを全て表示する</summary>
        public void ShowInfoBoxAll()
        {
            invokeScript("showInfoBoxAll");
        }

        /// <summary>地図の表示位置を移動する</summary>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        public void MovePosition(double lat, double lng)
        {
            invokeScript("movePosition", lat, lng);
        }

        /// <summary>イベント発生位置へ移動する</summary>
        /// <param name="id">コントロールの識別子</param>
        public void MoveEventPosition(string id)
        {
            invokeScript("moveEventPosition", id);
        }

        /// <summary>アクティブマーカーをセットする</summary>
        /// <param name="id">コントロールの識別子</param>
        public void ChangeActiveMarker(string id)
        {
            invokeScript("changeActiveMarker", id);
        }

        /// <summary>中心位置の緯度を取得する</summary>
        public decimal? GetCenterLat()
        {
            decimal? result = null;
            // Returns null when the script was skipped, returned nothing, or returned text that
            // decimal.TryParse rejects under the current culture.
            object ret = invokeScript("getCenterLat");
            decimal val;
            if (ret != null && decimal.TryParse(ret.ToString(), out val))
            {
                result = val;
            }
            return result;
        }

        /// <summary>中心位置の経度を取得する</summary>
        public decimal? GetCenterLng()
        {
            decimal? result = null;
            object ret = invokeScript("getCenterLng");
            decimal val;
            if (ret != null && decimal.TryParse(ret.ToString(), out val))
            {
                result = val;
            }
            return result;
        }

        /// <summary>中心位置を設定する</summary>
        /// <param name="centerLat">中心位置</param>
        /// <param name="centerLng">中心位置</param>
        public void SetCenter(string centerLat, string centerLng)
        {
            decimal decCenterLat, decCenterLng;
            // Both strings must parse, or nothing is sent and nothing is saved.
            if (decimal.TryParse(centerLat, out decCenterLat) &&
                decimal.TryParse(centerLng, out decCenterLng))
            {
                SetCenter(decCenterLat, decCenterLng);
            }
        }

        /// <summary>中心位置を設定する</summary>
        /// <param name="centerLat">中心位置</param>
        /// <param name="centerLng">中心位置</param>
        public void SetCenter(decimal centerLat, decimal centerLng)
        {
            invokeScript("setCenter", centerLat, centerLng);

            // Saved even when the script call was skipped, so Init can apply this center once the
            // page becomes ready or after a reload.
            iniCenterLat = centerLat;
            iniCenterLng = centerLng;
        }

        /// <summary>地図タイプを取得する</summary>
        public string GetMapTypeId()
        {
            // The result is cast rather than parsed, so a null from invokeScript comes back as
            // null.
            return (string)invokeScript("getMapTypeId");
        }

        /// <summary>地図タイプを設定する</summary>
        /// <param name="mapTypeId">地図タイプ</param>
        public void SetMapTypeId(string mapTypeId)
        {
            // A null or empty id is ignored without touching the page or the saved value.
            if (string.IsNullOrEmpty(mapTypeId))
            {
                return;
            }

            invokeScript("setMapTypeId", mapTypeId);

            iniMapTypeId = mapTypeId;
        }

        /// <summary>地図の大きさを取得する</summary>
        public int? GetZoom()
        {
            int? result = null;
            object ret = invokeScript("getZoom");
            int val;
            if (ret != null && int.TryParse(ret.ToString(), out val))
            {
                result = val;
            }
            return result;
        }

        /// <summary>地図の大きさを設定する</summary>
        /// <param name="zoom">地図の大きさ</param>
        public void SetZoom(string zoom)
        {
            int intZoom;
            if (int.TryParse(zoom, out intZoom))
            {
                SetZoom(intZoom);
            }
        }

        /// <summary>地図の大きさを設定する</summary>
        /// <param name="zoom">地図の大きさ</param>
        public void SetZoom(int zoom)
        {
            invokeScript("setZoom", zoom);

            // Saved for Init in the same way as the center; SetZoom(string) reaches this method
            // only when the text parses as an int.
            iniZoom = zoom;
        }

        /// <summary>地図の大きさと移動位置を初期値に戻す</summary>
        public void ClearZoomAndCenter()
        {
            invokeScript("clearZoomAndCenter");

            // Only center and zoom are forgotten; Init still applies the saved map type and
            // balloon setting.
            iniCenterLat = null;
            iniCenterLng = null;
            iniZoom = null;
        }

        /// <summary>吹き出しの表示状態を取得する</summary>
        public bool? GetDispBalloon()
        {
            bool? result = null;
            object ret = invokeScript("getDispBalloon");
            bool val;
            // bool.TryParse accepts only "true" or "false" in any letter case, so any other result
            // gives null.
            if (ret != null && bool.TryParse(ret.ToString(), out val))
            {
                result = val;
            }
            return result;
        }

        /// <summary>吹き出しの表示状態を設定する</summary>
        /// <param name="isCheck">吹き出しの表示0：非表示　1：表示</param>
        public void SetDispBalloon(bool isCheck)
        {
            invokeScript("setDispBalloon", isCheck);

            // Saved so that Init can restore the balloon setting after a reload.
            iniDispBalloon = isCheck;
        }

        /// <summary>地図画面更新</summary>
        private void MapUpdate()
        {
            // Init runs once per page load, because flgInit stays true until Reload clears it.
            if (!flgInit)
            {
                Init();
                // Set after Init, so DrawPolyline and DrawMarker below draw now instead of only
                // raising their flags again.
                flgInit = true;
            }

            //軌跡再描画
            if (flgPoly)
            {
                DrawPolyline();
            }
            //マーカー再描画
            if (flgMarker)
            {
                DrawMarker();
            }
            //現在地マーカー再描画
            if (!currentPoint.Equals(new MapPoint()))
            {
                // A currentPoint equal to a default MapPoint, for example after RemoveMyCar,
                // counts as no car. Otherwise the car is redrawn and the map is centered on it,
                // which also replaces the saved center.
                invokeScript("drawMyCar", currentPoint.Lat, currentPoint.Lng, currentPoint.Icon, currentPoint.IsGps);
                SetCenter((decimal)currentPoint.Lat, (decimal)currentPoint.Lng);
            }
        }

        /// <summary>中央位置を設定する</summary>
        private void Init()
        {
            //スクリプト初期値セット
            if (iniCenterLat != null && iniCenterLng != null)
            {
                // Each saved value is sent only if it is set, and the center needs both
                // coordinates.
                invokeScript("setCenter", iniCenterLat.Value, iniCenterLng.Value);
            }

            if (!string.IsNullOrEmpty(iniMapTypeId))
            {
                invokeScript("setMapTypeId", iniMapTypeId);
            }

            if (iniZoom != null)
            {
                invokeScript("setZoom", iniZoom.Value);
            }

            if (iniDispBalloon != null)
            {
                invokeScript("setDispBalloon", iniDispBalloon.Value);
            }
        }
        private object invokeScript(string scriptName, params object[] args)
        {
            // Calls are skipped and null is returned while no document is loaded or the state is
            // None; Reading and Run both let calls through.
            if (webBrowser.Document == null || currentMapState == MapState.None)
            {
                return null;
            }

            // The page function is called by name with these arguments, and its return value is
            // passed back unconverted.
            return webBrowser.Document.InvokeScript(scriptName, args);
        }
    }
}
