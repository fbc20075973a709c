/*
 * Compiles three tiny components from C# source, copies two of them into the component folder and
 * writes prefs.xml listing A (height 80) then B (height 60), with a data file depending on B. A
 * ComponentContainer on a shown form loads them, and the constructor keeps the two loaded controls
 * as a and b. xUnit makes a new instance per test, so setup and Dispose run around every test;
 * only the compiled DLLs are shared, through the static build folder. Tests reach private fields
 * and protected mouse handlers by reflection, then check layout, prefs.xml and the context menus.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Components.Controls;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	/// <summary>
	/// Components in the sidebar: two components, each in its own DLL in "Downloaded Components",
	/// loaded from prefs.xml by a ComponentContainer on a shown form.
	/// </summary>
	public class ComponentControlTests : IDisposable
	{
		/// <summary>
		/// Prefixed to every source so each one compiles on its own against the component
		/// libraries.
		/// </summary>
		private const string strUsings = "using System; using QuaviLor.Dashboard.Components; using QuaviLor.Dashboard.Components.Attributes;\n";
		/// <summary>
		/// HasPrefs gives A a Preferences menu item and InitialHeight(80) its height. The extra
		/// menu item and the Name set by ShowPreferences are what the menu test looks for.
		/// </summary>
		private const string strSourceA = strUsings + "[HasPrefs, InitialHeight(80)] public class CcTestA : ComponentControl { public override void InitializeControl() { base.InitializeControl(); AddContextMenuItem(\"A Item\", null); } public override void ShowPreferences() { Name = \"PrefsShown\"; } }";
		private const string strSourceB = strUsings + "[InitialHeight(60)] public class CcTestB : ComponentControl { }";
		/// <summary>
		/// Its InitializeControl throws, so loading it must fail. It is compiled but never copied
		/// into the component folder, so LoadApp never sees it.
		/// </summary>
		private const string strSourceBad = strUsings + "public class CcTestBad : ComponentControl { public override void InitializeControl() { throw new Exception(); } }";

		/// <summary>
		/// Static, so the first instance compiles the DLLs and every later instance in the process
		/// reuses the folder.
		/// </summary>
		private static string strBuildDir;
		private string strComponentDir = Path.Combine(Application.StartupPath, "Downloaded Components");
		private Form frmHost = new Form();
		private ComponentContainer cc = new ComponentContainer();
		private ComponentControl a;
		private ComponentControl b;

		public ComponentControlTests()
		{
			if (strBuildDir == null)
			{
				strBuildDir = Path.Combine(Path.GetTempPath(), "cctest-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(strBuildDir);
				Compile("CcTestA.dll", strSourceA);
				Compile("CcTestB.dll", strSourceB);
				Compile("CcTestBad.dll", strSourceBad);
			}
			// Copies overwrite, so a DLL left by an earlier run does not make setup throw.
			Directory.CreateDirectory(strComponentDir);
			File.Copy(Path.Combine(strBuildDir, "CcTestA.dll"), Path.Combine(strComponentDir, "CcTestA.dll"), true);
			File.Copy(Path.Combine(strBuildDir, "CcTestB.dll"), Path.Combine(strComponentDir, "CcTestB.dll"), true);

			Directory.CreateDirectory(Path.GetDirectoryName(PrefsSerializer.PrefsFile));
			PrefsClass pc = new PrefsClass();
			// Load order and feature indexes follow these calls: A is feature 0 and B is feature
			// 1, which later asserts read back from prefs.xml.
			pc.igNonePin.AddFeature("CcTestA.dll", 80, "A");
			pc.igNonePin.AddFeature("CcTestB.dll", 60, "B");
			// Gives B a dependency, so the remove test can check that the dependency goes with the
			// component.
			pc.dcDepends.AddDependency("cctestb.dat", "CcTestB.dll");
			PrefsSerializer.Serialize(ref pc);

			cc.PinLocation = "None";
			frmHost.Controls.Add(cc);
			frmHost.Show();
			// Setup requires LoadApp's result to be empty before any test body runs.
			Assert.Empty(cc.LoadApp());
			// The types live in assemblies built at run time, so they can only be matched by name.
			foreach (Control c in cc.Controls)
			{
				if (c.GetType().Name == "CcTestA") a = (ComponentControl)c;
				if (c.GetType().Name == "CcTestB") b = (ComponentControl)c;
			}
		}

		public void Dispose()
		{
			frmHost.Dispose();
			File.Delete(Path.Combine(strComponentDir, "CcTestA.dll"));
			File.Delete(Path.Combine(strComponentDir, "CcTestB.dll"));
		}

		private static void Compile(string strName, string strSource)
		{
			// References ComponentControl.dll and ComponentInterface.dll from the startup folder,
			// so the compiled types bind to the same libraries the container loads.
			CompilerParameters cp = new CompilerParameters(new string[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll",
				Path.Combine(Application.StartupPath, "ComponentControl.dll"), Path.Combine(Application.StartupPath, "ComponentInterface.dll") },
				Path.Combine(strBuildDir, strName));
			CompilerResults cr = new CSharpCodeProvider().CompileAssemblyFromSource(cp, strSource);
			Assert.False(cr.Errors.HasErrors);
		}

		private static PrefsClass ReadPrefs()
		{
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);
			return pc;
		}

		private static ContextMenu MenuOf(ComponentControl c)
		{
			// Tied to the private field name; renaming thisComponentMenu in ComponentControl
			// breaks every menu test.
			return (ContextMenu)typeof(ComponentControl).GetField("thisComponentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
		}

		private static string MenuText(ComponentControl c)
		{
			// Each caption is followed by "|", e.g. B gives "Remove|Pin to Top|Pin to Bottom|".
			string strText = "";
			foreach (MenuItem mi in MenuOf(c).MenuItems)
				strText += mi.Text + "|";
			return strText;
		}

		private static void Mouse(ComponentControl c, string strEvent, int nX, int nY)
		{
			// Calls the protected Control handler named by strEvent with a single left click at
			// (nX, nY) in c's own coordinates.
			typeof(Control).GetMethod(strEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, nX, nY, 0) });
		}

		private static ComponentButton MinMaxButton(ComponentControl c)
		{
			return (ComponentButton)typeof(ComponentControl).GetField("minMaxButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
		}

		/// <summary>
		/// A second CcTestB, loaded under B as an install loads it.
		/// </summary>
		private ComponentControl LoadAnotherB()
		{
			// LoadSingleComponent returning null counts as success. Single throws unless exactly
			// one control besides a and b is present.
			Assert.Null(cc.LoadSingleComponent(Path.Combine(strComponentDir, "CcTestB.dll")));
			return cc.Controls.Cast<ComponentControl>().Single(c => c != a && c != b);
		}

		[Fact]
		public void LoadedComponentIsLaidOutUnderTheOneBefore()
		{
			// A sits at 0 with height 80, and B follows at 80 with height 60, so the container is
			// 80 + 60 = 140 high.
			Assert.Equal(0, a.Top);
			Assert.Equal(80, a.Height);
			Assert.Equal(80, b.Top);
			Assert.Equal(140, cc.Height);
		}

		[Fact]
		public void TitleBarButtonMinimisesAndRestores()
		{
			ComponentButton cbMinMax = MinMaxButton(a);
			cbMinMax.InvokeClick();
			// Minimised, A keeps only its 19-pixel title bar and B moves up to 19. The state is
			// saved on feature 0 of prefs.xml.
			Assert.Equal(19, a.Height);
			Assert.Equal(19, b.Top);
			Assert.True(ReadPrefs().igNonePin.ifFeature[0].Minimized);

			cbMinMax.InvokeClick();
			Assert.Equal(80, a.Height);
			Assert.Equal(80, b.Top);
			Assert.False(ReadPrefs().igNonePin.ifFeature[0].Minimized);
		}

		[Fact]
		public void DragOntoAnotherComponentReordersAndKeepsTheMinimisedState()
		{
			// A is minimised first. Pressing at y 5 and moving to y 40 starts the drag.
			MinMaxButton(a).InvokeClick();
			Mouse(a, "OnMouseDown", 10, 5);
			Mouse(a, "OnMouseMove", 10, 40);
			Assert.True(a.BeingDragged);
			// B has moved up into A's place; drop on its lower half.
			System.Drawing.Point pDrop = a.PointToClient(cc.PointToScreen(new System.Drawing.Point(10, b.Top + 50)));
			Mouse(a, "OnMouseUp", pDrop.X, pDrop.Y);

			Assert.False(a.BeingDragged);
			// B spans 0..60, so y 50 lies in its lower half and A goes after B: B at 0, A at 60.
			// The prefs order swaps, and the Minimized flag moves with A to index 1.
			Assert.Equal(0, b.Top);
			Assert.Equal(60, a.Top);
			Assert.Equal("CcTestB.dll", ReadPrefs().igNonePin.ifFeature[0].DLLName);
			Assert.Equal("CcTestA.dll", ReadPrefs().igNonePin.ifFeature[1].DLLName);
			Assert.True(ReadPrefs().igNonePin.ifFeature[1].Minimized);
		}

		/// <summary>
		/// A minimised third component dropped on A's upper half, below its own height: after the
		/// reorder A lies under the drop point, and must not be moved again.
		/// </summary>
		[Fact]
		public void DropAboveAnotherMovesOnlyTheDraggedComponent()
		{
			// The third component loads below B at 140, then shrinks to 19 when minimised.
			ComponentControl c = LoadAnotherB();
			MinMaxButton(c).InvokeClick();
			Mouse(c, "OnMouseDown", 10, 5);
			// Moving from y 5 to y -60 drags it up 65 pixels.
			Mouse(c, "OnMouseMove", 10, -60);
			// Container y 30 is in A's upper half (0..80) but below C's own 19-pixel height.
			System.Drawing.Point pDrop = c.PointToClient(cc.PointToScreen(new System.Drawing.Point(10, 30)));
			Mouse(c, "OnMouseUp", pDrop.X, pDrop.Y);

			// C takes the top at 0, A follows at 19, and B at 19 + 80 = 99.
			Assert.Equal(new[] { 0, 19, 99 }, new[] { c.Top, a.Top, b.Top });
		}

		[Fact]
		public void RemoveDropsComponentAndItsDependencies()
		{
			// Remove is third from the end, before the two pin items, as the menu text in the last
			// test shows.
			MenuOf(b).MenuItems[MenuOf(b).MenuItems.Count - 3].PerformClick();

			Assert.Null(b.Parent);
			PrefsClass pc = ReadPrefs();
			Assert.Single(pc.igNonePin.ifFeature);
			Assert.Equal("CcTestA.dll", pc.igNonePin.ifFeature[0].DLLName);
			// dDepends can come back null once no dependency is left, so null counts as empty.
			Assert.Empty(pc.dcDepends.dDepends ?? new Dependency[0]);
		}

		[Fact]
		public void RemoveByDllRemovesEveryComponentOfIt()
		{
			LoadAnotherB();
			// Removing by DLL name takes both CcTestB instances and leaves only A.
			cc.RemoveSingleComponent("CcTestB.dll");
			Assert.Equal(new Control[] { a }, cc.Controls.Cast<Control>());
		}

		[Fact]
		public void SingleLoadOfAComponentThatFailsToStartIsReported()
		{
			AssemblyIgnoreLoad ail = null;
			// The failing DLL is loaded straight from the build folder. CloseDialogsDuring closes
			// the message boxes the failure raises. A non-null result is the failure report, and A
			// and B stay in place.
			InstallerTests.CloseDialogsDuring(delegate { ail = cc.LoadSingleComponent(Path.Combine(strBuildDir, "CcTestBad.dll")); });
			Assert.NotNull(ail);
			Assert.Equal(new Control[] { a, b }, cc.Controls.Cast<Control>().OrderBy(c => c.Top));
		}

		[Fact]
		public void MenuHasPreferencesOnlyForHasPrefsClass()
		{
			// A's own item comes first, because InitializeControl adds it. B has no HasPrefs, so
			// it gets no Preferences item.
			Assert.Equal("A Item|Preferences|Remove|Pin to Top|Pin to Bottom|", MenuText(a));
			Assert.Equal("Remove|Pin to Top|Pin to Bottom|", MenuText(b));
			// Index 1 is Preferences, and clicking it runs A's override, which sets Name.
			MenuOf(a).MenuItems[1].PerformClick();
			Assert.Equal("PrefsShown", a.Name);
		}
	}
}
