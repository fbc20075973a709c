namespace QuaviLor.Dashboard.MediaPlayer10
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Slim progress bar, at most 8 pixels high, showing Value as a percent of the width. Clicking
    /// sets Value from the click position and raises ValueChanged.
    /// </summary>
    public class ProgressControl : Control
    {
        public event ValueChangedHandler ValueChanged;

        private int _value = 0;
        
        public int Value
        {
            get { return _value; }
            // Not clamped; values outside 0 to 100 draw the fill short of zero or past the right
            // edge.
            set
            {
                _value = value;
                Invalidate();
            }
        }
        
        private LinearGradientBrush _backBrush;
        private Pen _pen1 = new Pen(Color.FromArgb(23, 167, 0));
        private Pen _pen2 = new Pen(Color.FromArgb(135, 210, 0));
        private Pen _pen3 = new Pen(Color.FromArgb(109, 200, 0));
        private Pen _pen4 = new Pen(Color.FromArgb(68, 184, 0));
        private Pen _pen5 = new Pen(Color.FromArgb(29, 168, 0));

        public ProgressControl()
        {
            SetStyle(ControlStyles.UserPaint, true);
            // Together with AllPaintingInWmPaint this paints off-screen, so redraws do not
            // flicker.
            SetStyle(ControlStyles.DoubleBuffer, true);;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
        
        //onpaint which is called when the control handles a paint message
        protected override void OnPaint(PaintEventArgs e)
        {
            // _backBrush exists only after OnResize has run; the control is expected to get a size
            // before it is painted.
            e.Graphics.FillRectangle(_backBrush, 0, 0, Width, Height);
            double mod = _value;
            mod /= 100;
            mod *= Width; 
            // Percent to pixels, e.g. Value 25 on a 200 pixel wide bar gives 0.25 * 200 = 50
            // pixels of fill.
            int _mod = Convert.ToInt32(mod);
            // Eight one-pixel lines in different shades make the fill gradient, which is why the
            // height is capped at 8.
            e.Graphics.DrawLine(_pen1, 0, 0, _mod - 0, 0);
            e.Graphics.DrawLine(_pen2, 0, 1, _mod - 0, 1);
            e.Graphics.DrawLine(_pen2, 0, 2, _mod - 0, 2);
            e.Graphics.DrawLine(_pen2, 0, 3, _mod - 0, 3);
            e.Graphics.DrawLine(_pen2, 0, 4, _mod - 0, 4);
            e.Graphics.DrawLine(_pen3, 0, 5, _mod - 0, 5);
            e.Graphics.DrawLine(_pen4, 0, 6, _mod - 0, 6);
            e.Graphics.DrawLine(_pen5, 0, 7, _mod - 0, 7);
        }
        
        //onresize which is called  after the control has been resized
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Setting Height here triggers another resize that builds the brush at the capped
            // height.
            if (Height > 8)
            {
                Height = 8;
            }
            // Rebuilt on every resize so the gradient covers the new size; the brush built before
            // is disposed.
            if (_backBrush != null)
                _backBrush.Dispose();
            _backBrush = new LinearGradientBrush
                (new Rectangle(0, 0, Width, Height), Color.FromArgb(156, 163, 176), Color.FromArgb(236, 236, 238),
                LinearGradientMode.Vertical);
        }

        //Onmouseup which is called when the mouse button is released while it is over the control.
        protected override void OnMouseUp(MouseEventArgs e)
        {
            double mod = e.X;
            mod /= Width;
            // Pixels back to percent, e.g. a click at x = 150 on a 200 pixel bar gives Value 75.
            // The click sets _value directly, so the Value setter does not run. A release outside
            // the bar (the mouse is captured) gives 0 or 100.
            _value = Math.Max(0, Math.Min(100, Convert.ToInt32(mod * 100)));
            Invalidate();
            if (ValueChanged != null)
            {
                ValueChanged(this, _value);
            }
        }
    }
}
