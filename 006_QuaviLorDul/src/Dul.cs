/*
 * Describes form and control layouts read from XML and turns each control into lines of C# source.
 * Most settings have two fields: one bound to a child element and one bound to an attribute.
 * PrepareForCreation copies an element value over its attribute twin when the element differs from
 * its default. GetSource then writes statements from the attribute fields only, each subclass
 * writing its own lines before appending its base class's lines. Wrapper classes keep a theData
 * object and pass it by ref to static serializer classes, which replace it with the object read
 * from a file; for holders they also feed each FlowPanel's raw child nodes back into the panel.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	public partial class DulPositionedControl
	{		

		/// <summary>
		/// Merges the element fields into their attribute twins. Each element field is compared
		/// with its own default, so a value equal to that default counts as absent and the
		/// attribute stands. For example, Top2 "-1" leaves Top alone, while Top2 "20" replaces Top
		/// "5" with "20". AllowDrop2 only acts when true, so an element can turn drop on but cannot
		/// turn off a true attribute. GetSource reads only the attribute fields, so this must run
		/// first for element values to appear in the output.
		/// </summary>
		public virtual void PrepareForCreation()
		{	
			// "this" is the not-given marker for the parent element, so an element naming "this"
			// changes nothing.
			if(Parent2 !="this") Parent=Parent2;
			if(Top2 !="-1") Top = Top2;
			if(Left2 !="-1") Left = Left2;
			if(Height2 !=-1) Height = Height2;
			if(Width2 !=-1) Width = Width2;
			if(Cursor2 !="") Cursor = Cursor2;
			if(OnClick2 !="") OnClick = OnClick2;
			if(Contextmenu2 !="") Contextmenu = Contextmenu2;
			if(OnDoubleClick2 !="") OnDoubleClick = OnDoubleClick2;
			if(OnMouseDown2 !="") OnMouseDown= OnMouseDown2;
			if(OnMouseUp2 !="") OnMouseUp= OnMouseUp2;
			if(OnMouseEnter2 !="") OnMouseEnter= OnMouseEnter2;
			if(OnMouseLeave2 !="") OnMouseLeave= OnMouseLeave2;
			if(OnMouseHover2 !="") OnMouseHover= OnMouseHover2;
			if(OnMouseMove2 !="") OnMouseMove= OnMouseMove2;
			if(Dock2 != "None") Dock=Dock2;
			if(AllowDrop2) AllowDrop=AllowDrop2;
			if(OnDragEnter2 !="") OnDragEnter=OnDragEnter2;
			if(OnDragLeave2 !="") OnDragLeave=OnDragLeave2;
			if(OnDragOver2 !="") OnDragOver=OnDragOver2;
			if(OnDragDrop2 !="") OnDragDrop=OnDragDrop2;
		}

		/// <summary>
		/// Uses the control's own Parent field, which after PrepareForCreation already includes any
		/// Parent element value.
		/// </summary>
		public virtual string GetSource()
		{
			return GetSource(Parent);
		}

		/// <summary>
		/// Builds one C# statement per line, each prefixed with id. strParent is written verbatim
		/// as the right-hand side, so a caller can place the control under a variable other than
		/// Parent. With defaults and id "btn", the first lines are btn.Parent = this; and btn.Top =
		/// -1;. Top, Left, Height, Width, Dock and AllowDrop are always written; Cursor, the
		/// context menu and every handler are written only when non-empty.
		/// </summary>
		public virtual string GetSource(string strParent)
		{
			string strOut;
			
			strOut =  id+ ".Parent = " + strParent + ";"+ Environment.NewLine;
			strOut += id+ ".Top = " + Top+ ";"+ Environment.NewLine;
			strOut += id+ ".Left = " + Left+ ";"+ Environment.NewLine;	
			strOut += id+ ".Height = " + Height+ ";"+ Environment.NewLine;
			strOut += id+ ".Width = " + Width+ ";"+ Environment.NewLine;
			// Dock holds a DockStyle member name, so "Fill" becomes DockStyle.Fill and the default
			// gives DockStyle.None.
			strOut += id+ ".Dock = DockStyle."+ Dock + ";"+ Environment.NewLine;
			// bool.ToString gives "True" or "False"; lowering it makes a valid C# literal.
			strOut += id+ ".AllowDrop = " + AllowDrop.ToString().ToLower() + ";"+ Environment.NewLine;
			if(Cursor != "")
				strOut += id + ".Cursor = " + Cursor +";"+ Environment.NewLine;
			// A BringToFront call is emitted for "Yes", which is also the value when the element
			// is absent.
			if(BringToFront == "Yes")
				strOut += id +".BringToFront();"+ Environment.NewLine;
			// The value is written unquoted, so it must name a context menu variable in the
			// generated code.
			if(Contextmenu != "")
				strOut += id +".ContextMenu = "+ Contextmenu + ";"+ Environment.NewLine;

			// Each handler field holds a method name that is wrapped in the delegate type its
			// Windows Forms event expects. Mouse down, up and move use MouseEventHandler,
			// DragEnter, DragOver and DragDrop use DragEventHandler, and the rest use
			// System.EventHandler.
			if(OnClick != "")
				strOut += id+".Click += new System.EventHandler("+OnClick+");"+ Environment.NewLine;		
			if(OnDoubleClick != "")
				strOut += id+".DoubleClick += new System.EventHandler("+OnDoubleClick+");"+ Environment.NewLine;	
			if(OnMouseDown != "")
				strOut += id+".MouseDown += new System.Windows.Forms.MouseEventHandler("+OnMouseDown+");"+ Environment.NewLine;	
			if(OnMouseUp != "")
				strOut += id+".MouseUp += new System.Windows.Forms.MouseEventHandler("+OnMouseUp+");"+ Environment.NewLine;	
			if(OnMouseEnter != "")
				strOut += id+".MouseEnter += new System.EventHandler("+OnMouseEnter+");"+ Environment.NewLine;
			if(OnMouseLeave != "")
				strOut += id+".MouseLeave += new System.EventHandler("+OnMouseLeave+");"+ Environment.NewLine;
			if(OnMouseMove != "")	
				strOut += id+".MouseMove += new System.Windows.Forms.MouseEventHandler("+OnMouseMove+");"+ Environment.NewLine;	
			if(OnMouseHover != "")
				strOut += id+".MouseHover += new System.EventHandler("+OnMouseHover+");"+ Environment.NewLine;	
			// DragEventHandler is written without a namespace, so the generated file needs
			// System.Windows.Forms in scope.
			if(OnDragEnter != "")
				strOut += id+".DragEnter += new DragEventHandler("+OnDragEnter+");"+ Environment.NewLine;
			if(OnDragLeave != "")
				strOut += id+".DragLeave += new System.EventHandler("+OnDragLeave+");"+ Environment.NewLine;
			if(OnDragOver != "")
				strOut += id+".DragOver += new DragEventHandler("+OnDragOver+");"+ Environment.NewLine;	
			if(OnDragDrop != "")
				strOut += id+".DragDrop += new DragEventHandler("+OnDragDrop+");"+ Environment.NewLine;	

			return strOut;
		}	
	}

	/// <summary>
	/// Adds colours and a font to a positioned control. The colour fields hold C# expressions such
	/// as "SystemColors.Control" and are written unquoted.
	/// </summary>
	public class DulControl : DulPositionedControl
	{
		/// <summary>
		/// Element form of the font; when present it supplies all three font values at once.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Font")]
		public FontClass font2;

		[System.Xml.Serialization.XmlElementAttribute("BackColor")]
		public string BackColor2 = "";

		[System.Xml.Serialization.XmlElementAttribute("ForeColor")]
		public string ForeColor2 = "";

		[System.Xml.Serialization.XmlAttributeAttribute("backcolor")]
		public string BackColor = "SystemColors.Control";
		[System.Xml.Serialization.XmlAttributeAttribute("forecolor")]
		public string ForeColor = "SystemColors.ControlText";
		[System.Xml.Serialization.XmlAttributeAttribute("font")]
		public string font = "Tahoma";
		[System.Xml.Serialization.XmlAttributeAttribute("fontsize")]
		public int fontsize = 8;
		[System.Xml.Serialization.XmlAttributeAttribute("fontstyle")]
		public string fontstyle = "Regular";

		/// <summary>
		/// Runs the base merge first, then the colour and font merges. A Font element copies name,
		/// size and style together, so any attribute the element leaves out takes FontClass's
		/// default ("" or -1) instead of the attribute value.
		/// </summary>
		public override void PrepareForCreation()
		{			
			base.PrepareForCreation();	
			if(BackColor2 != "") BackColor=BackColor2;
			if(ForeColor2 != "") ForeColor=ForeColor2;
			if(font2 != null)
			{				
				font = font2.font;
				fontsize = font2.fontsize;
				fontstyle = font2.fontstyle;
			}
		}
		
		/// <summary>
		/// Same as the base overload but routed through this class's GetSource(string), so the
		/// colour and font lines are included.
		/// </summary>
		public override string GetSource()
		{
			string strOut = GetSource(Parent);
			return strOut;
		}
		
		/// <summary>
		/// Writes colour and font lines before the base class's lines. With defaults and id "lbl",
		/// the font line is lbl.Font = new Font("Tahoma",8,FontStyle.Regular);.
		/// </summary>
		public override string GetSource(string strParent)
		{
			string strOut;			
			strOut = id + ".BackColor = " + BackColor + ";"+ Environment.NewLine;
			strOut += id + ".ForeColor = "+ ForeColor + ";"+ Environment.NewLine;	
			strOut += id + ".Font = new Font(\"" + font + "\"," + fontsize.ToString() + ",FontStyle." + fontstyle + ");"+ Environment.NewLine;	
			strOut += base.GetSource(strParent);
			return strOut;		
		}
	}
}
namespace QuaviLor.Dul 
{
	/// <summary>
	/// Owns one dashboard component description; Serialize and Deserialize pass theData by ref, so
	/// Deserialize replaces it with the object read from the file.
	/// </summary>
	public class DulDBControl
	{
		public InnerDulDBControl theData;

		public DulDBControl() { theData = new InnerDulDBControl(); }
		public void Serialize( string Filename ) { DulDBControlSerializer.Serialize (ref theData, Filename); }
		public void Deserialize( string Filename ) { DulDBControlSerializer.Deserialize (ref theData, Filename); }
	}

	/// <summary>
	/// Root object of a file whose root element is DashboardComponent. Child controls come from
	/// DulHolderControl, while FlowPanel elements are kept in their own array.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("DashboardComponent")]
	public class InnerDulDBControl : DulHolderControl
	{
		// --- These variables are serialized ------------------
		[System.Xml.Serialization.XmlElementAttribute("FlowPanel")]
		public DulFlowPanel[] flowPanels = new DulFlowPanel[0];

		[System.Xml.Serialization.XmlElementAttribute("Code")]
		public string CodeSection = "";

		[System.Xml.Serialization.XmlElementAttribute("Class")]
		public string Classname = "";

		[System.Xml.Serialization.XmlElementAttribute("Using")]
		public string[] Using = new string[0];

		[System.Xml.Serialization.XmlElementAttribute("Attribute")]
		public string[] Attribute = new string[0];

		/// <summary>
		/// Has no XmlElement attribute, but as a public field XmlSerializer still reads and writes
		/// it as an InheritsFrom element.
		/// </summary>
		public string InheritsFrom = "QuaviLor.Dashboard.Components.ComponentControl";

		/// <summary>
		/// The OnX2 fields bind to child elements and the OnX fields to root attributes;
		/// PrepareForCreation folds the former into the latter.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("OnLoad")]
		public string OnLoad2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnActivate")]
		public string OnActivate2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDeactivate")]
		public string OnDeactivate2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnEnter")]
		public string OnEnter2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnLeave")]
		public string OnLeave2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnClosing")]
		public string OnClosing2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnClosed")]
		public string OnClosed2 = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onload")]
		public string OnLoad = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onactivate")]
		public string OnActivate = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondeactivate")]
		public string OnDeactivate = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onenter")]
		public string OnEnter = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onleave")]
		public string OnLeave = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onclosed")]
		public string OnClosed = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onclosing")]
		public string OnClosing = "";

		// --- These variables are serialized ------------------

		public InnerDulDBControl() {}

		/// <summary>
		/// Copies each non-empty lifecycle handler element over its attribute. It does not call the
		/// base version, so the root's inherited position, colour and font elements are not merged
		/// here.
		/// </summary>
		public override void PrepareForCreation()
		{
			// --- Backward compatibility -------------------
			if (OnLoad2 != "") OnLoad = OnLoad2;
			if (OnActivate2 != "") OnActivate = OnActivate2;
			if (OnDeactivate2 != "") OnDeactivate = OnDeactivate2;
			if (OnEnter2 != "") OnEnter = OnEnter2;
			if (OnLeave2 != "") OnLeave = OnLeave2;
			if (OnClosing2 != "") OnClosing = OnClosing2;
			if (OnClosed2 != "") OnClosed = OnClosed2;
		}
	}
	
	public class DulDBControlSerializer
	{
		/* --- Serializer Code Below --- */
		public static void Serialize(ref InnerDulDBControl theData, string strFile)
		{
			// The default namespace given here must match the one used when reading, since
			// XmlSerializer rejects a root element in another namespace.
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulDBControl), "http://www.schemas.example/xml/schema/dul.xsd");
			// StreamWriter(string) creates or overwrites the file; Close flushes the text and
			// releases the file.
			System.IO.StreamWriter w = new System.IO.StreamWriter(strFile);
			s.Serialize(w, theData);
			w.Close();

		}

		/// <summary>
		/// Replaces the caller's theData with a freshly read object. If XmlSerializer throws, the
		/// assignment never happens and theData keeps its prior object. Only
		/// InvalidOperationException, which XmlSerializer raises for malformed or unexpected XML,
		/// is caught and shown in a message box. Other exceptions, such as a missing file, reach
		/// the caller.
		/// </summary>
		public static void Deserialize(ref InnerDulDBControl theData, string strFile)
		{
			try
			{
				System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulDBControl), "http://www.schemas.example/xml/schema/dul.xsd");
				using (System.IO.StreamReader r = new System.IO.StreamReader(strFile))
					theData = (InnerDulDBControl)s.Deserialize(r);

				// -- Add flowpanels back in (since added through Controls)
				if (theData.flowPanels != null && theData.flowPanels.Length > 0)
				{
					// The file is read a second time as a DOM because each panel's child controls
					// are built by AddControl from raw nodes rather than by the serializer.
					System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
					// With no resolver, Load does not fetch external DTDs or entities that the
					// file refers to.
					doc.XmlResolver = null;
					doc.Load(strFile);
					System.Xml.XmlNodeList xmllist = doc.GetElementsByTagName("FlowPanel");

					// Pairs the i-th FlowPanel element in document order with flowPanels[i], which
					// the serializer filled in the same order; two FlowPanel elements feed
					// flowPanels[0] and flowPanels[1]. Every child node of a panel is passed to
					// AddControl, and only then does the panel sort its controls.
					for (int i=0 ; i<xmllist.Count ; ++i)
					{
						for (int j=0 ; j<xmllist.Item(i).ChildNodes.Count ; ++j)
							theData.flowPanels[i].AddControl(xmllist.Item(i).ChildNodes[j]);
						theData.flowPanels[i].SortControls();
					}
				}

			} 
			catch (System.InvalidOperationException ex) {System.Windows.Forms.MessageBox.Show(ex.ToString()); }
		}
	}
	/* --- Serializer Code Above --- */
}

namespace QuaviLor.Dul 
{
	/// <summary>
	/// Owns one form description and hands it by ref to DulFormSerializer, which swaps in the
	/// object read from the file.
	/// </summary>
	public class DulForm
	{
		public InnerDulForm theData;

		public DulForm() { theData = new InnerDulForm(); }
		public void Serialize( string Filename ) { DulFormSerializer.Serialize (ref theData, Filename); }
		public void Deserialize( string Filename ) { DulFormSerializer.Deserialize (ref theData, Filename); }
	}

	/// <summary>
	/// Root object of a file whose root element is Form. It adds a main menu, window options and
	/// lifecycle handlers to the holder's child controls.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("Form")]
	public class InnerDulForm : DulHolderControl
	{
		// --- These variables are serialized ------------------
		[System.Xml.Serialization.XmlElementAttribute("Mainmenu")]
		public DulMainMenu mainmenu;

		[System.Xml.Serialization.XmlElementAttribute("FlowPanel")]
		public DulFlowPanel[] flowPanels = new DulFlowPanel[0];

		[System.Xml.Serialization.XmlElementAttribute("Code")]
		public string CodeSection = "";

		[System.Xml.Serialization.XmlElementAttribute("Class")]
		public string Classname = "";

		[System.Xml.Serialization.XmlElementAttribute("Using")]
		public string[] Using = new string[0];

		[System.Xml.Serialization.XmlElementAttribute("Attribute")]
		public string[] Attribute = new string[0];

		/// <summary>
		/// Base class name for the generated form; unlike the dashboard and user control roots, it
		/// has an explicit element binding.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("InheritsFrom")]
		public string InheritsFrom = "System.Windows.Forms.Form";

		[System.Xml.Serialization.XmlElementAttribute("Text")]
		public string Text = "";

		[System.Xml.Serialization.XmlElementAttribute("MinimizeBox")]
		public bool MinimizeBox = true;

		[System.Xml.Serialization.XmlElementAttribute("MaximizeBox")]
		public bool MaximizeBox = true;

		[System.Xml.Serialization.XmlElementAttribute("ControlBox")]
		public bool ControlBox = true;

		[System.Xml.Serialization.XmlElementAttribute("ShowInTaskbar")]
		public bool ShowInTaskbar = true;

		[System.Xml.Serialization.XmlElementAttribute("FormBorderStyle")]
		public string FormBorderStyle = "Sizable";

		[System.Xml.Serialization.XmlElementAttribute("StartPosition")]
		public string StartPosition = "Manual";

		[System.Xml.Serialization.XmlElementAttribute("OnLoad")]
		public string OnLoad2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnActivate")]
		public string OnActivate2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDeactivate")]
		public string OnDeactivate2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnEnter")]
		public string OnEnter2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnLeave")]
		public string OnLeave2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnClosing")]
		public string OnClosing2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnClosed")]
		public string OnClosed2 = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onload")]
		public string OnLoad = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onactivate")]
		public string OnActivate = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondeactivate")]
		public string OnDeactivate = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onenter")]
		public string OnEnter = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onleave")]
		public string OnLeave = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onclosed")]
		public string OnClosed = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onclosing")]
		public string OnClosing = "";

		/// <summary>
		/// The lower-case fields are the attribute forms and hold the values in effect after
		/// PrepareForCreation.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("minimizebox")]
		public bool minimizebox = true;

		[System.Xml.Serialization.XmlAttributeAttribute("maximizebox")]
		public bool maximizebox = true;

		[System.Xml.Serialization.XmlAttributeAttribute("controlbox")]
		public bool controlbox = true;

		[System.Xml.Serialization.XmlAttributeAttribute("formborderstyle")]
		public string formborderstyle = "Sizable";

		[System.Xml.Serialization.XmlAttributeAttribute("showintaskbar")]
		public bool showintaskbar = true;

		[System.Xml.Serialization.XmlAttributeAttribute("startposition")]
		public string startposition = "Manual";

		// --- These variables are serialized ------------------

		public InnerDulForm() {}

		/// <summary>
		/// The bool elements default to true, so only a false element overrides its attribute. For
		/// example, &lt;MinimizeBox&gt;false&lt;/MinimizeBox&gt; clears minimizebox, but a true
		/// element never sets a false attribute back to true. Like the dashboard root, it does not
		/// call the base merge.
		/// </summary>
		public override void PrepareForCreation()
		{
			// --- Backward compatibility, put Serialized var in real ones
			if (!MinimizeBox) minimizebox = MinimizeBox;
			if (!MaximizeBox) maximizebox = MaximizeBox;
			if (!ControlBox) controlbox = ControlBox;
			if (!ShowInTaskbar) showintaskbar = ShowInTaskbar;
			// As with the other fields, an element that keeps its default ("Sizable", "Manual")
			// leaves the attribute as it is, so the attribute "None" with no element stays "None".
			if (FormBorderStyle != "Sizable") formborderstyle = FormBorderStyle;
			if (StartPosition != "Manual") startposition = StartPosition;
			if (OnLoad2 != "") OnLoad = OnLoad2;
			if (OnActivate2 != "") OnActivate = OnActivate2;
			if (OnDeactivate2 != "") OnDeactivate = OnDeactivate2;
			if (OnEnter2 != "") OnEnter = OnEnter2;
			if (OnLeave2 != "") OnLeave = OnLeave2;
			if (OnClosing2 != "") OnClosing = OnClosing2;
			if (OnClosed2 != "") OnClosed = OnClosed2;
		}
	}
	
	public class DulFormSerializer
	{
		/* --- Serializer Code Below --- */
		public static void Serialize(ref InnerDulForm theData, string strFile)
		{
			// Writes with the same default namespace that Deserialize expects.
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulForm), "http://www.schemas.example/xml/schema/dul.xsd");
			System.IO.StreamWriter w = new System.IO.StreamWriter(strFile);
			s.Serialize(w, theData);
			w.Close();

		}

		/// <summary>
		/// Same steps as the dashboard reader: the serializer pass, then a DOM pass that feeds each
		/// FlowPanel its child nodes by position, with only InvalidOperationException caught.
		/// </summary>
		public static void Deserialize(ref InnerDulForm theData, string strFile)
		{
			try
			{
				System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulForm), "http://www.schemas.example/xml/schema/dul.xsd");
				using (System.IO.StreamReader r = new System.IO.StreamReader(strFile))
					theData = (InnerDulForm)s.Deserialize(r);

				// -- Add flowpanels back in (since added through Controls)
				if (theData.flowPanels != null && theData.flowPanels.Length > 0)
				{
					System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
					doc.XmlResolver = null;
					doc.Load(strFile);
					System.Xml.XmlNodeList xmllist = doc.GetElementsByTagName("FlowPanel");

					for (int i=0 ; i<xmllist.Count ; ++i)
					{
						for (int j=0 ; j<xmllist.Item(i).ChildNodes.Count ; ++j)
							theData.flowPanels[i].AddControl(xmllist.Item(i).ChildNodes[j]);
						theData.flowPanels[i].SortControls();
					}
				}

			} 
			catch (System.InvalidOperationException ex) {System.Windows.Forms.MessageBox.Show(ex.ToString()); }
		}

	}

	/* --- Serializer Code Above --- */
}

namespace QuaviLor.Dul 
{
	/// <summary>
	/// Loads a project file that describes an assembly build and remembers the path it came from.
	/// </summary>
	public class DulProject
	{
		/// <summary>
		/// Set only by Deserialize and exposed read-only through Filename.
		/// </summary>
		private string strFilename = "";
		public string Filename
		{
			get { return strFilename; }
		}

		/// <summary>
		/// Not touched by Deserialize; callers set it themselves.
		/// </summary>
		private string strOutputFile = "";
		public string OutputFile
		{
			get { return strOutputFile; }
			set { strOutputFile = value; }
		}

		public InnerDulProject theData = new InnerDulProject();

		public DulProject() {  }
		/// <summary>
		/// Records the path before reading, so Filename holds the new path even if reading throws.
		/// </summary>
		public void Deserialize( string Filename ) { strFilename = Filename;  ProjectSerializer.Deserialize (ref theData, Filename); }
	}

	/// <summary>
	/// Root object of a project file whose root element is Assembly: references, code files, target
	/// kind, namespace and version information.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("Assembly")]
	public class InnerDulProject
	{
		[System.Xml.Serialization.XmlElementAttribute("Reference")]
		public string[] Reference;

		[System.Xml.Serialization.XmlElementAttribute("CodeFile")]
		public string[] CodeFile;

		[System.Xml.Serialization.XmlElementAttribute("Target")]
		public string Target = "DLL";

		[System.Xml.Serialization.XmlElementAttribute("Namespace")]
		public string Namespace = "QuaviLor.Dul";

		[System.Xml.Serialization.XmlElementAttribute("Version")]
		public VersionClass Version = new VersionClass();

		public InnerDulProject() {}
	}

	public class VersionClass
	{
		[System.Xml.Serialization.XmlElementAttribute("AssemblyTitle")]
		public string AssemblyTitle = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyDescription")]
		public string AssemblyDescription = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyConfiguration")]
		public string AssemblyConfiguration = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyCompany")]
		public string AssemblyCompany = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyProduct")]
		public string AssemblyProduct = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyCopyright")]
		public string AssemblyCopyright = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyTrademark")]
		public string AssemblyTrademark = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyCulture")]
		public string AssemblyCulture = "";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyVersion")]
		public string AssemblyVersion = "0.0.0.0";

		[System.Xml.Serialization.XmlElementAttribute("AssemblyKeyFile")]
		public string AssemblyKeyFile = "";
	}

	/// <summary>
	/// Reads with no default namespace, unlike the other serializers, so the project file's root
	/// must be unqualified. Nothing is caught here, so read errors reach the caller of
	/// DulProject.Deserialize.
	/// </summary>
	class ProjectSerializer 
	{
		public static void Deserialize(ref InnerDulProject theData, string Filename)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulProject));
			using (System.IO.StreamReader r = new System.IO.StreamReader( Filename ))
				theData = (InnerDulProject)s.Deserialize( r );
		}
	}
}

namespace QuaviLor.Dul 
{
	/// <summary>
	/// Owns one user control description and hands it by ref to DulUserControlSerializer.
	/// </summary>
	public class DulUserControl
	{
		public InnerDulUserControl theData;

		public DulUserControl() { theData = new InnerDulUserControl(); }
		public void Serialize( string Filename ) { DulUserControlSerializer.Serialize (ref theData, Filename); }
		public void Deserialize( string Filename ) { DulUserControlSerializer.Deserialize (ref theData, Filename); }
	}

	/// <summary>
	/// Root object of a file whose root element is UserControl, with the same code, using and
	/// handler fields as the dashboard root.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("UserControl")]
	public class InnerDulUserControl : DulHolderControl
	{
		// -- These variables are serialized ------------------
		[System.Xml.Serialization.XmlElementAttribute("FlowPanel")]
		public DulFlowPanel[] flowPanels = new DulFlowPanel[0];

		[System.Xml.Serialization.XmlElementAttribute("Code")]
		public string CodeSection = "";

		[System.Xml.Serialization.XmlElementAttribute("Class")]
		public string Classname = "";

		[System.Xml.Serialization.XmlElementAttribute("Using")]
		public string[] Using = new string[0];

		[System.Xml.Serialization.XmlElementAttribute("Attribute")]
		public string[] Attribute = new string[0];

		/// <summary>
		/// Written by XmlSerializer as an InheritsFrom element even without an attribute, because
		/// it is a public field.
		/// </summary>
		public string InheritsFrom = "System.Windows.Forms.UserControl";

		[System.Xml.Serialization.XmlElementAttribute("OnLoad")]
		public string OnLoad2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnActivate")]
		public string OnActivate2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDeactivate")]
		public string OnDeactivate2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnEnter")]
		public string OnEnter2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnLeave")]
		public string OnLeave2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnClosing")]
		public string OnClosing2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnClosed")]
		public string OnClosed2 = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onload")]
		public string OnLoad = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onactivate")]
		public string OnActivate = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondeactivate")]
		public string OnDeactivate = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onenter")]
		public string OnEnter = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onleave")]
		public string OnLeave = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onclosed")]
		public string OnClosed = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onclosing")]
		public string OnClosing = "";

		// -- These variables are serialized ------------------

		public InnerDulUserControl() {}

		/// <summary>
		/// Folds the non-empty lifecycle handler elements into their attributes, without running
		/// the base merge.
		/// </summary>
		public override void PrepareForCreation()
		{
			// --- Backward compatibility -------------------
			if (OnLoad2 != "") OnLoad = OnLoad2;
			if (OnActivate2 != "") OnActivate = OnActivate2;
			if (OnDeactivate2 != "") OnDeactivate = OnDeactivate2;
			if (OnEnter2 != "") OnEnter = OnEnter2;
			if (OnLeave2 != "") OnLeave = OnLeave2;
			if (OnClosing2 != "") OnClosing = OnClosing2;
			if (OnClosed2 != "") OnClosed = OnClosed2;
		}
	}
	
	public class DulUserControlSerializer
	{
		// --- Serializer Code Below ---
		public static void Serialize(ref InnerDulUserControl theData, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulUserControl), "http://www.schemas.example/xml/schema/dul.xsd");
			System.IO.StreamWriter w = new System.IO.StreamWriter(strFile);
			s.Serialize(w, theData);
			w.Close();
		}

		/// <summary>
		/// Mirrors the form reader, including the positional FlowPanel pairing and the message box
		/// for InvalidOperationException.
		/// </summary>
		public static void Deserialize(ref InnerDulUserControl theData, string strFile)
		{
			try
			{
				System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InnerDulUserControl), "http://www.schemas.example/xml/schema/dul.xsd");
				using (System.IO.StreamReader r = new System.IO.StreamReader(strFile))
					theData = (InnerDulUserControl)s.Deserialize(r);

				// -- Add flowpanels back in (since added through Controls)
				if (theData.flowPanels != null && theData.flowPanels.Length > 0)
				{
					System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
					doc.XmlResolver = null;
					doc.Load(strFile);
					System.Xml.XmlNodeList xmllist = doc.GetElementsByTagName("FlowPanel");

					for (int i=0 ; i<xmllist.Count ; ++i)
					{
						for (int j=0 ; j<xmllist.Item(i).ChildNodes.Count ; ++j)
							theData.flowPanels[i].AddControl(xmllist.Item(i).ChildNodes[j]);
						theData.flowPanels[i].SortControls();
					}
				}

			} 
			catch (System.InvalidOperationException ex) {System.Windows.Forms.MessageBox.Show(ex.ToString()); }
		}

	}
	// --- Serializer Code Above ---
}

namespace QuaviLor.Dul 
{
	/// <summary>
	/// Font values from a Font element. The defaults "" and -1 are used for any attribute the
	/// element leaves out.
	/// </summary>
	public class FontClass
	{
		[System.Xml.Serialization.XmlAttributeAttribute("font")]
		public string font = "";

		[System.Xml.Serialization.XmlAttributeAttribute("fontsize")]
		public int fontsize = -1;

		[System.Xml.Serialization.XmlAttributeAttribute("fontstyle")]
		public string fontstyle = "";
	}

}
namespace QuaviLor.Dul 
{
	/// <summary>
	/// Owns a whole assembly description in one file, with forms, user controls, dashboard
	/// components and DulClass entries side by side.
	/// </summary>
	public class MultiDulFile
	{
		public AssemblyDulFile theData;

		public MultiDulFile() { theData = new AssemblyDulFile(); }
		public void Serialize( string Filename ) { MultiDulFileSerializer.Serialize (ref theData, Filename); }
		public void Deserialize( string Filename ) { MultiDulFileSerializer.Deserialize (ref theData, Filename); }
	}

	[System.Xml.Serialization.XmlRootAttribute("Assembly")]
	public class AssemblyDulFile
	{
		[System.Xml.Serialization.XmlElementAttribute("Reference")]
		public string[] Reference;

		[System.Xml.Serialization.XmlElementAttribute("CodeFile")]
		public string[] CodeFile;

		/// <summary>
		/// These element names match the root names of the single-item files (Form, UserControl,
		/// DashboardComponent), so the same classes describe both layouts.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Form")]
		public InnerDulForm[] InnerDulForm;

		[System.Xml.Serialization.XmlElementAttribute("DulClass")]
		public DulClass[] DulClass;

		[System.Xml.Serialization.XmlElementAttribute("UserControl")]
		public InnerDulUserControl[] InnerDulUserControl;

		[System.Xml.Serialization.XmlElementAttribute("DashboardComponent")]
		public InnerDulDBControl[] InnerDulDBControl;

		[System.Xml.Serialization.XmlElementAttribute("Target")]
		public string Target = "DLL";

		[System.Xml.Serialization.XmlElementAttribute("Namespace")]
		public string Namespace = "QuaviLor.Dul";

		[System.Xml.Serialization.XmlElementAttribute("Version")]
		public VersionClass Version = new VersionClass();

	}

	
	public class MultiDulFileSerializer
	{
		/* --- Serializer Code Below --- */
		public static void Serialize(ref AssemblyDulFile theData, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(AssemblyDulFile), "http://www.schemas.example/xml/schema/dul.xsd");
			System.IO.StreamWriter w = new System.IO.StreamWriter(strFile);
			s.Serialize(w, theData);
			w.Close();

		}

		/// <summary>
		/// Unlike the single-item readers, this does not re-add FlowPanel children and catches no
		/// exception.
		/// </summary>
		public static void Deserialize(ref AssemblyDulFile theData, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(AssemblyDulFile), "http://www.schemas.example/xml/schema/dul.xsd");
			using (System.IO.StreamReader r = new System.IO.StreamReader(strFile))
				theData = (AssemblyDulFile)s.Deserialize(r);
		}
	}



	/* --- Serializer Code Above --- */
}
