/*
 * Adds an External Tools submenu to the host's toolbar, filled from a private text file of line
 * pairs: a menu caption followed by a command. AddToMenu keeps the host object and creates the
 * submenu, and BuildDropList reads the file into both the caption-to-command dictionary and the
 * menu items. Clicking an item looks up the command by its caption, expands host tokens and starts
 * it as a process. Errors during loading or launching are caught and passed to PPLMessageBox.Show
 * instead of propagating.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

namespace OCalcProPlugin
{
	public class Plugin : LanlaNex.PPLPluginInterface
	{
		private LanlaNex.PPLMain cPPLMain;
		private ToolStripMenuItem cExternalToolsButton;
		
		#region PPLPluginInterface Members
		
		public LanlaNex.PLUGIN_TYPE Type
		{
			get {return LanlaNex.PLUGIN_TYPE.MODULE;}
		}
		
		public string Name
		{
			get {return "External Tools";}
		}
		
		public string Description
		{
			get {return Name;}
		}
		
		public void AddForm(LanlaNex.PPLMain pPPLMain)
		{
			throw new NotImplementedException(Name + " is not a docked plugin.");
		}
		
		public void AddToMenu(LanlaNex.PPLMain pPPLMain, ToolStrip pToolStrip)
		{
			cPPLMain = pPPLMain;
			
			cExternalToolsButton = new ToolStripMenuItem(Name);
			cExternalToolsButton.AllowDrop = true;

			BuildDropList();
			
			int index = 3;
			
			// The submenu is attached only when the toolbar item at this index is a drop-down
			// button; otherwise it is built but never shown.
			if (pToolStrip.Items[index] is ToolStripDropDownButton)
			{
				ToolStripDropDownButton tddb = pToolStrip.Items[index] as ToolStripDropDownButton;
				
				tddb.DropDownItems.Insert(0, new ToolStripSeparator());
				// Both inserts use position 0, so the submenu ends up first, with the separator
				// below it.
				tddb.DropDownItems.Insert(0, cExternalToolsButton);
			}
			
			BuildDropList();
		}
		
		public LanlaNex.PPLClearance.ClearanceSagProvider GetClearanceSagProvider(LanlaNex.PPLMain pMain)
		{
			return null;
		}
		
		#endregion
				
		private void BuildDropList()
		{
			try
			{				
				string path = cPPLMain.GetFolderPath(LanlaNex.PPLMain.PPLFolder.PRIVATE) + "\\GalrovikPPL\\ExternalTools.txt";
				
				if (! File.Exists(path))
				{
					// A missing file is created with a header and an entry that opens the file
					// itself in Notepad.
					using (StreamWriter sw = new StreamWriter(path))
					{
						sw.WriteLine("//-------------------------------------------------------------------------------------\r\n" +
						             "//     Place the commands you want in be included in the external tools list here\r\n" +
						             "//     as two lines each in the form:\r\n" +
						             "// Menu Item Text\r\n" +
						             "// command %arguments%\r\n" +
						             "//-------------------------------------------------------------------------------------");
						
						sw.WriteLine("Edit Tools List");
						sw.Write("notepad.exe \"");
						sw.Write(path);
						sw.WriteLine("\"");
					}
				}
				
				// Clearing both collections lets the list be rebuilt without duplicate entries.
				cCommands.Clear();
				cExternalToolsButton.DropDownItems.Clear();
				
				using (StreamReader sr = new StreamReader(path))
				{
					string line;
					while (true)
					{
						line = sr.ReadLine();
						
						if (line == null)
						{
							break;
						}
						
						line = line.Trim();
						
						if (line.StartsWith("//"))
						{
							continue;
						}
						if (line == string.Empty)
						{
							continue;
						}
						
						string text = line;
						string command;
						
						// The command line is taken as read, so a comment or blank here becomes
						// the command; a caption on the last line is dropped.
						line = sr.ReadLine();
						
						if (line == null)
						{
							break;
						}
						
						command = line.Trim();

						// A duplicate caption makes Add throw, which stops loading; items added
						// before it stay in the menu.
						cCommands.Add(text, command);
						ToolStripMenuItem mitem = new ToolStripMenuItem(text);
						cExternalToolsButton.DropDownItems.Add(mitem);				
				  		mitem.Click += new EventHandler(mitem_Click);
					}
				}
			}
			catch (Exception x)
			{
				LanlaNex.PPLMessageBox.Show(x.Message, "Error Loading External Tools");
			}
		}
		
		private Dictionary<string, string> cCommands = new Dictionary<string, string>();
		
		private void mitem_Click(object sender, EventArgs e)
		{
		  	try
		  	{
		  		string command;
		  		
		  		if (sender is ToolStripMenuItem &&
		  		    cCommands.TryGetValue((sender as ToolStripMenuItem).Text, out command))
				{
		  			command = cPPLMain.ReplaceTokens(command);
		  			
		  			// For notepad.exe "a.txt", ".EXE " is found at 7, x becomes 11, the file is
		  			// notepad.exe and the arguments are the rest.
		  			int x = command.ToUpper().IndexOf(".EXE ");
		  			
		  			if (x > 1)
		  			{
		  				x += 4;
		  				
		  				string file = command.Substring(0, x);
		  				string args = command.Substring(x);
		  				
		  				System.Diagnostics.Process.Start(file, args);
		  			}
		  			else
		  			{
		  				// Without ".exe " followed by a space, the whole string is passed as the
		  				// file name.
		  				System.Diagnostics.Process.Start(command);
		  			}
				}
		  	}
		  	catch (Exception x)
		  	{
		  		LanlaNex.PPLMessageBox.Show(x.Message);
		  	}
		}
	}
}
