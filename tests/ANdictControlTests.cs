/*
 * Each test writes two small dictionaries, a dictconf.txt and an empty notebook under
 * TestData.Base, then builds a fresh panel that reads them. It finds the panel's child controls by
 * name and feeds words through the word box as if Enter were pressed. The checks read the
 * definition box, the suggestion list, the history buttons and the notebook file that Add writes.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

public class ANdictControlTests
{
    /// <summary>
    /// Searches nested children too; if no control has the name, [0] throws, so a renamed control
    /// fails here.
    /// </summary>
    static T Child<T>(Control control, string name) where T : Control
    {
        return (T)control.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// 在测试程序旁写两部词典、dictconf.txt 和默认生词本，再建面板。
    /// </summary>
    static ANdictControl.ANdictControl Panel()
    {
        string dicts = TestData.NewFolder("dicts");
        TestData.WriteDict(dicts, "first", "apple", "banana", "cherry");
        TestData.WriteDict(dicts, "second", "kiwi", "lemon");
        File.WriteAllText(Path.Combine(TestData.NewFolder("redicts"), "words.redict"), "<redict></redict>");
        // The first line is expected to pick the dictionary shown in dictBox, and the second the
        // notebook that Add writes to.
        File.WriteAllLines(Path.Combine(TestData.Base, "dictconf.txt"), new[] { "first.dict", "words.redict" });
        return new ANdictControl.ANdictControl();
    }

    static void Enter(ANdictControl.ANdictControl panel, string word)
    {
        TextBox box = Child<TextBox>(panel, "wordBox");
        box.Text = word;
        // OnKeyDown is protected, so reflection calls it to act as a pressed Enter without focus
        // or a message loop.
        typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
    }

    [Fact]
    public void ALookupShowsTheDefinitionAndSuggestions()
    {
        ANdictControl.ANdictControl panel = Panel();
        Assert.Equal("first.dict", Child<ComboBox>(panel, "dictBox").SelectedItem);
        Enter(panel, "banana");
        Assert.Equal("释义:banana", Child<TextBox>(panel, "definitionBox").Text);
        ListBox suggestions = Child<ListBox>(panel, "suggestList");
        // Three words still give 60 suggestions, running on from the match and wrapping: after
        // banana come cherry, then apple.
        Assert.Equal(60, suggestions.Items.Count);
        Assert.Equal(new object[] { "cherry", "apple" }, new[] { suggestions.Items[0], suggestions.Items[1] });
        suggestions.SelectedIndex = 1;
        Assert.Equal("apple", Child<TextBox>(panel, "wordBox").Text);
        Assert.Equal("释义:apple", Child<TextBox>(panel, "definitionBox").Text);

        // A blank entry keeps the last definition, while the list is expected to start at banana.
        Enter(panel, "   ");
        Assert.Equal("释义:apple", Child<TextBox>(panel, "definitionBox").Text);
        Assert.Equal("banana", suggestions.Items[0]);
    }

    [Fact]
    public void BackAndForwardWalkTheHistory()
    {
        ANdictControl.ANdictControl panel = Panel();
        Enter(panel, "apple");
        Enter(panel, "cherry");
        Button back = Child<Button>(panel, "backButton");
        Button forward = Child<Button>(panel, "forwardButton");
        // The second Back has nothing before apple and stays there; Forward past cherry does
        // nothing, so the last Back lands on apple.
        back.PerformClick();
        Assert.Equal("释义:apple", Child<TextBox>(panel, "definitionBox").Text);
        back.PerformClick();
        Assert.Equal("apple", Child<TextBox>(panel, "wordBox").Text);
        forward.PerformClick();
        Assert.Equal("cherry", Child<TextBox>(panel, "wordBox").Text);
        forward.PerformClick();
        back.PerformClick();
        Assert.Equal("释义:apple", Child<TextBox>(panel, "definitionBox").Text);
    }

    [Fact]
    public void SwitchingDictionaryLooksUpInTheOtherOne()
    {
        ANdictControl.ANdictControl panel = Panel();
        Child<ComboBox>(panel, "dictBox").SelectedItem = "second.dict";
        Enter(panel, "lemon");
        Assert.Equal("释义:lemon", Child<TextBox>(panel, "definitionBox").Text);
        Enter(panel, "apple");
        Assert.Equal("找不到这个词", Child<TextBox>(panel, "definitionBox").Text);
    }

    [Fact]
    public void AddPutsTheShownWordWithAScheduleInTheDefaultNotebook()
    {
        ANdictControl.ANdictControl panel = Panel();
        Enter(panel, "cherry");
        // The notebook gets the word, its definition and an info due tomorrow, as a new schedule
        // gives.
        Child<Button>(panel, "addButton").PerformClick();
        Assert.Equal("添加完成", Child<Label>(panel, "messageLabel").Text);
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(TestData.Base, "redicts", "words.redict"));
        Assert.Equal("cherry", doc.GetElementsByTagName("word")[0].InnerText);
        Assert.Equal("释义:cherry", doc.GetElementsByTagName("explain")[0].InnerText);
        Assert.Equal(System.DateTime.Today.AddDays(1), AllNoteClass.unithandle.separate(doc.GetElementsByTagName("info")[0].InnerText).reviewdate);
    }
}
