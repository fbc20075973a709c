/*
 * Each test writes a project file whose root Assembly element holds the given markup, has
 * DulCreator compile it, then loads the output and checks its types and the controls its forms
 * build. The last test checks that reading a malformed file throws InvalidOperationException.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuaviLor.Dul;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	public class DulTests
	{
		/// <summary>
		/// Declared as the root's default namespace, so every child element in the markup falls in
		/// it too.
		/// </summary>
		const string strNs = "http://www.schemas.example/xml/schema/dul.xsd";

		/// <summary>
		/// Writes a project (what its Assembly element holds) into a new folder and hands test a
		/// creator for it and the folder, which is removed afterwards.
		/// </summary>
		private static void WithProject(string strContent, Action<DulCreator, string> test)
		{
			string strDir = Path.Combine(Path.GetTempPath(), "dultest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDir);
			try
			{
				DulCreator dulc = new DulCreator();
				dulc.ProjectFile = Path.Combine(strDir, "proj.xml");
				// strContent is inserted without escaping, so it must be well-formed XML content.
				File.WriteAllText(dulc.ProjectFile, "<Assembly xmlns=\"" + strNs + "\">" + strContent + "</Assembly>");
				test(dulc, strDir);
			}
			finally
			{
				// In finally, so the project and its outputs are removed even when an assert
				// fails.
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void CreateAssemblyCompilesFormFlowPanelAndClass()
		{
			// The button's onclick names a handler defined in the form's Code. The Textbox's
			// element text becomes its default content, and the DulClass code in CDATA is compiled
			// as given.
			WithProject("<Namespace>DulTest</Namespace><Target>DLL</Target>" +
				"<Form><Class>MainForm</Class><Text>Hello</Text>" +
				"<Button id=\"btnOk\" top=\"10\" left=\"10\" text=\"OK\" onclick=\"btnOk_Click\"/>" +
				"<FlowPanel id=\"pnlFlow\" top=\"40\" width=\"200\" height=\"100\"><Textbox id=\"txtName\" width=\"100\">Default Content</Textbox></FlowPanel>" +
				"<Code>private void btnOk_Click(object sender, EventArgs e) { Close(); }</Code></Form>" +
				"<DulClass><Code><![CDATA[namespace DulTest { public class Helper { } }]]></Code></DulClass>", (dulc, strDir) =>
			{
				dulc.OutputFile = Path.Combine(strDir, "out.dll");
				dulc.CreateAssembly();

				Type[] aTypes = Assembly.LoadFrom(dulc.OutputFile).GetTypes();
				// Sorted, so the order in which GetTypes returns them does not matter: exactly the
				// DulClass type and the form class.
				Assert.Equal(new[] { "DulTest.Helper", "DulTest.MainForm" }, aTypes.Select(t => t.FullName).OrderBy(s => s).ToArray());
				using (Form f = (Form)Activator.CreateInstance(aTypes.First(t => t.Name == "MainForm")))
				{
					// The FlowPanel is found as a Panel, and its first child is the Textbox.
					Control pnl = f.Controls.Cast<Control>().First(c => c is Panel);
					Assert.Equal("Default Content", pnl.Controls[0].Text);
				}
			});
		}

		/// <summary>
		/// Form and control markup as the generated EXE shows it; the same creator builds twice.
		/// </summary>
		[Fact]
		public void GeneratedFormFollowsItsMarkupAndACreatorBuildsAgain()
		{
			WithProject("<Namespace>DulMarkup</Namespace><Target>EXE</Target>" +
				"<Form formborderstyle=\"None\" startposition=\"CenterScreen\" onclosing=\"F_Closing\" onmousehover=\"F_Hover\"><Class>MarkupForm</Class>" +
				"<Label id=\"lblBack\" text=\"Back\"/><Label id=\"lblFront\" text=\"Front\"/>" +
				"<Listbox id=\"lstWords\"><Listitem text=\"Hello World\"/></Listbox>" +
				"<Combobox id=\"cboEmpty\" onselecteditemchanged=\"F_Hover\"/><ImageList id=\"imlIcons\"/>" +
				"<FlowPanel id=\"pnlFlow\" width=\"200\" height=\"100\"><Linklabel id=\"lnkHelp\" text=\"Help\"/><Radiogroup id=\"rgSize\"><Radio id=\"rbSmall\" text=\"Small\"/></Radiogroup></FlowPanel>" +
				"<Code>void F_Closing(object s, CancelEventArgs e) {} void F_Hover(object s, EventArgs e) {}</Code></Form>" +
				"<Form><Class>ImageForm</Class><Image id=\"imgLogo\" src=\"images\\logo.bmp\"/></Form>", (dulc, strDir) =>
			{
				// The same creator builds to two outputs, and only the second is loaded. This
				// shows the first build leaves nothing behind that breaks the next one.
				dulc.OutputFile = Path.Combine(strDir, "first.exe");
				dulc.CreateAssembly();
				dulc.OutputFile = Path.Combine(strDir, "second.exe");
				dulc.CreateAssembly();

				Assembly asm = Assembly.LoadFrom(dulc.OutputFile);
				// The EXE target must give the assembly an entry point.
				Assert.NotNull(asm.EntryPoint);
				using (Form f = (Form)Activator.CreateInstance(asm.GetType("DulMarkup.MarkupForm")))
				{
					Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
					Assert.Equal(FormStartPosition.CenterScreen, f.StartPosition);
					Control[] aLabels = f.Controls.OfType<Label>().ToArray();
					// Every control is brought to front in turn, so the later label lies on top.
					Assert.True(f.Controls.GetChildIndex(aLabels.First(l => l.Text == "Front")) < f.Controls.GetChildIndex(aLabels.First(l => l.Text == "Back")));
					// A Listitem's text attribute becomes an item of the ListBox.
					Assert.Equal("Hello World", f.Controls.OfType<ListBox>().Single().Items[0]);
				}
			});
		}

		[Fact]
		public void BrokenDulFileThrowsInvalidOperation()
		{
			// DulComponents.CreateComponentBinary reports a syntax error on this exception.
			string strFile = Path.GetTempFileName();
			// The DashboardComponent element is never closed, so the XML is malformed.
			File.WriteAllText(strFile, "<Assembly xmlns=\"" + strNs + "\"><DashboardComponent><Class>X</Class></Assembly>");
			try
			{
				Assert.Throws<InvalidOperationException>(() => new MultiDulFile().Deserialize(strFile));
			}
			finally
			{
				File.Delete(strFile);
			}
		}
	}
}
