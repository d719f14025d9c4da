/*
 * Builds binary table data by hand and reads it back through the tabtoy tables. It checks lookups
 * by id or key, the message a failed lookup writes to standard error, and the silent return of a
 * supplied default. F writes one tagged field, Cat joins byte arrays, Row wraps joined fields as
 * one row, and Read feeds all rows to a table's Deserialize through a DataReader over a
 * MemoryStream. The last tests cover ClientStateMachine's change callbacks, SaveData role unlocks
 * and defaults, and GameConfigData's continue cost.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using Zalvora.Common;
using Zalvora.XlsxReader;

public class TableTests
{
    // One field: an int32 tag, then an int32, a float, or a byte count and bytes (string or struct).
    private static byte[] F(int tag, object value)
    {
        // Ints and floats go through BinaryWriter's 4-byte little-endian writes. Anything else
        // must be a byte array or a string: a string is encoded as UTF-8, and the int32 length is
        // written before the bytes. Nested fields built with Cat are stored the same way as text.
        // Any other type throws at the string cast.
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        w.Write(tag);
        if (value is int i)
        {
            w.Write(i);
        }
        else if (value is float f)
        {
            w.Write(f);
        }
        else
        {
            byte[] b = value as byte[] ?? Encoding.UTF8.GetBytes((string)value);
            w.Write(b.Length);
            w.Write(b);
        }
        return m.ToArray();
    }

    private static byte[] Cat(params byte[][] parts)
    {
        List<byte> all = new List<byte>();
        foreach (byte[] p in parts)
        {
            all.AddRange(p);
        }
        return all.ToArray();
    }

    private static byte[] Row(params byte[][] fields)
    {
        // A row is itself a field whose payload is its fields joined, so a table's data is just
        // its rows one after another.
        return F(0xa0000, Cat(fields));
    }

    private static T Read<T>(Action<T, tabtoy.DataReader> deserialize, params byte[][] rows) where T : new()
    {
        T table = new T();
        // The rows are joined into one stream, so Deserialize reads them in the order given and
        // fills the new table in place.
        deserialize(table, new tabtoy.DataReader(new MemoryStream(Cat(rows))));
        return table;
    }

    // Runs a lookup that misses, checks it returns the expected value and gives what went to standard error.
    private static string Miss<T>(Func<T> lookup, T expected) where T : class
    {
        // Standard error is swapped only around the lookup and restored in finally, so a failing
        // assert still leaves Console.Error as it was. Assert.Same checks identity, so a supplied
        // default must come back as the very same object.
        StringWriter err = new StringWriter();
        TextWriter old = Console.Error;
        Console.SetError(err);
        try
        {
            Assert.Same(expected, lookup());
        }
        finally
        {
            Console.SetError(old);
        }
        return err.ToString();
    }

    [Fact]
    public void RoleTableReadsRowsInAnyFieldOrderAndLooksUpById()
    {
        // The second row gives its fields in another order and includes a tag the first row lacks,
        // which shows that fields are matched by tag, not by position.
        TDRole t = Read<TDRole>(TDRole.Deserialize,
            Row(F(0x10000, 1), F(0x60001, "Boy"), F(0x10002, 50), F(0x60003, "roleBoy")),
            Row(F(0x60003, "roleCat"), F(0x60002, "cat"), F(0x10002, 80), F(0x60001, "猫"), F(0x10000, 2)));
        Assert.Equal(2, t.Role.Count);
        RoleDefine cat = t.GetRoleByID(2);
        Assert.Same(t.Role[1], cat);
        Assert.Equal("猫", cat.Name);
        Assert.Equal(80, cat.CostCount);
        Assert.Equal("roleCat", cat.PrefabName);
        Assert.Equal("roleBoy", t.GetRoleByID(1).PrefabName);
        // A miss without a default logs the id. With a default, it returns the default and logs
        // nothing.
        Assert.Contains("GetRoleByID failed, ID: 9", Miss(() => t.GetRoleByID(9), null));
        RoleDefine def = new RoleDefine();
        Assert.Equal("", Miss(() => t.GetRoleByID(9, def), def));
    }

    [Fact]
    public void SceneTableLooksUpByIdAndMissingFieldKeepsDefault()
    {
        TDScene t = Read<TDScene>(TDScene.Deserialize,
            Row(F(0x10000, 3), F(0x60001, "Forest"), F(0x10002, 12)),
            Row(F(0x10000, 4), F(0x60001, "Snow")));
        Assert.Equal(12, t.GetSceneByID(3).ItemCount);
        Assert.Equal("Snow", t.GetSceneByID(4).Name);
        Assert.Equal(0, t.GetSceneByID(4).ItemCount);
        Assert.Contains("GetSceneByID failed, ID: 5", Miss(() => t.GetSceneByID(5), null));
        SceneDefine def = new SceneDefine();
        Assert.Equal("", Miss(() => t.GetSceneByID(5, def), def));
    }

    [Fact]
    public void ModelAndRebornTablesReadEveryFieldAndLookUpById()
    {
        // Every field of one model row and one reborn row is checked, including a negative int
        // that must survive the round trip.
        TDModel m = Read<TDModel>(TDModel.Deserialize,
            Row(F(0x10000, 1), F(0x60001, "fast"), F(0x10002, 2), F(0x10003, 30), F(0x10004, -5)));
        ModelDefine model = m.GetModelByID(1);
        Assert.Equal(new object[] { "fast", 2, 30, -5 }, new object[] { model.Name, model.Param, model.Step, model.AddSpeed });
        Assert.Contains("GetModelByID failed, ID: 2", Miss(() => m.GetModelByID(2), null));
        TDReborn r = Read<TDReborn>(TDReborn.Deserialize,
            Row(F(0x10000, 7), F(0x10001, 31), F(0x10002, 7), F(0x10003, 5), F(0x10004, 1)));
        RebornDefine reborn = r.GetRebornByID(7);
        Assert.Equal(new[] { 31, 7, 5, 1 }, new[] { reborn.StartStep, reborn.BaseStarCount, reborn.Step, reborn.AddStarCount });
        Assert.Contains("GetRebornByID failed, ID: 8", Miss(() => r.GetRebornByID(8), null));
    }

    [Fact]
    public void LanguageTableLooksUpTextsByKey()
    {
        // Each language row holds a key and two texts, and the second row gives them in another
        // order.
        TDLanguage t = Read<TDLanguage>(TDLanguage.Deserialize,
            Row(F(0x60000, "Endless"), F(0x60001, "无尽模式"), F(0x60002, "Endless Mode")),
            Row(F(0x60000, "Racing"), F(0x60002, "Racing Mode"), F(0x60001, "竞速模式")));
        Assert.Equal("无尽模式", t.GetLanguageByKey("Endless").CN);
        Assert.Equal("Racing Mode", t.GetLanguageByKey("Racing").EN);
        Assert.Contains("GetLanguageByKey failed, Key: Gone", Miss(() => t.GetLanguageByKey("Gone"), null));
        LanguageDefine def = new LanguageDefine();
        Assert.Equal("", Miss(() => t.GetLanguageByKey("Gone", def), def));
    }

    [Fact]
    public void TextTableKeepsRepeatedSoundsInOrder()
    {
        // The tag written twice adds both values to the list in the order written, even with the
        // root sound field in between.
        TDTest t = Read<TDTest>(TDTest.Deserialize,
            Row(F(393216, "apple"), F(393217, "a.mp3"), F(393219, "q1"), F(393218, "root.mp3"), F(393219, "q2")));
        TextDefine row = t.GetTextByKey("apple");
        Assert.Equal("a.mp3", row.WordSoundName);
        Assert.Equal("root.mp3", row.WordRootSoundName);
        Assert.Equal(new[] { "q1", "q2" }, row.WordBeforeInteractSoundQueue);
        Assert.Contains("GetTextByKey failed, Key: pear", Miss(() => t.GetTextByKey("pear"), null));
    }

    [Fact]
    public void InteractTableReadsListsAndTimelineNodes()
    {
        // Each nested node is a byte payload built with Cat and becomes one ApproachData entry.
        // The first node carries a float, an enum written as its int and two strings; the second
        // carries only a string, so its NType reads as NodeType.None. The two image target tags
        // fill a list in order.
        WordARInteractConfig t = Read<WordARInteractConfig>(WordARInteractConfig.Deserialize,
            Row(F(393216, "bee"), F(393217, "img1"), F(393217, "img2"), F(393221, "hi"), F(393223, "song"),
                F(589832, Cat(F(327680, 1.5f), F(524289, (int)NodeType.Voice), F(393218, "go1"), F(393219, "s1"))),
                F(589832, Cat(F(393218, "go2"))),
                F(393219, "interact")));
        WordARInteractDefine row = t.GetWordARInteractByKey("bee");
        Assert.Equal(new[] { "img1", "img2" }, row.ImageTargets);
        Assert.Equal(new[] { "hi" }, row.CompleteDialog);
        Assert.Equal("song", row.SongName);
        Assert.Equal("interact", row.InteractPrefabName);
        Assert.Equal(2, row.ApproachData.Count);
        Assert.Equal(1.5f, row.ApproachData[0].Time);
        Assert.Equal(NodeType.Voice, row.ApproachData[0].NType);
        Assert.Equal("go1", row.ApproachData[0].GO);
        Assert.Equal("s1", row.ApproachData[0].NodeStamp);
        Assert.Equal(NodeType.None, row.ApproachData[1].NType);
        Assert.Equal("go2", row.ApproachData[1].GO);
        Assert.Contains("GetWordARInteractByKey failed, Key: ant", Miss(() => t.GetWordARInteractByKey("ant"), null));
    }

    [Fact]
    public void AssetTableReadsEveryFieldByKey()
    {
        // All eight string fields of the row are joined with spaces and compared in one assert.
        // The queue field is a list even when it holds a single value.
        WordAssetConfig t = Read<WordAssetConfig>(WordAssetConfig.Deserialize,
            Row(F(393216, "cat"), F(393217, "s"), F(393218, "r"), F(393219, "q"), F(393220, "img"),
                F(393221, "trk"), F(393222, "gaf"), F(393223, "fam")));
        WordAssetDefine row = t.GetWordAssetByKey("cat");
        Assert.Equal("s r q img trk gaf fam", string.Join(" ", row.WordSoundName, row.WordRootSoundName,
            row.WordBeforeInteractSoundQueue[0], row.ARImageTargetName, row.ARTrackedTargetName, row.GAFWordName, row.Family));
        Assert.Contains("GetWordAssetByKey failed, Key: dog", Miss(() => t.GetWordAssetByKey("dog"), null));
    }

    [Fact]
    public void SleepTableReadsNestedIntervalByIntKey()
    {
        // The interval is a nested struct whose 90 minutes are kept as given, not carried into
        // hours. The row with no interval reads Minute 0.
        WordSleepConfig t = Read<WordSleepConfig>(WordSleepConfig.Deserialize,
            Row(F(65536, 7), F(589825, Cat(F(65536, 1), F(65537, 2), F(65538, 90), F(65539, 4)))),
            Row(F(65536, 8)));
        TimeStruct i = t.GetWordSleepByKey(7).SleepInterval;
        Assert.Equal(new[] { 1, 2, 90, 4 }, new[] { i.Day, i.Hour, i.Minute, i.Second });
        Assert.Equal(0, t.GetWordSleepByKey(8).SleepInterval.Minute);
        Assert.Contains("GetWordSleepByKey failed, Key: 5", Miss(() => t.GetWordSleepByKey(5), null));
    }

    [Fact]
    public void StateChangeRunsCollectedCallbacksOnceAndIgnoresCurrentState()
    {
        // After Init, a fresh machine sits at eState_Max. A callback registered in advance runs on
        // the next change, before that change's own callback, and only once. Inside the callback
        // the new state is already current and IsChangingState is false.
        ClientStateMachine m = new ClientStateMachine();
        m.Init();
        Assert.Equal(EnumGameState.eState_Max, m.CurrentGameState);
        List<string> calls = new List<string>();
        m.RegisterCallBackOnChangedFinished(() => calls.Add("registered"));
        m.ConvertToState(EnumGameState.eState_Loading, () => calls.Add("loading:" + m.CurrentGameState + ":" + m.IsChangingState));
        Assert.Equal(new[] { "registered", "loading:eState_Loading:False" }, calls);
        // A change to the state that is already current is skipped, and its callback never runs.
        m.ConvertToState(EnumGameState.eState_Loading, () => calls.Add("same"));
        m.ConvertToState(EnumGameState.eState_GameMain, () => calls.Add("main"));
        Assert.Equal(EnumGameState.eState_GameMain, m.CurrentGameState);
        Assert.False(m.IsChangingState);
        Assert.Equal(new[] { "registered", "loading:eState_Loading:False", "main" }, calls);
    }

    [Fact]
    public void CallbackCanStartAnotherChange()
    {
        ClientStateMachine m = new ClientStateMachine();
        m.Init();
        int first = 0;
        int later = 0;
        // A callback may start another change. The nested change completes, so the machine ends in
        // GameMain with each callback run once.
        m.ConvertToState(EnumGameState.eState_Login, () =>
        {
            first++;
            m.ConvertToState(EnumGameState.eState_GameMain, () => later++);
        });
        Assert.Equal(EnumGameState.eState_GameMain, m.CurrentGameState);
        Assert.Equal(1, first);
        Assert.Equal(1, later);
        // A later change with a null callback runs neither earlier callback again.
        m.ConvertToState(EnumGameState.eState_Empty, null);
        Assert.Equal(1, later);
    }

    [Fact]
    public void SavedDataUnlocksOnlyGivenRolesAndHasDefaults()
    {
        // Play.Start on the Test scene gives fresh saved data. Role 0 is unlocked, and other roles
        // unlock only through UnlockRoleID and only for the id given. The last mode defaults to
        // Endless and the destination time to 0.
        Play.Start("Test");
        Assert.True(SaveData.GetRoleIDUnlock(0));
        Assert.False(SaveData.GetRoleIDUnlock(3));
        SaveData.UnlockRoleID(3);
        Assert.True(SaveData.GetRoleIDUnlock(3));
        Assert.False(SaveData.GetRoleIDUnlock(4));
        Assert.Equal((int)GameType.EndlessMode, SaveData.GetLastChooseMode());
        Assert.Equal(0f, SaveData.GetEndPointTime());
    }

    [Fact]
    public void ContinueCostGrowsOnePerFiveStepsPastThirty()
    {
        // The cost is 7 for 30 to 34 steps and rises by one for each further five: 35 gives 8 and
        // 40 gives 9. Below 30 the cost still varies: 27 costs 7 while 20 costs 5.
        Assert.Equal(7, GameConfigData.NeedPointToGoOn(30));
        Assert.Equal(7, GameConfigData.NeedPointToGoOn(34));
        Assert.Equal(8, GameConfigData.NeedPointToGoOn(35));
        Assert.Equal(9, GameConfigData.NeedPointToGoOn(40));
        Assert.Equal(7, GameConfigData.NeedPointToGoOn(27));
        Assert.Equal(5, GameConfigData.NeedPointToGoOn(20));
    }
}
