/*
 * Round-trips prefs.xml through PrefsSerializer, reading what FirstRun writes and checking how
 * feature and dependency lists change. It then checks the themed ComponentForm and the heights
 * MELLANOMenuItem measures. Reload writes a PrefsClass and reads it back into a fresh one, so the
 * assertions see what the file holds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Components.Controls;
using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.UI.Controls.Menus;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	/// <summary>
	/// prefs.xml, the themed dialog base and the owner-drawn menus.
	/// </summary>
	public class SharedPartsTests
	{
		/// <summary>
		/// Subclass that exposes the protected OnMeasureItem, measured on the Graphics of a 1×1
		/// bitmap.
		/// </summary>
		private class MeasuredItem : MELLANOMenuItem
		{
			public MeasuredItem(string strText) : base(null, strText)
			{
			}

			public MeasureItemEventArgs Measure()
			{
				MeasureItemEventArgs e = new MeasureItemEventArgs(Graphics.FromImage(new Bitmap(1, 1)), 0);
				OnMeasureItem(e);
				return e;
			}
		}

		public SharedPartsTests()
		{
			// Serialize writes to PrefsFile, whose folder may not exist yet.
			Directory.CreateDirectory(Path.GetDirectoryName(PrefsSerializer.PrefsFile));
		}

		private static PrefsClass Reload(PrefsClass pc)
		{
			PrefsSerializer.Serialize(ref pc);
			PrefsClass pcRead = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcRead);
			return pcRead;
		}

		[Fact]
		public void PrefsReadTheFileThatFirstRunWrites()
		{
			FirstRun.CreatePrefsFileOnly();
			PrefsClass pc = new PrefsClass();
			// Cleared first so V12 can only come from the file.
			pc.pnPrefs.strCurrentTheme = "";
			PrefsSerializer.Deserialize(ref pc);

			Assert.Equal("Right", pc.pnPrefs.strSide);
			Assert.Equal("V12", pc.pnPrefs.strCurrentTheme);
			Assert.True(pc.pnPrefs.ShowSplash);
			Assert.Equal("iexplore.exe", pc.pnPrefs.BrowserLocation);
			Assert.Equal(-1, pc.igNonePin.FindComponent("A.dll"));
		}

		[Fact]
		public void FeaturesKeepTheirOrderAndAreFoundAndRemovedByNameOrIndex()
		{
			PrefsClass pc = new PrefsClass();
			pc.igNonePin.AddFeature("A.dll", 100, "A");
			pc.igNonePin.AddFeature("B.dll", 50, "B");
			pc.igNonePin.AddFeature("C.dll", 100, "C");
			pc = Reload(pc);

			Assert.Equal(new string[] { "A.dll", "B.dll", "C.dll" }, Array.ConvertAll(pc.igNonePin.ifFeature, f => f.DLLName));
			// Lookup ignores case, so "b.dll" finds B.dll at index 1, and the empty Top pin gives
			// -1.
			Assert.Equal(1, pc.igNonePin.FindComponent("b.dll"));
			Assert.Equal(-1, pc.igTopPin.FindComponent("B.dll"));
			// [A, B, C] loses A by name, then loses index 1 (C), leaving B alone.
			pc.igNonePin.RemoveFeature("A.dll");
			pc.igNonePin.RemoveFeature(1);
			Assert.Equal("B.dll", Reload(pc).igNonePin.ifFeature[0].DLLName);
			Assert.Single(pc.igNonePin.ifFeature);
		}

		[Fact]
		public void DependenciesAreRemovedByAssemblyNameOrFileName()
		{
			PrefsClass pc = new PrefsClass();
			pc.dcDepends.AddDependency("X.dll", "X.dll");
			pc.dcDepends.AddDependency("x.bmp", "X.dll");
			pc.dcDepends.AddDependency("Y.dll", "Y.dll");
			// "X" removes both entries registered for X.dll, matching without the extension;
			// "Y.dll" below removes by full file name.
			pc.dcDepends.RemoveDependenciesForComponent("X");
			// Reload writes pc and returns another object, so pc itself is asserted next.
			Assert.Equal("Y.dll", Reload(pc).dcDepends.dDepends[0].strFile);
			Assert.Single(pc.dcDepends.dDepends);
			pc.dcDepends.RemoveDependenciesForComponent("Y.dll");
			Assert.Equal(0, pc.dcDepends.dDepends.Length);
		}

		[Fact]
		public void ComponentFormIsThemedAndItsCloseButtonClosesIt()
		{
			PrefsClass pc = new PrefsClass();
			// Default prefs are written first so the form has a theme to draw from.
			PrefsSerializer.Serialize(ref pc);
			ComponentForm frm = new ComponentForm();
			frm.Show();
			ComponentButton btnClose = null;
			foreach (Control c in frm.Controls)
				if (c is ComponentButton)
					btnClose = (ComponentButton)c;

			Assert.NotNull(btnClose.Images[0]);
			btnClose.InvokeClick();
			Assert.True(frm.IsDisposed);
		}

		[Fact]
		public void MenuSeparatorMeasuresThreePixelsHigh()
		{
			// A "-" text measures 3 pixels high, while plain text measures 20.
			Assert.Equal(3, new MeasuredItem("-").Measure().ItemHeight);
			Assert.Equal(20, new MeasuredItem("Remove").Measure().ItemHeight);
		}
	}
}
