/*
 * Draws one note as a row, with a priority icon at the left and the note text beside it, over a
 * transparent background. A right-click menu, colored from the theme background, offers edit and
 * delete. The control does not act on these itself: it raises EditMePlease or DeleteMePlease for
 * its owner. The four icons are loaded once from embedded resources and shared by every instance.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using QuaviLor.Dashboard.UI.Controls.Menus;

namespace QuaviLor.Dashboard.NoteManager2
{
	/// <summary>
	/// Summary description for NoteControl.
	/// </summary>
	internal class NoteControl : System.Windows.Forms.Control
	{		
		private MELLANOContextMenu		_menu;
		
		private Bitmap				_bgImage		= null;
		private Note				_data			= null;
		private SolidBrush			_textBrush		= new SolidBrush(Color.White);
		
		/// <summary>
		/// Both events are raised with this control as sender and null arguments. The owner decides
		/// what editing or deleting means.
		/// </summary>
		public event EventHandler	EditMePlease;
		public event EventHandler	DeleteMePlease;
		
		public Bitmap ComponentBackground
		{
			set 
			{
				_bgImage = value;
			}
		}
		
		public Note Data
		{
			get { return _data; }
			set { _data = value; }
		}
		
		public Color TextColor
		{
			get { return _textBrush.Color; }
			set 
			{ 
				// The old brush is disposed before it is replaced, and the control repaints so the
				// new color shows at once.
				_textBrush.Dispose();
				_textBrush = new SolidBrush(value);
				Invalidate();	
			}
		}

		/// <summary>
		/// Hides the base Font property and forwards to it.
		/// </summary>
		public Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		public NoteControl(Note data, Bitmap background, Color TextColor)
		{
			_data = data;

			// A transparent BackColor needs SupportsTransparentBackColor, and Mono drops the
			// double-buffered paint of a transparent control, so neither Opaque nor DoubleBuffer.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Height = 18;
			this.Width	= 153;
			this.BackColor = Color.Transparent;
			_bgImage = background;
			// Goes through the TextColor setter, which disposes the initial white brush and
			// invalidates the control.
			this.TextColor = TextColor;

			// The menu color is sampled from the top-center pixel of the background bitmap, so
			// background must not be null. For a 150-pixel-wide image, the pixel at x=75, y=0 is
			// used.
			Color ContextColor = _bgImage.GetPixel(_bgImage.Width / 2, 0);
            _menu = new MELLANOContextMenu(this, ContextColor, SystemColors.ControlLightLight, ContextColor, TextColor, Font);
			_menu.MenuItems.Add(new MELLANOMenuItem(_menu, "Edit this Item", new EventHandler(this.EditMenuClick)));
			_menu.MenuItems.Add(new MELLANOMenuItem(_menu, "Delete this Note", new EventHandler(this.DeleteMenuClick)));

			this.ContextMenu = _menu;

			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is drawn while no note is attached.
			if(_data == null)
				return;

			// Normal, and any value outside the four priorities, uses the plain icon. Icons sit at
			// (2,2) and the text starts at x=20, which leaves room for them.
			if (_data.Priority == NotePriority.Urgent)
				e.Graphics.DrawImage(_noteImageUrgent, 2, 2);
			else if (_data.Priority == NotePriority.High)
				e.Graphics.DrawImage(_noteImageHigh, 2, 2);
			else if (_data.Priority == NotePriority.Low)
				e.Graphics.DrawImage(_noteImageLow, 2, 2);
			else
				e.Graphics.DrawImage(_noteImage, 2, 2);


			e.Graphics.DrawString(_data.Data, Font, _textBrush, 20, 2);
		}

		private void EditMenuClick(object sender, EventArgs e)
		{
			if(EditMePlease != null)
				EditMePlease(this, null);
		}

		private void DeleteMenuClick(object sender, EventArgs e)
		{
			if(DeleteMePlease != null)
				DeleteMePlease(this, null);
		}
		
		/// <summary>
		/// Static fields, so each image is loaded once per process from this assembly's embedded
		/// resources and shared by all rows.
		/// </summary>
		private static Bitmap _noteImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.NoteManager2.Images.noteicon.gif"));
		private static Bitmap _noteImageUrgent = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.NoteManager2.Images.noteicon-urgent.gif"));
		private static Bitmap _noteImageHigh = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.NoteManager2.Images.noteicon-high.gif"));
		private static Bitmap _noteImageLow = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.NoteManager2.Images.noteicon-low.gif"));
	}
}
