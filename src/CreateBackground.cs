/*
 * Builds a static backdrop bitmap for a monitor screen and computes the layout rectangles that
 * other code reads from its public fields. The constructor clamps the page size through SetSize.
 * DrawBackground then dispatches on a display code; for TRAUMA_DISPLAY it paints a new bitmap and
 * fills every slot rectangle along the way. All layout is derived from _size: the trend column,
 * the arrow strip beside it, the vital column, and the three waveform panes on the right half. The
 * public rectangles stay empty until DrawBackground has run, and must be refreshed by calling it
 * again after SetSize.
 */
using System.Drawing;

namespace TorvoTro
{
    public class CreateBackground
    {
        private const long classId = 11;

        public const int TRAUMA_DISPLAY = 1;
        public const int NURSES_DISPLAY = 2;

        private int[] rows = new int[100];
        private int[] cols = new int[100];

        /// <summary>
        /// Page bounds after SetSize clamping, at least 1024 by 768; every layout value below is
        /// scaled from it.
        /// </summary>
        public Rectangle _size;

        /// <summary>
        /// Row slots inside the trend column, one per vital, assigned by DrawTruamaBackground and
        /// left as empty rectangles until then.
        /// </summary>
        public Rectangle _rSpo2;
        public Rectangle _rHr;
        public Rectangle _rNibp;
        public Rectangle _rRr;
        public Rectangle _rEtco2;
        public Rectangle _rTemp;
        public Rectangle _rSi;
        public Rectangle _rLsi;
        /// <summary>
        /// Waveform panes on the right half of the page, stacked in thirds of the trend column
        /// height.
        /// </summary>
        public Rectangle _rEcg;
        public Rectangle _rPleth;
        public Rectangle _rResp;
        /// <summary>
        /// A 100-pixel strip along the bottom of the page, inset 20 pixels at each side.
        /// </summary>
        public Rectangle _patientMenu;

        /// <summary>
        /// Bitmap produced by the last trauma draw; GetBackgroundImage returns null before the
        /// first one.
        /// </summary>
        private Image _background;

        /// <summary>
        /// Trend column, then the arrow strip to its right, then the vital column to the right of
        /// that, all sharing the same top and height.
        /// </summary>
        private Rectangle _trendRect;
        private Rectangle _arrowRect;
        private Rectangle _vitalRect;

        /// <summary>
        /// Takes the page bounds through SetSize so the minimum size applies from the start;
        /// nothing is drawn yet.
        /// </summary>
        public CreateBackground(Rectangle pageSize)
        {
            SetSize(pageSize);
        }

        public void DrawBackground(int option)
        {

            // Only TRAUMA_DISPLAY and NURSES_DISPLAY are matched; any other code falls through the
            // switch and changes nothing.
            switch (option)
            {
                case TRAUMA_DISPLAY:
                    DrawTruamaBackground();
                    break;
                case NURSES_DISPLAY:
                    DrawNursesBackground();
                    break;
            }
        }

        /// <summary>
        /// Paints the trauma layout and assigns the slot rectangles from the same _trendRect
        /// values, so the drawn grid and the rectangles line up.
        /// </summary>
        private void DrawTruamaBackground()
        {
            Graphics g;
            SolidBrush labelBg = new SolidBrush(Color.Gray);

            System.Drawing.Drawing2D.HatchBrush gridBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Vertical, Color.DarkGray);
            
            Pen gridPen = new Pen(labelBg);

            // Each call replaces the previous bitmap with a new one, filled black from the origin
            // to the bottom-right corner of _size before any grid is drawn.
            _background = new Bitmap(_size.Width, _size.Height);
            g = Graphics.FromImage(_background);
            g.SetClip(new Rectangle(new Point(0, 0), new Size(_size.Right, _size.Bottom)));
            g.FillRegion(Brushes.Black, new Region(new Rectangle(new Point(0, 0), new Size(_size.Right, _size.Bottom))));

            // Draw center bar * Vertical
            gridPen.Color = Color.Gray;
            gridPen.Width = 1.5f;
            gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // Trend column: 30 pixels in from the top-left, 23% of page width and 70% of page
            // height. For 1024 by 768 at the origin this gives X 30, Y 30, width 235, height 537;
            // the later examples use these numbers.
            _trendRect = new Rectangle(_size.Left + 30, _size.Top + 30, (int)(_size.Width * .23f), (int)(_size.Height * .7f));

            // Splits the column into thirds with two dashed verticals. 235 times .33 truncates to
            // 77, so the first line sits at X 107 and the second at X 185.
            g.DrawLine(gridPen, new Point(_trendRect.X + (int)(_trendRect.Width * .33f), _trendRect.Y), new Point(_trendRect.X + (int)(_trendRect.Width * .33f), _trendRect.Bottom));
            g.DrawLine(gridPen, new Point(_trendRect.X + (int)(_trendRect.Width * .66f), _trendRect.Y), new Point(_trendRect.X + (int)(_trendRect.Width * .66f), _trendRect.Bottom));

            // Draw center bar * Horizontal
            gridPen.Color = Color.DarkGray;
            gridPen.Width = .5f;
            gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            gridBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.NarrowVertical, Color.FromArgb(30, 30, 30));

            // Hatched bands 2% high (10 pixels for height 537) at the 9, 19, 29 and 49 to 89
            // percent marks, so each band lies between the bottom of one slot and the top of the
            // next. No band is drawn at 39% because the RR slot spans that range.
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .09f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .19f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .29f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .49f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .59f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .69f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .79f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            g.FillRectangle(gridBrush, new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .89f), _trendRect.Width, (int)(_trendRect.Height * .02)));
            
            // Dotted lines mark each slot edge: tops at 1, 11, 21, 31 and 51 to 91 percent,
            // bottoms at 9 to 89 percent plus 99. The 39 and 41 marks are skipped for the
            // double-height RR slot.
            gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .01f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .01)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .11f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .11)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .21f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .21)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .31f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .31)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .51f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .51)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .61f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .61)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .71f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .71)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .81f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .81)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .91f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .91)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .09f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .09)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .19f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .19)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .29f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .29)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .49f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .49)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .59f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .59)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .69f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .69)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .79f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .79)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .89f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .89)));
            g.DrawLine(gridPen, new Point(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .99f)), new Point(_trendRect.Right, _trendRect.Top + (int)(_trendRect.Height * .99)));
            
        
            // set up rectangles
            _rSpo2 = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .01f), 
                _trendRect.Width, 
                (int)(_trendRect.Height * .08f));

            // Each slot starts 1% below a tenth of the column and is 8% tall, landing between the
            // dotted top and bottom lines. With height 537 the SpO2 slot is at Y 35 with height
            // 42. This HR slot is at Y 89, since 537 times .11 is 59.07, truncated to 59, plus 30.
            _rHr = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .11f),
                _trendRect.Width,
                (int)(_trendRect.Height * .08f));

            _rNibp = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .21f),
                _trendRect.Width,
                (int)(_trendRect.Height * .08f));
            
            // RR gets 18% instead of 8%, covering two tenths from 31% to 49%, which is why the
            // grid skips the 39 and 41 percent marks.
            _rRr = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .31f),
                _trendRect.Width,
                (int)(_trendRect.Height * .18f));

            _rEtco2 = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .51f),
                _trendRect.Width,
                (int)(_trendRect.Height * .08f));

            _rTemp = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .61f),
                _trendRect.Width,
                (int)(_trendRect.Height * .08f));

            _rSi = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .71f),
                _trendRect.Width,
                (int)(_trendRect.Height * .08f));

            _rLsi = new Rectangle(_trendRect.Left,
                _trendRect.Top + (int)(_trendRect.Height * .81f),
                _trendRect.Width,
                (int)(_trendRect.Height * .08f));
                         
            // Fixed 100-pixel height regardless of page size; at 1024 by 768 it is X 20, Y 668,
            // width 984.
            _patientMenu = new Rectangle(_size.Left + 20,
                _size.Bottom - 100,
                _size.Width - 40,
                100);       

            // Sits flush against the trend column's right edge and is 5% of page width wide: X
            // 265, width 51 at 1024 pixels.
            _arrowRect = new Rectangle(_trendRect.Right,
                _trendRect.Top,
                (int)(_size.Width * .05f),
                _trendRect.Height);

            gridPen.Color = Color.Yellow;
            gridPen.Width = 1.5f;
            gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;


            // Yellow dashed verticals at both edges of the arrow strip, running from the column
            // top to its bottom.
            g.DrawLine(gridPen, _arrowRect.Left, _trendRect.Top, _arrowRect.Left, _arrowRect.Bottom);
            g.DrawLine(gridPen, _arrowRect.Right, _trendRect.Top, _arrowRect.Right, _arrowRect.Bottom);

            // Waveform panes start at half the page width. ECG subtracts 10 from its width and the
            // other two subtract 5, so at 1024 the ECG pane is X 512, width 502, and the other two
            // are width 507. Each pane's height is a third of the column less 30: 537 times .33 is
            // 177.21, minus 30, truncated to 147.
            _rEcg = new Rectangle((int)(_size.Width * .5f),
                _trendRect.Top + 30, 
                (int)(_size.Right - (_size.Width * .5f) - 10),
                (int)(_trendRect.Height * .33f - 30));

            // Offset one third of the column down, plus 20. With the example numbers Y is 30 +
            // 177.21 + 20 = 227.21, truncated to 227, while the ECG pane sits at Y 60.
            _rPleth = new Rectangle((int)(_size.Width * .5f),
                (int)(_trendRect.Top + (_trendRect.Height * .33f) + 30 - 10),
                (int)(_size.Right - (_size.Width * .5f) - 5),
                (int)(_trendRect.Height * .33f - 30));

            // Two thirds down: 30 + 354.42 + 20 truncates to Y 404.
            _rResp = new Rectangle((int)(_size.Width * .5f),
                (int)(_trendRect.Top + (_trendRect.Height * .66f) + 30 - 10),
                (int)(_size.Right - (_size.Width * .5f) - 5),
                (int)(_trendRect.Height * .33f - 30));

            gridPen.Color = Color.DarkBlue;
            gridPen.Width = 1.5f;
            gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // Vital column to the right of the arrow strip, 23% of page width wide: X 316, width
            // 235 at 1024 pixels.
            _vitalRect = new Rectangle(_arrowRect.Right, _arrowRect.Top, (int)(_size.Width * .23f), _trendRect.Height);

            gridPen.Color = Color.Yellow;
            gridPen.Width = 1.5f;
            gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // This horizontal line sits at a fixed Y of 500 across the full page width and does
            // not scale with _size.
            g.DrawLine(gridPen, _size.Left, 500, _size.Right, 500);
        }

        private void DrawNursesBackground()
        {
        }

        private void AddDrawComponent(Point p1, Point p2, Brush brush)
        {
        }
        private void AddDrawComponent()
        {
        }

        //Accessor methods
        public Image GetBackgroundImage() { return _background; }
        //Mutator methods
        public void SetSize(Rectangle size) {
            // Each dimension is raised to its minimum separately: 800 by 600 becomes 1024 by 768,
            // and 1280 by 600 becomes 1280 by 768. Rectangle is a value type, so the caller's
            // rectangle is not changed. The background and rectangles are not rebuilt here; call
            // DrawBackground afterwards.
            if (size.Width < 1024)
                size.Width = 1024;

            if (size.Height < 768)
                size.Height = 768;

            _size = size; 
        }
    }
}
