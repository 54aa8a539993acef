using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// ダイアログに配置するラベル
    /// </summary>
    public class CustomLabel : Label
    {
    }
}
