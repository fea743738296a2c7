/*
 * Immutable holder for the bottom banner: an image, a program name and left and right panel
 * offsets, set only by the constructor. MainWindow reads it from App.BottomAd, sizes the window to
 * the image and uses the offsets as the panel margins.
 */
using System.Windows.Media.Imaging;

namespace AntiSpy.Classes
{
    public class BottomAd
    {
        public BottomAd(BitmapImage bottomImage, string bottomProgrammName, int panelOffsetLeft, int panelOffsetRight)
        {
            this.BottomImage = bottomImage;
            this.BottomProgrammName = bottomProgrammName;
            this.PanelOffsetLeft = panelOffsetLeft;
            this.PanelOffsetRight = panelOffsetRight;
        }

        public int PanelOffsetLeft
        {
            get;
            private set;
        }

        public int PanelOffsetRight
        {
            get;
            private set;
        }

        public BitmapImage BottomImage
        {
            get;
            private set;
        }

        public string BottomProgrammName
        {
            get;
            private set;
        }
    }
}
