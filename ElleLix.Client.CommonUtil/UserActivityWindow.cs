using System.Windows;

namespace ElleLix.Client.CommonUtil
{
    /// <summary>
    /// The base of the client's own windows (XAML roots name it from this assembly).
    /// </summary>
    public class UserActivityWindow : Window
    {
    }
}
