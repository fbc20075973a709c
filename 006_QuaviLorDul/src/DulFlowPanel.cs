/*
 * Generates C# source for a panel that lays its children out left to right and wraps them into
 * rows. AddControl turns each child XML element into a typed control and collects it. SortControls
 * copies the collected list into the Controls array, in the order the controls were added.
 * GetSource and GetConstruction return empty text until that copy exists. GetSource prepares and
 * emits each child with the panel id as parent, then wires up the layout handler that
 * GetResizeCode writes under the matching name id_Resize.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for Panel.
	/// </summary>
	[XmlRoot("FlowPanel")]
	public class DulFlowPanel : DulHolderControl
	{
		DulControl[] dulControls;
		public XmlNode ActualInput;
		public DulControl[] Controls {get{ return dulControls;}}
		/// <summary>
		/// Holds deserialized children in the order AddControl receives them; SortControls later
		/// copies them into dulControls.
		/// </summary>
		private ArrayList alControls = new ArrayList();

		public DulFlowPanel()
		{
		}

		/// <summary>
		/// The serializer takes a file path, so the node's outer XML is written to a temporary
		/// file, read back as the type its element name selects, and then deleted. Element names
		/// that match no case add nothing, and the file is still deleted.
		/// </summary>
		public void AddControl(XmlNode node)
		{
			//<Root>
			//	<Textbox id="sometextbox">Default Content</Textbox>
			//	<Button id="somebutton" Enabled="true" Visible="true">Click Me</Button>
			//</Root>
			string path = Path.GetTempFileName();
			StreamWriter writer = new StreamWriter(path);
			writer.Write(node.OuterXml);
			writer.Close();

			string r = node.Name;
			switch(r)
			{
				case "Button":alControls.Add(ControlSerializer.Deserialize(typeof(DulButton),path));break;
				case "Label":alControls.Add(ControlSerializer.Deserialize(typeof(DulLabel),path));break;
				case "Image":alControls.Add(ControlSerializer.Deserialize(typeof(DulImage),path));break;
				case "Textbox":alControls.Add(ControlSerializer.Deserialize(typeof(DulTextbox),path));break;
				case "Radiogroup":alControls.Add(ControlSerializer.Deserialize(typeof(DulRadioGroup),path));break;
				case "Checkbox":alControls.Add(ControlSerializer.Deserialize(typeof(DulCheckbox),path));break;
				case "Listbox":alControls.Add(ControlSerializer.Deserialize(typeof(DulListbox),path));break;
				case "Progressbar":alControls.Add(ControlSerializer.Deserialize(typeof(DulProgressbar),path));break;
				case "Combobox":alControls.Add(ControlSerializer.Deserialize(typeof(DulCombobox),path));break;
				case "Linklabel":alControls.Add(ControlSerializer.Deserialize(typeof(DulLinklabel),path));break;
			}
			File.Delete(path);
		}
		/// <summary>
		/// Use this function to sort all of the dynamically created controls
		/// in the main array.  Needs to be done as they are created in a
		/// haphazard order
		/// </summary>
		public void SortControls()
		{
			// Copies the list in insertion order. Calls to AddControl after this point do not
			// reach the array until this method runs again.
			dulControls = new DulControl[alControls.Count];
			for(int i = 0;i < alControls.Count;i++)
				dulControls[i] = (DulControl)alControls[i];
		}

		public string GetConstruction()
		{
			// Returns empty until SortControls has built the array.
			if(dulControls == null) return "";
			string r = "";
			if(buttons != null)
				for(int i=0;i<buttons.Length;i++)
					r = r + "\t\tprivate Button " + buttons[i].id + " = new Button();";
			if(checkboxes != null)
				for(int i=0;i<checkboxes.Length;i++)
					r = r + "\t\tprivate CheckBox " + checkboxes[i].id + " = new CheckBox();";
			if(comboboxes != null)
				for(int i=0;i<comboboxes.Length;i++)
					r = r + "\t\tprivate ComboBox " + comboboxes[i].id + " = new ComboBox();";
			if(images != null)
				for(int i=0;i<images.Length;i++)
					r = r + "\t\tprivate PictureBox " + images[i].id + " = new PictureBox();";
			if(labels != null)
				for(int i=0;i<labels.Length;i++)
					r = r + "\t\tprivate Label " + labels[i].id + " = new Label();";
			if(listboxes != null)
				for(int i=0;i<listboxes.Length;i++)
					r = r + "\t\tprivate ListBox " + listboxes[i].id + " = new ListBox();";
			if(progressbars != null)
				for(int i=0;i<progressbars.Length;i++)
					r = r + "\t\tprivate ProgressBar " + progressbars[i].id + " = new ProgressBar();";
			if(textboxes != null)
				for(int i=0;i<textboxes.Length;i++)
					r = r + "\t\tprivate TextBox " + textboxes[i].id + " = new TextBox();";
			if(linklabels != null)
				for(int i=0;i<linklabels.Length;i++)
					r = r + "\t\tprivate LinkLabel " + linklabels[i].id + " = new LinkLabel();";
			// Each radio group becomes a Panel field plus one RadioButton field for each button it
			// contains.
			if(radioGroups != null)
				for(int i=0;i<radioGroups.Length;i++)
				{
					r = r + "\t\tprivate Panel " + radioGroups[i].id + " = new Panel();";
					for(int i2=0;i2<radioGroups[i].buttons.Length;i2++)
						r = r + "\t\tprivate RadioButton " + radioGroups[i].buttons[i2].id + " = new RadioButton();";
				}
			return r;
		}
		public string GetResizeCode()
		{
			string val = "";
			// The handler name must match the one hooked up and called in GetSource. For example,
			// panel id p gives p_Resize.
			val = val + "private void " + id + "_Resize(object sender, System.EventArgs e) {" + Environment.NewLine;
			val = val + "int nCurrentTop = 0;" + Environment.NewLine;
			val = val + "int nHeight = 0;" + Environment.NewLine;
			val = val + "int nLeft = 0;" + Environment.NewLine;
			val = val + "for (int nCounter = 0; nCounter < " + id + ".Controls.Count; nCounter++) {" + Environment.NewLine;
			val = val + "   " + id + ".Controls[nCounter].Dock = DockStyle.None;" + Environment.NewLine;
			// Wraps to a new row when the next child would pass the panel's width. Example with
			// width 100 and children of widths 60, 50, 30 and heights 20, 25, 10: the first goes
			// at (0,0). The second would end at 110, so it moves to top 20, left 0. The third ends
			// at 80 and stays on that row at left 50.
			val = val + "   if (nLeft + " + id + ".Controls[nCounter].Width > " + id + ".Width) {nCurrentTop += nHeight; nLeft = 0;}" + Environment.NewLine;
			// nHeight is not reset when a row wraps, so each new row moves down by the tallest
			// child seen so far.
			val = val + "   if (" + id + ".Controls[nCounter].Height > nHeight) nHeight = " + id +".Controls[nCounter].Height;" + Environment.NewLine;
			val = val + "   " + id +".Controls[nCounter].Top = nCurrentTop;" + Environment.NewLine;
			val = val + "   " + id +".Controls[nCounter].Left = nLeft;" + Environment.NewLine;
			val = val + "   nLeft += " + id +".Controls[nCounter].Width;" + Environment.NewLine;
			val = val + "}" + Environment.NewLine;
			val = val + "}" + Environment.NewLine;
			return val;
		}
		public override string GetSource()
		{
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			if(dulControls == null) return "";
			//A string to hold the dynamic creation of the controls.
			string r = "";

			//Go over all of the created controls in that array, having them create their
			//appropriate source code, and then add that source code to the string r.
			for(int i=0;i<dulControls.Length;i++)
			{
				// Each child copies its element-form values into its attribute fields before it
				// emits code, so element values take effect.
				dulControls[i].PrepareForCreation();
				// Children are given the panel id as their parent rather than strParent.
				r = r + dulControls[i].GetSource(id) + Environment.NewLine;
			}

			r = r + base.GetSource(strParent);
			r = r + id + ".Resize += new System.EventHandler(" + id + "_Resize);" + Environment.NewLine;
			//For the coslmetic effect, the panel will have control's added to it in a 
			//specific order
			for(int i=0;i<dulControls.Length;i++)
				r = r + id + ".Controls.Add(" + dulControls[i].id + ");" + Environment.NewLine;
			// Calls the handler once directly, so the first layout happens without waiting for a
			// resize event.
			r = r + id + "_Resize(null,null);" + Environment.NewLine;
			return r;
		}
	}
}
