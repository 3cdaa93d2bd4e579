using System.Windows.Controls;

namespace DorveLia
{
    /// <summary>
    /// The button of one protocol in ComProtocollUserControl.
    /// </summary>
    public class ProtocolControlButton : Button
    {
    }
}
