/*
 * Wraps a native Win32 popup menu whose handle is created in each constructor, filled through the
 * AppendMenu overloads and shown with TrackPopupMenu. Because TPM_RETURNCMD is passed, the chosen
 * item's id comes back as the return value, and 0 means the menu was dismissed. DestroyMenu
 * releases the submenus first and then this menu's own handle. The static ShowPopupMenu helpers
 * build a menu from strings, show it at the cursor and destroy it in a single call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OCalcLE_Test
{
	/// <summary>
	/// summary descpriotion of PopupMenu
	/// </summary>
	public class OBRAVOPopupMenu
	{
		/// <summary>
		/// Shared by all instances; it is set true only while one of the track calls in this class
		/// is running.
		/// </summary>
		public static bool gMenuVisible = false;

		const int TPM_RETURNCMD = 0x100;
		const int MF_STRING = 0x0;
		const int MF_SEPERATOR = 0x800;
		const int MF_POPUP = 0x00000010;
		const int MF_GRAYED = 0x00000001;

		[DllImport("user32.dll")]
		static extern int TrackPopupMenu(
			IntPtr hMenu,
			int wFlags,
			int x,
			int y,
			int nReserved,
			IntPtr hwnd,
			IntPtr lprc
			);

		[DllImport("user32.dll")]
		static extern int AppendMenu(
			IntPtr MenuHandle,
			int Props,
			IntPtr SubMenu,
			string text
			);
		[DllImport("user32.dll")]
		static extern int AppendMenu(
			IntPtr MenuHandle,
			int Props,
			int FlagsW,
			string text
			);

		[DllImport("user32.dll")]
		private static extern IntPtr CreatePopupMenu();

		[DllImport("user32")]
		private static extern int DestroyMenu(IntPtr hMenu);

		[DllImport("user32.dll")]
		public static extern IntPtr GetActiveWindow();

		private IntPtr cMenu = IntPtr.Zero;
		/// <summary>
		/// Holds menus created by MakeSubmenu so that DestroyMenu can destroy them together with
		/// this menu.
		/// </summary>
		private List<OBRAVOPopupMenu> cSubMenus = new List<OBRAVOPopupMenu>();

		public OBRAVOPopupMenu()
		{
			cMenu = CreatePopupMenu();
		}

		public OBRAVOPopupMenu(string[] pItems)
		{
			cMenu = CreatePopupMenu();
			// Items equal to "-" become separators and use no id, so {"Copy","-","Paste"} gives
			// Copy=1 and Paste=2, while the appended Cancel has id 0, the same result as
			// dismissing the menu.
			int counter = 1;
			foreach (string item in pItems)
			{
				if (item == "-")
				{
					OBRAVOPopupMenu.AppendMenu(cMenu, OBRAVOPopupMenu.MF_SEPERATOR, 0, item);
					continue;
				}
				OBRAVOPopupMenu.AppendMenu(cMenu, 0, counter++, item);
			}
			OBRAVOPopupMenu.AppendMenu(cMenu, OBRAVOPopupMenu.MF_SEPERATOR, 0, "-");
			OBRAVOPopupMenu.AppendMenu(cMenu, 0, 0, "&Cancel");
		}

		~OBRAVOPopupMenu()
		{
			// DestroyMenu zeroes the handle, so a menu that was already destroyed explicitly is
			// not destroyed a second time here.
			DestroyMenu();
		}

		public OBRAVOPopupMenu MakeSubmenu()
		{
			// The new submenu is not attached here; the caller must pass it to AppendPopupMenu.
			OBRAVOPopupMenu secondMenu = new OBRAVOPopupMenu();
			cSubMenus.Add(secondMenu);
			return secondMenu;
		}

		public void AppendString(int pIndex, string pText)
		{
			OBRAVOPopupMenu.AppendMenu(cMenu, 0, pIndex, pText);
		}

		public void AppendString(int pIndex, string pText, bool pEnabled)
		{
			int flag = 0;
			if (!pEnabled)
				flag = OBRAVOPopupMenu.MF_GRAYED;
			OBRAVOPopupMenu.AppendMenu(cMenu, flag, pIndex, pText);
		}

		public void AppendSeparator()
		{
			OBRAVOPopupMenu.AppendMenu(cMenu, OBRAVOPopupMenu.MF_SEPERATOR, 0, "-");
		}

		public void AppendPopupMenu(OBRAVOPopupMenu pMenu, string pText)
		{
			// With MF_POPUP, AppendMenu takes the submenu handle in the id slot, which is why the
			// IntPtr overload exists.
			OBRAVOPopupMenu.AppendMenu(cMenu, OBRAVOPopupMenu.MF_POPUP, pMenu.cMenu, pText);
		}

		public int TrackPopupMenu(Control pParent)
		{
			Point p = Cursor.Position;
			return TrackPopupMenu(p, pParent, false);
		}
		public int TrackPopupMenu(Control pParent, bool pDestroyMenuWhenDone)
		{
			Point p = Cursor.Position;
			return TrackPopupMenu(p, pParent, pDestroyMenuWhenDone);
		}
		public int TrackPopupMenu(Point pLocation, Control pParent)
		{
			return TrackPopupMenu(pLocation, pParent, false);
		}
		public int TrackPopupMenu(Point pLocation, Control pParent, bool pDestroyMenuWhenDone)
		{
			gMenuVisible = true;
			int lMID = 0;
			try
			{
				// The result stays 0 if the native call throws, because the exception is
				// swallowed.
				lMID = OBRAVOPopupMenu.TrackPopupMenu(cMenu, OBRAVOPopupMenu.TPM_RETURNCMD, pLocation.X, pLocation.Y, 0, pParent.Handle, IntPtr.Zero);
			}
			catch
			{
			}
			gMenuVisible = false;
			if (pDestroyMenuWhenDone)
			{
				DestroyMenu();
			}
			return lMID;
		}


		public void DestroyMenu()
		{
			// Submenus are released before this menu's own handle.
			foreach (OBRAVOPopupMenu popper in cSubMenus)
			{
				popper.DestroyMenu();
			}

			// Destroy the popup menu.
			if (cMenu != IntPtr.Zero)
			{
				OBRAVOPopupMenu.DestroyMenu(cMenu);
				cMenu = IntPtr.Zero;
			}
		}

		public static int ShowPopupMenu(Control pParent, params string[] pItems)
		{
			OBRAVOPopupMenu menu = new OBRAVOPopupMenu(pItems);
			return (menu.TrackPopupMenu(pParent, true));
		}

		public static int ShowPopupMenu(params string[] pItems)
		{
			OBRAVOPopupMenu menu = new OBRAVOPopupMenu(pItems);
			gMenuVisible = true;
			int lMID = 0;
			try
			{
				Point p = Cursor.Position;
				// The owner window here is the active window rather than a control.
				lMID = OBRAVOPopupMenu.TrackPopupMenu(menu.cMenu, OBRAVOPopupMenu.TPM_RETURNCMD, p.X, p.Y, 0, OBRAVOPopupMenu.GetActiveWindow(), IntPtr.Zero);
			}
			catch
			{
			}
			gMenuVisible = false;
			menu.DestroyMenu();
			return lMID;
		}

	}
}
