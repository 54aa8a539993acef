using System;
using System.Drawing;
using System.Windows.Forms;
using WebMapControl;

namespace WebMapControlExample
{
    /// <summary>
    /// 地図コントロールの使用例（軌跡・現在地・マーカーを描き、クリックの通知をコンソールに出す）
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "WebMapControl Example";
            form.ClientSize = new Size(640, 480);

            global::WebMapControl.WebMapControl map = new global::WebMapControl.WebMapControl();
            map.Dock = DockStyle.Fill;
            // コントロールは null チェックなしで呼ぶため、3つとも購読する
            map.MarkerClick += (sender, e) => Console.WriteLine("MarkerClick id={0} marker={1} trip={2} chapter={3} event={4}",
                e.Id, e.Marker, e.TripIndex, e.ChapterIndex, e.EventIndex);
            map.HideClick += (sender, e) => Console.WriteLine("HideClick");
            map.PopupClick += (sender, e) => Console.WriteLine("PopupClick");
            form.Controls.Add(map);

            map.AddPolyPoint(35.6812, 139.7671);
            map.AddPolyPoint(35.6830, 139.7690);
            map.AddPolyPoint(35.6852, 139.7712);
            map.DrawPolyline();
            map.DrawMyCar(35.6852, 139.7712, IconId.NE, true);
            map.AddMarker("chapter-0-0", 35.6812, 139.7671, "工程1 チャプタ1", MarkerType.NORMAL, 0, 0);
            map.AddMarker("event-0", 35.6830, 139.7690, "イベント1", MarkerType.EVENT, 0);
            map.DrawMarker();
            map.SetZoom(MapConst.DEFAULT_ZOOM);

            Application.Run(form);
        }
    }
}
