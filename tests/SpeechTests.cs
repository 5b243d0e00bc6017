using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

public class SpeechTests
{
    /// <summary>
    /// 处理消息，直到条件成立或超时。
    /// </summary>
    public static void Pump(System.Func<bool> done)
    {
        System.DateTime end = System.DateTime.Now.AddSeconds(10);
        while (!done() && System.DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(2);
        }
    }

    static RichTextBox Box(string text, List<string> spoken, speech.speechdevelop sp)
    {
        Form form = new Form();
        RichTextBox box = new RichTextBox();
        form.Controls.Add(box);
        form.Show();
        box.Text = text;
        sp.Word += delegate { spoken.Add(box.SelectionStart + ":" + box.SelectedText); };
        return box;
    }

    [Fact]
    public void ReadFromTheCaretSelectsEachWordToTheEnd()
    {
        List<string> spoken = new List<string>();
        speech.speechdevelop sp = new speech.speechdevelop();
        RichTextBox box = Box("one two three four", spoken, sp);
        box.Select(4, 0);
        bool ended = false;
        sp.EndStream += delegate { ended = true; };
        sp.read(box);
        Pump(() => ended);
        Assert.Equal(new[] { "4:two", "8:three", "14:four" }, spoken);
    }

    [Fact]
    public void ReadcycleRepeatsTheSelectionUntilStop()
    {
        List<string> spoken = new List<string>();
        speech.speechdevelop sp = new speech.speechdevelop();
        RichTextBox box = Box("one two three four", spoken, sp);
        sp.cycle = true;
        box.Select(4, 9);
        sp.readcycle(box);
        Pump(() => spoken.Count == 5);
        sp.stop();
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
        Assert.Equal(new[] { "4:two", "8:three", "4:two", "8:three", "4:two" }, spoken);
    }

    [Fact]
    public void ReciteRaisesReciteendAndStopEndsIt()
    {
        List<string> spoken = new List<string>();
        speech.speechdevelop sp = new speech.speechdevelop();
        RichTextBox box = Box("one two", spoken, sp);
        int ends = 0;
        sp.reciteend += delegate { ends++; };
        sp.cycle = true;
        sp.recite(box);
        Pump(() => ends == 1);
        Assert.Equal(new[] { "0:one", "4:two" }, spoken);
        sp.recite(box);
        Pump(() => spoken.Count == 3);
        sp.stop();
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
        Assert.Equal(1, ends);
        Assert.Equal(3, spoken.Count);
    }
}
