/*
 * Tests the shared note classes directly: settings lines, dictionary lookup with its suggestion
 * list, history and index cache, word notebooks with their review schedule, review records beside
 * note files, and registration. Many of these work on files under TestData.Base or on static
 * members of reciteword and unithandle, so the assembly attribute below runs the tests one after
 * another. Schedule checks are relative to DateTime.Today.
 */
using System;
using System.IO;
using System.Xml;
using AllNoteClass;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ANconfigTests
{
    [Fact]
    public void SetReplacesAndMovesASettingAndGetReadsIt()
    {
        string path = Path.Combine(TestData.Base, "conftest.txt");
        File.WriteAllLines(path, new[] { "a=1", "ab=true", "c=True" });
        ANconfig config = new ANconfig(path);
        // The a=1 line is dropped and a=3 is appended at the end; ab=true stays, so keys match
        // whole, not by prefix.
        config.SetConfig("a", "3");
        Assert.Equal(new[] { "ab=true", "c=True", "a=3" }, File.ReadAllLines(path));
        Assert.Equal("3", config.GetConfig("a"));
        // A missing key reads as error; GetIsConfig is true only for lower-case true, so c=True
        // and a missing key both give false.
        Assert.Equal("error", config.GetConfig("b"));
        Assert.True(config.GetIsConfig("ab"));
        Assert.False(config.GetIsConfig("c"));
        Assert.False(config.GetIsConfig("b"));
    }
}

public class DictionaryTests
{
    static readonly string[] Words = { "apple", "Banana", "cherry", "co-op", "date", "elder", "fig", "grape", "苹果" };

    static dictionary Open(string path)
    {
        // The tests use this string for a working instance; LoadDictInfo with another string lists
        // no dictionaries. The paths are then set directly, bypassing dictconf.txt.
        dictionary d = new dictionary("3352399abc");
        d.idxpath = path + ".idx";
        d.dictpath = path + ".dict";
        return d;
    }

    [Fact]
    public void FindsEveryWordTrimsAndRetriesInLowerCase()
    {
        dictionary d = Open(TestData.WriteDict(TestData.NewFolder("dicttest"), "nine", Words));
        foreach (string word in Words)
        {
            Assert.Equal("释义:" + word, d.findword(word));
        }
        // Input is trimmed and a miss is retried in lower case, so CHERRY finds cherry; absent,
        // empty and blank words give the not-found message.
        Assert.Equal("释义:date", d.findword("  date "));
        Assert.Equal("释义:cherry", d.findword("CHERRY"));
        Assert.Equal("找不到这个词", d.findword("kiwi"));
        Assert.Equal("找不到这个词", d.findword(""));
        Assert.Equal("找不到这个词", d.findword("   "));
    }

    [Fact]
    public void SuggestionsFollowTheMatchAndWrap()
    {
        dictionary d = Open(TestData.WriteDict(TestData.NewFolder("dicttest"), "nine", Words));
        // Suggestions start after the match and wrap: fig is index 6 of nine, giving grape (7), 苹果
        // (8), apple (0), Banana (1); entry 59 is (7 + 59) mod 9 = 3, co-op.
        d.findword("fig");
        Assert.Equal(new[] { "grape", "苹果", "apple", "Banana" }, new[] { d.searchlist[0], d.searchlist[1], d.searchlist[2], d.searchlist[3] });
        Assert.Equal("co-op", d.searchlist[59]);
    }

    [Fact]
    public void WithoutADictionaryFileSaysNoneIsChosen()
    {
        dictionary d = Open(Path.Combine(TestData.Base, "missing"));
        // With no .idx or .dict at the path, the lookup reports that no dictionary is chosen and
        // fills no suggestions.
        Assert.StartsWith("词典未选择", d.findword("apple"));
        Assert.Null(d.searchlist[0]);
    }

    [Fact]
    public void TheANidxCacheIsMadeOnceAndUsed()
    {
        string path = TestData.WriteDict(TestData.NewFolder("dicttest"), "nine", Words);
        // The first lookup writes the .ANidx cache; a new instance must read it rather than
        // rewrite it, so the back-dated time survives.
        Open(path).findword("apple");
        DateTime old = new DateTime(2000, 1, 1);
        File.SetLastWriteTime(path + ".ANidx", old);
        dictionary d = Open(path);
        Assert.Equal("释义:grape", d.findword("grape"));
        Assert.Equal(old, File.GetLastWriteTime(path + ".ANidx"));
    }

    [Fact]
    public void HistoryWalksBackAndForthAndStopsAtAnEmptySlot()
    {
        dictionary d = new dictionary("3352399abc");
        d.HistoryWord("a");
        d.HistoryWord("b");
        d.HistoryWord("c");
        // Previous walks back to a and then answers null at the empty slot; next runs to c and
        // then gives null. A null answer does not move the position, so previous after it gives b.
        Assert.Equal("b", d.historyprevious());
        Assert.Equal("a", d.historyprevious());
        Assert.Null(d.historyprevious());
        Assert.Equal("b", d.historynext());
        Assert.Equal("c", d.historynext());
        Assert.Null(d.historynext());
        Assert.Equal("b", d.historyprevious());
    }

    [Fact]
    public void LoadDictInfoListsDictsAndNotebooksAndTheDefaults()
    {
        string dicts = TestData.NewFolder("dictinfo");
        TestData.WriteDict(dicts, "one", "a");
        string redicts = TestData.NewFolder("redictinfo");
        File.WriteAllText(Path.Combine(redicts, "words.redict"), "<redict></redict>");
        File.WriteAllText(Path.Combine(redicts, "other.txt"), "");
        File.WriteAllLines(Path.Combine(TestData.Base, "dictconf.txt"), new[] { "default.dict", "default.redict" });
        dictionary d = new dictionary("3352399abc");
        // Only .dict files of the first folder and .redict files of the second are listed. The
        // defaults from dictconf.txt resolve under the dicts and redicts folders of TestData.Base,
        // not under the folders passed, with the .idx named after the .dict.
        d.LoadDictInfo(dicts, redicts);
        Assert.Equal(new object[] { "one.dict" }, d.dicts.ToArray());
        Assert.Equal(new object[] { "words.redict" }, d.notebooks.ToArray());
        Assert.Equal(TestData.Base + "\\dicts\\default.idx", d.idxpath);
        Assert.Equal(TestData.Base + "\\dicts\\default.dict", d.dictpath);
        Assert.Equal(TestData.Base + "\\redicts\\default.redict", d.defaultnotepath);
        dictionary locked = new dictionary("other");
        locked.LoadDictInfo(dicts, redicts);
        Assert.Empty(locked.dicts);
    }
}

public class ReciteTests
{
    [Fact]
    public void AddLoadEnterAndWalkANotebook()
    {
        string path = Path.Combine(TestData.NewFolder("recitetest"), "book.redict");
        File.WriteAllText(path, "<redict></redict>");
        Assert.Equal("添加完成", reciteword.addredict(path, "new", "新"));
        reciteword.addredict(path, "due", "到期");
        reciteword.addredict(path, "later", "以后");
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        unithandle.unitinfo due = unithandle.separate(unithandle.infocreate());
        due.startdate = DateTime.Today.AddDays(-2);
        due.reviewdate = DateTime.Today.AddDays(-1);
        // Word 0 gets an empty info and word 1 one started two days ago and due yesterday; word 2
        // keeps its new info, due tomorrow.
        doc.GetElementsByTagName("info")[0].InnerText = "";
        doc.GetElementsByTagName("info")[1].InnerText = unithandle.combine(due);
        doc.Save(path);

        reciteword.redictpath = path;
        reciteword.reciteload();
        Assert.Equal(new object[] { "new", "due", "later" }, reciteword.alword.ToArray());
        // Only the word due yesterday is up for review, and an empty info reads as null.
        Assert.Equal(new object[] { false, true, false }, reciteword.alreview.ToArray());
        Assert.Null(reciteword.alinfo[0]);
        reciteword.alstudyidx.AddRange(new[] { 0, 1, 2 });
        reciteword.reciteenter();
        Assert.Equal(new object[] { "新", "到期", "以后" }, reciteword.ExplainReciteList.ToArray());

        doc.Load(path);
        unithandle.unitinfo moved = unithandle.separate(doc.GetElementsByTagName("info")[1].InnerText);
        Assert.Equal(2, moved.time);
        // Stage 2 counts from the start date, not from today: start (today - 2) + 4 days. The
        // empty info gets a fresh one due tomorrow.
        Assert.Equal(due.startdate.AddDays(4), moved.reviewdate);
        Assert.Equal(DateTime.Today.AddDays(1), unithandle.separate(doc.GetElementsByTagName("info")[0].InnerText).reviewdate);

        // Back from the start wraps to the last index, 2; forward then wraps to 0 and goes on to
        // 1.
        Assert.Equal(2, reciteword.prelistword());
        Assert.Equal(0, reciteword.nextlistword());
        Assert.Equal(1, reciteword.nextlistword());
        reciteword.edit(1, "edited");
        doc.Load(path);
        Assert.Equal("edited", doc.GetElementsByTagName("info")[1].InnerText);
        Assert.Equal("到期", doc.GetElementsByTagName("explain")[1].InnerText);
    }
}

public class UnithandleTests
{
    [Fact]
    public void TheFreeVersionUsesTheTwoBuiltInPlans()
    {
        unithandle.ReloadModeName();
        Assert.Equal("艾宾浩斯学习计划", unithandle.DefaultModeName);
        Assert.Equal(new object[] { "艾宾浩斯学习计划", "宽松的学习计划" }, unithandle.ModeNameList.ToArray());
    }

    [Fact]
    public void InfoIsCreatedUpdatedAndDue()
    {
        // A new info is on the default plan at stage 1, started today and due tomorrow; one update
        // gives stage 2, due four days after the start.
        unithandle.unitinfo u = unithandle.separate(unithandle.infocreate());
        Assert.Equal("艾宾浩斯学习计划", u.mode);
        Assert.Equal(1, u.time);
        Assert.Equal(DateTime.Today, u.startdate);
        Assert.Equal(DateTime.Today.AddDays(1), u.reviewdate);
        unithandle.unitinfo next = unithandle.separate(unithandle.infoupdate(unithandle.combine(u)));
        Assert.Equal(2, next.time);
        Assert.Equal(DateTime.Today.AddDays(4), next.reviewdate);
        // A null info updates to null and is not due; a review date of today is due.
        Assert.Null(unithandle.infoupdate(null));
        Assert.False(unithandle.isreview(unithandle.combine(u)));
        u.reviewdate = DateTime.Today;
        Assert.True(unithandle.isreview(unithandle.combine(u)));
        Assert.False(unithandle.isreview(null));
    }

    [Fact]
    public void ModeupdatePastTheLastStageAndForAnUnknownPlan()
    {
        DateTime start = new DateTime(2020, 1, 1);
        // The loose plan's stage 3 falls 99 days after the start and stage 4, past its end, 999
        // days after it; an unknown plan still gives 9 days at stage 2 and 999 at stage 6.
        Assert.Equal(start.AddDays(99), unithandle.modeupdate("宽松的学习计划", 3, start));
        Assert.Equal(start.AddDays(999), unithandle.modeupdate("宽松的学习计划", 4, start));
        Assert.Equal(start.AddDays(9), unithandle.modeupdate("没有的计划", 2, start));
        Assert.Equal(start.AddDays(999), unithandle.modeupdate("没有的计划", 6, start));
    }
}

public class FileReviewTests
{
    [Fact]
    public void ScanReciteAndRewriteTheInfoInPlace()
    {
        string notes = TestData.NewFolder("reviewtest");
        string book = Directory.CreateDirectory(Path.Combine(notes, "book")).FullName;
        Directory.CreateDirectory(Path.Combine(notes, "empty"));
        File.WriteAllText(Path.Combine(book, "a.note"), "");
        File.WriteAllText(Path.Combine(book, "b.note"), "");
        File.WriteAllText(Path.Combine(book, "c.txt"), "");
        filerecorder recorder = new filerecorder();
        recorder.fileinfocreate(new FileInfo(Path.Combine(book, "a.note")));
        unithandle.unitinfo due = unithandle.separate(unithandle.infocreate());
        due.reviewdate = DateTime.Today;
        // b.note.info is written by hand, a first line and then an info due today, while a.note's
        // info comes from fileinfocreate.
        File.WriteAllLines(Path.Combine(book, "b.note.info"), new[] { "note", unithandle.combine(due) });

        filemanager manager = new filemanager();
        manager.loaddirecorys(notes);
        // Sorting by ordinal name puts book before empty, which fixes the order of dires, one file
        // list per directory; c.txt is not counted.
        manager.directorys.Sort(new DirectoryNames());
        manager.loadfiles();
        Assert.Equal(2, manager.dires.Count);
        Assert.Equal(2, ((System.Collections.ArrayList)manager.dires[0]).Count);
        Assert.Empty((System.Collections.ArrayList)manager.dires[1]);

        recorder.searchallfiles(new DirectoryInfo(notes));
        // The scan order is not fixed, so b's index is looked up and a sits at 1 - b.
        int b = recorder.filenamelist.IndexOf("b.note");
        Assert.Equal(new object[] { "a.note", "b.note" }, new object[] { recorder.filenamelist[1 - b], recorder.filenamelist[b] });
        Assert.Equal(new object[] { false, true }, new object[] { recorder.filereviewlist[1 - b], recorder.filereviewlist[b] });
        recorder.filestudyidxlist.AddRange(new[] { 1 - b, b });
        recorder.filereciteenter();
        // The info is rewritten inside b.note.info, with its first line kept and the info moved to
        // stage 2, and no b.info is created.
        Assert.False(File.Exists(Path.Combine(book, "b.info")));
        string[] lines = File.ReadAllLines(Path.Combine(book, "b.note.info"));
        Assert.Equal("note", lines[0]);
        Assert.Equal(2, unithandle.separate(lines[1]).time);
        Assert.Equal(new object[] { "a.note", "b.note" }, recorder.filerecitenamelist.ToArray());
        Assert.Equal(Path.Combine(book, "b.note"), ((string)recorder.filereciteaddlist[1]).Replace('\\', '/'));
        Assert.Equal(1, recorder.prelistfileint());
        Assert.Equal(0, recorder.nextlistfileint());
    }

    class DirectoryNames : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            return string.CompareOrdinal(((DirectoryInfo)x).Name, ((DirectoryInfo)y).Name);
        }
    }
}

public class RegisterTests
{
    [Fact]
    public void AnySerialNumberIsRefusedAndNothingIsWritten()
    {
        string conf = Path.Combine(TestData.Base, "noteconf.txt");
        string before = File.ReadAllText(conf);
        // 123456 is refused, nothing loads as registered, and noteconf.txt keeps its text.
        Assert.False(RegisterBase.SaveRegister("123456"));
        Assert.False(RegisterBase.LoadRegister());
        Assert.Equal(before, File.ReadAllText(conf));
    }
}
