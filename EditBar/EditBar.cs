/*
 * Manages a row of editor tabs on a tool strip, each tab stored as three consecutive items: a text
 * label, an image-only close button and a separator, all tagged with the tab's index. Add appends
 * a tab and selects it. A click on a label selects that tab, while a click on a close button asks
 * the EditClose handler, which answers through AllowClose, then removes the tab's three items and
 * renumbers the tags. Change, NoChange and ChangenName edit the label of the tab at SelectIndex.
 * Selection changes are reported through EditSelect, so handlers for both events must be attached
 * before tabs are added or clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace EditBar
{
    public partial class EditBar : UserControl
    {
        /// <summary>
        /// Index of the last tab, which is the tab count minus one; -1 when the strip is empty.
        /// </summary>
        int Index;
        /// <summary>
        /// Selected tab; its label sits at item SelectIndex * 3.
        /// </summary>
        public int SelectIndex;
        public delegate void DailiSel();
        public event DailiSel EditSelect;
        public delegate void DailiClo();
        public event DailiClo EditClose;
        /// <summary>
        /// Written by the EditClose handler to accept or refuse closing.
        /// </summary>
        public bool AllowClose;

        public EditBar()
        {
            InitializeComponent();
            Index = -1;
            this.AllowClose = false;
        }

      /// <summary>
      /// Removes the marker added by Change: if the label contains "*", its last character is
      /// dropped.
      /// </summary>
      public void NoChange()
      {
          int x = toolStrip.Items[SelectIndex * 3].Text.IndexOf("*");
          if (x!=-1)
          {
              toolStrip.Items[SelectIndex * 3].Text = toolStrip.Items[SelectIndex * 3].Text.Substring(0, toolStrip.Items[SelectIndex * 3].Text.Length - 1);
          }
      }
      /// <summary>
      /// Appends "*" to the selected label unless one is already present, so repeated calls add
      /// only one.
      /// </summary>
      public void Change()
      {
          if (toolStrip.Items[SelectIndex * 3].Text.IndexOf("*") == -1)
          {
              toolStrip.Items[SelectIndex * 3].Text = toolStrip.Items[SelectIndex * 3].Text+"*";
          }
      }

        /// <summary>
        /// Replaces the selected label's text; names longer than 8 characters become the first 8
        /// plus "..", e.g. "report_final" shows as "report_f..", and the full name becomes the
        /// tooltip.
        /// </summary>
        public void ChangenName(string name)
        {
            if (toolStrip.Items[SelectIndex * 3].Text.IndexOf("*") != -1)
            {
                if (name.Length > 8)
                {
                    toolStrip.Items[SelectIndex * 3].Text = name.Substring(0, 8) + "..";
                    toolStrip.Items[SelectIndex * 3].ToolTipText = name;
                }
                else
                {
                    toolStrip.Items[SelectIndex * 3].Text = name;
                }
            }
            else
            {
                if (name.Length > 8)
                {
                    toolStrip.Items[SelectIndex * 3].Text = name.Substring(0, 8) + "..";
                    toolStrip.Items[SelectIndex * 3].ToolTipText = name;
                }
                else
                {
                    toolStrip.Items[SelectIndex * 3].Text = name;
                }
            }
        }

        /// <summary>
        /// Appends label, close button and separator at items Index*3 to Index*3+2; e.g. with two
        /// tabs, Index becomes 2 and the new items land at 6, 7 and 8. The new tab is highlighted,
        /// selected and announced.
        /// </summary>
        public void Add(string name)
        {
            ClearBackcolor();
            this.Index++;
            if (name.Length > 8)
            {
                this.toolStrip.Items.Add(name.Substring(0, 8) + "..");
                this.toolStrip.Items[toolStrip.Items.Count - 1].ToolTipText = name;
            }
            else
            {
                this.toolStrip.Items.Add(name);
            }
            this.toolStrip.Items[toolStrip.Items.Count - 1].Size = new Size(100, 22);
            this.toolStrip.Items[toolStrip.Items.Count - 1].Tag = this.Index;
            this.toolStrip.Items[toolStrip.Items.Count - 1].BackColor = Color.LightSkyBlue;
            ToolStripItem btn = this.toolStrip.Items.Add("关闭"+name);
            btn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStrip.Items[toolStrip.Items.Count - 1].Tag = this.Index;
            this.toolStrip.Items[toolStrip.Items.Count - 1].BackColor = Color.LightSkyBlue;
            // The image is loaded from pic/close.png under the application folder for each added
            // tab.
            this.toolStrip.Items[toolStrip.Items.Count - 1].Image = Image.FromFile(Application.StartupPath + "/pic/close.png");

            ToolStripItem toolsep = new ToolStripSeparator();
            toolsep.Tag = this.Index;
            this.toolStrip.Items.AddRange(new ToolStripItem[] { toolsep });
            toolsep.Size = new System.Drawing.Size(6, 25);
            this.SelectIndex = this.Index;
            EditSelect();
        }

        private void toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only close buttons use image-only display, which separates close clicks from label
            // clicks.
            if (e.ClickedItem.DisplayStyle == ToolStripItemDisplayStyle.Image)
            {
                int selected = this.SelectIndex;
                this.SelectIndex = (int)e.ClickedItem.Tag;
                // SelectIndex is set first so the handler knows which tab is closing. The handler
                // decides by setting AllowClose before it returns; if it declines, the tab that
                // was selected is selected again.
                this.EditClose();
                if (this.AllowClose)
                {
                    ClearBackcolor();
                    // Each RemoveAt shifts later items down, so three removals at the same
                    // position delete the label, button and separator.
                    this.toolStrip.Items.RemoveAt((int)e.ClickedItem.Tag * 3);
                    this.toolStrip.Items.RemoveAt((int)e.ClickedItem.Tag * 3);
                    this.toolStrip.Items.RemoveAt((int)e.ClickedItem.Tag * 3);
                    this.Index--;
                    // Renumbers the remaining tabs so each tag again equals item position / 3.
                    for (int i = 0; i < Index + 1; i++)
                    {
                        this.toolStrip.Items[i * 3].Tag = i;
                        this.toolStrip.Items[i * 3 + 1].Tag = i;
                        this.toolStrip.Items[i * 3 + 2].Tag = i;
                    }
                    // When the last tab closes, nothing is selected and EditSelect is not raised.
                    if (Index != -1)
                    {
                        // The clicked button is no longer in the strip, so its Tag still holds the
                        // closed tab's old index t; selection moves to tab t-1, or to the new tab
                        // 0 when t was 0. Closing tab 1 of three selects tab 0; closing tab 0 of
                        // two selects the former tab 1, now 0.
                        if (((int)e.ClickedItem.Tag - 1) >= 0)
                        {
                            this.toolStrip.Items[((int)e.ClickedItem.Tag ) * 3 - 3].BackColor = Color.LightSkyBlue;
                            this.toolStrip.Items[((int)e.ClickedItem.Tag ) * 3 - 2].BackColor = Color.LightSkyBlue;
                            this.SelectIndex = (int)e.ClickedItem.Tag - 1;
                            EditSelect();
                        }
                        else
                        {
                            this.toolStrip.Items[(int)e.ClickedItem.Tag * 3].BackColor = Color.LightSkyBlue;
                            this.toolStrip.Items[(int)e.ClickedItem.Tag * 3 + 1].BackColor = Color.LightSkyBlue;
                            this.SelectIndex = (int)e.ClickedItem.Tag;
                            EditSelect();
                        }
                    }
                }
                else
                {
                    // Closing refused: the previous selection is restored and announced again.
                    this.SelectIndex = selected;
                    EditSelect();
                }
            }
            else
            {
                ClearBackcolor();
                e.ClickedItem.BackColor = Color.LightSkyBlue;
                // Highlights the clicked tab's close button and separator along with its label.
                this.toolStrip.Items[(int)e.ClickedItem.Tag * 3 + 1].BackColor = Color.LightSkyBlue;
                this.toolStrip.Items[(int)e.ClickedItem.Tag * 3 + 2].BackColor = Color.LightSkyBlue;
                this.SelectIndex = (int)e.ClickedItem.Tag;
                EditSelect();
            }
        }

        /// <summary>
        /// Resets every item, separators included, to the default control color.
        /// </summary>
        public void ClearBackcolor()
        {
            for (int i = 0; i < this.toolStrip.Items.Count; i++)
            {
                this.toolStrip.Items[i].BackColor = SystemColors.Control;
            }

        }

        /// <summary>
        /// Adds a tab with a fixed name through the normal Add path.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Add("asdf");
        }
    }
}
