/*
 * Turns a project description into a compiled .NET assembly. CreateAssembly reads the project
 * either through DulProject.Deserialize (.dulproj) or by pulling elements out of a plain XML file,
 * whose Form, UserControl, DashboardComponent and DulClass elements are first copied into
 * temporary files with matching extensions. Each code file is then routed by extension to one of
 * the Create*File methods, which write C# source to a numbered temporary .cs file, and the whole
 * batch is handed to the C# compiler together with framework and project references. The
 * generators share two flags for one build so that the assembly attributes and Main are written
 * once, in whichever generated file comes first, and CreateAssembly resets those flags, so it is
 * the only entry point. The Add* helpers copy each control's own GetSource text into the
 * constructor being written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;
using System.Collections.Specialized;
using System.IO;

namespace QuaviLor.Dul
{
	/// <summary>
	///		Class designed to manage the creation of projects.
	/// </summary>
	public class DulCreator
	{
		/// <summary>
		/// Copied into CompilerParameters.IncludeDebugInformation for the compile step; it does not
		/// change the generated source.
		/// </summary>
		private bool bDebug = false;
		/// <summary>
		/// Once true, no later generated file writes a Main method. CreateAssembly sets it for DLL
		/// targets, and the first window, user control or component file written sets it for EXE
		/// targets. CreateAssembly clears it at the start of each build.
		/// </summary>
		private bool bMainDefined = false;
		/// <summary>
		/// Once true, no later generated file writes the assembly-level version attributes. This
		/// keeps each attribute to a single occurrence in the compiled assembly, since a second
		/// copy would fail compilation. CreateAssembly clears it at the start of each build.
		/// </summary>
		private bool bVersionDefined = false;

		/// <summary>
		/// Path of the project to build. Its extension alone picks the reader: exactly ".dulproj"
		/// goes to DulProject.Deserialize, and anything else, including ".DULPROJ", is loaded as
		/// plain XML. Relative code-file paths in the project are resolved against this file's
		/// directory.
		/// </summary>
		private string strProjectFile = "";
		/// <summary>
		/// Passed unchanged as the compiler's OutputAssembly for both executable and library
		/// targets.
		/// </summary>
		private string strOutputFile = "";
		private string strTempFile = Path.GetTempFileName();

		/// <summary>
		///		Whether to compile with debugging or not.
		/// </summary>
		public bool Debug
		{
			get
			{
				return bDebug;
			}

			set
			{
				bDebug = value;
			}
		}
		
		/// <summary>
		///		The path to the project file to compile from in .dulproj or .xml.
		/// </summary>
		public string ProjectFile
		{
			get
			{
				return strProjectFile;
			}
			
			set
			{
				strProjectFile = value;
			}
		}

		/// <summary>
		///		The output path of the resulting executable or dll.
		/// </summary>
		public string OutputFile
		{
			get
			{
				return strOutputFile;
			}
			
			set
			{
				strOutputFile = value;
			}
		}
		
		/// <summary>
		/// Absolute paths of the code files for the current build, in project order. Index i here
		/// is also the number in the temporary sourcefile{i}.cs written for that entry, so this
		/// order decides which generated file receives Main and the assembly attributes.
		/// </summary>
		private StringCollection slFiles = new StringCollection();

		/// <summary>
		///		The constructor for a DulCreator class object.
		/// </summary>
		public DulCreator()
		{
		}
		
		/// <summary>
		///		Manages the creation of an assembly based on ProjectFile.
		/// </summary>
		public void CreateAssembly ()
		{		
			// Each build starts afresh, also on a creator that has built before.
			bMainDefined = false;
			bVersionDefined = false;
			slFiles.Clear();
			// Both readers below fill theProject.theData; everything after the reader branch works
			// only from that data.
			DulProject theProject = new DulProject();

			// The comparison is exact and case-sensitive, so any other spelling of the extension
			// takes the XML branch.
			if (Path.GetExtension(strProjectFile) == ".dulproj")
				theProject.Deserialize(strProjectFile);
			else
			{
				XmlDocument theDoc = new XmlDocument();
				// Load throws on a missing file or malformed XML, before any temporary or source
				// file has been written.
				theDoc.Load(strProjectFile);
				
				// GetElementsByTagName searches the whole document, so the first Namespace or
				// Target element anywhere wins; if either is absent the indexer yields null and
				// reading InnerText throws.
				theProject.theData.Namespace = theDoc.GetElementsByTagName("Namespace")[0].InnerText;
				theProject.theData.Target = theDoc.GetElementsByTagName("Target")[0].InnerText;
				// These lists match elements by name at any depth, in document order, and each
				// list's order becomes the order of the generated source files.
				XmlNodeList theForms = theDoc.GetElementsByTagName("Form");
				XmlNodeList theControls = theDoc.GetElementsByTagName("UserControl");
				XmlNodeList theComponents = theDoc.GetElementsByTagName("DashboardComponent");
				XmlNodeList theClasses = theDoc.GetElementsByTagName("DulClass");
				XmlNodeList theReferences = theDoc.GetElementsByTagName("Reference");
				if (theComponents == null)
				{		             
					theProject.theData.Reference = new string[theReferences.Count];
					for (int i = 0; i < theReferences.Count; i++)	
						theProject.theData.Reference[i] = theReferences[i].InnerText;
				}
				else
				{
					// Two extra slots follow the listed references for the component libraries.
					// Example: three Reference elements give an array of five, with
					// ComponentControl.dll at index 3 and ComponentInterface.dll at index 4; like
					// other relative references they are later looked for beside the running
					// application first.
					theProject.theData.Reference = new string[theReferences.Count + 2];
					for (int i = 0; i < theReferences.Count; i++)	
						theProject.theData.Reference[i] = theReferences[i].InnerText;
					theProject.theData.Reference[theReferences.Count] = 
						"ComponentControl.dll";
					theProject.theData.Reference[theReferences.Count + 1] = 
						"ComponentInterface.dll";
				}
				
				int iFormCount = 0;
				int i2 = 0;
				if (theForms != null)
					iFormCount += theForms.Count;
				if (theControls != null)
					iFormCount += theControls.Count;
				if (theComponents != null)
					iFormCount += theComponents.Count;
				if (theClasses != null)
					iFormCount += theClasses.Count;
				// One slot per extracted element, filled by the running index i2 in the order
				// forms, user controls, components, classes. Example: two forms, one user control,
				// no components and three classes give six slots, with .form at 0 and 1, .uc at 2
				// and .class at 3 to 5.
				theProject.theData.CodeFile = new string[theForms.Count + 
					theControls.Count + theComponents.Count + theClasses.Count];
					
				if (theForms != null)
				{
					for (int i = 0; i < theForms.Count; i++)
					{
						// Path.GetTempFileName creates an empty file and returns its name;
						// appending ".form" gives a separate new path whose extension later routes
						// this copy to CreateWindowFile. The element's OuterXml is written there
						// so DulForm.Deserialize can read it as a file of its own.
						string strTempForm = Path.GetTempFileName() + ".form";
						StreamWriter theWriter = new StreamWriter(strTempForm);
						theWriter.Write(theForms[i].OuterXml);
						theWriter.Close();
						// i2 keeps counting across all four loops, so each kind is appended after
						// the previous kind instead of starting again from zero.
						theProject.theData.CodeFile[i2] = strTempForm;
						i2++;
					}
				}
				
				if (theControls != null)
				{
					for (int i = 0; i < theControls.Count; i++)
					{
						// The ".uc" extension routes this copy to CreateUserControlFile.
						string strTempForm = Path.GetTempFileName() + ".uc";
						StreamWriter theWriter = new StreamWriter(strTempForm);
						theWriter.Write(theControls[i].OuterXml);
						theWriter.Close();
						theProject.theData.CodeFile[i2] = strTempForm;
						i2++;
					}
				}
				
				if (theComponents != null)
				{
					for (int i = 0; i < theComponents.Count; i++)
					{
						// The ".db" extension routes DashboardComponent copies to
						// CreateComponentFile.
						string strTempForm = Path.GetTempFileName() + ".db";
						StreamWriter theWriter = new StreamWriter(strTempForm);
						theWriter.Write(theComponents[i].OuterXml);
						theWriter.Close();
						theProject.theData.CodeFile[i2] = strTempForm;
						i2++;
					}
				}
				
				if (theClasses != null)
				{
					for (int i = 0; i < theClasses.Count; i++)
					{
						// The ".class" extension routes DulClass copies to CreateClassFile, which
						// writes their code unchanged.
						string strTempForm = Path.GetTempFileName() + ".class";
						StreamWriter theWriter = new StreamWriter(strTempForm);
						theWriter.Write(theClasses[i].OuterXml);
						theWriter.Close();
						theProject.theData.CodeFile[i2] = strTempForm;
						i2++;
					}
				}
				
				// XmlNodeList's indexer returns null when the index is past the end, so a project
				// with no Version element skips the block below and leaves the Version fields
				// untouched.
				XmlNode theVersion = theDoc.GetElementsByTagName("Version")[0];
				
				if (theVersion != null)
				{
					for (int i = 0; i < theVersion.ChildNodes.Count; i++)
					{
						// Children are matched by exact, case-sensitive name; unknown names,
						// comments and text nodes fall through the switch, and a repeated name
						// overwrites the earlier value.
						switch (theVersion.ChildNodes[i].Name)
						{
							case "AssemblyTitle":
								theProject.theData.Version.AssemblyTitle = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyDescription":
								theProject.theData.Version.AssemblyDescription = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyConfiguration":
								theProject.theData.Version.AssemblyConfiguration = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyCompany":
								theProject.theData.Version.AssemblyCompany = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyProduct":
								theProject.theData.Version.AssemblyProduct = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyCopyright":
								theProject.theData.Version.AssemblyCopyright = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyTrademark":
								theProject.theData.Version.AssemblyTrademark = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyCulture":
								theProject.theData.Version.AssemblyCulture = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyVersion":
								theProject.theData.Version.AssemblyVersion = theVersion.ChildNodes[i].InnerText;
								break;
							case "AssemblyKeyFile":
								theProject.theData.Version.AssemblyKeyFile = theVersion.ChildNodes[i].InnerText;
								break;
						}
					}
				}
			}
				
			// A DLL target needs no entry point, so marking Main as already defined stops every
			// generator from writing one. The match is exact: "dll" or any other value leaves the
			// flag clear.
			if (theProject.theData.Target == "DLL")
				bMainDefined = true;
			// With no code files the method returns before any source is written or compiled, so
			// no output assembly is produced.
			if (theProject.theData.CodeFile == null)
				return;
			string[] strCPath = new string[theProject.theData.CodeFile.Length];
			// Relative entries are joined to the project file's directory with a backslash.
			// Example: project C:\p\app.dulproj and entry main.form give C:\p\main.form; rooted
			// entries, such as the temporary copies made above, pass through unchanged.
			foreach (string theFile in theProject.theData.CodeFile)
				if (!Path.IsPathRooted(theFile))
					slFiles.Add (Path.GetDirectoryName(strProjectFile) + "\\" + theFile);
				else
					slFiles.Add (theFile);
			
			// Entry i becomes sourcefile{i}.cs in the temp folder, overwriting whatever an earlier
			// build left under that name, and strCPath[i] records it for the compile batch. An
			// entry with any other extension still gets a file, but it stays empty.
			for (int i = 0; i < slFiles.Count; i++)
			{
				StreamWriter theWriter = new StreamWriter(Path.GetTempPath() + "sourcefile" + i + ".cs");
				strCPath[i] = Path.GetTempPath() + "sourcefile" + i + ".cs";
				// The extension picks both the object type that reads the file through Deserialize
				// and the generator that writes its source.
				string strExt = Path.GetExtension(slFiles[i]);
				if (strExt == ".form")
				{
					DulForm theFile = new DulForm();
					theFile.Deserialize(slFiles[i]);
					CreateWindowFile (theProject, theFile, theWriter, slFiles[i]);
				}
				else if (strExt == ".uc")
				{
					DulUserControl theFile = new DulUserControl();
					theFile.Deserialize(slFiles[i]);
					CreateUserControlFile (theProject, theFile, theWriter, slFiles[i]);
				}
				else if (strExt == ".db")
				{
					DulDBControl theFile = new DulDBControl();
					theFile.Deserialize(slFiles[i]);
					CreateComponentFile (theProject, theFile, theWriter, slFiles[i]);
				}
				else if (strExt == ".class")
				{
					DulClass theFile = new DulClass();
					theFile.Deserialize(slFiles[i]);
					CreateClassFile (theProject, theFile, theWriter, slFiles[i]);
				}
				// CreateClassFile leaves the writer open, so this closes its output; the other
				// generators have already closed theirs, and closing a StreamWriter a second time
				// has no further effect.
				theWriter.Close();
			}
			
			// All temporary files are compiled from disk in one batch, so the generated classes
			// end up in a single assembly and can refer to each other.
			CSharpCodeProvider cscp = new CSharpCodeProvider();
			ICodeCompiler cc = cscp.CreateCompiler();
			
			CompilerParameters cp = new CompilerParameters();
			// Only the exact Target "EXE" yields an executable; "DLL" and every other value
			// produce a library.
			if (theProject.theData.Target == "EXE")
			{
				cp.GenerateExecutable = true;
				cp.OutputAssembly = strOutputFile;
			}
			else
			{
				cp.GenerateExecutable = false;
				cp.OutputAssembly = strOutputFile;
			}
			// With GenerateInMemory off, the result exists only as the file at OutputAssembly.
			cp.GenerateInMemory = false;
			cp.IncludeDebugInformation = bDebug;
			// These framework assemblies are referenced for every build, since the generated code
			// uses drawing and Windows Forms types throughout.
			cp.ReferencedAssemblies.Add("System.dll");
			cp.ReferencedAssemblies.Add("System.Drawing.dll");
			cp.ReferencedAssemblies.Add("System.Data.dll");
			cp.ReferencedAssemblies.Add("System.Xml.dll");
			cp.ReferencedAssemblies.Add("System.Windows.Forms.dll");
			// A null Reference list skips project references; the framework references above still
			// apply.
			if (theProject.theData.Reference != null)
			{
				for (int i = 0; i < theProject.theData.Reference.Length; i++)
				{
					// A relative reference is first looked for in the running application's folder
					// and, if the file exists there, passed with that full path; otherwise the
					// bare name goes to the compiler as given. Example: "ComponentInterface.dll"
					// found beside the running program becomes StartupPath\ComponentInterface.dll.
					// Rooted paths are passed without any check.
					if (!Path.IsPathRooted(theProject.theData.Reference[i]))
						if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\" +
								theProject.theData.Reference[i]))
							cp.ReferencedAssemblies.Add (System.Windows.Forms.Application.StartupPath + "\\" +
								theProject.theData.Reference[i]);
						else
							cp.ReferencedAssemblies.Add (theProject.theData.Reference[i]);
					else
						cp.ReferencedAssemblies.Add(theProject.theData.Reference[i]);
				}
			}
			
			// Compilation problems do not throw here: errors and warnings come back in the
			// results, and only the compiler's output lines are printed to the console, so a
			// caller gets no failure signal from this method.
			CompilerResults cr = cc.CompileAssemblyFromFileBatch(cp, strCPath);
			foreach (string str in cr.Output)
				Console.WriteLine (str);
		}
		
		/// <summary>
		/// Generates the C# source for one window. The output holds, in order: usings, the assembly
		/// attributes if no earlier file of this build wrote them, class attributes and header, one
		/// field per control, Main if still needed, then a constructor that sets window properties,
		/// hooks events and runs the menu and control setup code, followed by the form's
		/// CodeSection and each flow panel's resize code. The writer is closed at the end.
		/// </summary>
		private void CreateWindowFile (DulProject newProject, DulForm newFile, StreamWriter newWriter, string strXmlFile)
		{
			// Runs on the form data before any of its values are read for output; each nested
			// control gets the same call just before its setup code is written.
			newFile.theData.PrepareForCreation();
			
			newWriter.WriteLine ("using System;");
			newWriter.WriteLine ("using System.Drawing;");
			newWriter.WriteLine ("using System.Collections;");
			newWriter.WriteLine ("using System.ComponentModel;");
			newWriter.WriteLine ("using System.Windows.Forms;");
			
			// Extra namespaces from the form are written after the fixed five, one using line
			// each.
			if (newFile.theData.Using != null)
			{
				for (int i = 0; i < newFile.theData.Using.Length; i++)
					newWriter.WriteLine ("using " + newFile.theData.Using[i] + ";");
			}
			
			// The two extra usings are written only here because only the attribute lines need
			// them. Each Version value lands inside a string literal, and a null value
			// concatenates as an empty string, giving for example AssemblyTitle("").
			if (!bVersionDefined)
			{					
				newWriter.WriteLine ("using System.Reflection;");
				newWriter.WriteLine ("using System.Runtime.InteropServices;");
				newWriter.WriteLine ("");
				newWriter.WriteLine ("[assembly: AssemblyTitle(\"" + newProject.theData.Version.AssemblyTitle + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyDescription(\"" + newProject.theData.Version.AssemblyDescription + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyConfiguration(\"" + newProject.theData.Version.AssemblyConfiguration + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCompany(\"" + newProject.theData.Version.AssemblyCompany + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyProduct(\"" + newProject.theData.Version.AssemblyProduct + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCopyright(\"" + newProject.theData.Version.AssemblyCopyright + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyTrademark(\"" + newProject.theData.Version.AssemblyTrademark + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCulture(\"" + newProject.theData.Version.AssemblyCulture + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyVersion(\"" + newProject.theData.Version.AssemblyVersion + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyKeyFile(\"" + newProject.theData.Version.AssemblyKeyFile + "\")]");
				bVersionDefined = true;
			}
			
			newWriter.WriteLine("");
			newWriter.WriteLine ("namespace " + newProject.theData.Namespace);
			newWriter.WriteLine ("{");
			// Attribute texts are wrapped in brackets directly above the class header, so they
			// apply to the generated class.
			if (newFile.theData.Attribute != null)
			{
				for (int i = 0; i < newFile.theData.Attribute.Length; i++)
					newWriter.WriteLine ("\t[" + newFile.theData.Attribute[i] + "]");
			}
			
			// An empty InheritsFrom gives a class with no base; any other text is written after
			// the colon verbatim.
			if (newFile.theData.InheritsFrom == "")
				newWriter.WriteLine ("\t\tpublic class " + newFile.theData.Classname);
			else
				newWriter.WriteLine ("\tpublic class " + newFile.theData.Classname + " : " + newFile.theData.InheritsFrom);
			newWriter.WriteLine ("\t{");
			
			// Fields are declared first, each initialised with a new instance, and the constructor
			// below configures them. The menu declares the MainMenu, then each popup followed by
			// its items.
			if (newFile.theData.mainmenu != null)
			{
				newWriter.WriteLine ("\t\tprivate MainMenu " + newFile.theData.mainmenu.id + " = new MainMenu();");
				for (int i = 0; i < newFile.theData.mainmenu.menupopup.Length; i++)
				{
					// Popup and item ids become field names, so each must be a valid C# identifier
					// that is unique within the class.
					newWriter.WriteLine ("\t\tprivate MenuItem " + newFile.theData.mainmenu.menupopup[i].id + " = new MenuItem();");
					for (int i2 = 0; i2 < newFile.theData.mainmenu.menupopup[i].menuitems.Length; i2++)
						newWriter.WriteLine ("\t\tprivate MenuItem " + newFile.theData.mainmenu.menupopup[i].menuitems[i2].id + " = new MenuItem();");	
				}
			}
			
			if (newFile.theData.imageLists != null)
			{
				for (int i = 0; i < newFile.theData.imageLists.Length; i++)
					newWriter.WriteLine ("\t\tprivate ImageList " + newFile.theData.imageLists[i].id + " = new ImageList();");
			}
			
			// Every control id becomes a field name in the same class, so ids must be distinct
			// across all control kinds, menus and panels included; a clash fails compilation of
			// the whole batch.
			if (newFile.theData.buttons != null)
			{
				for (int i = 0; i < newFile.theData.buttons.Length; i++)
					newWriter.WriteLine ("\t\tprivate Button " + newFile.theData.buttons[i].id + " = new Button();");
			}
			
			if (newFile.theData.checkboxes != null)
			{
				for (int i = 0; i < newFile.theData.checkboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate CheckBox " + newFile.theData.checkboxes[i].id + " = new CheckBox();");
			}
			
			if (newFile.theData.comboboxes != null)
			{
				for (int i = 0; i < newFile.theData.comboboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate ComboBox " + newFile.theData.comboboxes[i].id + " = new ComboBox();");
			}
			
			if (newFile.theData.images != null)
			{
				for (int i = 0; i < newFile.theData.images.Length; i++)
					newWriter.WriteLine ("\t\tprivate PictureBox " + newFile.theData.images[i].id + " = new PictureBox();");
			}
			
			if (newFile.theData.labels != null)
			{
				for (int i = 0; i < newFile.theData.labels.Length; i++)
					newWriter.WriteLine ("\t\tprivate Label " + newFile.theData.labels[i].id + " = new Label();");
			}

			if (newFile.theData.linklabels != null)
			{
				for (int i = 0; i < newFile.theData.linklabels.Length; i++)
					newWriter.WriteLine ("\t\tprivate LinkLabel " + newFile.theData.linklabels[i].id + " = new LinkLabel();");
			}

			if (newFile.theData.listboxes != null)
			{
				for (int i = 0; i < newFile.theData.listboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate ListBox " + newFile.theData.listboxes[i].id + " = new ListBox();");
			}

			if (newFile.theData.progressbars != null)
			{
				for (int i = 0; i < newFile.theData.progressbars.Length; i++)
					newWriter.WriteLine ("\t\tprivate ProgressBar " + newFile.theData.progressbars[i].id + " = new ProgressBar();");
			}
			
			if (newFile.theData.textboxes != null)
			{
				for (int i = 0; i < newFile.theData.textboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate TextBox " + newFile.theData.textboxes[i].id + " = new TextBox();");
			}
			
			// A radio group becomes one Panel field plus one RadioButton field per button in the
			// group.
			if (newFile.theData.radioGroups != null)
			{
				for (int i = 0; i < newFile.theData.radioGroups.Length; i++)
				{
					newWriter.WriteLine ("\t\tprivate Panel " + newFile.theData.radioGroups[i].id + " = new Panel();");
					for (int i2 = 0; i2 < newFile.theData.radioGroups[i].buttons.Length; i2++)
						newWriter.WriteLine ("\t\tprivate RadioButton " + newFile.theData.radioGroups[i].buttons[i2].id + " = new RadioButton();");
				}
			}
			
			// After each flow panel's Panel field, whatever GetConstruction returns is written at
			// class-member level.
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
				{
					newWriter.WriteLine ("\t\tprivate Panel " + newFile.theData.flowPanels[i].id + " = new Panel();");
					newWriter.WriteLine (newFile.theData.flowPanels[i].GetConstruction());
				}
			}

			// Only the first window, user control or component file of a non-DLL build gets Main,
			// which runs a new instance of this class. Example: an EXE whose first code file is a
			// class and whose second is a form gets Main in the form, because class files leave
			// the flag alone.
			if (!bMainDefined)
			{
				newWriter.WriteLine ("\t\t[STAThread]");
				newWriter.WriteLine ("\t\tstatic void Main()");
				newWriter.WriteLine ("\t\t{");
				newWriter.WriteLine ("\t\t\tApplication.Run(new " + newFile.theData.Classname + "());");
				newWriter.WriteLine ("\t\t}");
				bMainDefined = true;
			}
			
			newWriter.WriteLine("");
			// The constructor is public and takes no arguments, matching the new Classname() call
			// written into Main.
			newWriter.WriteLine ("\t\tpublic " + newFile.theData.Classname + "()");
			newWriter.WriteLine ("\t\t{");
			
			// Top and Left are compared as text and Width and Height as numbers, with -1 meaning
			// keep the default; any other value is written as a literal. Example: Width 300 writes
			// this.Width = 300;.
			if (newFile.theData.Top != "-1")
				newWriter.WriteLine ("\t\tthis.Top = " + newFile.theData.Top + ";");
			if (newFile.theData.Left != "-1")
				newWriter.WriteLine ("\t\tthis.Left = " + newFile.theData.Left + ";");
			if (newFile.theData.Width != -1)
				newWriter.WriteLine ("\t\tthis.Width = " + newFile.theData.Width + ";");
			if (newFile.theData.Height != -1)
				newWriter.WriteLine ("\t\tthis.Height = " + newFile.theData.Height + ";");

			// Window-only properties are written only when the base class is named exactly Form or
			// System.Windows.Forms.Form. Booleans go through ToString and ToLower so True becomes
			// the C# literal true; border style and start position are written as enum member
			// names.
			if (newFile.theData.InheritsFrom == "System.Windows.Forms.Form" | newFile.theData.InheritsFrom == "Form")
			{				
				newWriter.WriteLine ("\t\tthis.MinimizeBox = " + (newFile.theData.minimizebox.ToString()).ToLower() + ";");
				newWriter.WriteLine ("\t\tthis.MaximizeBox = " + (newFile.theData.maximizebox.ToString()).ToLower() + ";");
				newWriter.WriteLine ("\t\tthis.ControlBox = " + (newFile.theData.controlbox.ToString()).ToLower() + ";");
				newWriter.WriteLine ("\t\tthis.ShowInTaskbar = " + (newFile.theData.showintaskbar.ToString()).ToLower() + ";");
				newWriter.WriteLine ("\t\tthis.FormBorderStyle = FormBorderStyle." + newFile.theData.formborderstyle + ";");
				newWriter.WriteLine ("\t\tthis.StartPosition = FormStartPosition." + newFile.theData.startposition + ";");
				// fontsize is pasted into a Convert.ToSingle call, so the text is converted when
				// the generated form runs. Example: font Tahoma, size 8.25 and style Bold give new
				// Font("Tahoma",Convert.ToSingle(8.25),FontStyle.Bold).
				newWriter.WriteLine ("\t\tthis.Font = new Font(\"" + newFile.theData.font + "\",Convert.ToSingle(" + 
					newFile.theData.fontsize + "),FontStyle." + newFile.theData.fontstyle + ");");
			}
			
			// BackColor is inserted as a C# expression, not a string, so it must read like
			// Color.White; an empty value keeps the default.
			if (newFile.theData.BackColor != "")
				newWriter.WriteLine ("\t\tthis.BackColor = " + newFile.theData.BackColor + ";");
			
			// Each non-empty handler name is written as the delegate target, so a method with that
			// name and a matching signature must exist in the class, usually in CodeSection.
			// Closing uses CancelEventHandler, the mouse down, move and up events use
			// MouseEventHandler, and the rest use EventHandler.
			if (newFile.theData.OnLoad != "")
				newWriter.WriteLine ("\t\tthis.Load += new System.EventHandler(" + newFile.theData.OnLoad + ");");
			if (newFile.theData.OnActivate != "")
				newWriter.WriteLine ("\t\tthis.Activated += new System.EventHandler(" + newFile.theData.OnActivate + ");");
			if (newFile.theData.OnDeactivate != "")
				newWriter.WriteLine ("\t\tthis.Deactivate += new System.EventHandler(" + newFile.theData.OnDeactivate + ");");
			if (newFile.theData.OnClick != "")
				newWriter.WriteLine ("\t\tthis.Click += new System.EventHandler(" + newFile.theData.OnClick + ");");
			if (newFile.theData.OnClosed != "")
				newWriter.WriteLine ("\t\tthis.Closed += new System.EventHandler(" + newFile.theData.OnClosed + ");");
			if (newFile.theData.OnClosing != "")
				newWriter.WriteLine ("\t\tthis.Closing += new System.ComponentModel.CancelEventHandler(" + newFile.theData.OnClosing + ");");
			if (newFile.theData.OnEnter != "")	
				newWriter.WriteLine ("\t\tthis.Enter += new System.EventHandler(" + newFile.theData.OnEnter + ");");
			if (newFile.theData.OnLeave != "")	
				newWriter.WriteLine ("\t\tthis.Leave += new System.EventHandler(" + newFile.theData.OnLeave + ");");
			if (newFile.theData.OnMouseDown != "")					
				newWriter.WriteLine ("\t\tthis.MouseDown += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseDown + ");");
			if (newFile.theData.OnMouseEnter != "")
				newWriter.WriteLine ("\t\tthis.MouseEnter += new System.EventHandler(" + newFile.theData.OnMouseEnter + ");");
			if (newFile.theData.OnMouseLeave != "")
				newWriter.WriteLine ("\t\tthis.MouseLeave += new System.EventHandler(" + newFile.theData.OnMouseLeave + ");");
			if (newFile.theData.OnMouseHover != "")
				newWriter.WriteLine ("\t\tthis.MouseHover += new System.EventHandler(" + newFile.theData.OnMouseHover + ");");
			if (newFile.theData.OnMouseMove != "")
				newWriter.WriteLine ("\t\tthis.MouseMove += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseMove + ");");
			if (newFile.theData.OnMouseUp != "")
				newWriter.WriteLine ("\t\tthis.MouseUp += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseUp + ");");
			
			// The caption is written between quotes inside the constructor; an empty Text keeps
			// the default.
			if (newFile.theData.Text != "")
				newWriter.WriteLine ("\t\t\tthis.Text = \"" + newFile.theData.Text + "\";");
				
			// Each popup gets its text, then each of its items gets text, an optional Click
			// handler and is added to the popup, then the popup is added to the main menu, and the
			// menu is attached to the form last. Example: one popup with two items yields two item
			// Adds followed by one popup Add.
			if (newFile.theData.mainmenu != null)
			{
				for (int i = 0; i < newFile.theData.mainmenu.menupopup.Length; i++)
				{
					newFile.theData.mainmenu.menupopup[i].PrepareForCreation();
					newWriter.WriteLine ("\t\t" + newFile.theData.mainmenu.menupopup[i].id + ".Text = \"" + 
						newFile.theData.mainmenu.menupopup[i].Text + "\";");
					
					for (int i2 = 0; i2 < newFile.theData.mainmenu.menupopup[i].menuitems.Length; i2++)
					{
						newFile.theData.mainmenu.menupopup[i].menuitems[i2].PrepareForCreation();
						newWriter.WriteLine ("\t\t" + newFile.theData.mainmenu.menupopup[i].menuitems[i2].id + 
							".Text = \"" + newFile.theData.mainmenu.menupopup[i].menuitems[i2].Label + "\";");
						if (newFile.theData.mainmenu.menupopup[i].menuitems[i2].OnClick != "")
							newWriter.WriteLine ("\t\t" + newFile.theData.mainmenu.menupopup[i].menuitems[i2].id + 
								".Click += new System.EventHandler(" + newFile.theData.mainmenu.menupopup[i].menuitems[i2].OnClick + ");");
						newWriter.WriteLine ("\t\t" + newFile.theData.mainmenu.menupopup[i].id + ".MenuItems.Add(" + 
							newFile.theData.mainmenu.menupopup[i].menuitems[i2].id + ");");
					}
					
					newWriter.WriteLine ("\t\t" + newFile.theData.mainmenu.id + ".MenuItems.Add(" +
						newFile.theData.mainmenu.menupopup[i].id + ");");
				}
				
				newWriter.WriteLine ("\t\tthis.Menu = " + newFile.theData.mainmenu.id + ";");
			}
			// Image lists are written before every other control, and their setup code gets no
			// parent name.
			if (newFile.theData.imageLists != null)
			{
				for (int i = 0; i < newFile.theData.imageLists.Length; i++)
				{
					newFile.theData.imageLists[i].PrepareForCreation();
					AddImageList (newFile.theData.imageLists[i], newWriter);
				}
			}

			// From here each control kind is written in a fixed order, each item prepared first
			// and then given "this" as its parent name, so its GetSource text refers to the form
			// being built.
			if (newFile.theData.buttons != null)
			{
				for (int i = 0; i < newFile.theData.buttons.Length; i++)
				{
					newFile.theData.buttons[i].PrepareForCreation();
					AddButton (newFile.theData.buttons[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.checkboxes != null)
			{
				for (int i = 0; i < newFile.theData.checkboxes.Length; i++)
				{
					newFile.theData.checkboxes[i].PrepareForCreation();
					AddCheckbox (newFile.theData.checkboxes[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.images != null)
			{
				for (int i = 0; i < newFile.theData.images.Length; i++)
				{
					newFile.theData.images[i].PrepareForCreation();
					AddImage (newFile.theData.images[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.labels != null)
			{
				for (int i = 0; i < newFile.theData.labels.Length; i++)
				{
					newFile.theData.labels[i].PrepareForCreation();
					AddLabel (newFile.theData.labels[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.linklabels != null)
			{
				for (int i = 0; i < newFile.theData.linklabels.Length; i++)
				{
					newFile.theData.linklabels[i].PrepareForCreation();
					AddLinkLabel (newFile.theData.linklabels[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.progressbars != null)
			{
				for (int i = 0; i < newFile.theData.progressbars.Length; i++)
				{
					newFile.theData.progressbars[i].PrepareForCreation();
					AddProgressbar (newFile.theData.progressbars[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.textboxes != null)
			{
				for (int i = 0; i < newFile.theData.textboxes.Length; i++)
				{
					newFile.theData.textboxes[i].PrepareForCreation();
					AddTextbox (newFile.theData.textboxes[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.listboxes != null)
			{
				for (int i = 0; i < newFile.theData.listboxes.Length; i++)
				{
					newFile.theData.listboxes[i].PrepareForCreation();
					AddListbox (newFile.theData.listboxes[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.comboboxes != null)
			{
				for (int i = 0; i < newFile.theData.comboboxes.Length; i++)
				{
					newFile.theData.comboboxes[i].PrepareForCreation();
					AddCombobox (newFile.theData.comboboxes[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.radioGroups != null)
			{
				for (int i = 0; i < newFile.theData.radioGroups.Length; i++)
				{
					newFile.theData.radioGroups[i].PrepareForCreation();
					AddRadioGroup (newFile.theData.radioGroups[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
				{
					newFile.theData.flowPanels[i].PrepareForCreation();
					// Flow panels come last and also receive the path of the file this form was
					// read from.
					AddFlowPanel (newFile.theData.flowPanels[i], newWriter, "this", strXmlFile);
				}
			}
			// The constructor ends here; CodeSection follows directly at class-member level, so it
			// must hold complete members such as the event handler methods named above.
			newWriter.WriteLine ("\t\t}");
			newWriter.WriteLine (newFile.theData.CodeSection);
			// Each flow panel's resize code follows the user's code inside the class.
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
					newWriter.WriteLine (newFile.theData.flowPanels[i].GetResizeCode());
			}
			newWriter.WriteLine ("\t}");
			newWriter.WriteLine ("}");
			// Closing flushes this source file before CreateAssembly moves on to the next entry.
			newWriter.Close();
		}

		/// <summary>
		/// Follows the same pattern as CreateWindowFile for a user control, but writes no main
		/// menu, no border, box or taskbar settings and no caption. It still writes Main if it is
		/// the first generated file of a non-DLL build, and still sets the font only when the base
		/// class is named Form.
		/// </summary>
		private void CreateUserControlFile (DulProject newProject, DulUserControl newFile, StreamWriter newWriter, string strXmlFile)
		{
			newFile.theData.PrepareForCreation();
			
			newWriter.WriteLine ("using System;");
			newWriter.WriteLine ("using System.Drawing;");
			newWriter.WriteLine ("using System.Collections;");
			newWriter.WriteLine ("using System.ComponentModel;");
			newWriter.WriteLine ("using System.Windows.Forms;");
			
			if (newFile.theData.Using != null)
			{
				for (int i = 0; i < newFile.theData.Using.Length; i++)
					newWriter.WriteLine ("using " + newFile.theData.Using[i] + ";");
			}
			
			// bVersionDefined is shared with the other generators, so whichever of them runs first
			// in this build writes the attributes.
			if (!bVersionDefined)
			{					
				newWriter.WriteLine ("using System.Reflection;");
				newWriter.WriteLine ("using System.Runtime.InteropServices;");
				newWriter.WriteLine ("");
				newWriter.WriteLine ("[assembly: AssemblyTitle(\"" + newProject.theData.Version.AssemblyTitle + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyDescription(\"" + newProject.theData.Version.AssemblyDescription + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyConfiguration(\"" + newProject.theData.Version.AssemblyConfiguration + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCompany(\"" + newProject.theData.Version.AssemblyCompany + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyProduct(\"" + newProject.theData.Version.AssemblyProduct + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCopyright(\"" + newProject.theData.Version.AssemblyCopyright + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyTrademark(\"" + newProject.theData.Version.AssemblyTrademark + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCulture(\"" + newProject.theData.Version.AssemblyCulture + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyVersion(\"" + newProject.theData.Version.AssemblyVersion + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyKeyFile(\"" + newProject.theData.Version.AssemblyKeyFile + "\")]");
				bVersionDefined = true;
			}
			
			newWriter.WriteLine("");
			newWriter.WriteLine ("namespace " + newProject.theData.Namespace);
			newWriter.WriteLine ("{");
			if (newFile.theData.Attribute != null)
			{
				for (int i = 0; i < newFile.theData.Attribute.Length; i++)
					newWriter.WriteLine ("\t[" + newFile.theData.Attribute[i] + "]");
			}
			
			// An empty InheritsFrom again gives a class with no base; otherwise the base is
			// written verbatim.
			if (newFile.theData.InheritsFrom == "")
				newWriter.WriteLine ("\t\tpublic class " + newFile.theData.Classname);
			else
				newWriter.WriteLine ("\tpublic class " + newFile.theData.Classname + " : " + newFile.theData.InheritsFrom);
			newWriter.WriteLine ("\t{");
			
			// Field declarations follow the window layout minus the menu, with the same rule that
			// every id must be a unique identifier.
			if (newFile.theData.imageLists != null)
			{
				for (int i = 0; i < newFile.theData.imageLists.Length; i++)
					newWriter.WriteLine ("\t\tprivate ImageList " + newFile.theData.imageLists[i].id + " = new ImageList();");
			}
			
			if (newFile.theData.buttons != null)
			{
				for (int i = 0; i < newFile.theData.buttons.Length; i++)
					newWriter.WriteLine ("\t\tprivate Button " + newFile.theData.buttons[i].id + " = new Button();");
			}
			
			if (newFile.theData.checkboxes != null)
			{
				for (int i = 0; i < newFile.theData.checkboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate CheckBox " + newFile.theData.checkboxes[i].id + " = new CheckBox();");
			}
			
			if (newFile.theData.comboboxes != null)
			{
				for (int i = 0; i < newFile.theData.comboboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate ComboBox " + newFile.theData.comboboxes[i].id + " = new ComboBox();");
			}
			
			if (newFile.theData.images != null)
			{
				for (int i = 0; i < newFile.theData.images.Length; i++)
					newWriter.WriteLine ("\t\tprivate PictureBox " + newFile.theData.images[i].id + " = new PictureBox();");
			}
			
			if (newFile.theData.labels != null)
			{
				for (int i = 0; i < newFile.theData.labels.Length; i++)
					newWriter.WriteLine ("\t\tprivate Label " + newFile.theData.labels[i].id + " = new Label();");
			}

			if (newFile.theData.linklabels != null)
			{
				for (int i = 0; i < newFile.theData.linklabels.Length; i++)
					newWriter.WriteLine ("\t\tprivate LinkLabel " + newFile.theData.linklabels[i].id + " = new LinkLabel();");
			}

			if (newFile.theData.listboxes != null)
			{
				for (int i = 0; i < newFile.theData.listboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate ListBox " + newFile.theData.listboxes[i].id + " = new ListBox();");
			}

			if (newFile.theData.progressbars != null)
			{
				for (int i = 0; i < newFile.theData.progressbars.Length; i++)
					newWriter.WriteLine ("\t\tprivate ProgressBar " + newFile.theData.progressbars[i].id + " = new ProgressBar();");
			}
			
			if (newFile.theData.textboxes != null)
			{
				for (int i = 0; i < newFile.theData.textboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate TextBox " + newFile.theData.textboxes[i].id + " = new TextBox();");
			}
			
			if (newFile.theData.radioGroups != null)
			{
				for (int i = 0; i < newFile.theData.radioGroups.Length; i++)
				{
					newWriter.WriteLine ("\t\tprivate Panel " + newFile.theData.radioGroups[i].id + " = new Panel();");
					for (int i2 = 0; i2 < newFile.theData.radioGroups[i].buttons.Length; i2++)
						newWriter.WriteLine ("\t\tprivate RadioButton " + newFile.theData.radioGroups[i].buttons[i2].id + " = new RadioButton();");
				}
			}
			
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
				{
					newWriter.WriteLine ("\t\tprivate Panel " + newFile.theData.flowPanels[i].id + " = new Panel();");
					newWriter.WriteLine (newFile.theData.flowPanels[i].GetConstruction());
				}
			}

			// Main runs a new instance of this class through Application.Run, exactly as in the
			// window generator.
			if (!bMainDefined)
			{
				newWriter.WriteLine ("\t\t[STAThread]");
				newWriter.WriteLine ("\t\tstatic void Main()");
				newWriter.WriteLine ("\t\t{");
				newWriter.WriteLine ("\t\t\tApplication.Run(new " + newFile.theData.Classname + "());");
				newWriter.WriteLine ("\t\t}");
				bMainDefined = true;
			}
			
			newWriter.WriteLine("");
			newWriter.WriteLine ("\t\tpublic " + newFile.theData.Classname + "()");
			newWriter.WriteLine ("\t\t{");
			
			if (newFile.theData.Top != "-1")
				newWriter.WriteLine ("\t\tthis.Top = " + newFile.theData.Top + ";");
			if (newFile.theData.Left != "-1")
				newWriter.WriteLine ("\t\tthis.Left = " + newFile.theData.Left + ";");
			if (newFile.theData.Width != -1)
				newWriter.WriteLine ("\t\tthis.Width = " + newFile.theData.Width + ";");
			if (newFile.theData.Height != -1)
				newWriter.WriteLine ("\t\tthis.Height = " + newFile.theData.Height + ";");

			// Only the font setting is carried over from the window-only block; it applies when
			// the base class is named Form.
			if (newFile.theData.InheritsFrom == "System.Windows.Forms.Form" | newFile.theData.InheritsFrom == "Form")
			{				
				newWriter.WriteLine ("\t\tthis.Font = new Font(\"" + newFile.theData.font + "\",Convert.ToSingle(" + 
					newFile.theData.fontsize + "),FontStyle." + newFile.theData.fontstyle + ");");
			}
			
			// BackColor is again a C# expression, and an empty value keeps the default.
			if (newFile.theData.BackColor != "")
				newWriter.WriteLine ("\t\tthis.BackColor = " + newFile.theData.BackColor + ";");
			
			// Handler names are hooked as in the window generator, so matching methods must exist
			// in this class's CodeSection.
			if (newFile.theData.OnLoad != "")
				newWriter.WriteLine ("\t\tthis.Load += new System.EventHandler(" + newFile.theData.OnLoad + ");");
			if (newFile.theData.OnActivate != "")
				newWriter.WriteLine ("\t\tthis.Activated += new System.EventHandler(" + newFile.theData.OnActivate + ");");
			if (newFile.theData.OnDeactivate != "")
				newWriter.WriteLine ("\t\tthis.Deactivate += new System.EventHandler(" + newFile.theData.OnDeactivate + ");");
			if (newFile.theData.OnClick != "")
				newWriter.WriteLine ("\t\tthis.Click += new System.EventHandler(" + newFile.theData.OnClick + ");");
			if (newFile.theData.OnClosed != "")
				newWriter.WriteLine ("\t\tthis.Closed += new System.EventHandler(" + newFile.theData.OnClosed + ");");
			if (newFile.theData.OnClosing != "")
				newWriter.WriteLine ("\t\tthis.Closing += new System.ComponentModel.CancelEventHandler(" + newFile.theData.OnClosing + ");");
			if (newFile.theData.OnEnter != "")	
				newWriter.WriteLine ("\t\tthis.Enter += new System.EventHandler(" + newFile.theData.OnEnter + ");");
			if (newFile.theData.OnLeave != "")	
				newWriter.WriteLine ("\t\tthis.Leave += new System.EventHandler(" + newFile.theData.OnLeave + ");");
			if (newFile.theData.OnMouseDown != "")					
				newWriter.WriteLine ("\t\tthis.MouseDown += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseDown + ");");
			if (newFile.theData.OnMouseEnter != "")
				newWriter.WriteLine ("\t\tthis.MouseEnter += new System.EventHandler(" + newFile.theData.OnMouseEnter + ");");
			if (newFile.theData.OnMouseLeave != "")
				newWriter.WriteLine ("\t\tthis.MouseLeave += new System.EventHandler(" + newFile.theData.OnMouseLeave + ");");
			if (newFile.theData.OnMouseHover != "")
				newWriter.WriteLine ("\t\tthis.MouseHover += new System.EventHandler(" + newFile.theData.OnMouseHover + ");");
			if (newFile.theData.OnMouseMove != "")
				newWriter.WriteLine ("\t\tthis.MouseMove += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseMove + ");");
			if (newFile.theData.OnMouseUp != "")
				newWriter.WriteLine ("\t\tthis.MouseUp += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseUp + ");");
				
			// Controls are set up in the same order as for windows, starting with image lists.
			if (newFile.theData.imageLists != null)
			{
				for (int i = 0; i < newFile.theData.imageLists.Length; i++)
				{
					newFile.theData.imageLists[i].PrepareForCreation();
					AddImageList (newFile.theData.imageLists[i], newWriter);
				}
			}

			if (newFile.theData.buttons != null)
			{
				for (int i = 0; i < newFile.theData.buttons.Length; i++)
				{
					newFile.theData.buttons[i].PrepareForCreation();
					AddButton (newFile.theData.buttons[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.checkboxes != null)
			{
				for (int i = 0; i < newFile.theData.checkboxes.Length; i++)
				{
					newFile.theData.checkboxes[i].PrepareForCreation();
					AddCheckbox (newFile.theData.checkboxes[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.images != null)
			{
				for (int i = 0; i < newFile.theData.images.Length; i++)
				{
					newFile.theData.images[i].PrepareForCreation();
					AddImage (newFile.theData.images[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.labels != null)
			{
				for (int i = 0; i < newFile.theData.labels.Length; i++)
				{
					newFile.theData.labels[i].PrepareForCreation();
					AddLabel (newFile.theData.labels[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.linklabels != null)
			{
				for (int i = 0; i < newFile.theData.linklabels.Length; i++)
				{
					newFile.theData.linklabels[i].PrepareForCreation();
					AddLinkLabel (newFile.theData.linklabels[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.progressbars != null)
			{
				for (int i = 0; i < newFile.theData.progressbars.Length; i++)
				{
					newFile.theData.progressbars[i].PrepareForCreation();
					AddProgressbar (newFile.theData.progressbars[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.textboxes != null)
			{
				for (int i = 0; i < newFile.theData.textboxes.Length; i++)
				{
					newFile.theData.textboxes[i].PrepareForCreation();
					AddTextbox (newFile.theData.textboxes[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.listboxes != null)
			{
				for (int i = 0; i < newFile.theData.listboxes.Length; i++)
				{
					newFile.theData.listboxes[i].PrepareForCreation();
					AddListbox (newFile.theData.listboxes[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.comboboxes != null)
			{
				for (int i = 0; i < newFile.theData.comboboxes.Length; i++)
				{
					newFile.theData.comboboxes[i].PrepareForCreation();
					AddCombobox (newFile.theData.comboboxes[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.radioGroups != null)
			{
				for (int i = 0; i < newFile.theData.radioGroups.Length; i++)
				{
					newFile.theData.radioGroups[i].PrepareForCreation();
					AddRadioGroup (newFile.theData.radioGroups[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
				{
					newFile.theData.flowPanels[i].PrepareForCreation();
					AddFlowPanel (newFile.theData.flowPanels[i], newWriter, "this", strXmlFile);
				}
			}
			newWriter.WriteLine ("\t\t}");
			// CodeSection and the flow panels' resize code close out the class as in
			// CreateWindowFile.
			newWriter.WriteLine (newFile.theData.CodeSection);
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
					newWriter.WriteLine (newFile.theData.flowPanels[i].GetResizeCode());
			}
			newWriter.WriteLine ("\t}");
			newWriter.WriteLine ("}");
			newWriter.Close();
		}
		
		/// <summary>
		/// Generates source for a dashboard component. It imports two fixed dashboard namespaces,
		/// always writes a base class, and sets neither BackColor nor a caption; otherwise the
		/// layout follows CreateUserControlFile.
		/// </summary>
		private void CreateComponentFile (DulProject newProject, DulDBControl newFile, StreamWriter newWriter, string strXmlFile)
		{
			newFile.theData.PrepareForCreation();
			
			newWriter.WriteLine ("using System;");
			newWriter.WriteLine ("using System.Drawing;");
			newWriter.WriteLine ("using System.Collections;");
			newWriter.WriteLine ("using System.ComponentModel;");
			newWriter.WriteLine ("using System.Windows.Forms;");
			// These two namespaces are imported for every component, so they must be resolvable
			// from the assemblies passed to the compiler.
			newWriter.WriteLine ("using QuaviLor.Dashboard.Components;");
			newWriter.WriteLine ("using QuaviLor.Dashboard.Components.Attributes;");
			
			if (newFile.theData.Using != null)
			{
				for (int i = 0; i < newFile.theData.Using.Length; i++)
					newWriter.WriteLine ("using " + newFile.theData.Using[i] + ";");
			}
			
			// Whichever generator runs first in the build writes the attributes; a component can
			// be that first file.
			if (!bVersionDefined)
			{					
				newWriter.WriteLine ("using System.Reflection;");
				newWriter.WriteLine ("using System.Runtime.InteropServices;");
				newWriter.WriteLine ("");
				newWriter.WriteLine ("[assembly: AssemblyTitle(\"" + newProject.theData.Version.AssemblyTitle + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyDescription(\"" + newProject.theData.Version.AssemblyDescription + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyConfiguration(\"" + newProject.theData.Version.AssemblyConfiguration + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCompany(\"" + newProject.theData.Version.AssemblyCompany + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyProduct(\"" + newProject.theData.Version.AssemblyProduct + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCopyright(\"" + newProject.theData.Version.AssemblyCopyright + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyTrademark(\"" + newProject.theData.Version.AssemblyTrademark + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyCulture(\"" + newProject.theData.Version.AssemblyCulture + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyVersion(\"" + newProject.theData.Version.AssemblyVersion + "\")]");
				newWriter.WriteLine ("[assembly: AssemblyKeyFile(\"" + newProject.theData.Version.AssemblyKeyFile + "\")]");
				bVersionDefined = true;
			}
			
			newWriter.WriteLine("");
			newWriter.WriteLine ("namespace " + newProject.theData.Namespace);
			newWriter.WriteLine ("{");
			if (newFile.theData.Attribute != null)
			{
				for (int i = 0; i < newFile.theData.Attribute.Length; i++)
					newWriter.WriteLine ("\t[" + newFile.theData.Attribute[i] + "]");
			}
			
			// The base class is written after the colon directly, without the empty check the
			// other two generators make.
			newWriter.WriteLine ("\tpublic class " + newFile.theData.Classname + " : " + newFile.theData.InheritsFrom);
			newWriter.WriteLine ("\t{");
			
			// Field declarations follow the same fixed order and unique-id rule as the user
			// control generator.
			if (newFile.theData.imageLists != null)
			{
				for (int i = 0; i < newFile.theData.imageLists.Length; i++)
					newWriter.WriteLine ("\t\tprivate ImageList " + newFile.theData.imageLists[i].id + " = new ImageList();");
			}
			
			if (newFile.theData.buttons != null)
			{
				for (int i = 0; i < newFile.theData.buttons.Length; i++)
					newWriter.WriteLine ("\t\tprivate Button " + newFile.theData.buttons[i].id + " = new Button();");
			}
			
			if (newFile.theData.checkboxes != null)
			{
				for (int i = 0; i < newFile.theData.checkboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate CheckBox " + newFile.theData.checkboxes[i].id + " = new CheckBox();");
			}
			
			if (newFile.theData.comboboxes != null)
			{
				for (int i = 0; i < newFile.theData.comboboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate ComboBox " + newFile.theData.comboboxes[i].id + " = new ComboBox();");
			}
			
			if (newFile.theData.images != null)
			{
				for (int i = 0; i < newFile.theData.images.Length; i++)
					newWriter.WriteLine ("\t\tprivate PictureBox " + newFile.theData.images[i].id + " = new PictureBox();");
			}
			
			if (newFile.theData.labels != null)
			{
				for (int i = 0; i < newFile.theData.labels.Length; i++)
					newWriter.WriteLine ("\t\tprivate Label " + newFile.theData.labels[i].id + " = new Label();");
			}

			if (newFile.theData.linklabels != null)
			{
				for (int i = 0; i < newFile.theData.linklabels.Length; i++)
					newWriter.WriteLine ("\t\tprivate LinkLabel " + newFile.theData.linklabels[i].id + " = new LinkLabel();");
			}

			if (newFile.theData.listboxes != null)
			{
				for (int i = 0; i < newFile.theData.listboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate ListBox " + newFile.theData.listboxes[i].id + " = new ListBox();");
			}

			if (newFile.theData.progressbars != null)
			{
				for (int i = 0; i < newFile.theData.progressbars.Length; i++)
					newWriter.WriteLine ("\t\tprivate ProgressBar " + newFile.theData.progressbars[i].id + " = new ProgressBar();");
			}
			
			if (newFile.theData.textboxes != null)
			{
				for (int i = 0; i < newFile.theData.textboxes.Length; i++)
					newWriter.WriteLine ("\t\tprivate TextBox " + newFile.theData.textboxes[i].id + " = new TextBox();");
			}
			
			if (newFile.theData.radioGroups != null)
			{
				for (int i = 0; i < newFile.theData.radioGroups.Length; i++)
				{
					newWriter.WriteLine ("\t\tprivate Panel " + newFile.theData.radioGroups[i].id + " = new Panel();");
					for (int i2 = 0; i2 < newFile.theData.radioGroups[i].buttons.Length; i2++)
						newWriter.WriteLine ("\t\tprivate RadioButton " + newFile.theData.radioGroups[i].buttons[i2].id + " = new RadioButton();");
				}
			}
			
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
				{
					newWriter.WriteLine ("\t\tprivate Panel " + newFile.theData.flowPanels[i].id + " = new Panel();");
					newWriter.WriteLine (newFile.theData.flowPanels[i].GetConstruction());
				}
			}

			// As elsewhere, Main is written only if no earlier file of a non-DLL build wrote it.
			if (!bMainDefined)
			{
				newWriter.WriteLine ("\t\t[STAThread]");
				newWriter.WriteLine ("\t\tstatic void Main()");
				newWriter.WriteLine ("\t\t{");
				newWriter.WriteLine ("\t\t\tApplication.Run(new " + newFile.theData.Classname + "());");
				newWriter.WriteLine ("\t\t}");
				bMainDefined = true;
			}
			
			newWriter.WriteLine("");
			newWriter.WriteLine ("\t\tpublic " + newFile.theData.Classname + "()");
			newWriter.WriteLine ("\t\t{");
			
			if (newFile.theData.Top != "-1")
				newWriter.WriteLine ("\t\tthis.Top = " + newFile.theData.Top + ";");
			if (newFile.theData.Left != "-1")
				newWriter.WriteLine ("\t\tthis.Left = " + newFile.theData.Left + ";");
			if (newFile.theData.Width != -1)
				newWriter.WriteLine ("\t\tthis.Width = " + newFile.theData.Width + ";");
			if (newFile.theData.Height != -1)
				newWriter.WriteLine ("\t\tthis.Height = " + newFile.theData.Height + ";");

			// The font is set only when the component's base class is named Form.
			if (newFile.theData.InheritsFrom == "System.Windows.Forms.Form" | newFile.theData.InheritsFrom == "Form")
			{				
				newWriter.WriteLine ("\t\tthis.Font = new Font(\"" + newFile.theData.font + "\",Convert.ToSingle(" + 
					newFile.theData.fontsize + "),FontStyle." + newFile.theData.fontstyle + ");");
			}
			
			// Handler names are hooked as in the other generators and must name methods in this
			// class.
			if (newFile.theData.OnLoad != "")
				newWriter.WriteLine ("\t\tthis.Load += new System.EventHandler(" + newFile.theData.OnLoad + ");");
			if (newFile.theData.OnActivate != "")
				newWriter.WriteLine ("\t\tthis.Activated += new System.EventHandler(" + newFile.theData.OnActivate + ");");
			if (newFile.theData.OnDeactivate != "")
				newWriter.WriteLine ("\t\tthis.Deactivate += new System.EventHandler(" + newFile.theData.OnDeactivate + ");");
			if (newFile.theData.OnClick != "")
				newWriter.WriteLine ("\t\tthis.Click += new System.EventHandler(" + newFile.theData.OnClick + ");");
			if (newFile.theData.OnClosed != "")
				newWriter.WriteLine ("\t\tthis.Closed += new System.EventHandler(" + newFile.theData.OnClosed + ");");
			if (newFile.theData.OnClosing != "")
				newWriter.WriteLine ("\t\tthis.Closing += new System.ComponentModel.CancelEventHandler(" + newFile.theData.OnClosing + ");");
			if (newFile.theData.OnEnter != "")	
				newWriter.WriteLine ("\t\tthis.Enter += new System.EventHandler(" + newFile.theData.OnEnter + ");");
			if (newFile.theData.OnLeave != "")	
				newWriter.WriteLine ("\t\tthis.Leave += new System.EventHandler(" + newFile.theData.OnLeave + ");");
			if (newFile.theData.OnMouseDown != "")					
				newWriter.WriteLine ("\t\tthis.MouseDown += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseDown + ");");
			if (newFile.theData.OnMouseEnter != "")
				newWriter.WriteLine ("\t\tthis.MouseEnter += new System.EventHandler(" + newFile.theData.OnMouseEnter + ");");
			if (newFile.theData.OnMouseLeave != "")
				newWriter.WriteLine ("\t\tthis.MouseLeave += new System.EventHandler(" + newFile.theData.OnMouseLeave + ");");
			if (newFile.theData.OnMouseHover != "")
				newWriter.WriteLine ("\t\tthis.MouseHover += new System.EventHandler(" + newFile.theData.OnMouseHover + ");");
			if (newFile.theData.OnMouseMove != "")
				newWriter.WriteLine ("\t\tthis.MouseMove += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseMove + ");");
			if (newFile.theData.OnMouseUp != "")
				newWriter.WriteLine ("\t\tthis.MouseUp += new System.Windows.Forms.MouseEventHandler(" + newFile.theData.OnMouseUp + ");");
				
			// Control setup runs in the same fixed order, each item prepared before its source is
			// written.
			if (newFile.theData.imageLists != null)
			{
				for (int i = 0; i < newFile.theData.imageLists.Length; i++)
				{
					newFile.theData.imageLists[i].PrepareForCreation();
					AddImageList (newFile.theData.imageLists[i], newWriter);
				}
			}

			if (newFile.theData.buttons != null)
			{
				for (int i = 0; i < newFile.theData.buttons.Length; i++)
				{
					newFile.theData.buttons[i].PrepareForCreation();
					AddButton (newFile.theData.buttons[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.checkboxes != null)
			{
				for (int i = 0; i < newFile.theData.checkboxes.Length; i++)
				{
					newFile.theData.checkboxes[i].PrepareForCreation();
					AddCheckbox (newFile.theData.checkboxes[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.images != null)
			{
				for (int i = 0; i < newFile.theData.images.Length; i++)
				{
					newFile.theData.images[i].PrepareForCreation();
					AddImage (newFile.theData.images[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.labels != null)
			{
				for (int i = 0; i < newFile.theData.labels.Length; i++)
				{
					newFile.theData.labels[i].PrepareForCreation();
					AddLabel (newFile.theData.labels[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.linklabels != null)
			{
				for (int i = 0; i < newFile.theData.linklabels.Length; i++)
				{
					newFile.theData.linklabels[i].PrepareForCreation();
					AddLinkLabel (newFile.theData.linklabels[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.progressbars != null)
			{
				for (int i = 0; i < newFile.theData.progressbars.Length; i++)
				{
					newFile.theData.progressbars[i].PrepareForCreation();
					AddProgressbar (newFile.theData.progressbars[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.textboxes != null)
			{
				for (int i = 0; i < newFile.theData.textboxes.Length; i++)
				{
					newFile.theData.textboxes[i].PrepareForCreation();
					AddTextbox (newFile.theData.textboxes[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.listboxes != null)
			{
				for (int i = 0; i < newFile.theData.listboxes.Length; i++)
				{
					newFile.theData.listboxes[i].PrepareForCreation();
					AddListbox (newFile.theData.listboxes[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.comboboxes != null)
			{
				for (int i = 0; i < newFile.theData.comboboxes.Length; i++)
				{
					newFile.theData.comboboxes[i].PrepareForCreation();
					AddCombobox (newFile.theData.comboboxes[i], newWriter, "this");
				}
			}
				
			if (newFile.theData.radioGroups != null)
			{
				for (int i = 0; i < newFile.theData.radioGroups.Length; i++)
				{
					newFile.theData.radioGroups[i].PrepareForCreation();
					AddRadioGroup (newFile.theData.radioGroups[i], newWriter, "this");
				}
			}
			
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
				{
					newFile.theData.flowPanels[i].PrepareForCreation();
					AddFlowPanel (newFile.theData.flowPanels[i], newWriter, "this", strXmlFile);
				}
			}
			// The constructor closes, then CodeSection and resize code complete the class.
			newWriter.WriteLine ("\t\t}");
			newWriter.WriteLine (newFile.theData.CodeSection);
			if (newFile.theData.flowPanels != null)
			{
				for (int i = 0; i < newFile.theData.flowPanels.Length; i++)
					newWriter.WriteLine (newFile.theData.flowPanels[i].GetResizeCode());
			}
			newWriter.WriteLine ("\t}");
			newWriter.WriteLine ("}");
			newWriter.Close();
		}
		
		/// <summary>
		/// Class files pass through as their Code text with nothing added: no usings, attributes or
		/// Main, and neither shared flag changes. The writer is left open for CreateAssembly to
		/// close.
		/// </summary>
		private void CreateClassFile (DulProject newProject, DulClass newFile, StreamWriter newWriter, string strXmlFile)
		{
			newWriter.Write (newFile.data.Code);
		}
		
		/// <summary>
		/// Each Add helper writes whatever source text its object returns for the given parent
		/// name, with no line break of its own, so the text lands inside the constructor being
		/// generated.
		/// </summary>
		private void AddControl (DulControl theControl, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theControl.GetSource (strParent));
		}
		
		/// <summary>
		/// The parent name is "this" in every call from the generators.
		/// </summary>
		private void AddButton (DulButton theButton, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theButton.GetSource (strParent));
		}
		
		private void AddCheckbox (DulCheckbox theBox, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theBox.GetSource (strParent));
		}
		
		private void AddImage (DulImage theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}
		
		private void AddLabel (DulLabel theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}

		private void AddLinkLabel (DulLinklabel theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}

		private void AddProgressbar (DulProgressbar theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}
		
		private void AddTextbox (DulTextbox theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}

		private void AddListbox (DulListbox theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}
		
		private void AddCombobox (DulCombobox theObject, StreamWriter theWriter, string strParent)
		{
			theWriter.Write (theObject.GetSource (strParent));
		}
		
		private void AddRadioGroup (DulRadioGroup theObject, StreamWriter theWriter, string strParent)
		{
			// A radio group's source text covers its panel and, going by the fields declared
			// earlier, its buttons as well.
			theWriter.Write (theObject.GetSource (strParent));
		}

		private void AddFlowPanel (DulFlowPanel theObject, StreamWriter theWriter, string strParent, string strXmlFile)
		{
			// Only the parent name is passed on to the panel's GetSource.
			theWriter.Write (theObject.GetSource (strParent));
		}

		/// <summary>
		/// Image lists use the parameterless GetSource, so their code carries no parent reference.
		/// </summary>
		private void AddImageList (DulImageList theObject, StreamWriter theWriter)
		{
			theWriter.Write (theObject.GetSource());
		}
	}
}
