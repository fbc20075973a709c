/*
 * Dashboard component that lists saved notes as NoteControl rows grouped by priority, with an "Add
 * New Note" strip below them. Clicking the strip turns it into a text box for typing a new note.
 * _notes holds the data and is written to disk after every add, edit or delete, while _controls
 * holds one NoteControl per shown note. Each change replaces or removes rows, then ArrangeNotes
 * restacks them and resizes the component. InitializeControl must run first, because it loads the
 * file, builds the rows and places the add controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Components.Attributes;

namespace QuaviLor.Dashboard.NoteManager2
{
	/// <summary>
	/// Summary description for NoteManager2.
	/// </summary>
	[InstallCategory("Notes and Reminders")]
	[ComponentTitle("Note Manager 3")]
	[ComponentIcon("note.bmp")]
	[InitialHeight(20)]
	public class NoteManagerControl : ComponentControl
	{
		// Our initialized flag so we resize right
		private bool				_initialized	= false;
		
		// The two controls we use for adding notes
		private TextBox				_addEdit		= new TextBox();
		/// <summary>
		/// Shown by default; a click swaps it for _addEdit in the same place.
		/// </summary>
		private TextPanel			_addPanel		= new TextPanel();
		
		// The child controls (one for each note)
		private ArrayList			_controls		= new ArrayList();

		// The serialized data
		private NoteList			_notes = new NoteList();

		public NoteManagerControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Unhooks and disposes every note row and both add controls before the base dispose,
		/// whatever the value of disposing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			for(int i = 0; i < _controls.Count; i++)
			{
				((NoteControl)_controls[i]).DoubleClick		-= new EventHandler(nc_DoubleClick);
				((NoteControl)_controls[i]).EditMePlease	-= new EventHandler(nc_EditMePlease);
				((NoteControl)_controls[i]).DeleteMePlease	-= new EventHandler(nc_DeleteMePlease);
				((NoteControl)_controls[i]).Dispose();
			}
			_addPanel.Dispose();
			_addEdit.Dispose();
			
			base.Dispose( disposing );
		}

		public override void InitializeControl()
		{
			base.InitializeControl ();

			// Loads the default notes file, or creates it, before any rows are built.
			_notes.Deserialize();
			for(int i = 0; i < _notes.Count; i++)
			{
				NoteControl nc = new NoteControl(_notes[i], v2bmpComponentBackground, v2colTextColor);
				nc.Font = v2fonComponentFont;
				nc.Parent = this;
				nc.Left = 3;
				nc.Width = 150;
				// This Top is temporary; ArrangeNotes sets the real positions.
				nc.Top = 20;
				nc.DoubleClick += new EventHandler(nc_DoubleClick);
				nc.EditMePlease += new EventHandler(nc_EditMePlease);
				nc.DeleteMePlease += new EventHandler(nc_DeleteMePlease);
				nc.Show();
				
				_controls.Add(nc);
			}


			_addPanel.Parent = this;
			_addPanel.Text = "Add New Note";
			_addPanel.Width = 146;
			_addPanel.Left = 5;
			_addPanel.Height = 18;
			_addPanel.BorderStyle = BorderStyle.FixedSingle;
			_addPanel.Click += new EventHandler(this._addPanel_Click);
			_addPanel.BackColor = Color.Transparent;
			_addPanel.Font = v2fonComponentFont;
			_addPanel.Show();
			
			_addEdit.Parent = this;
			_addEdit.Width = 146;
			_addEdit.Left = 5;
			_addEdit.Height = 18;
			_addEdit.KeyDown += new KeyEventHandler(_addEdit_KeyDown);
			_addEdit.Font = v2fonComponentFont;
			_addEdit.Hide();
			
			
			// Runs while _initialized is still false, so the first resize happens without
			// animation.
			ArrangeNotes();

			_initialized = true;
		}

		public override void CheckThemeElements()
		{
			base.CheckThemeElements ();
			// Copies the current background, text color and font to each row and to the add
			// controls.
			for(int i = 0; i < _controls.Count; i++)
			{
				((NoteControl)_controls[i]).ComponentBackground	= v2bmpComponentBackground;
				((NoteControl)_controls[i]).TextColor			= v2colTextColor;
				((NoteControl)_controls[i]).Font				= v2fonComponentFont;
			}
			_addPanel.TextColor								= v2colTextColor;
			_addPanel.Font									= v2fonComponentFont;
			_addEdit.Font									= v2fonComponentFont;
		}

		private void InitializeComponent()
		{
			this.Name = "NoteManagerControl";
			this.Size = new System.Drawing.Size(156, 150);
		}
		
		/// <summary>
		/// Stacks rows from y=20 in four passes (Urgent, High, Normal, Low), keeping list order
		/// within each priority. For example, with two Urgent rows and one Low row, each 18 high,
		/// the rows sit at 20, 38 and 56. The add strip then sits at 74, and the component is
		/// resized to 94.
		/// </summary>
		private void ArrangeNotes()
		{
			int top = 20;
			for(int i = 0; i < _controls.Count; i++)
				if(((NoteControl)_controls[i]).Data.Priority == NotePriority.Urgent)
				{
					((NoteControl)_controls[i]).Top = top;
					((NoteControl)_controls[i]).Invalidate();
					top += ((NoteControl)_controls[i]).Height;
				}
			
			for(int i = 0; i < _controls.Count; i++)
				if(((NoteControl)_controls[i]).Data.Priority == NotePriority.High)
				{
					((NoteControl)_controls[i]).Top = top;
					((NoteControl)_controls[i]).Invalidate();
					top += ((NoteControl)_controls[i]).Height;
				}
			
			for(int i = 0; i < _controls.Count; i++)
				if(((NoteControl)_controls[i]).Data.Priority == NotePriority.Normal)
				{
					((NoteControl)_controls[i]).Top = top;
					((NoteControl)_controls[i]).Invalidate();
					top += ((NoteControl)_controls[i]).Height;
				}
			
			for(int i = 0; i < _controls.Count; i++)
				if(((NoteControl)_controls[i]).Data.Priority == NotePriority.Low)
				{
					((NoteControl)_controls[i]).Top = top;
					((NoteControl)_controls[i]).Invalidate();
					top += ((NoteControl)_controls[i]).Height;
				}

			_addPanel.Top = top;
			_addEdit.Top = top;
			top += 20;
			// The resize is animated only after InitializeControl has finished; the first layout
			// is sized at once.
			if(_initialized)
				ResizeComponentTo(top);
			else
				ResizeComponentToNoAnim(top);
		}

		/// <summary>
		/// Swaps the strip for the text box and gives the box focus so typing can start.
		/// </summary>
		private void _addPanel_Click(object sender, EventArgs e)
		{
			_addPanel.Hide();
			_addEdit.Show();
			_addEdit.Focus();
		}

		private void _addEdit_KeyDown(object sender, KeyEventArgs e)
		{
			// Only a bare Enter commits, because Enter with a modifier key gives a different
			// KeyData. Empty text still becomes a note.
			if(e.KeyData == Keys.Enter)
			{
				e.Handled = true;
				// A new note takes the default Normal priority. It is saved to disk before its row
				// is built.
				Note n = new Note();
				n.Data = _addEdit.Text;
				_notes.AddNote(n);
				_notes.Serialize();

				NoteControl nc = new NoteControl(n, v2bmpComponentBackground, v2colTextColor);
				nc.Parent = this;
				nc.Font = v2fonComponentFont;
				nc.Width = 150;
				nc.Left = 3;
				nc.Show();
				nc.DoubleClick += new EventHandler(nc_DoubleClick);
				nc.EditMePlease += new EventHandler(nc_EditMePlease);
				nc.DeleteMePlease += new EventHandler(nc_DeleteMePlease);
				_controls.Add(nc);

				_addEdit.Hide();
				_addEdit.Text = "";
				_addPanel.Show();
				// Restacks so the new row takes its place at the end of the Normal group.
				ArrangeNotes();
			}
		}
		
		/// <summary>
		/// Edits a note in a modal NoteForm, saves the result and replaces the row with a new one.
		/// The list entry is found by text, so with duplicate texts the first match is replaced. If
		/// no text matches, the result is appended instead.
		/// </summary>
		private void nc_DoubleClick(object sender, EventArgs e)
		{
			Note orig = ((NoteControl)sender).Data;
			int Index = _notes.FindNoteIndex(((NoteControl)sender).Data.Data);
			NoteForm nf = new NoteForm();
			nf.Note = orig;
			nf.Location = CalculateFormLocation(nf.Width, nf.Height);
			// Whichever way the dialog is closed, its current values are stored.
			nf.ShowDialog();
			if(Index == -1)
				_notes.AddNote(nf.Note);
			else
				_notes[Index] = nf.Note;
			_notes.Serialize();
			// The old row is removed and unhooked before disposal, so it raises no further events
			// here.
			_controls.Remove(sender);
			((NoteControl)sender).EditMePlease		-= new EventHandler(nc_EditMePlease);
			((NoteControl)sender).DeleteMePlease	-= new EventHandler(nc_DeleteMePlease);
			((NoteControl)sender).DoubleClick		-= new EventHandler(nc_DoubleClick);
			((NoteControl)sender).Hide();
			((NoteControl)sender).Dispose();			
			// Each read of nf.Note builds a new Note, so the row and the list entry hold separate
			// objects with equal contents. Both reads happen before nf is disposed.
			NoteControl n = new NoteControl(nf.Note, v2bmpComponentBackground, v2colTextColor);
			nf.Dispose();
			n.Parent = this;
			n.Font	= v2fonComponentFont;
			n.Left = 3;
			n.Width = 150;
			n.Show();
			n.DoubleClick += new EventHandler(nc_DoubleClick);
			n.EditMePlease += new EventHandler(nc_EditMePlease);
			n.DeleteMePlease += new EventHandler(nc_DeleteMePlease);
			_controls.Add(n);
			ArrangeNotes();
		}
		
		/// <summary>
		/// An edit from the menu follows the same path as a double-click.
		/// </summary>
		private void nc_EditMePlease(object sender, EventArgs e)
		{
			nc_DoubleClick(sender, null);
		}
		
		/// <summary>
		/// Removes the first list entry with the row's text, saves, then drops and unhooks this row
		/// and restacks the rest.
		/// </summary>
		private void nc_DeleteMePlease(object sender, EventArgs e)
		{
			string Data = ((NoteControl)sender).Data.Data;
			_notes.RemoveNote(Data);
			_notes.Serialize();
			_controls.Remove(sender);
			((NoteControl)sender).EditMePlease		-= new EventHandler(nc_EditMePlease);
			((NoteControl)sender).DeleteMePlease	-= new EventHandler(nc_DeleteMePlease);
			((NoteControl)sender).DoubleClick		-= new EventHandler(nc_DoubleClick);
			((NoteControl)sender).Hide();
			((NoteControl)sender).Dispose();
			ArrangeNotes();
		}
	}
	/// <summary>
	/// Summary description for TextPanel.
	/// </summary>
	public class TextPanel : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Only stores the value; OnPaint draws its own fixed label instead.
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public Color TextColor
		{
			get { return _textColor; }
			// Setting the color does not repaint; the next paint uses it.
			set { _textColor = value; }
		}

		private string	_text		= "";
		private Color	_textColor	= Color.White;

		public TextPanel()
		{

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Centers the label. For a 146-wide panel and text measuring 80 pixels, cX is 73 - 40
			// = 33. For a height of 18 and a font height of 13, cY is 9 - 6 = 3 with integer
			// halves.
			SizeF SSize = e.Graphics.MeasureString("Add New Note", Font);
			int cX = Convert.ToInt32((Width / 2) - (SSize.Width / 2));
			int cY = Convert.ToInt32((Height / 2) - (Font.Height / 2));
			// The brush is disposed as soon as the label is drawn.
			using (SolidBrush sbText = new SolidBrush(_textColor))
				e.Graphics.DrawString("Add New Note", Font, sbText, cX, cY);
			base.OnPaint (e);
		}
	}
}
