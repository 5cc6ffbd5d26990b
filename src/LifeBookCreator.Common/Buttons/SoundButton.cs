using System.Media;
using System.Windows.Controls;

namespace LifeBookCreator.Common.Buttons
{
    /// <summary>
    /// A button that plays a short sound when pressed.
    /// </summary>
    public class SoundButton : Button
    {
        protected override void OnClick()
        {
            SystemSounds.Asterisk.Play();
            base.OnClick();
        }
    }
}
