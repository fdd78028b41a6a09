/*
 * Builds a popup menu as a list of text/index items and shows it modally. A one-pixel borderless
 * form opens a WinForms ContextMenu at its own origin and returns the index stored on the clicked
 * item. Cancel, or dismissing the menu, yields 0, so callers read 0 as no choice. TrackPopupMenu
 * sets the static gMenuVisible flag while the menu is up and logs any exception. If asked, it then
 * clears the items through DestroyMenu. Submenus made with MakeSubmenu are cleared along with the
 * parent and are attached with AppendPopupMenu or InsertPopupMenu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace LanlaNex
{
  public class PPLPopupMenu
  {
    /// <summary>
    /// Items are kept in display order, and an item whose text is "-" is drawn as a separator by
    /// the WinForms menu.
    /// </summary>
    public List<OBRAVOPopupMenu.OBRAVOMenuItem> cMenu = new List<OBRAVOPopupMenu.OBRAVOMenuItem>();
    /// <summary>
    /// Only submenus created by MakeSubmenu are listed here, so only those are reached by
    /// DestroyMenu.
    /// </summary>
    private List<OBRAVOPopupMenu> cSubMenus = new List<OBRAVOPopupMenu>();
    public static bool gMenuVisible;

    public PPLPopupMenu()
    {
    }

    public PPLPopupMenu(string[] pItems)
    {
      // Non-separator items are numbered from 1, skipping separators: {"Open","-","Save"} gives
      // Open=1 and Save=2. A separator and "&Cancel" with index 0 are then appended, so choosing
      // Cancel returns 0.
      int pIndex = 1;
      foreach (string str in pItems)
      {
        if (str == "-")
          this.cMenu.Add(new OBRAVOPopupMenu.OBRAVOMenuItem(str, 0));
        else
        {
          this.cMenu.Add(new OBRAVOPopupMenu.OBRAVOMenuItem(str, pIndex));
          ++pIndex;
        }
      }
      this.cMenu.Add(new OBRAVOPopupMenu.OBRAVOMenuItem("-", 0));
      this.cMenu.Add(new OBRAVOPopupMenu.OBRAVOMenuItem("&Cancel", 0));
    }

    public OBRAVOPopupMenu MakeSubmenu()
    {
      OBRAVOPopupMenu obravoPopupMenu = new OBRAVOPopupMenu();
      this.cSubMenus.Add(obravoPopupMenu);
      return obravoPopupMenu;
    }

    public void AppendString(int pIndex, string pText)
    {
      this.cMenu.Add(new OBRAVOPopupMenu.OBRAVOMenuItem(pText, pIndex));
    }

    public void InsertString(int pPosition, int pIndex, string pText)
    {
      // pPosition is a list position, not the returned index, and List.Insert throws if it is past
      // the item count.
      this.cMenu.Insert(pPosition, new OBRAVOPopupMenu.OBRAVOMenuItem(pText, pIndex));
    }

    public void AppendString(int pIndex, string pText, bool pEnabled)
    {
      OBRAVOPopupMenu.OBRAVOMenuItem obravoMenuItem = new OBRAVOPopupMenu.OBRAVOMenuItem(pText, pIndex);
      obravoMenuItem.cEnabled = pEnabled;
      this.cMenu.Add(obravoMenuItem);
    }

    public void AppendSeparator()
    {
      this.cMenu.Add(new OBRAVOPopupMenu.OBRAVOMenuItem("-", 0));
    }

    public void InsertSeparator(int pPosition)
    {
      this.cMenu.Insert(pPosition, new OBRAVOPopupMenu.OBRAVOMenuItem("-", 0));
    }

    public void AppendPopupMenu(OBRAVOPopupMenu pMenu, string pText)
    {
      // The header item carries index 0, and the values returned come from the submenu's own
      // items.
      OBRAVOPopupMenu.OBRAVOMenuItem obravoMenuItem = new OBRAVOPopupMenu.OBRAVOMenuItem(pText, 0);
      obravoMenuItem.cSubMenu = pMenu;
      this.cMenu.Add(obravoMenuItem);
    }

    public void InsertPopupMenu(OBRAVOPopupMenu pMenu, int pPosition, string pText)
    {
      OBRAVOPopupMenu.OBRAVOMenuItem obravoMenuItem = new OBRAVOPopupMenu.OBRAVOMenuItem(pText, 0);
      obravoMenuItem.cSubMenu = pMenu;
      this.cMenu.Insert(pPosition, obravoMenuItem);
    }

    public int TrackPopupMenu(Control pParent)
    {
      Point cursorPosition = Cursor.Position;
      return this.TrackPopupMenu(cursorPosition, pParent, false);
    }

    public int TrackPopupMenu(Control pParent, bool pDestroyMenuWhenDone)
    {
      Point cursorPosition = Cursor.Position;
      return this.TrackPopupMenu(cursorPosition, pParent, pDestroyMenuWhenDone);
    }

    public int TrackPopupMenu(Point pLocation, Control pParent)
    {
      return this.TrackPopupMenu(pLocation, pParent, false);
    }

    public int TrackPopupMenu(Point pLocation, Control pParent, bool pDestroyMenuWhenDone)
    {
      // This static flag is shared by every menu and is true only while one is being tracked.
      OBRAVOPopupMenu.gMenuVisible = true;
      int num = 0;
      try
      {
        using (OBRAVOPopupMenu.MenuForm menuForm = new OBRAVOPopupMenu.MenuForm(this))
        {
          menuForm.Location = pLocation;
          // ShowDialog blocks until MenuForm closes itself after a click or a collapse.
          menuForm.ShowDialog();
          num = menuForm.cSelectedItem;
        }
      }
      catch (Exception ex)
      {
        // After an exception num stays 0, so the caller sees no selection.
        OBRAVOMain.LogException(ex);
      }
      OBRAVOPopupMenu.gMenuVisible = false;
      if (pDestroyMenuWhenDone)
        this.DestroyMenu();
      return num;
    }

    public void DestroyMenu()
    {
      this.cMenu.Clear();
      foreach (OBRAVOPopupMenu cSubMenu in this.cSubMenus)
        cSubMenu.DestroyMenu();
    }

    public class MenuForm : Form
    {
      public int cSelectedItem;
      private ContextMenu cm = new ContextMenu();
      private Timer collapseTimer;

      public MenuForm(OBRAVOPopupMenu pMenu)
      {
        this.AutoSize = false;
        // The 1x1 borderless, topmost form without a taskbar button only anchors the context menu.
        this.Size = new Size(1, 1);
        this.FormBorderStyle = FormBorderStyle.None;
        this.ControlBox = false;
        this.TopMost = true;
        this.ShowInTaskbar = false;
        this.Text = string.Empty;
        this.StartPosition = FormStartPosition.Manual;
        this.ContextMenu = this.cm;
        this.cm.Collapse += new EventHandler(this.Cm_Collapse);
        foreach (OBRAVOPopupMenu.OBRAVOMenuItem cMenu in pMenu.cMenu)
        {
          MenuItem pMi = this.cm.MenuItems.Add(cMenu.cText);
          // The Tag holds the index that Mi_Click hands back as the result.
          pMi.Tag = (object) cMenu.cIndex;
          pMi.Enabled = cMenu.cEnabled;
          pMi.Click += new EventHandler(this.Mi_Click);
          if (cMenu.cSubMenu != null)
            this.AddSubMenu(pMi, cMenu.cSubMenu);
        }
        this.Load += new EventHandler(this.MenuParent_Load);
      }

      private void AddSubMenu(MenuItem pMi, OBRAVOPopupMenu pMenu)
      {
        foreach (OBRAVOPopupMenu.OBRAVOMenuItem cMenu in pMenu.cMenu)
        {
          MenuItem menuItem = pMi.MenuItems.Add(cMenu.cText);
          menuItem.Tag = (object) cMenu.cIndex;
          menuItem.Enabled = cMenu.cEnabled;
          menuItem.Click += new EventHandler(this.Mi_Click);
          if (cMenu.cSubMenu != null)
            this.AddSubMenu(menuItem, cMenu.cSubMenu);
        }
      }

      private void Cm_Collapse(object sender, EventArgs e)
      {
        // Closing with 0 is delayed by 100 ms rather than done at once. This leaves time for a
        // Click that follows the collapse to record its index and stop this timer first.
        this.collapseTimer = new Timer();
        this.collapseTimer.Interval = 100;
        this.collapseTimer.Tick += new EventHandler(this.CollapseTimer_Tick);
        this.collapseTimer.Enabled = true;
        this.collapseTimer.Start();
      }

      private void CollapseTimer_Tick(object sender, EventArgs e)
      {
        this.collapseTimer.Stop();
        this.collapseTimer.Enabled = false;
        this.collapseTimer = (Timer) null;
        // This runs only if no click stopped the timer, so dismissing the menu gives 0.
        this.cSelectedItem = 0;
        this.Close();
      }

      private void MenuParent_Load(object sender, EventArgs e)
      {
        // The menu opens during Load at the form's top-left corner, which TrackPopupMenu placed at
        // pLocation.
        this.cm.Show((Control) this, new Point(0, 0));
      }

      private void Mi_Click(object sender, EventArgs e)
      {
        // This stops the pending collapse timer so it cannot overwrite the selection with 0. Mono
        // raises Click before Collapse, so the timer may not exist yet.
        if (this.collapseTimer != null)
        {
          this.collapseTimer.Enabled = false;
          this.collapseTimer.Stop();
          this.collapseTimer = (Timer) null;
        }
        MenuItem menuItem = sender as MenuItem;
        // Items without an int Tag leave cSelectedItem unchanged.
        if (menuItem != null && menuItem.Tag is int)
        {
          this.cSelectedItem = (int) menuItem.Tag;
          menuItem.Parent.Tag = (object) 0;
        }
        this.Close();
      }
    }

    /// <summary>
    /// Each item is enabled by default, and cSubMenu stays null for ordinary entries.
    /// </summary>
    public class OBRAVOMenuItem
    {
      public int cIndex;
      public string cText = string.Empty;
      public bool cEnabled = true;
      public OBRAVOPopupMenu cSubMenu;

      public OBRAVOMenuItem(string pText, int pIndex)
      {
        this.cText = pText;
        this.cIndex = pIndex;
      }
    }
  }
}
