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
		const string strNs = "http://www.schemas.example/xml/schema/dul.xsd";

		[Fact]
		public void CreateAssemblyCompilesFormFlowPanelAndClass()
		{
			string strDir = Path.Combine(Path.GetTempPath(), "dultest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDir);
			try
			{
				string strProject = Path.Combine(strDir, "proj.xml");
				File.WriteAllText(strProject, "<Assembly xmlns=\"" + strNs + "\"><Namespace>DulTest</Namespace><Target>DLL</Target>" +
					"<Form><Class>MainForm</Class><Text>Hello</Text>" +
					"<Button id=\"btnOk\" top=\"10\" left=\"10\" text=\"OK\" onclick=\"btnOk_Click\"/>" +
					"<FlowPanel id=\"pnlFlow\" top=\"40\" width=\"200\" height=\"100\"><Textbox id=\"txtName\" width=\"100\">Default Content</Textbox></FlowPanel>" +
					"<Code>private void btnOk_Click(object sender, EventArgs e) { Close(); }</Code></Form>" +
					"<DulClass><Code><![CDATA[namespace DulTest { public class Helper { } }]]></Code></DulClass></Assembly>");

				DulCreator dulc = new DulCreator();
				dulc.ProjectFile = strProject;
				dulc.OutputFile = Path.Combine(strDir, "out.dll");
				dulc.CreateAssembly();

				Type[] aTypes = Assembly.LoadFrom(dulc.OutputFile).GetTypes();
				Assert.Equal(new[] { "DulTest.Helper", "DulTest.MainForm" }, aTypes.Select(t => t.FullName).OrderBy(s => s).ToArray());
				using (Form f = (Form)Activator.CreateInstance(aTypes.First(t => t.Name == "MainForm")))
				{
					Control pnl = f.Controls.Cast<Control>().First(c => c is Panel);
					Assert.Equal("Default Content", pnl.Controls[0].Text);
				}
			}
			finally
			{
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void BrokenDulFileThrowsInvalidOperation()
		{
			// DulComponents.CreateComponentBinary reports a syntax error on this exception.
			string strFile = Path.GetTempFileName();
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
