/*
 * Tests drive the speech classes against a real RichTextBox or WebBrowser, pumping Windows Forms
 * messages so asynchronous speech events arrive on the test thread. Each Word event records the
 * box's current selection start and selected text, so the recorded list shows which word was
 * selected whenever a word is spoken. Stop tests record the count at stop, pump a little longer,
 * and require that no further events have arrived.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

public class SpeechTests
{
    /// <summary>
    /// 停止后再处理一会儿消息，确认不再有事件。
    /// </summary>
    static void Settle()
    {
        // About twenty rounds of message processing with 5 ms sleeps, so events queued before stop
        // still get the chance to arrive.
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
    }

    static RichTextBox Box(string text, List<string> spoken, speech.speechdevelop sp)
    {
        Form form = new Form();
        RichTextBox box = new RichTextBox();
        form.Controls.Add(box);
        // The form is shown so that the box has a window handle before any text is selected or
        // spoken.
        form.Show();
        box.Text = text;
        // The handler reads the selection when Word fires, so each entry looks like "4:two", the
        // start offset followed by the selected word.
        sp.Word += delegate { spoken.Add(box.SelectionStart + ":" + box.SelectedText); };
        return box;
    }

    [Fact]
    public void ReadFromTheCaretSelectsEachWordToTheEnd()
    {
        List<string> spoken = new List<string>();
        speech.speechdevelop sp = new speech.speechdevelop();
        RichTextBox box = Box("one two three four", spoken, sp);
        // Placing the caret at offset 4 without a selection means reading starts at "two" and
        // skips "one".
        box.Select(4, 0);
        bool ended = false;
        sp.EndStream += delegate { ended = true; };
        sp.read(box);
        TestData.Pump(() => ended);
        Assert.Equal(new[] { "4:two", "8:three", "14:four" }, spoken);
    }

    [Fact]
    public void ReadcycleRepeatsTheSelectionUntilStop()
    {
        List<string> spoken = new List<string>();
        speech.speechdevelop sp = new speech.speechdevelop();
        RichTextBox box = Box("one two three four", spoken, sp);
        sp.cycle = true;
        // Offsets 4 to 13 cover "two three", the only words expected in the cycle.
        box.Select(4, 9);
        sp.readcycle(box);
        TestData.Pump(() => spoken.Count >= 5);
        sp.stop();
        int count = spoken.Count;
        Settle();
        Assert.Equal(count, spoken.Count);
        Assert.Equal(new[] { "4:two", "8:three", "4:two", "8:three", "4:two" }, spoken.GetRange(0, 5));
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
        // With cycle set, the first recite still ends after one pass over "one two" and raises
        // reciteend exactly once.
        TestData.Pump(() => ends == 1);
        Assert.Equal(new[] { "0:one", "4:two" }, spoken);
        sp.recite(box);
        TestData.Pump(() => spoken.Count >= 3);
        // Stopping during the second recite must keep its pass from raising another reciteend.
        sp.stop();
        int count = spoken.Count;
        Settle();
        Assert.Equal(1, ends);
        Assert.Equal(count, spoken.Count);
    }

    [Fact]
    public void AfterStopTheHtmlVersionReportsNoReciteEnd()
    {
        speech.htmlspeech sp = new speech.htmlspeech();
        int ends = 0;
        bool ended = false;
        sp.reciteend += delegate { ends++; };
        sp.EndStream += delegate { ended = true; };
        // Mono 的 WebBrowser 没有文档：背诵在选择页面文字时抛出，此时已处于背诵状态。
        Assert.Throws<System.NullReferenceException>(() => sp.recite(new WebBrowser()));
        sp.stop();
        // Queues an empty asynchronous utterance so that an EndStream event arrives after stop,
        // showing that it produces no reciteend.
        sp.Speak("", SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
        TestData.Pump(() => ended);
        Assert.True(ended);
        Assert.Equal(0, ends);
    }
}
