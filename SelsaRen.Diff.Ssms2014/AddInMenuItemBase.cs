using System;
using System.Drawing;
using System.Windows.Forms.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SqlPackageBase.Interfaces;
using ADI = SelsaRen.Diff.Integration;
using stdole;

namespace SelsaRen.Diff.Ssms
{
	/// <summary>
	/// Base class to be used for opening SSMS dialog windows via an addin menu item.
	/// </summary>
	public abstract class AddInMenuItemBase
    {
        /// <summary>
        /// Passed as the command ID to Commands.Item so that lookup goes by name alone.
        /// </summary>
        private const int UNKNOWN_CMD_ID = -1;
		/// <summary>
		/// A built-in command whose first binding is read to learn the localized name of the global
		/// keyboard scope.
		/// </summary>
		private const string SHORTCUT_GLOBAL_EXAMPLE = "Edit.Copy";
		/// <summary>
		/// A built-in command whose first binding is read to learn the localized name of the SQL
		/// query editor scope.
		/// </summary>
		private const string SHORTCUT_EDITOR_EXAMPLE = "Query.Execute";
        private CommandBar apexCmdBar;
        private Command pluginCmd;
        private CommandBarPopup pluginCmdPopup;
		/// <summary>
		/// DTE2 application object from ssms
		/// </summary>
		#region Properties
		private DTE2 appObj;
		/// <summary>
		///  SSMS addin instance
		/// </summary>
		private AddIn addIn;		
		/// <summary>
		/// Determines if the new menu item will be an popup menu item 
		/// </summary>
		private bool popupMenu;

        /// <summary>
        /// Determines if the new menu item will have separator in menus 
        /// </summary>
		private bool separatorMenu;
		/// <summary>
		/// Gets or sets the custom icon associated with the menu item. This is the menu item icon made by corresponding developers.
		/// </summary>
		private System.Drawing.Image customIcon;
		/// <summary>
		/// Gets or sets the parent popup control (if any). If null, the menu will be a top level menu.
		/// </summary>
		private AddInMenuItemBase parentPopup;

		/// <summary>
		/// The short name of the command: should not be a captioned name! Use ApexDiff not Apex Diff, etc.
		/// This cannot contain spaces. Short name should start with a capital letter.
		/// </summary>
		public abstract string ShortName { get; }
		/// <summary>
		/// Descriptive name which will appear in the Tools menu.
		/// </summary>
		public abstract string ButtonText { get; }
		/// <summary>
		/// Hint with more information about the command.
		/// </summary>
		public abstract string ToolTip { get; }
		/// <summary>
		/// Bitmap associated with the command, whichwill be shown in the SSMS Toolbar.
		/// </summary>
		public abstract int Bitmap { get; }
		/// <summary>
		/// The hotkeys associated with the command. Should be a variable array, where you can pass in any number of bindings.
		/// </summary>
		public abstract object[] Bindings { get; }

        /// <summary>
        /// Determines if a command should be positioned at start or end of the command bar.
        /// </summary>
        public virtual bool ShouldPositionAtEnd { get { return false; } }

        /// <summary> Name of the menu under which the command is placed. </summary>
        public virtual string MenuName { get { return "Item"; } }

        /// <summary> Returns the full name of the command including the add-in namespace. </summary>
        public string FullName{ get { return SsmsCommandTarget.SSMS_COMMAND_TARGET_NAMESPACE + "." + ShortName; } }
        /// <summary> Returns the DTE object of this command. </summary>
        public DTE2 ApplicationObject { get { return appObj; } }
        /// <summary> Gets the COM object instance associated with the add-in. </summary>
        public AddIn AddInInstance{ get { return addIn; } }

        /// <summary>
        /// Handle a click on the command, i.e. execute the add-in.
        /// </summary>
        public abstract void Exec();

        /// <summary>
        /// Specifies if the command should appear at all times dependent on the context.
        /// If an item needs to appear only if  a database is selected in object explorer for example,
        /// this could be done here.
        /// </summary>
        /// <param name="item">Need to implement</param>
        /// <returns></returns>
        public abstract bool DisplayCommand(UIHierarchyItem item);

        /// <summary>
		/// Initialize the add-in with the parent dte add-in instance and dte2 application object
		/// </summary>
		/// <param name="appObject">Associated DTE2 application object</param>
		/// <param name="addinInstance">Associated add-in instance</param>
		protected AddInMenuItemBase(DTE2 appObject, AddIn addinInstance)
		{
			this.appObj = appObject;
			this.addIn = addinInstance;
        }

        protected AddInMenuItemBase() { }

		/// <summary>
		/// Gets or sets the flag indicating whether the menu item is a popup menu item. 
		/// Setting to true creates an item with sub menu items under it in SSMS. 
		/// False creates a simple item.
		/// Defaults to false.
		/// </summary>
		internal bool PopupMenu { set { popupMenu = value; } }
        /// <summary>
        /// Gets or sets the seperating menu item.
        /// </summary>
		internal bool SeparatorMenu { get { return separatorMenu; } set { separatorMenu = value; } }

        /// <summary>
		/// Gets or sets the custom icon associated with the menu item. This is the menu item icon made by corresponding developers.
		/// </summary>
		internal System.Drawing.Image CustomIcon { set { customIcon = value; } }

		/// <summary>
		/// Gets or sets the parent popup control (if any). If null, the menu will be a top level menu.
		/// </summary>
		internal AddInMenuItemBase ParentPopup { set { parentPopup = value; } }
		#endregion
		/// <summary>
		/// Registers (if not already registered) and gets
		/// the associated command in SQL Server interface (SSMS)   
		/// </summary>
		public void AddCommand()
		{
            try
            {
				// Items that return no menu name are never registered or placed in any menu.
				if (string.IsNullOrEmpty(this.MenuName))
				{
					return;
				}

				// Holds whichever lookup below succeeded last, and is then overwritten by the
				// newly added command.
				Command command = null;
				CommandBars commandBars = (CommandBars)this.appObj.CommandBars;

				//delete the command if it already exists!
                //one is with "."  , another is replacing all "." in namespace
				try
				{
					try
					{
						// Both the dotted full name and the name with every dot removed are tried,
						// because either form may have been left registered by an earlier load; a
						// failed lookup throws and is ignored.
						command = this.appObj.Commands.Item(this.FullName, UNKNOWN_CMD_ID);
					}
					catch
					{

					}
					try
					{
						command = this.appObj.Commands.Item(this.FullName.Replace(".", ""), UNKNOWN_CMD_ID);
					}
					catch
					{

					}
					// Only the result of the second lookup survives when both succeed, so at most
					// one stale registration is deleted per call.
					if (command != null)
					{
						command.Delete();
					}
				}
				catch(Exception ex)
				{
					ADI.LogHelper.LogException(string.Format("AddInMenuItemBase: Error deleting old command versions for command {0};", this.FullName), ex);
				}

                // An empty context GUID array is passed by ref as AddNamedCommand2 requires.
                object[] contextGuids = new object[] { };
				try
				{
					// Popup items get no named command; they exist only as a command bar popup
					// created further down.
					if (!popupMenu)
					{
						// Registers the command as supported and enabled, shown with picture and
						// text; the value 59 is passed straight through to AddNamedCommand2.
						command = ((Commands2)this.appObj.Commands).AddNamedCommand2(this.addIn, this.ShortName, this.ButtonText, this.ToolTip, true, 59, ref contextGuids, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled, (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
					}
				}
				catch(Exception)
				{
					// If adding fails, for example because the name is still registered, the
					// existing command is fetched instead so the menu can still be built.
					command = this.appObj.Commands.Item(this.FullName, UNKNOWN_CMD_ID);
				}
                // Nothing is placed unless both the "SelsaRen" command bar and its "SelsaRen Diff"
                // popup already exist.
                apexCmdBar = commandBars["SelsaRen"];
                if (apexCmdBar != null)
                {
                    // Find the correct menu under which the command should be added to
                    //default to SelsaRen top level menu
                    CommandBarPopup pluginMenu = apexCmdBar.Controls["SelsaRen Diff"] as CommandBarPopup;

                    if (pluginMenu != null)
                    {
                        pluginCmd = command;

						//if default bindings failed, try to localize
						if (pluginCmd != null && Bindings != null && !SetCommandBindings())
						{
							string globalScope = "";
							string editorScope = "";
							//Try getting localized keyboard scope
							if (GetLocalizedScope(out globalScope, out editorScope))
							{
								SetBindingForLocalized(globalScope, editorScope);
							}
						}

                        // Add a command object under the top level parent command bar
                        if (this.MenuName == "SelsaRen Diff")
                        {
                            // A popup must be added before its children, because children attach
                            // to parentPopup.pluginCmdPopup and fall through to the top-level
                            // branch when it is still null.
                            if (popupMenu)
                            {
                                // Index 1 puts the control first, so items added later appear
                                // above those added earlier.
                                pluginCmdPopup = (CommandBarPopup)pluginMenu.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, 1, true);
                                // The popup's command bar is named with the full command name so
                                // it can be told apart from other bars.
                                pluginCmdPopup.CommandBar.Name = this.FullName;
                                pluginCmdPopup.Caption = this.ButtonText;
                                if (this.separatorMenu)
                                    pluginCmdPopup.BeginGroup = true;
                            }
                            else if (parentPopup != null && parentPopup.pluginCmdPopup != null)
                            {
                                CommandBarButton cmbb = null;
                                cmbb = this.pluginCmd.AddControl(parentPopup.pluginCmdPopup.CommandBar, 1) as CommandBarButton;

                                if (cmbb != null)
                                {
                                    if (this.separatorMenu)
                                        cmbb.BeginGroup = true;
                                    if (customIcon != null)
                                    {
                                        cmbb.Style = MsoButtonStyle.msoButtonIconAndCaption;
                                        // Children of a popup use the colour-keyed icon, while
                                        // top-level items below use the white-masked icon.
                                        SetControlPicture(cmbb, customIcon);
                                    }
                                }
                            }
                            else if (this.pluginCmd != null && pluginMenu != null)
                            {
                                CommandBarButton cmbb = null;
                                if (!ShouldPositionAtEnd)
                                {
                                    cmbb = this.pluginCmd.AddControl(pluginMenu.CommandBar, 1) as CommandBarButton;
                                }
                                else
                                {
                                    // With N controls, index N - 1 places the button just before
                                    // the last existing control, not after it.
                                    cmbb = this.pluginCmd.AddControl(pluginMenu.CommandBar, pluginMenu.CommandBar.Controls.Count - 1) as CommandBarButton;
                                }
                                if (cmbb != null)
                                {
                                    if (this.separatorMenu)
                                        cmbb.BeginGroup = true;
                                    if (customIcon != null)
                                    {
                                        cmbb.Style = MsoButtonStyle.msoButtonIconAndCaption;
                                        SetControlPictureWithMask(cmbb, customIcon);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                // On a duplicate-name failure the command is removed, so the next AddCommand call
                // can register it again.
                if (ex.Message == "A Command with that name already exists.")
                {
					DeleteCommand();
                }
                else
                { ADI.LogHelper.LogException(string.Format("MenuItems: Problem registering {0} command;", this.FullName), ex); }
            }
        }

		/// <summary>
		/// Sets the command bindings, according to scope contexts
		/// </summary>
		/// <param name="globalScope"></param>
		/// <param name="sqlEditorScope"></param>
		/// <returns></returns>
		private bool SetBindingForLocalized(string globalScope, string sqlEditorScope)
		{
			// Returns true only when at least one scope prefix was actually replaced and the new
			// bindings were applied.
			bool bindingsChanged = false;
			try
			{
				// Expects at least two bindings: index 0 in the global scope and index 1 in the
				// SQL query editor scope; fewer throws and the method returns false.
				string realnameGlobal = Bindings[0].ToString();
				string realnameEditor = Bindings[1].ToString();

				string newNameGlobal = Bindings[0].ToString();
				string newNameEditor = Bindings[1].ToString();
				if (newNameGlobal.Contains("Global::"))
				{
					// For example, "Global::Ctrl+Shift+D" becomes "<localized global
					// scope>::Ctrl+Shift+D".
					newNameGlobal = newNameGlobal.Replace("Global::", globalScope.Trim() + "::");
				}
				if (newNameEditor.Contains("SQL Query Editor::"))
				{
					newNameEditor = newNameEditor.Replace("SQL Query Editor::", sqlEditorScope.Trim() + "::");
				}
				if ((newNameGlobal != realnameGlobal) || (newNameEditor != realnameEditor))
				{
					ADI.LogHelper.LogInformation("Start bindings :" + realnameGlobal + "   " + realnameEditor);
					ADI.LogHelper.LogInformation("Modified bindings :" + newNameGlobal + "   " + newNameEditor);
					// Writes back into the array returned by Bindings, so an override that returns
					// one stored array keeps the rewritten names.
					Bindings[0] = newNameGlobal;
					Bindings[1] = newNameEditor;
					pluginCmd.Bindings = Bindings;
					bindingsChanged = true;
				}
			}
			catch
			{
				bindingsChanged = false;
			}
			return bindingsChanged;
		}

		/// <summary>
		/// Tries to figure out what are the localized scopes.
		/// </summary>
		/// <param name="globalScope"></param>
		/// <param name="sqlEditorScope"></param>
		/// <returns></returns>
		private bool GetLocalizedScope(out string globalScope, out string sqlEditorScope)
		{
			globalScope = "";
			sqlEditorScope = "";
			try
			{
				// Reads the first binding of a known command; its text before "::" is the scope
				// name in the current UI language.
				Command cmd = appObj.Commands.Item(SHORTCUT_GLOBAL_EXAMPLE, UNKNOWN_CMD_ID);
				object[] b = cmd.Bindings as object[];
				string realname = (string)b[0];
				// If a binding has no "::", IndexOf returns -1 and Substring throws; the catch
				// then reports that no scopes were found.
				globalScope = realname.Substring(0, realname.IndexOf("::", StringComparison.OrdinalIgnoreCase));

				cmd = appObj.Commands.Item(SHORTCUT_EDITOR_EXAMPLE, UNKNOWN_CMD_ID);
				b = cmd.Bindings as object[];
				realname = (string)b[0];
				sqlEditorScope = realname.Substring(0, realname.IndexOf("::", StringComparison.OrdinalIgnoreCase));

				if (string.IsNullOrEmpty(globalScope) || string.IsNullOrEmpty(sqlEditorScope))
				{
					ADI.LogHelper.LogInformation("Localized scopes not found");
					return false;
				}
				ADI.LogHelper.LogInformation("Localized scopes found - Global scope: " + globalScope + " , Editor scope: " + sqlEditorScope);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Tries to set bindings
		/// </summary>
		/// <returns></returns>
		private bool SetCommandBindings()
		{
			// Success means only that assigning the bindings did not throw.
			bool hasBindings = true;
			try
			{
				pluginCmd.Bindings = Bindings;
			}
			catch
			{
				hasBindings = false;
			}
			return hasBindings;
		}

		public void DeleteCommand()
		{
			try
			{
				// A command is removed in preference to a popup; an item has either one or the
				// other, as popups never register a command.
				if (pluginCmd != null)
				{
					pluginCmd.Delete();
				}
				else if (pluginCmdPopup != null)
				{
					pluginCmdPopup.Delete(null);
				}
			}
			catch { }

		}

		#region static functions

		/// <summary>
		/// Sets the specified icon to the button with respect to transparency mask.
		/// </summary>
		/// <param name="button">Instance of the command bar button to be updated.</param>
		/// <param name="icon">Icon to be set to the button.</param>
		private static void SetButtonIconWithMask(_CommandBarButton button, Image icon)
		{
			if (button == null)
			{
				throw new ArgumentNullException("button");
			}

			// The icon is first flattened onto a white background so the mask below can treat
			// white as transparent.
			Bitmap bitmap = ConvertImage(icon);
			button.Picture = CreatePictureDisp(bitmap);
			button.Mask = CreatePictureDisp(CreateMaskForIcon(bitmap));
		}

		/// <summary>
		/// Creates the bitmap that will be used for masking the button icon
		/// </summary>
		/// <param name="iconBitmap">Icon bitmap for which to create mask.</param>
		/// <returns>Created transparency mask (bitmap).</returns>
		private static Image CreateMaskForIcon(Bitmap iconBitmap)
		{
			Bitmap mask = new Bitmap(iconBitmap.Width, iconBitmap.Height);

			for (int x = 0; x < mask.Width; x++)
			{
				for (int y = 0; y < mask.Height; y++)
				{
					System.Drawing.Color c = iconBitmap.GetPixel(x, y);
					// Pure white pixels become white in the mask and everything else black, so
					// only exact white (255,255,255) becomes transparent.
					System.Drawing.Color maskColor = (c.ToArgb() == System.Drawing.Color.White.ToArgb()) ? System.Drawing.Color.White : System.Drawing.Color.Black;
					mask.SetPixel(x, y, maskColor);
				}
			}

			return mask;
		}

		/// <summary>
		/// Converts an Image to an IPictureDisp so that it can be assigned to a command button.
		/// </summary>
		/// <param name="image">Image to convert.</param>
		/// <returns>IPictureDisp instance of the given image.</returns>
		private static StdPicture CreatePictureDisp(System.Drawing.Image image)
		{
			return (StdPicture)ImageConverter.GetIPictureDispFromImage(image);
		}

		private static Bitmap ConvertImage(System.Drawing.Image image)
		{
			Bitmap result = new Bitmap(image.Width, image.Height);

			using (Graphics graphics = Graphics.FromImage(result))
			{
				graphics.FillRectangle(System.Drawing.Brushes.White, 0, 0, result.Width, result.Height);
				graphics.DrawImageUnscaled(image, 0, 0);
			}

			return result;
		}

		private static void SetControlPicture(_CommandBarButton button, System.Drawing.Image image)
		{
			// A fixed key colour; every pixel matching the guessed border colour is repainted with
			// it and then made transparent.
			Color transparentColor = Color.FromArgb(236, 233, 216);
			//resize, get proper format, replace transparent pixel with proper color
			Bitmap preparedBitmap = PrepareImage(image, transparentColor);
			// Set background to transparent color
			preparedBitmap.MakeTransparent(transparentColor);
			// Set menu item icon
			button.Picture = CreatePictureDisp(preparedBitmap);
		}
		/// <summary>
		/// Try to resize and prepare an image from a given source. 
		/// </summary>
		/// <param name="image">A picture to analyse.</param>
		/// <param name="transparentColor">What color should be transparent</param>
		/// <returns></returns>
		private static Bitmap PrepareImage(System.Drawing.Image image, Color transparentColor)
		{
			// The result is always 16x16; larger sources are cropped from the top left, and
			// smaller ones are padded with the border colour, which then becomes transparent.
			Bitmap originalBitmap = new Bitmap(image);
			//get a new 16x16 bitmap
			Bitmap result = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			//we need to test which pixels are on the original border -> they should be set to transparent
			Color transparentBorderColor = GuessTransparentColor(originalBitmap);
			for (int i = 0; i < result.Width; ++i)
			{
				for (int j = 0; j < result.Height; ++j)
				{
					Color currentPixel = transparentBorderColor; ;
					if (i < originalBitmap.Width && j < originalBitmap.Height)
					{
						currentPixel = originalBitmap.GetPixel(i, j);
					}
					// Any pixel equal to the border colour turns transparent, including matching
					// pixels inside the icon.
					Color newColor = (currentPixel == transparentBorderColor) ? transparentColor : currentPixel;
					result.SetPixel(i, j, newColor);
				}
			}
			return result;
		}
		/// <summary>
		/// loops thorough the RGB values of the pixels in the four corners of the image and tries to see which color should be the transparent one.
		/// </summary>
		/// <param name="bitmap"></param>
		/// <returns></returns>
		private static Color GuessTransparentColor(Bitmap bitmap)
		{
			// Throws for a zero-sized bitmap, since the corner pixels do not exist.
			Color topLeft = bitmap.GetPixel(0, 0);
			Color topRight = bitmap.GetPixel(bitmap.Width - 1, 0);
			Color bottomLeft = bitmap.GetPixel(0, bitmap.Height - 1);
			Color bottomRight = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);


			// Returns the first of the pairs top-left/top-right, top-right/bottom-left and
			// bottom-left/bottom-right that match, or else bottom-right.
			if (topLeft == topRight)
				return topLeft;
			if (topRight == bottomLeft)
				return topRight;
			if (bottomLeft == bottomRight)
				return bottomLeft;
			return bottomRight;
		}

		/// <summary>
		/// Sets the specified icon to the button with respect to transparency mask.
		/// </summary>
		/// <param name="button">Instance of the command bar button to be updated.</param>
		/// <param name="image">Icon to be set to the button.</param>
		public static void SetControlPictureWithMask(_CommandBarButton button, System.Drawing.Image image)
		{
			if (button == null)
			{
				throw new ArgumentNullException("button");
			}

			// The mask is built from the white-flattened copy, so white areas of the icon become
			// transparent.
			Bitmap bitmap = ConvertImage(image);
			button.Picture = CreatePictureDisp(ConvertImage(image));
			button.Mask = CreatePictureDisp(CreateMaskForIcon(bitmap));
		}
		#endregion
	}
}
