// STAND-IN, not the real skin library: CCWin is served by no registry. It holds only the members
// that the designer code of RemoteUserModel sets; they are kept and do not paint anything,
// except SkinMain.Back, which shows as the form's background image.
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    public enum TitleType
    {
        Text,
        EffectTitle
    }

    public class SkinMain : Form
    {
        private Image back;

        /// <summary>背景图</summary>
        public Image Back
        {
            get { return back; }
            set { back = value; BackgroundImage = value; }
        }
        public Rectangle BackRectangle { get; set; }
        public bool BackShade { get; set; }
        public bool BackToColor { get; set; }
        public Color BorderColor { get; set; }
        public Rectangle BorderRectangle { get; set; }
        public bool CanResize { get; set; }
        public Font CaptionFont { get; set; }
        public Size CloseBoxSize { get; set; }
        public Point ControlBoxOffset { get; set; }
        public Color EffectBack { get; set; }
        public TitleType EffectCaption { get; set; }
        public int EffectWidth { get; set; }
        public Color InnerBorderColor { get; set; }
        public bool IsShadowStraight { get; set; }
        public Size MaxSize { get; set; }
        public Color MdiBackColor { get; set; }
        public BorderStyle MdiBorderStyle { get; set; }
        public int Radius { get; set; }
        public bool Shadow { get; set; }
        public Color ShadowColor { get; set; }
        public Rectangle ShadowRectangle { get; set; }
        public int ShadowWidth { get; set; }
        public double SkinOpacity { get; set; }
        public bool Special { get; set; }
        public Color TitleColor { get; set; }
    }
}

namespace CCWin.SkinClass
{
    public enum ControlState
    {
        Normal
    }
}

namespace CCWin.SkinControl
{
    public class SkinButton : Button
    {
        public Color BaseColor { get; set; }
        public Color BorderColor { get; set; }
        public Size BorderInflate { get; set; }
        public CCWin.SkinClass.ControlState ControlState { get; set; }
        public Image DownBack { get; set; }
        public Color DownBaseColor { get; set; }
        public Color GlowColor { get; set; }
        public Color InnerBorderColor { get; set; }
        public bool IsDrawBorder { get; set; }
        public bool IsDrawGlass { get; set; }
        public Image MouseBack { get; set; }
        public Color MouseBaseColor { get; set; }
        public Image NormlBack { get; set; }
    }
}
