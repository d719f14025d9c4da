/*
 * Exercises the UI layer through xunit facts that build GameObject hierarchies in code, start the
 * playback harness with Play.Start, advance frames or seconds through StandIn, and then check
 * widget lookup, panel closing, list numbering, message routing and paged scrolling. The facts
 * that touch scene objects end by asserting that StandIn.Exceptions is empty, so an error raised
 * inside a frame callback fails the test. Text written by the panels is read back from
 * Play.Output.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Zalvora.Common;
using Zalvora.Event;
using Zalvora.UI;

public class UITests
{
    /// <summary>
    /// Records every message ProcessMsg receives in Got, in arrival order, and exposes the base
    /// class's protected registration and send calls so facts can drive and observe delivery.
    /// </summary>
    private class Panel : Zalvora.UI.UIBase
    {
        public List<MsgEventArgs> Got = new List<MsgEventArgs>();

        protected override void ProcessMsg(MsgEventArgs args)
        {
            Got.Add(args);
        }

        public void Listen(params ushort[] ids)
        {
            RegisterSelf(ids);
        }

        public void Also(ushort id)
        {
            RegisterMsg(id);
        }

        public void Send(ushort id, MsgEventArgs args)
        {
            SendMsg(id, args);
        }
    }

    /// <summary>
    /// With a null parent the object stays at the scene root.
    /// </summary>
    private static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    /// <summary>
    /// The default name matters because the page begin and end lines in Play.Output carry the
    /// object's name, as UIOther shows in the message test.
    /// </summary>
    private static T MakePanel<T>(string name = "UIHome") where T : Component
    {
        return Make(name, null, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    [Fact]
    public void PanelIndexesMarkedWidgetsButLeavesAListsSubtreeToItsItems()
    {
        Play.Start("Test");
        // The hierarchy covers each lookup case: a marked direct child, a marked grandchild under
        // an unmarked parent, and a marked cell inside a list item that the panel itself must not
        // index.
        GameObject root = new GameObject("UIHome", typeof(RectTransform));
        Make("m_Title", root.transform, typeof(RectTransform), typeof(UIMark), typeof(Text));
        GameObject plain = Make("plain", root.transform, typeof(RectTransform));
        Make("m_Deep", plain.transform, typeof(RectTransform), typeof(UIMark));
        GameObject list = Make("m_List", root.transform, typeof(RectTransform));
        GameObject item = Make("row", list.transform, typeof(RectTransform), typeof(UIListItem));
        Make("m_Cell", item.transform, typeof(RectTransform), typeof(UIMark));
        list.AddComponent<UIList>();
        UIHome home = root.AddComponent<UIHome>();
        StandIn.RunFrame();

        Assert.Equal("m_Title", home.Get<Text>("m_Title").name);
        Assert.Equal("m_Deep", home.Get("m_Deep").name);
        Assert.NotNull(home.Get<UIList>("m_List"));
        // m_Cell belongs to the list item's own index, so the panel returns null for it while the
        // item finds it.
        Assert.Null(home.Get("m_Cell"));
        Assert.Equal("m_Cell", item.GetComponent<UIListItem>().Get("m_Cell").name);
        // An untyped lookup of an unknown name returns null without output, while the typed lookup
        // below also writes an error line naming the missing key.
        Assert.Null(home.Get("missing"));
        Assert.DoesNotContain("missing", Play.Output.ToString());
        Assert.Null(home.Get<Text>("nothing"));
        Assert.Contains("Error: sprite: 'nothing' not found!!!", Play.Output.ToString());
        Assert.Contains("Umeng page begin: UIHome", Play.Output.ToString());
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void PanelCloseHidesOrDestroys()
    {
        Play.Start("Test");
        UIHome home = MakePanel<UIHome>();
        StandIn.RunFrame();
        // Close(false) only deactivates the object and writes the page end line, so after another
        // frame the component still exists and SetVisible(true) can reactivate it; Close(true)
        // destroys it, which only shows as null once a frame has run.
        home.Close(false);
        Assert.False(home.gameObject.activeSelf);
        Assert.Contains("Umeng page end: UIHome", Play.Output.ToString());
        StandIn.RunFrame();
        Assert.True(home != null);
        home.SetVisible(true);
        Assert.True(home.gameObject.activeSelf);
        home.Close(true);
        StandIn.RunFrame();
        Assert.True(home == null);
        Assert.Null(GameObject.Find("UIHome"));
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void ListNumbersItemsAddsClonesAndRenumbersAfterDelete()
    {
        Play.Start("Test");
        // The prefab is inactive and holds one marked label; the clone made by AddItem is expected
        // to be active, parented under the list and to index its own label.
        GameObject prefab = Make("Row", null, typeof(RectTransform), typeof(UIListItem));
        Make("m_Label", prefab.transform, typeof(RectTransform), typeof(UIMark));
        prefab.SetActive(false);
        GameObject go = new GameObject("m_List", typeof(RectTransform));
        Make("a", go.transform, typeof(RectTransform), typeof(UIListItem));
        Make("b", go.transform, typeof(RectTransform), typeof(UIListItem));
        UIList list = go.AddComponent<UIList>();
        list.ItemPrefab = prefab;

        // Existing children are numbered from zero and renamed to four-digit padded indices, so
        // "a" becomes 0000; an index equal to Count returns null.
        Assert.Equal(2, list.Count);
        Assert.Equal("0000", list.GetItemByIndex(0).name);
        Assert.Equal(1, list.GetItemByIndex(1).Index);
        Assert.Null(list.GetItemByIndex(2));

        UIListItem added = list.AddItem();
        Assert.Same(go.transform, added.transform.parent);
        Assert.Equal("0002", added.name);
        Assert.Equal(2, added.Index);
        Assert.True(added.gameObject.activeSelf);
        Assert.Equal("m_Label", added.Get("m_Label").name);
        // Running Init again on the clone must write no Repeat Id line.
        added.Init();
        Assert.DoesNotContain("Repeat Id", Play.Output.ToString());

        UIListItem first = list.GetItemByIndex(0);
        // Items are a at 0, b at 1 and the clone at 2; deleting 0 renumbers b to 0000 and the
        // clone to 0001, and the out-of-range indices 2 and -1 change nothing, leaving Count at 2.
        list.DeleteItemByIndex(0);
        list.DeleteItemByIndex(2);
        list.DeleteItemByIndex(-1);
        Assert.Equal(2, list.Count);
        Assert.Equal("0000", list.GetItemByIndex(0).name);
        Assert.Same(added, list.GetItemByIndex(1));
        Assert.Equal("0001", added.name);
        Assert.Equal(1, added.Index);
        // The next clone takes index 2; after a frame the deleted object is gone, leaving b, the
        // earlier clone and this one as the three children.
        UIListItem next = list.AddItem();
        Assert.Equal("0002", next.name);
        Assert.Same(next, list.GetItemByIndex(next.Index));
        StandIn.RunFrame();
        Assert.True(first == null);
        Assert.Equal(3, go.transform.childCount);
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void PanelGetsOnlyItsMessagesWithSenderUntilDestroyed()
    {
        Play.Start("Test");
        Panel a = MakePanel<Panel>();
        Panel b = MakePanel<Panel>("UIOther");
        // a listens to ids 1 and 2 through RegisterSelf and b to id 3 through RegisterMsg.
        a.Listen(1, 2);
        b.Also(3);
        StandIn.RunFrame();
        Assert.Contains("Umeng page begin: UIOther", Play.Output.ToString());

        // Id 1 reaches a with MsgId taken from the id argument and Sender replaced by the sending
        // panel's name, id 4 has no listener, and id 3 reaches b, so each panel gets exactly one
        // message.
        b.Send(1, new MsgEventArgs { Sender = "other" });
        b.Send(4, new MsgEventArgs());
        a.Send(3, new MsgEventArgs());
        Assert.Single(a.Got);
        Assert.Equal(1, a.Got[0].MsgId);
        Assert.Equal("UIOther", a.Got[0].Sender);
        Assert.Single(b.Got);
        Assert.Equal(3, b.Got[0].MsgId);

        // After both panels are destroyed and a frame runs, ids 1 to 3 sent through the UIManager
        // singleton must reach neither panel.
        GameObject.Destroy(a.gameObject);
        GameObject.Destroy(b.gameObject);
        StandIn.RunFrame();
        for (ushort id = 1; id <= 3; id++)
        {
            TSingleton<Zalvora.UI.UIManager>.S.SendMsg(id, new MsgEventArgs());
        }
        Assert.Single(a.Got);
        Assert.Single(b.Got);
        Assert.Empty(StandIn.Exceptions);
    }

    [Fact]
    public void MsgCenterRoutesToSuperCentreAndStopsAfterUnregister()
    {
        MsgCenter super = new MsgCenter();
        MsgCenter child = new MsgCenter();
        child.SetSuperReceiver(super);
        List<ushort> got = new List<ushort>();
        MsgEventHandler handler = args => got.Add(args.MsgId);
        // Passing true puts the id 7 registration on the super centre, so only super delivers 7,
        // while the id 8 registration stays on child, so super does not deliver 8.
        child.RegisterMsg(7, handler, true);
        child.RegisterMsg(8, handler);
        child.SendMsg(new MsgEventArgs { MsgId = 7 });
        super.SendMsg(new MsgEventArgs { MsgId = 8 });
        Assert.Empty(got);
        super.SendMsg(new MsgEventArgs { MsgId = 7 });
        child.SendMsg(new MsgEventArgs { MsgId = 8 });
        Assert.Equal(new ushort[] { 7, 8 }, got);
        // Each handler is removed from the centre that holds it, after which neither send adds to
        // got.
        super.UnRegisterMsg(7, handler);
        child.UnRegisterMsg(8, handler);
        super.SendMsg(new MsgEventArgs { MsgId = 7 });
        child.SendMsg(new MsgEventArgs { MsgId = 8 });
        Assert.Equal(2, got.Count);
    }

    [Fact]
    public void ScrollPageMovesOnePageAtATimeAndEasesTowardIt()
    {
        Play.Start("Test");
        // Four pages with the last hidden leave three active ones, whose positions are 0, 0.5 and
        // 1.
        GameObject go = new GameObject("m_Scroll", typeof(RectTransform), typeof(ScrollRect));
        ScrollRect rect = go.GetComponent<ScrollRect>();
        rect.content = (RectTransform)Make("content", go.transform, typeof(RectTransform)).transform;
        for (int i = 0; i < 4; i++)
        {
            Make("page" + i, rect.content, typeof(RectTransform));
        }
        GameObject hidden = rect.content.GetChild(3).gameObject;
        hidden.SetActive(false);
        UIScrollPage scroll = go.AddComponent<UIScrollPage>();
        List<string> changes = new List<string>();
        scroll.OnPageChanged = (count, index) => changes.Add(count + ":" + index);

        StandIn.RunFrame();
        // A click right after the first frame changes nothing; 0.2 seconds later going back from
        // page 0 changes nothing and going forward reports 3 pages, index 1, easing to 0.5.
        scroll.ScrollByClickButton(true);
        Assert.Empty(changes);
        StandIn.RunSeconds(0.2f);
        scroll.ScrollByClickButton(false);
        scroll.ScrollByClickButton(true);
        Assert.Equal(new[] { "3:1" }, changes);
        StandIn.RunSeconds(2f);
        Assert.Equal(0.5f, rect.horizontalNormalizedPosition, 2);

        // While dragging, the easing leaves the position where the drag set it.
        scroll.OnBeginDrag(new PointerEventData(null));
        rect.horizontalNormalizedPosition = 0.3f;
        StandIn.RunSeconds(0.5f);
        Assert.Equal(0.3f, rect.horizontalNormalizedPosition, 3);
        // A release left of the press point advances to page 2 of 3, reaching position 1.
        scroll.OnEndDrag(new PointerEventData(null) { position = new Vector2(10, 0), pressPosition = new Vector2(50, 0) });
        scroll.ScrollByClickButton(true);
        StandIn.RunSeconds(2f);
        Assert.Equal(1f, rect.horizontalNormalizedPosition, 2);

        // A rightward release returns to page 1; after the hidden page is shown and a frame runs,
        // the count becomes 4 and the next page, 2, lies at 2/3.
        scroll.OnEndDrag(new PointerEventData(null) { position = new Vector2(50, 0), pressPosition = new Vector2(10, 0) });
        hidden.SetActive(true);
        StandIn.RunFrame();
        scroll.ScrollByClickButton(true);
        Assert.Equal(new[] { "3:1", "3:2", "3:1", "4:2" }, changes);
        StandIn.RunSeconds(2f);
        Assert.Equal(2f / 3f, rect.horizontalNormalizedPosition, 2);
        Assert.Empty(StandIn.Exceptions);
    }
}
