/*
 * Hosts a vertical stack of dashboard panels loaded from component assemblies and keeps that stack
 * in step with the saved preferences. LoadApp reads the pin group chosen by PinLocation and loads
 * each listed .dll or .dul file by reflection. It tries to create every type that implements
 * IComponentInterface, then themes, places and starts the panels; whatever fails comes back as
 * AssemblyIgnoreLoad records and is dropped from the saved group. The list alComponents gives both
 * the on-screen order, top to bottom, and the order written back to the group, and panels find
 * each other through their integer Tag, which ReTagComponents reassigns. A drag runs
 * ComponentDragging, then ComponentDragCheck while moving, then ComponentStoppedMoving on the
 * drop, which reorders through ComponentDragged.
 */
namespace QuaviLor.Dashboard
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.ComponentModel;
    using System.Threading;
    using System.Collections.Specialized;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Timers;

    using QuaviLor.Dashboard.Components;
    using QuaviLor.Dashboard.PimsxmlCreator;
    using QuaviLor.Dashboard.Themer;
    using QuaviLor.Dashboard.UI;
    using QuaviLor.Dashboard.Components.Attributes;

	/// <summary>
	/// Summary description for ComponentContainer.
	/// </summary>
	public class ComponentContainer : System.Windows.Forms.UserControl, IMainForm
	{
		/// <summary>
		/// Raised by SizeUserControl after each height recalculation, so listeners get it on every
		/// timer1 tick as well as after adds, removals and reorders.
		/// </summary>
		public delegate void ComponentSetChangedHandler();
		public event ComponentSetChangedHandler ComponentSetChanged;

		/// <summary>
		/// Raised by ScrollWheelMoved with the delta a panel passes on; nothing happens when no
		/// handler is attached.
		/// </summary>
		public delegate void ScrollWheelHandler(int nDelta);
		public event ScrollWheelHandler ScrollWheel;

		/// <summary>
		/// Used by BroadcastWindowsMessage to hand a message to each panel's window; SendMessage
		/// waits until that window has processed it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern void SendMessage(IntPtr hwnd, int nMessage, int nWParam, int nLParam);

		/// <summary>
		/// Holds the parent form's TopMost value from ComponentDragging until
		/// ComponentStoppedMoving puts it back, so the two calls must come in pairs.
		/// </summary>
		private bool bTopMost = false;
		private QuaviLor.Dashboard.UI.SplashScreen mainSplash;
		private QuaviLor.Dashboard.Themer.ThemeClass currentTheme;
		/// <summary>
		/// "Top" and "Bottom" select those saved groups, and LoadComponents and ComponentDragged
		/// treat any other value as the None group, while the removal switches act only on the
		/// exact names "Top", "Bottom" and "None".
		/// </summary>
		private string strPinLocation = "None";
		/// <summary>
		/// Panels in stacking order with index 0 at the top; ComponentDragged writes this same
		/// order back to the saved group, which RemoveSingleComponent(int) relies on when it
		/// removes the saved feature by position.
		/// </summary>
		private ArrayList alComponents = new ArrayList();
		/// <summary>
		/// File names of components that LoadComponents skips without a record, compared exactly
		/// against the saved DLL names.
		/// </summary>
		private StringCollection slIgnoreComponents = new StringCollection();
		private System.Timers.Timer removeTimer = new System.Timers.Timer();
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Owns timer1, so disposing it in Dispose also disposes the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Null until OnLoad calls ReadPrefsTheme or ChangeTheme(string) runs; GiveComponentTheme
		/// and OnPaintBackground read it without a null check, so components should be loaded only
		/// after the control has loaded.
		/// </summary>
		public QuaviLor.Dashboard.Themer.ThemeClass CurrentTheme
		{
			get
			{
				return currentTheme;
			}
		}
		/// <summary>
		/// Must be set before LoadApp, because it picks which saved group is read, and before
		/// panels are initialized, because each panel is handed this value then.
		/// </summary>
		public string PinLocation
		{
			set
			{
				strPinLocation = value;
			}
		}
		/// <summary>
		/// Replaces the whole ignore list rather than adding to it.
		/// </summary>
		public StringCollection IgnoredComponents
		{
			set
			{
				slIgnoreComponents = value;
			}
		}
		/// <summary>
		/// Must be set before loading whenever a component carries ComponentIconAttribute, since
		/// LoadComponents passes that icon straight to this splash screen.
		/// </summary>
		public QuaviLor.Dashboard.UI.SplashScreen MainSplash
		{
			set
			{
				mainSplash = value;
			}
		}
			
		/// <summary>
		/// InitializeComponent starts timer1 at once, so SizeUserControl begins running every
		/// second as soon as the control exists.
		/// </summary>
		public ComponentContainer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Support for reducing flicker
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.Name = "ComponentContainer";
		}

		/// <summary>
		/// Invalidates this control and then every panel. The method hides Control.Invalidate
		/// rather than overriding it, so a call made through a Control-typed reference runs only
		/// the base version and leaves the panels alone.
		/// </summary>
		public void Invalidate() 
		{
			base.Invalidate ();
			for(int i = 0; i < alComponents.Count; i++) 
			{
				IComponentInterface componentInterface = (IComponentInterface)alComponents[i];
				componentInterface.Invalidate();
			}
		}
		
		/// <summary>
		/// Builds the panels for the current pin group and returns the failures. Each saved feature
		/// passes four gates: resolve a file path, check that it exists and is not ignored, load
		/// the assembly and list its types, then create each matching type. A failure at the first
		/// three gates is recorded and the loop moves on; a failure at creation also drops the
		/// feature from the saved group. Afterwards InitializeComponents places the panels and may
		/// add more failures.
		/// </summary>
		private ArrayList LoadComponents()
		{
			ArrayList failedAssemblies = new ArrayList();
			PrefsClass pc = new PrefsClass();

			// Preferences are read once here and written back only where a feature is removed, so
			// pc carries every removal made during this load.
			PrefsSerializer.Deserialize(ref pc);
			InstalledFeature[] ifComponents;
            if (this.strPinLocation == "Top")
            {
                ifComponents = pc.igTopPin.ifFeature;
            }
            else if (this.strPinLocation == "Bottom")
            {
                ifComponents = pc.igBottomPin.ifFeature;
            }
            else
            {
                ifComponents = pc.igNonePin.ifFeature;
            }

			// A group with no feature array yields an empty result and skips InitializeComponents,
			// leaving any existing panels untouched.
			if (ifComponents == null) 
			{
				return failedAssemblies;
			}

			for (int i = 0; i < ifComponents.Length; i++) 
			{
				string strDLLName = "";
				string strDULName = "";

				// The extension test is case-sensitive: a name ending in ".DLL" matches neither
				// branch, keeps an empty path, fails the existence check below and is reported as
				// not found.
				if (System.IO.Path.GetExtension(ifComponents[i].DLLName) == ".dll") 
				{
					// Path.Combine: Mono looks for the component's references in the folder it
					// reads from this path, which must use the platform's separator.
					strDLLName = System.IO.Path.Combine(Application.StartupPath, "Downloaded Components", ifComponents[i].DLLName);
				} 
				else if (System.IO.Path.GetExtension(ifComponents[i].DLLName) == ".dul") 
				{
					DulComponents dulComponents = new DulComponents();

					// When the .dul file is missing its own path is kept, so the existence check
					// below reports it as not found.
					strDULName = Application.StartupPath + @"\Downloaded Components\" + ifComponents[i].DLLName;
					if (System.IO.File.Exists(strDULName) == false) 
					{
						strDLLName = strDULName;
					} 
					else 
					{
						strDLLName = dulComponents.GetComponentBinary(strDULName);
						// An empty result from GetComponentBinary removes the feature by name from
						// all three groups and saves at once; the empty path then also fails the
						// existence check and is reported.
						if(strDLLName == "")
						{
							pc.igTopPin.RemoveFeature(ifComponents[i].DLLName);
							pc.igNonePin.RemoveFeature(ifComponents[i].DLLName);
							pc.igBottomPin.RemoveFeature(ifComponents[i].DLLName);
							PrefsSerializer.Serialize(ref pc);
						}
					}
				}
				// Records built here and after a failed assembly load carry false as their last
				// argument, while those from GetTypes or instance creation carry true.
				if (System.IO.File.Exists(strDLLName) == false) 
				{
					AssemblyIgnoreLoad ailDLL = new AssemblyIgnoreLoad("System.IO.FileNotFoundException", "File Was Not Found", System.IO.Path.GetFileName(ifComponents[i].DLLName), false);
					failedAssemblies.Add(ailDLL);
				} 
				else 
				{
                    // The ignore list is checked only for files that exist, so an ignored but
                    // missing file is still reported as not found.
                    if (this.slIgnoreComponents.IndexOf(ifComponents[i].DLLName) != -1)
                    {
						continue;
					}

					Assembly a;
					try 
					{
						// Exceptions other than the four caught below are not handled here and
						// leave LoadComponents.
						a = Assembly.LoadFrom(strDLLName);
					} 
					catch (System.IO.FileLoadException fileLoadEx) 
					{
						AssemblyIgnoreLoad ailDLL = new AssemblyIgnoreLoad("System.IO.FileLoadException", fileLoadEx.Message, System.IO.Path.GetFileName(ifComponents[i].DLLName), false);
						failedAssemblies.Add(ailDLL);
						continue;
					} 
					catch(System.ArgumentNullException argNullEx) 
					{
						AssemblyIgnoreLoad ailDLL = new AssemblyIgnoreLoad("System.ArgumentNullException", argNullEx.Message, System.IO.Path.GetFileName(ifComponents[i].DLLName), false);
						failedAssemblies.Add(ailDLL);
						continue;
					} 
					catch(System.ArgumentException argEx) 
					{
						AssemblyIgnoreLoad ailDLL = new AssemblyIgnoreLoad("System.ArgumentException", argEx.Message, System.IO.Path.GetFileName(ifComponents[i].DLLName), false);
						failedAssemblies.Add(ailDLL);
						continue;
					} 
					catch(System.BadImageFormatException badImageEx) 
					{
						AssemblyIgnoreLoad ailDLL = new AssemblyIgnoreLoad("System.BadImageFormatException", badImageEx.Message, System.IO.Path.GetFileName(ifComponents[i].DLLName), false);
						failedAssemblies.Add(ailDLL);
						continue;
					} 

					Type [] t;
					try 
					{
						// A ReflectionTypeLoadException means some types in the assembly could not
						// be loaded; the whole assembly is then skipped.
						t = a.GetTypes();
					} 
					catch (System.Reflection.ReflectionTypeLoadException reflEx) 
					{
						AssemblyIgnoreLoad assemIgnore = new AssemblyIgnoreLoad(reflEx.GetType().FullName, reflEx.Message, ifComponents[i].DLLName, true);
						
						failedAssemblies.Add(assemIgnore);
						continue;
					}
		
					if(t == null)
						continue;
				
					// The scan does not stop at the first match: every type in the assembly that
					// implements the interface becomes its own panel, and all of them share the
					// same saved feature.
					foreach(Type t1 in t) 
					{
						Type [] theInterfaces = t1.GetInterfaces();
						if(theInterfaces == null)
							continue;
						
						foreach(Type theInterface in theInterfaces) 
						{
							// The interface is matched by its full name rather than by type
							// identity, and the break after a match keeps one type from being
							// handled twice.
							if(theInterface.FullName == "QuaviLor.Dashboard.Components.IComponentInterface") 
							{
								object objComponentObject;
								try 
								{
									// Needs a public parameterless constructor; any exception
									// here, including one thrown by the component's own
									// constructor, lands in the catch below.
									objComponentObject = Activator.CreateInstance(t1);
								} 
								catch (Exception ex)
								{
                                    switch(this.strPinLocation)
                                    {
										case "Top":
											// By name: an earlier removal may have shortened the group.
											pc.igTopPin.RemoveFeature(ifComponents[i].DLLName);
											break;
										case "Bottom":
											pc.igBottomPin.RemoveFeature(ifComponents[i].DLLName);
											break;
										case "None":
											pc.igNonePin.RemoveFeature(ifComponents[i].DLLName);
											break;
									}
									
									string strExtraFile = System.IO.Path.GetFileName(ifComponents[i].DLLName) + ".extra";
									ExtraPimsXml epx = new ExtraPimsXml();

									if(System.IO.File.Exists(Application.StartupPath + @"\Downloaded Components\" + strExtraFile))
										ExtraSerializer.Deserialize(ref epx, Application.StartupPath + @"\Downloaded Components\" + strExtraFile);

									ComponentExceptionForm cef = new ComponentExceptionForm();

										cef.DLL = ifComponents[i].DLLName;
										cef.ExceptionText = ex.ToString();
										cef.SupportEmail = epx.SupportEmail;
										cef.Website = epx.SupportURL;
										// ShowDialog blocks until the user closes the form, so
										// loading pauses at each failing component.
										cef.ShowDialog();

									AssemblyIgnoreLoad assemIgnore = new AssemblyIgnoreLoad(ex.GetType().FullName, ex.Message, ifComponents[i].DLLName, true);
									failedAssemblies.Add(assemIgnore);

									// Saving here writes the removal at once, before the remaining
									// features are tried.
									PrefsSerializer.Serialize(ref pc);

									continue;
								}

								// Added before its size is set, so the new panel is the last
								// entry, which the lines below reach through Count-1.
								alComponents.Add(objComponentObject);

								// Defaults used when the type carries no InitialHeightAttribute or
								// ComponentTitleAttribute; attributes are read from the type
								// itself only, not from base types.
								int nInitialHeight = 100;
								string strComponentTitle = "Dashboard Component";

								Attribute[] tempAttributes = (Attribute[])Attribute.GetCustomAttributes(t1, false);
                                if (tempAttributes != null)
                                {
                                    foreach (Attribute componentAttribute in tempAttributes)
                                    {
                                        if (componentAttribute is InitialHeightAttribute)
                                        {
                                            nInitialHeight = ((InitialHeightAttribute)componentAttribute).Value;
                                        }
                                        else if (componentAttribute is ComponentTitleAttribute)
                                        {
                                            strComponentTitle = ((ComponentTitleAttribute)componentAttribute).Value;
                                        }
                                        else if (componentAttribute is ComponentIconAttribute)
                                        {
                                            object objIcon = ((ComponentIconAttribute)componentAttribute).Value;
                                            // Icon values other than Icon and Bitmap are ignored.
                                            if (objIcon is Icon)
                                            {
                                                mainSplash.AddIcon(((Icon)objIcon));
                                            }
                                            else if (objIcon is Bitmap)
                                            {
                                                mainSplash.AddIcon(((Bitmap)objIcon));
                                            }
                                        }

                                    }
                                }

								// A minimized panel gets height 19 and Closed true but keeps the
								// initial height in LastHeight; InitializeComponents later treats
								// height 19 as the sign to call ComponentMinimized. For example,
								// InitialHeight 140 with Minimized true gives Height 19 and
								// LastHeight 140.
								if(ifComponents[i].Minimized == false)
								{
									((IComponentInterface)alComponents[alComponents.Count-1]).Height = nInitialHeight;
									((IComponentInterface)alComponents[alComponents.Count-1]).LastHeight = nInitialHeight;
									((IComponentInterface)alComponents[alComponents.Count-1]).Closed = false;
								}
								else
								{
									((IComponentInterface)alComponents[alComponents.Count-1]).Height = 19;
									((IComponentInterface)alComponents[alComponents.Count-1]).LastHeight = nInitialHeight;
									((IComponentInterface)alComponents[alComponents.Count-1]).Closed = true;
								}

								((IComponentInterface)alComponents[alComponents.Count-1]).ComponentTitle = strComponentTitle;
								((IComponentInterface)alComponents[alComponents.Count-1]).MyFeature = ifComponents[i];

								break;
							}
						}
					}
				}
			}
			
			// InitializeComponents walks the whole list, panels from any earlier call included.
			failedAssemblies.AddRange(InitializeComponents());

			if (alComponents.Count == 0)
			{
				return failedAssemblies;
			}

			// Sets the height to the bottom edge of the last panel; a last panel at Top 240 with
			// Height 100 gives 340. LoadApp then recomputes it by summing heights.
			base.Height = (((IComponentInterface)alComponents[alComponents.Count-1]).Top + ((IComponentInterface)alComponents[alComponents.Count-1]).Height);
			return failedAssemblies;
		}

		/// <summary>
		/// Places, themes and starts each panel in list order and returns the failures. Panels are
		/// stacked by a running total of heights starting at 0 and get their list index as Tag. A
		/// panel whose start-up calls throw is disposed, removed and dropped from the current saved
		/// group.
		/// </summary>
		private ArrayList InitializeComponents()
		{
			ArrayList failedAssemblies = new ArrayList();
            PrefsClass pcClass = new PrefsClass();
            // Supplies the screen side and browser location handed to every panel, and is the copy
            // written back when a panel fails.
            PrefsSerializer.Deserialize(ref pcClass);
			bool bRemoved = false;
			int nCurrentHeight = 0;

			for(int i = 0; i < alComponents.Count; i++)
			{
				// Theme comes first so the start-up calls below run with the panel's bitmaps,
				// colours and font already set.
				this.GiveComponentTheme(alComponents[i]);
				
				((IComponentInterface)alComponents[i]).Parent = this;
				((IComponentInterface)alComponents[i]).Top = nCurrentHeight;
				((IComponentInterface)alComponents[i]).Left = 0;
				((IComponentInterface)alComponents[i]).Width = 156;
				((IComponentInterface)alComponents[i]).Tag = i;
                ((IComponentInterface)alComponents[i]).ScreenSide = pcClass.pnPrefs.strSide;
                ((IComponentInterface)alComponents[i]).BrowserLocation = pcClass.pnPrefs.BrowserLocation;
				((IComponentInterface)alComponents[i]).IsDesigning = false;
				((IComponentInterface)alComponents[i]).PinLocation = strPinLocation;

				// These five calls run in this order for every panel; an exception from any of
				// them sends the panel down the removal path, even if earlier calls already took
				// effect.
				try
				{
					((IComponentInterface)alComponents[i]).CreateComponentMenu();
					((IComponentInterface)alComponents[i]).InitializeControl();
					((IComponentInterface)alComponents[i]).MergeOldMenu();
					((IComponentInterface)alComponents[i]).Show();
					((IComponentInterface)alComponents[i]).CheckThemeElements();
				}
				catch (Exception afx) {
					InstalledFeature f = ((IComponentInterface)alComponents[i]).MyFeature;
					string strExtraFile = System.IO.Path.GetFileName(f.DLLName) + ".extra";
					ExtraPimsXml epx = new ExtraPimsXml();

					if(System.IO.File.Exists(Application.StartupPath + @"\Downloaded Components\" + strExtraFile))
						ExtraSerializer.Deserialize(ref epx, Application.StartupPath + @"\Downloaded Components\" + strExtraFile);

					ComponentExceptionForm cef = new ComponentExceptionForm();

					cef.DLL = f.DLLName;
					cef.ExceptionText = afx.ToString();
					cef.SupportEmail = epx.SupportEmail;
					cef.Website = epx.SupportURL;
					cef.ShowDialog();
					((IComponentInterface)alComponents[i]).Dispose();
					((IComponentInterface)alComponents[i]).Hide();
					// Removing at i shifts the next panel into slot i; the --i below makes the
					// loop visit it, and since nCurrentHeight was not advanced it takes the
					// removed panel's Top.
					alComponents.RemoveAt(i);
					AssemblyIgnoreLoad assemIgnore = new AssemblyIgnoreLoad(afx.GetType().FullName, afx.Message, f.DLLName, true);
					failedAssemblies.Add(assemIgnore);
					switch(this.strPinLocation)
					{
						case "Top":
                            pcClass.igTopPin.RemoveFeature(f.DLLName);
							break;
						case "Bottom":
                            pcClass.igBottomPin.RemoveFeature(f.DLLName);
							break;
						case "None":
                            pcClass.igNonePin.RemoveFeature(f.DLLName);
							break;
					}
					
					PrefsSerializer.Serialize(ref pcClass);
					// Tags were assigned as list indices, which no longer line up after a removal,
					// so ReTagComponents runs once after the loop.
					bRemoved = true;
					--i;
					continue;
				}

				// Height 19 was set by LoadComponents for panels saved as minimized; any other
				// height is treated as open.
				if(((IComponentInterface)alComponents[i]).Height == 19)
					((IComponentInterface)alComponents[i]).ComponentMinimized();
				else
					((IComponentInterface)alComponents[i]).ComponentMaximized();

				// For example, heights 100, 19 and 140 give Tops 0, 100 and 119.
				nCurrentHeight += ((IComponentInterface)alComponents[i]).Height;
			}
			// Without a removal the Tags stay equal to the list indices.
			if(bRemoved == true)
				ReTagComponents();
			return failedAssemblies;
		}

		/// <summary>
		/// Copies the current theme's bitmaps, colours and font onto one panel; currentTheme must
		/// already be set.
		/// </summary>
		private void GiveComponentTheme(object objComponent)
		{
			((IComponentInterface)objComponent).V2BmpComponentBackground = currentTheme.V2ComponentBackground;
			((IComponentInterface)objComponent).V2BmpComponentTitleBar = currentTheme.V2ComponentTitleBar;
			((IComponentInterface)objComponent).V2BmpMaximizeButton = currentTheme.V2ComponentMaximizeButton;
			((IComponentInterface)objComponent).V2BmpMaximizeButtonDown = currentTheme.V2ComponentMaximizeButtonDown;
			((IComponentInterface)objComponent).V2BmpMaximizeButtonHighlight = currentTheme.V2ComponentMaximizeButtonHighlight;
			((IComponentInterface)objComponent).V2BmpMinimizeButton = currentTheme.V2ComponentMinimizeButton;
			((IComponentInterface)objComponent).V2BmpMinimizeButtonDown = currentTheme.V2ComponentMinimizeButtonDown;
			((IComponentInterface)objComponent).V2BmpMinimizeButtonHighlight = currentTheme.V2ComponentMinimizeButtonHighlight;
			((IComponentInterface)objComponent).ComponentTextColor = currentTheme.V2FontColor;
			((IComponentInterface)objComponent).ComponentTitleColor = currentTheme.V2TitleColor;
			((IComponentInterface)objComponent).ComponentTextHighlight = currentTheme.V2HighlightColor;
			// If the theme's font cannot be built, the panel gets Times New Roman at 8 points
			// instead of the theme font at 7.5.
			try 
			{
				((IComponentInterface)objComponent).ComponentFont = new Font(currentTheme.V2FontName, System.Convert.ToSingle(7.5));
			} 
			catch (Exception) 
			{
				((IComponentInterface)objComponent).ComponentFont = new Font("Times New Roman", System.Convert.ToSingle(8));
			}
		}

		/// <summary>
		/// Adopts a panel that already exists, such as one moved from another container: it is
		/// neither themed nor initialized here, and ReTagComponents stacks it at the bottom and
		/// gives it a new Tag.
		/// </summary>
		public void AddComponent(object objComponent, bool bPinningAllowed)
		{
			((IComponentInterface)objComponent).Parent = this;
			((IComponentInterface)objComponent).AllowPinning = bPinningAllowed;
			((IComponentInterface)objComponent).PinLocation = strPinLocation;

			alComponents.Add(objComponent);
			ReTagComponents();
		}

		/// <summary>
		/// Loads one component file at run time and appends its panel to the bottom. Returns null
		/// when a panel was created and started, otherwise an AssemblyIgnoreLoad describing the
		/// failure. Unlike LoadComponents it catches any exception from Assembly.LoadFrom, and it
		/// stops at the first type whose instance is created, whether or not that panel then
		/// starts.
		/// </summary>
		public AssemblyIgnoreLoad LoadSingleComponent(string DLLPath)
		{
			string strDLLPath = "";
			// Any other extension leaves the path empty and gets the zero-length record below.
			if (Path.GetExtension(DLLPath) == ".dll") 
			{
				strDLLPath = DLLPath;
			} 
			else if (Path.GetExtension(DLLPath) == ".dul") 
			{
				DulComponents dulComponents = new DulComponents();
				strDLLPath = dulComponents.GetComponentBinary(DLLPath);
			}

			// A .dul file whose binary cannot be obtained also ends here, when GetComponentBinary
			// returns an empty string.
			if (strDLLPath == "")
			{
				return new AssemblyIgnoreLoad("System.ArgumentException", "Filename cannot be a zero-length string.", strDLLPath, false);
			}
			else if (File.Exists(strDLLPath) == false) 
			{
				return new AssemblyIgnoreLoad("System.IO.FileNotFoundException", "Component could not be loaded. The component's file is midding.", strDLLPath, false);
			} 
			else 
			{
				Assembly a;
				AssemblyIgnoreLoad assIgnore = null;
				try 
				{
					a = Assembly.LoadFrom(strDLLPath);
				} 
				catch(System.IO.FileLoadException fileLoadEx)
				{
					assIgnore = new AssemblyIgnoreLoad("System.IO.FileLoadException", fileLoadEx.Message, Path.GetFileName(strDLLPath), false);
					return assIgnore;
				} 
				catch(System.ArgumentNullException argNullEx)
				{
					assIgnore = new AssemblyIgnoreLoad("System.ArgumentNullException", argNullEx.Message, Path.GetFileName(strDLLPath), false);
					return assIgnore;
				} 
				catch(System.ArgumentException argEx)
				{
					assIgnore = new AssemblyIgnoreLoad("System.ArgumentException", argEx.Message, Path.GetFileName(strDLLPath), false);
					return assIgnore;
				} 
				catch(System.BadImageFormatException badImageEx)
				{
					assIgnore = new AssemblyIgnoreLoad("System.BadImageFormatException", badImageEx.Message, Path.GetFileName(strDLLPath), false);
					return assIgnore;
				} 
				catch(Exception ex)
				{
					assIgnore = new AssemblyIgnoreLoad(ex.GetType().FullName, ex.Message, Path.GetFileName(strDLLPath), false);
					return assIgnore;
				} 

				Type [] t;
				try 
				{
					t = a.GetTypes();
				} 
				catch (System.Reflection.ReflectionTypeLoadException reflEx) 
				{
					return new AssemblyIgnoreLoad("System.Reflection.ReflectionTypeLoadException", reflEx.Message, strDLLPath, false);
				}

				if(t == null)
					return new AssemblyIgnoreLoad("System.BadImageFormatException", "No types were found within the assembly.", strDLLPath, false);

				foreach(Type t1 in t)
				{
					bool foundType = false;
					Type [] theInterfaces = t1.GetInterfaces();
					if(theInterfaces == null)
						continue;
					
					foreach(Type theInterface in theInterfaces) 
					{
						if(theInterface.FullName == "QuaviLor.Dashboard.Components.IComponentInterface") 
						{
							object objComponentObject;
							try 
							{
								// A creation failure removes the feature from the current group by
								// file name and shows the error form, then moves on to the next
								// interface and type, so another type in the same assembly may
								// still load.
								objComponentObject = Activator.CreateInstance(t1);
							} 
							catch (Exception ex)
							{
								PrefsClass pc = new PrefsClass();
								PrefsSerializer.Deserialize(ref pc);

								switch(this.strPinLocation)
								{
									case "Top":
										pc.igTopPin.RemoveFeature(Path.GetFileName(DLLPath));
										break;
									case "Bottom":
										pc.igBottomPin.RemoveFeature(Path.GetFileName(DLLPath));
										break;
									case "None":
										pc.igNonePin.RemoveFeature(Path.GetFileName(DLLPath));
										break;
								}

								string strExtraFile = Path.GetFileName(DLLPath) + ".extra";
								ExtraPimsXml epx = new ExtraPimsXml();

								if(File.Exists(Application.StartupPath + @"\Downloaded Components\" + strExtraFile))
									ExtraSerializer.Deserialize(ref epx, Application.StartupPath + @"\Downloaded Components\" + strExtraFile);

								ComponentExceptionForm cef = new ComponentExceptionForm();

								cef.DLL = Path.GetFileName(DLLPath);
								cef.ExceptionText = ex.ToString();
								cef.SupportEmail = epx.SupportEmail;
								cef.Website = epx.SupportURL;
								cef.ShowDialog();

								assIgnore = new AssemblyIgnoreLoad(ex.GetType().FullName, ex.Message, Path.GetFileName(DLLPath), true);

								PrefsSerializer.Serialize(ref pc);

								continue;
							}
							((IComponentInterface)objComponentObject).ComponentInstalled();
							alComponents.Add(objComponentObject);
							// Unlike LoadComponents, no ComponentIconAttribute is read here and
							// the panel always starts open at its initial height.
							int nInitialHeight = 100;
							string strComponentTitle = "Dashboard Component";

							Attribute[] tempAttributes = (Attribute[])Attribute.GetCustomAttributes(t1, false);
							if (tempAttributes != null)
							{
								foreach (Attribute componentAttribute in tempAttributes)
								{
									if (componentAttribute is InitialHeightAttribute)
									{
										nInitialHeight = ((InitialHeightAttribute)componentAttribute).Value;
									}
									else if (componentAttribute is ComponentTitleAttribute)
									{
										strComponentTitle = ((ComponentTitleAttribute)componentAttribute).Value;
									}
								}
							}

							((IComponentInterface)alComponents[alComponents.Count-1]).Height = nInitialHeight;
							((IComponentInterface)alComponents[alComponents.Count-1]).LastHeight = nInitialHeight;
							((IComponentInterface)alComponents[alComponents.Count-1]).ComponentTitle = strComponentTitle;
							((IComponentInterface)alComponents[alComponents.Count-1]).MyFeature = new InstalledFeature(Path.GetFileName(DLLPath), false, nInitialHeight, strComponentTitle);

							// InitializeSingleComponent catches failures of its own start-up
							// calls, so this catch sees only exceptions from the steps outside
							// that inner try, such as placing or theming the panel.
							try 
							{
								InitializeSingleComponent(alComponents[alComponents.Count-1]);
							}
							catch (Exception ex) 
							{
								assIgnore = new AssemblyIgnoreLoad(ex.ToString(), "Component could not load", DLLPath, true);
								foundType = true;
								break;
							}
							// A failure that InitializeSingleComponent reported has removed the component.
							if (!alComponents.Contains(objComponentObject))
							{
								assIgnore = new AssemblyIgnoreLoad("System.Exception", "Component could not load", DLLPath, true);
								foundType = true;
								break;
							}

							((IComponentInterface)alComponents[alComponents.Count-1]).CreateComponentMenu();
							((IComponentInterface)alComponents[alComponents.Count-1]).MergeOldMenu();
							foundType = true;
							break;
						}
					}
					if (foundType == true) 
					{
						break;
					}
				}
				// Runs whether or not a panel was added, updating the container height and raising
				// ComponentSetChanged.
				SizeUserControl();
				return assIgnore;
			}
		}

		/// <summary>
		/// Places, themes and starts the newly appended panel, which must be the last list entry.
		/// On a start-up failure it shows the error form, disposes the panel, takes it out of the
		/// list and out of the current saved group, and returns normally without throwing.
		/// </summary>
		private void InitializeSingleComponent(object objComponent)
		{
			PrefsClass pcClass = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcClass);
			((IComponentInterface)objComponent).Parent = this;

			// Count-2 is the panel just above the new one; with a single panel Top is left
			// unchanged. For example, a previous panel at Top 100 and Height 140 puts the new one
			// at 240. The random Tag set a few lines down is replaced when ReTagComponents runs at
			// the end.
			if(alComponents.Count-2 != -1)
				((IComponentInterface)objComponent).Top = ((IComponentInterface)alComponents[alComponents.Count-2]).Top + ((IComponentInterface)alComponents[alComponents.Count-2]).Height;
			
			((IComponentInterface)objComponent).Left = 0;
			((IComponentInterface)objComponent).Width = 156;
            ((IComponentInterface)objComponent).Tag = new Random().Next(1000000);
            ((IComponentInterface)objComponent).ScreenSide = pcClass.pnPrefs.strSide;
            ((IComponentInterface)objComponent).BrowserLocation = pcClass.pnPrefs.BrowserLocation;
			((IComponentInterface)objComponent).IsDesigning = false;
			((IComponentInterface)objComponent).PinLocation = strPinLocation;

			GiveComponentTheme(objComponent);
			// Unlike InitializeComponents, MergeOldMenu is not called here; LoadSingleComponent
			// calls it after this method returns.
			try 
			{
				((IComponentInterface)objComponent).CreateComponentMenu();
				((IComponentInterface)objComponent).InitializeControl();
				((IComponentInterface)objComponent).Show();
				((IComponentInterface)objComponent).CheckThemeElements();
			}
            catch(Exception afx) 
            {
				InstalledFeature f = ((IComponentInterface)objComponent).MyFeature;
				string strExtraFile = Path.GetFileName(f.DLLName) + ".extra";
				ExtraPimsXml epx = new ExtraPimsXml();

				if(File.Exists(Application.StartupPath + @"\Downloaded Components\" + strExtraFile))
					ExtraSerializer.Deserialize(ref epx, Application.StartupPath + @"\Downloaded Components\" + strExtraFile);

				ComponentExceptionForm cef = new ComponentExceptionForm();

				cef.DLL = f.DLLName;
				cef.ExceptionText = afx.ToString();
				cef.SupportEmail = epx.SupportEmail;
				cef.Website = epx.SupportURL;
				cef.ShowDialog();
				((IComponentInterface)objComponent).Dispose();
				((IComponentInterface)objComponent).Hide();
				// The failure path skips ReTagComponents and SizeUserControl; the closing
				// SizeUserControl in LoadSingleComponent updates the height.
				alComponents.Remove(objComponent);
				switch(this.strPinLocation)
				{
					case "Top":
						pcClass.igTopPin.RemoveFeature(f.DLLName);
						break;
					case "Bottom":
						pcClass.igBottomPin.RemoveFeature(f.DLLName);
						break;
					case "None":
						pcClass.igNonePin.RemoveFeature(f.DLLName);
						break;
				}
				
				PrefsSerializer.Serialize(ref pcClass);
				return;
			}


			if(((IComponentInterface)objComponent).Height == 19)
				((IComponentInterface)objComponent).ComponentMinimized();
			else
				((IComponentInterface)objComponent).ComponentMaximized();
			ReTagComponents();
		}

		/// <summary>
		/// Resizes the container, then restacks the panels from the top in list order and gives
		/// each a new Tag. The Tag comes from Random seeded with the index, so a given position
		/// always gets the same Tag and a panel's Tag changes whenever its position does; callers
		/// must look tags up again after any call that ends here.
		/// </summary>
		private void ReTagComponents()
		{
			// SizeUserControl sums heights, not positions, so running it before the restack gives
			// the same result.
			SizeUserControl();
			
			int nHeight = 0;
			for(int j = 0; j < alComponents.Count; j++)
			{
				((IComponentInterface)alComponents[j]).Parent = this;
				((IComponentInterface)alComponents[j]).Left = 0;
				((IComponentInterface)alComponents[j]).Top = nHeight;
                ((IComponentInterface)alComponents[j]).Tag = new Random(j).Next(1000000);
				nHeight += ((IComponentInterface)alComponents[j]).Height;
			}
		}

		/// <summary>
		/// Closes, hides and disposes the first panel with this Tag, then removes its saved feature
		/// by list position y in the current group, which assumes the saved group is in the same
		/// order as the list. Its dependencies are dropped under the assembly's simple name.
		/// </summary>
		public void RemoveSingleComponent(int Tag)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());

			for(int y = 0; y < alComponents.Count; y++)
			{
				if(((IComponentInterface)alComponents[y]).Tag == Tag)
				{
					((IComponentInterface)alComponents[y]).ClosingComponent();
					((IComponentInterface)alComponents[y]).Hide();
					((IComponentInterface)alComponents[y]).Dispose();
					// The assembly name is read before RemoveAt, while the panel can still be
					// reached through the list.
					string strAssemblyName = alComponents[y].GetType().Assembly.GetName().Name;
					alComponents.RemoveAt(y);

					PrefsClass pcClass = new PrefsClass();
					PrefsSerializer.Deserialize(ref pcClass);
					switch(this.strPinLocation)
					{
						case "Top":
							pcClass.igTopPin.RemoveFeature(y);
							break;
						case "None":
							pcClass.igNonePin.RemoveFeature(y);
							break;
						case "Bottom":
							pcClass.igBottomPin.RemoveFeature(y);
							break;
					}
					pcClass.dcDepends.RemoveDependenciesForComponent(strAssemblyName);
					PrefsSerializer.Serialize(ref pcClass);

					ReTagComponents();
					// When this container sits inside an OuterComponentContainer, that outer
					// control is asked to recheck its height after the stack shrinks.
					if(base.Parent is OuterComponentContainer)
						((OuterComponentContainer)base.Parent).CheckControlHeight();
					break;
				}
			}
		}
		
		/// <summary>
		/// Removes every panel whose saved DLL name matches, ignoring case, then removes the name
		/// from all three saved groups and drops dependencies under the file-name part of DLL. The
		/// saved groups are updated even when no panel matched.
		/// </summary>
		public void RemoveSingleComponent(string DLL)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());

			for(int y = 0; y < alComponents.Count; y++)
			{
				if(((IComponentInterface)alComponents[y]).MyFeature.DLLName.ToLower() == DLL.ToLower())
				{
					((IComponentInterface)alComponents[y]).ClosingComponent();
					((IComponentInterface)alComponents[y]).Hide();
					((IComponentInterface)alComponents[y]).Dispose();
					// y is stepped back, so the component that moves into its place is checked too.
					alComponents.RemoveAt(y--);
					ReTagComponents();
					if(base.Parent is OuterComponentContainer)
						((OuterComponentContainer)base.Parent).CheckControlHeight();
				}
			}

			PrefsClass pcClass = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcClass);
			pcClass.igTopPin.RemoveFeature(DLL);
			pcClass.igBottomPin.RemoveFeature(DLL);
			pcClass.igNonePin.RemoveFeature(DLL);
			pcClass.dcDepends.RemoveDependenciesForComponent(System.IO.Path.GetFileName(DLL));
			PrefsSerializer.Serialize(ref pcClass);
		}

		/// <summary>
		/// Moves the panel with ComponentTag next to the panel with MyTag, above it when nTop falls
		/// in that panel's upper half and below it otherwise, then saves the new order. nTop is in
		/// this control's coordinates, so nDifference is the offset into the MyTag panel.
		/// </summary>
		public void ComponentDragged(int MyTag, int ComponentTag, int nTop)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			int me = -1;
			int other = -1;

			for(int i = 0; i < alComponents.Count; i++)
			{
				if(((IComponentInterface)alComponents[i]).Tag == MyTag)
				{
					me = i;
				}
				else if(((IComponentInterface)alComponents[i]).Tag == ComponentTag)
				{
					other = i;
				}
			}
			
			int nHeight = ((IComponentInterface)alComponents[me]).Height;
			int nDifference = nTop - ((IComponentInterface)alComponents[me]).Top;
			object tempHolder;
			// If ComponentTag matched no panel, other stays -1 and the indexer throws
			// ArgumentOutOfRangeException, which ends the call with nothing changed.
			try 
			{
				tempHolder = alComponents[other];
			} 
			catch (IndexOutOfRangeException) 
			{ 
				return; 
			}
			catch (ArgumentOutOfRangeException) 
			{ 
				return; 
			}
			alComponents.RemoveAt(other);
			// For example, with list A, B, C, MyTag on C at index 2 and ComponentTag on A at index
			// 0, a point 10 pixels into a 100-pixel C is in the upper half: removing A gives B, C,
			// and inserting at me-1 = 1 gives B, A, C, with A just above C.
			if(nDifference <= System.Convert.ToInt32(nHeight/2))
			{
				if(other > me)
					alComponents.Insert(me, tempHolder);
				else if(me == 0)
					alComponents.Insert(0, tempHolder);
				else
					alComponents.Insert(me-1, tempHolder);
				}
			else
			{
				// In the lower half, with A, B, C, MyTag on A at 0 and ComponentTag on C at 2,
				// removing C gives A, B and inserting at me+1 = 1 gives A, C, B. When the moved
				// panel came before the target, the removal shifts the target up one slot, so
				// Insert(me) lands just after it.
				if(other > me)
				{
					if(me == alComponents.Count-1)
						alComponents.Add(tempHolder);
					else
						alComponents.Insert(me+1, tempHolder);
				}
				else
				{
					if(me == 0)
						alComponents.Insert(1, tempHolder);
					else
						alComponents.Insert(me, tempHolder);
				}
			}

			
			// The whole group array is replaced by the panels' features in their new order, so
			// after a drag the saved order matches the list.
			ReTagComponents();
			PrefsClass pcClass = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcClass);
			InstalledFeature[] ifComponents = new InstalledFeature[alComponents.Count];
			for(int l = 0; l < alComponents.Count; l++)
			{
				ifComponents[l] = ((IComponentInterface)alComponents[l]).MyFeature;
			}
			if(strPinLocation == "Top")
				pcClass.igTopPin.ifFeature = ifComponents;
			else if(strPinLocation=="Bottom")
				pcClass.igBottomPin.ifFeature = ifComponents;
			else
				pcClass.igNonePin.ifFeature = ifComponents;
			PrefsSerializer.Serialize(ref pcClass);
		}

		/// <summary>
		/// Beyond the credential call this method has no body here, as with the ContainerMessage
		/// overloads, ChangeTheme(), RestoreWindow, ComponentPrefs and HaltAutoHide.
		/// </summary>
		public void ResumeAutoHide() 
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		public void ContainerMessage(string Message)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		void IMainForm.ContainerMessage(string Message, string Param1)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		void IMainForm.ContainerMessage(string Message, string Param1, string Param2)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		void IMainForm.ContainerMessage(string Message, string Param1, string Param2, string Param3)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		public void ChangeTheme()
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Each panel is told SwitchingSide before its ScreenSide changes.
		/// </summary>
		public void SwitchSide(string ScreenSide)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			for(int f = 0; f < alComponents.Count; f++)
			{
				((IComponentInterface)alComponents[f]).SwitchingSide();
				((IComponentInterface)alComponents[f]).ScreenSide = ScreenSide;
			}
		}

		public void RestoreWindow()
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		public void ComponentPrefs(int nComponent)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Restacks all panels by their current heights without touching Tags, then resizes the
		/// container.
		/// </summary>
		public void ComponentResize(int nComponent)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());

			int nHeight = 0;
			for(int j = 0; j < alComponents.Count; j++)
			{
				((IComponentInterface)alComponents[j]).Top = nHeight;
				nHeight += ((IComponentInterface)alComponents[j]).Height;
			}
			SizeUserControl();
		}

		/// <summary>
		/// Returns the Tag of the first panel whose runtime type full name equals ComponentClass
		/// exactly, or -1. Since Tags change on every ReTagComponents, the value holds only until
		/// the next reorder, add or removal.
		/// </summary>
		public int FindComponent(string ComponentClass)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			for(int j = 0; j < alComponents.Count; j++)
			{
				if(alComponents[j].GetType().FullName == ComponentClass)
				{
					return ((IComponentInterface)alComponents[j]).Tag;
				}
			}
			return -1;
		}

		public void HaltAutoHide()
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Resolves the sender's Tag to its type full name, keeping the last match, and passes the
		/// message to the first panel with Tag nTag. An unknown sender or target gives NoResult.
		/// </summary>
		public ComponentMessageResult RelayMessage(int nSender, int nTag, ComponentMessage message)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			string strSender = "";
			for(int i = 0; i < alComponents.Count; i++)
			{
				if(((IComponentInterface)alComponents[i]).Tag == nSender)
				{
					strSender = alComponents[i].GetType().FullName;
				}
			}
			if(strSender == "")
				return ComponentMessageResult.NoResult;
			for(int i = 0; i < alComponents.Count; i++)
			{
				if(((IComponentInterface)alComponents[i]).Tag == nTag)
				{
					return ((IComponentInterface)alComponents[i]).ReceiveMessage(strSender, message);
				}
			}
			return ComponentMessageResult.NoResult;
		}

		public void ComponentResizeDone()
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			SizeUserControl();
		}

		public void ScrollWheelMoved(int nDelta)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			if(ScrollWheel != null)
				ScrollWheel(nDelta);
		}

		/// <summary>
		/// Takes the panel out of this stack and hands it to the parent, which this cast requires
		/// to be an OuterComponentContainer, then restacks the rest.
		/// </summary>
		public void PinComponent(Object objComponent, string strLocation)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			alComponents.Remove(objComponent);
			((OuterComponentContainer)base.Parent).PinComponent(objComponent, strLocation);
			ReTagComponents();
		}

		/// <summary>
		/// Takes the panel out of this stack and returns it to the parent, which this cast requires
		/// to be a MainForm.
		/// </summary>
		public void UnpinComponent(Object objComponent)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			alComponents.Remove(objComponent);
			((MainForm)base.Parent).UnpinComponent(objComponent);
			ReTagComponents();
		}

		/// <summary>
		/// Looks up the panel by Tag, finds its feature in the current saved group by DLL name and
		/// clears Minimized. The preferences are written back even when no panel has the Tag.
		/// </summary>
		public void ComponentMaximized(int Tag)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);

			for(int i = 0; i < alComponents.Count; i++)
			{
				if(((IComponentInterface)alComponents[i]).Tag == Tag)
				{
					string strDLL = ((IComponentInterface)alComponents[i]).MyFeature.DLLName;
					if(strPinLocation == "Top")
						pc.igTopPin.ifFeature[pc.igTopPin.FindComponent(strDLL)].Minimized = false;
					else if (strPinLocation == "Bottom")
						pc.igBottomPin.ifFeature[pc.igBottomPin.FindComponent(strDLL)].Minimized = false;
					else
						pc.igNonePin.ifFeature[pc.igNonePin.FindComponent(strDLL)].Minimized = false;
					break;
				}
			}
			PrefsSerializer.Serialize(ref pc);
		}

		/// <summary>
		/// Mirror of ComponentMaximized that sets Minimized to true for the panel's saved feature.
		/// </summary>
		public void ComponentMinimized(int Tag)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			int me = -1;
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);

			for(int i = 0; i < alComponents.Count; i++)
			{
				if(i > alComponents.Count-1)
				{
					break;
				}
				if(((IComponentInterface)alComponents[i]).Tag == Tag)
				{
					me = i;
					string strDLL = ((IComponentInterface)alComponents[i]).MyFeature.DLLName;
					if(strPinLocation == "Top")
						pc.igTopPin.ifFeature[pc.igTopPin.FindComponent(strDLL)].Minimized = true;
					else if (strPinLocation == "Bottom")
						pc.igBottomPin.ifFeature[pc.igBottomPin.FindComponent(strDLL)].Minimized = true;
					else
						pc.igNonePin.ifFeature[pc.igNonePin.FindComponent(strDLL)].Minimized = true;
					break;
					
				}
			}
			PrefsSerializer.Serialize(ref pc);
		}

		/// <summary>
		/// Returns the panel's index in the list, which is also its position counted from the top,
		/// or -1 when no panel has the Tag.
		/// </summary>
		public int GetMyLocation(int Tag)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			for(int i = 0; i < alComponents.Count; i++)
			{
				if(((IComponentInterface)alComponents[i]).Tag == Tag)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Lowers the parent form's TopMost while a drag is under way. The panels from the dragged
		/// one down are moved up by its height to close the gap it leaves. The group keeps its
		/// size and place until the drop (no timed resize).
		/// </summary>
		public void ComponentDragging(int Tag)
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());

			// ComponentStoppedMoving restores this TopMost value and restarts timer1.
			bTopMost = ParentForm.TopMost;
			ParentForm.TopMost = false;
			timer1.Enabled = false;

			for(int i = 0; i < alComponents.Count; i++)
			{
				if(((IComponentInterface)alComponents[i]).Tag == Tag)
				{
					// Starting at j = i shifts the dragged panel too. For example, with Tops 0,
					// 100 and 240 and the 140-pixel middle panel being dragged, the second and
					// third panels move to -40 and 100.
					for(int j = i; j < alComponents.Count; j++)
					{
						((IComponentInterface)alComponents[j]).Top -= ((IComponentInterface)alComponents[i]).Height;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Called while a panel is moving: marks the panel under the screen point with 0 for its
		/// upper half or 1 for its lower half, and clears the mark on every other panel. It makes
		/// no credential call.
		/// </summary>
		public void ComponentDragCheck(Point ScreenLocation)
		{
			for(int i = 0; i < alComponents.Count; i++)
			{
				Rectangle temp = this.RectangleToScreen(((Control)alComponents[i]).ClientRectangle);
				// The rectangle starts at this control's screen origin with the panel's size and
				// is then moved down by this control's Top and the panel's Top.
				temp.Y += this.Top + ((Control)alComponents[i]).Top;
				if(temp.Contains(ScreenLocation))
				{
					// nHalfHeight holds the full height and is halved in the comparison below: for
					// a 100-pixel panel, client Y up to 50 gives 0 and anything lower gives 1.
					int nHalfHeight = ((Control)alComponents[i]).Height;
					if(((Control)alComponents[i]).PointToClient(ScreenLocation).Y <= System.Convert.ToInt32(nHalfHeight/2))
					{
						((IComponentInterface)alComponents[i]).DrawDragLocation(0);
					}
					else
					{
						((IComponentInterface)alComponents[i]).DrawDragLocation(1);
					}
				}
				else
				{
					((IComponentInterface)alComponents[i]).ClearDragLocation();
				}				
			}
		}

		/// <summary>
		/// Sets CanMove false on every panel; ResumeAllMovement sets it back to true.
		/// </summary>
		public void StopAllMovement()
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			for(int j = 0; j < alComponents.Count; j++)
			{
				((IComponentInterface)alComponents[j]).CanMove = false;
			}
		}

		public void ResumeAllMovement()
		{
			IMainFormCred.CheckCredentials(System.Reflection.Assembly.GetCallingAssembly(), System.Reflection.Assembly.GetExecutingAssembly());
			for(int j = 0; j < alComponents.Count; j++)
			{
				((IComponentInterface)alComponents[j]).CanMove = true;
			}
		}

		/// <summary>
		/// Lets outside callers restack and retag the panels; their Tags change as a result.
		/// </summary>
		public void RefreshComponents()
		{
			ReTagComponents();
		}

		/// <summary>
		/// When the parent is a Form, the request goes to the parent form as a MainForm; otherwise
		/// the parent must be an OuterComponentContainer.
		/// </summary>
		public void RegisterWindowsMessageNotification(int MessageNumber)
		{
			if(base.Parent is Form)
			{
				((MainForm)this.ParentForm).RegisterWindowsMessageNotification(MessageNumber);
			}
			else
			{
				((OuterComponentContainer)base.Parent).RegisterWindowsMessageNotification(MessageNumber);
			}
		}

		/// <summary>
		/// Builds currentTheme from the theme name stored in preferences; OnLoad calls it.
		/// </summary>
		private void ReadPrefsTheme()
		{
			PrefsClass prefsClass = new PrefsClass();
			PrefsSerializer.Deserialize(ref prefsClass);
			currentTheme = new ThemeClass(prefsClass.pnPrefs.strCurrentTheme, true);
		}

		/// <summary>
		/// Container height is the sum of panel heights, skipping any panel with BeingDragged set,
		/// so the stack shrinks while one is in motion. For example, heights 100, 19 and 140 with
		/// the 19-pixel one being dragged give 240.
		/// </summary>
		private void SizeUserControl()
		{
			int nHeight = 0;
			IComponentInterface tempInterface;

			for(int i = 0; i < alComponents.Count; i++)
			{
				tempInterface = (IComponentInterface)alComponents[i];
				if(tempInterface.BeingDragged == false)
					nHeight += tempInterface.Height;
			}

			base.Height = nHeight;
			if(ComponentSetChanged != null)
				ComponentSetChanged();
		}

		/// <summary>
		/// Builds the new theme and stores its name in preferences, then reapplies the theme to
		/// every panel and asks each to recheck its theme elements and repaint.
		/// </summary>
		public void ChangeTheme(string strTheme)
		{
			this.currentTheme = new ThemeClass(strTheme, true);
			string strWriteBack = strTheme;

			PrefsClass pcClass = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcClass);
			pcClass.pnPrefs.strCurrentTheme = strWriteBack;
			PrefsSerializer.Serialize(ref pcClass);

			// This Invalidate already covers every panel, so each panel is invalidated once more
			// in the loop below.
			this.Invalidate();
			for(int i = 0; i < alComponents.Count; i++)
			{
				GiveComponentTheme(alComponents[i]);
				((IComponentInterface)alComponents[i]).CheckThemeElements();
				((IComponentInterface)alComponents[i]).Invalidate();
			}
		}

		/// <summary>
		/// Calls SuspendComponent on each panel in list order; ResumeAllComponents is its
		/// counterpart.
		/// </summary>
		public void SuspendAllComponents()
		{
			for(int i = 0; i < alComponents.Count; i++)
			{
				((IComponentInterface)alComponents[i]).SuspendComponent();
			}
		}

		public void ResumeAllComponents()
		{
			for(int i = 0; i < alComponents.Count; i++)
			{
				((IComponentInterface)alComponents[i]).ResumeComponent();
			}
		}

		/// <summary>
		/// Entry point for the first load: builds the panels, then recomputes the container height
		/// from their sum.
		/// </summary>
		public ArrayList LoadApp()
		{
			ArrayList failedAssemblies = LoadComponents();
			SizeUserControl();
			return failedAssemblies;
		}

		/// <summary>
		/// Tells each panel the container is closing; the panels stay in the list and are not
		/// disposed here.
		/// </summary>
		public void ClosingAllComponents()
		{
			for(int i = 0; i < alComponents.Count; i++)
			{
				((IComponentInterface)alComponents[i]).ClosingComponent();
			}
		}

		/// <summary>
		/// The theme is read after the base OnLoad, so Load event handlers run before currentTheme
		/// is set.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			this.ReadPrefsTheme();
		}

		/// <summary>
		/// Sends the message to every panel's window in list order and ignores the results.
		/// </summary>
		public void BroadcastWindowsMessage(int MessageNumber, int wParam, int lParam)
		{
			for(int i = 0; i < alComponents.Count; i++)
			{
				IComponentInterface ici = (IComponentInterface)alComponents[i];
				SendMessage(ici.Handle, MessageNumber, wParam, lParam);
			}
		}

		/// <summary>
		/// Fires every 1000 milliseconds while enabled; ComponentDragging stops it and
		/// ComponentStoppedMoving starts it again.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			SizeUserControl();
		}

		/// <summary>
		/// Tiles the theme's main background down the control, each copy stretched to the full
		/// width at its own height. For example, a 50-pixel image on a 120-pixel control is drawn
		/// at Y 0, 50 and 100, the last copy clipped.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			if(this.currentTheme.V2MainBackground != null)
			{
				for(int i = 0; i < this.Height; i+= this.currentTheme.V2MainBackground.Height)
				{
					pevent.Graphics.DrawImage(this.currentTheme.V2MainBackground, 0, i, this.Width, this.currentTheme.V2MainBackground.Height);
				}
			}
		}

		/// <summary>
		/// Every panel is widened to this control's width, which replaces the 156 set during
		/// initialization.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			for(int j = 0; j < alComponents.Count; j++)
			{
				((IComponentInterface)alComponents[j]).Width = this.Width;
			}
		}

		/// <summary>
		/// Ends a drag: restores TopMost and the timer, clears all drop marks, and if the point
		/// lies on another panel, reorders through ComponentDragged with that panel as MyTag and
		/// the dragged one as ComponentTag. The stack is retagged either way, and the result is
		/// always false.
		/// </summary>
		public bool ComponentStoppedMoving(string strTag, int nLeft, int nTop)
		{
			ParentForm.TopMost = bTopMost;
			timer1.Enabled = true;

			// nLeft and nTop are screen coordinates; after the conversion the point is compared
			// with the panels' Left and Top, which are in this control's coordinates.
			Point pControlPoint = this.PointToClient(new Point(nLeft, nTop));
			for(int i = 0; i < alComponents.Count; i++)
			{
				((IComponentInterface)alComponents[i]).ClearDragLocation();
				// Bounds are inclusive on all sides, so a point on the line between two panels
				// counts for the one earlier in the list.
				if(pControlPoint.X >= ((IComponentInterface)alComponents[i]).Left & pControlPoint.X <= (((IComponentInterface)alComponents[i]).Left + ((IComponentInterface)alComponents[i]).Width) && pControlPoint.Y >= ((IComponentInterface)alComponents[i]).Top & pControlPoint.Y <= (((IComponentInterface)alComponents[i]).Top + ((IComponentInterface)alComponents[i]).Height))
				{
					// The dragged panel itself is under the drop point too; it is no target.
					if(((IComponentInterface)alComponents[i]).Tag == System.Convert.ToInt32(strTag))
						continue;
					this.ComponentDragged(((IComponentInterface)alComponents[i]).Tag, System.Convert.ToInt32(strTag), pControlPoint.Y);
					// The reorder has retagged and restacked the panels, so strTag is stale.
					break;
				}
			}
			this.ReTagComponents();
			return false;			
		}

		/// <summary>
		/// Returns false for any assembly.
		/// </summary>
		private bool CheckCredentials(Assembly callingAssembly)
		{
			return false;
		}
	}
}
