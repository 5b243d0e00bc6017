/*
 * Tests the tab bar alone: a shown form hosts it, three tabs are added, and each EditSelect and
 * EditClose is logged with SelectIndex at that moment.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class EditBarTests
{
    static EditBar.EditBar Bar(List<string> events)
    {
        EditBar.EditBar bar = new EditBar.EditBar();
        Form form = new Form();
        form.Controls.Add(bar);
        form.Show();
        bar.EditSelect += delegate { events.Add("select " + bar.SelectIndex); };
        bar.EditClose += delegate { events.Add("close " + bar.SelectIndex); };
        bar.Add("one");
        bar.Add("a long tab name");
        bar.Add("three");
        return bar;
    }

    static void Click(EditBar.EditBar bar, int index)
    {
        TestData.Click(bar.toolStrip, bar.toolStrip.Items[index]);
    }

    [Fact]
    public void AddMakesThreeItemsATabAndSelectsIt()
    {
        List<string> events = new List<string>();
        EditBar.EditBar bar = Bar(events);
        ToolStripItemCollection items = bar.toolStrip.Items;
        // Each tab is a name button, an image close button and a separator, all tagged with the
        // tab index. A long name shows eight characters plus .. with the full name as tooltip, and
        // only the selected tab is light sky blue.
        Assert.Equal(9, items.Count);
        Assert.Equal(new[] { "select 0", "select 1", "select 2" }, events);
        Assert.Equal("a long t..", items[3].Text);
        Assert.Equal("a long tab name", items[3].ToolTipText);
        Assert.Equal(ToolStripItemDisplayStyle.Image, items[4].DisplayStyle);
        Assert.IsType<ToolStripSeparator>(items[5]);
        Assert.Equal(new object[] { 2, 2, Color.LightSkyBlue, SystemColors.Control }, new object[] { items[6].Tag, bar.SelectIndex, items[6].BackColor, items[0].BackColor });

        // Clicking any of a tab's items, here tab 1's separator, selects that tab.
        Click(bar, 5);
        Assert.Equal("select 1", events[3]);
        Click(bar, 0);
        Assert.Equal(0, bar.SelectIndex);
        Assert.Equal("select 0", events[4]);
        // Change marks the tab once however often it is called, NoChange clears the mark, and a
        // rename is shortened like a new name and drops the mark.
        bar.Change();
        bar.Change();
        Assert.Equal("one*", items[0].Text);
        bar.NoChange();
        Assert.Equal("one", items[0].Text);
        bar.Change();
        bar.ChangenName("renamed file");
        Assert.Equal("renamed ..", items[0].Text);
    }

    [Fact]
    public void ACloseClickRemovesTheTabOnlyWhenAllowed()
    {
        List<string> events = new List<string>();
        EditBar.EditBar bar = Bar(events);
        ToolStripItemCollection items = bar.toolStrip.Items;
        // Without AllowClose the click still raises EditClose for tab 1, then reselects tab 2 and
        // keeps all nine items.
        Click(bar, 4);
        Assert.Equal(new[] { "close 1", "select 2" }, events.GetRange(3, 2));
        Assert.Equal(2, bar.SelectIndex);
        Assert.Equal(9, items.Count);

        bar.AllowClose = true;
        // When closing is allowed, later tabs move down and are retagged, and the first tab
        // becomes selected.
        Click(bar, 4);
        Assert.Equal(new[] { "close 1", "select 0" }, events.GetRange(5, 2));
        Assert.Equal(new object[] { "one", "three", 1, 1, 1 }, new object[] { items[0].Text, items[3].Text, items[3].Tag, items[4].Tag, items[5].Tag });
        Assert.Equal(Color.LightSkyBlue, items[0].BackColor);

        Click(bar, 1);
        Assert.Equal(new[] { "close 0", "select 0" }, events.GetRange(7, 2));
        Assert.Equal(3, items.Count);
        Assert.Equal("three", items[0].Text);
        Assert.Equal(0, items[0].Tag);
    }
}
