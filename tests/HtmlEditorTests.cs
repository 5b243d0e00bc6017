/*
 * Checks the editor and speech controls in isolation. The editor's constructor string decides
 * whether a docked browser is made at all. The speech toolbar is driven item by item to see which
 * clicks reach the voice.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class HtmlEditorTests
{
    [Fact]
    public void OnlyTheComponentPasswordBuildsTheBrowser()
    {
        HtmlEditor.HtmlEditor editor = new HtmlEditor.HtmlEditor("YOUR_COMPONENT_PASSWORD");
        Assert.Same(editor._webBrowser, Assert.Single(editor.Controls.Cast<Control>()));
        Assert.Equal(DockStyle.Fill, editor._webBrowser.Dock);
        // Another string leaves the editor with no browser and no child controls.
        HtmlEditor.HtmlEditor locked = new HtmlEditor.HtmlEditor("other");
        Assert.Null(locked._webBrowser);
        Assert.Empty(locked.Controls);
    }
}

public class SpeechCtrlTests
{
    [Fact]
    public void ToolbarItemsSetTheVoiceOnlyAfterARead()
    {
        SpeechCtrl.UserControl2 control = new SpeechCtrl.UserControl2(null);
        ToolStrip strip = (ToolStrip)control.Controls[0];
        foreach (ToolStripItem item in strip.Items)
        {
            Assert.NotNull(item.Image);
        }
        ToolStripItemCollection speed = ((ToolStripDropDownButton)strip.Items[3]).DropDownItems;
        ToolStripItemCollection volume = ((ToolStripDropDownButton)strip.Items[4]).DropDownItems;
        ToolStripMenuItem loop = (ToolStripMenuItem)((ToolStripDropDownButton)strip.Items[5]).DropDownItems[0];
        // Before Items[0] is clicked sp is null, and the speed, volume, loop and Items[1] clicks
        // must leave it null without throwing.
        speed[0].PerformClick();
        volume[4].PerformClick();
        loop.PerformClick();
        strip.Items[1].PerformClick();
        Assert.Null(control.sp);

        // Reading with no editor creates the voice with null text.
        strip.Items[0].PerformClick();
        Assert.NotNull(control.sp);
        Assert.Null(control.sp.text);
        // Speed entry 0 gives Rate 4 and entry 3 gives -2; volume entry 4 gives 15 and entry 1
        // gives 75.
        speed[0].PerformClick();
        Assert.Equal(4, control.sp.Rate);
        speed[3].PerformClick();
        Assert.Equal(-2, control.sp.Rate);
        volume[4].PerformClick();
        Assert.Equal(15, control.sp.Volume);
        volume[1].PerformClick();
        Assert.Equal(75, control.sp.Volume);
        // The loop flag follows the menu check after each click, whichever way it started.
        loop.Checked = true;
        loop.PerformClick();
        Assert.Equal(loop.Checked, control.sp.cycle);
        loop.PerformClick();
        Assert.Equal(loop.Checked, control.sp.cycle);
    }

    [Fact]
    public void ItLoadsOverAnHtmlEditor()
    {
        HtmlEditor.HtmlEditor editor = new HtmlEditor.HtmlEditor("YOUR_COMPONENT_PASSWORD");
        SpeechCtrl.UserControl2 control = new SpeechCtrl.UserControl2(editor);
        // Over an editor the control is named UserControl1 and still has no voice before a read.
        Assert.Equal("UserControl1", control.Name);
        Assert.Null(control.sp);
    }
}
