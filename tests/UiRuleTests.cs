using System.IO;
using System.Reflection;
using NorvaLio;
using NorvaLio.Savefiles;
using ShutterStroll;
using ShutterStroll.Management;
using ShutterStroll.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiRuleTests
{
    [Fact]
    public void ModalAnswersOnlyTheFirstButtonQuitsAndDontRemindMeIsKeptInTheConfig()
    {
        string dir = TestSupport.FreshStart();
        var modal = MakeScreen<UIModalWindow>(("m_Title", Text()), ("m_Text", Text()), ("m_FirstButtonText", Text()), ("m_SecondButtonText", Text()));
        var window = modal.GetComponent<CanvasGroup>();
        var links = new GameObject("Links").AddComponent<ImageAccess>();

        // The first link opens the warning modal. After answer 0 it appears again on the next
        // link, after answer 1 it closes, and later links open no window.
        links.OpenDiscord();
        modal.Choose(0);
        links.OpenDiscord();
        Assert.True(window.interactable);
        modal.Choose(1);
        Assert.False(window.interactable);
        links.OpenDiscord();
        Assert.False(window.interactable);
        SaveFiles.SaveAll();
        // Answer 1 is persisted as showBrowserWarning:False in data/config.spkl.
        Assert.Contains("showBrowserWarning:False", File.ReadAllText(Path.Combine(dir, "data", "config.spkl")));

        var menu = Inactive("Menu").AddComponent<MainMenu>();
        // Quit asks through the same modal: answer 1 keeps the host running and answer 0 stops it.
        menu.Quit();
        modal.Choose(1);
        Assert.True(EngineHost.IsRunning);
        menu.Quit();
        modal.Choose(0);
        Assert.False(EngineHost.IsRunning);
    }

    [Fact]
    public void PauseMenuTogglesTheIslandsFavouriteAndTheMemoryScreenListsAndForgetsIt()
    {
        TestSupport.FreshStart();
        var game = StandInGame();
        // Seed 7 is the one island that StandInGame names "Cove".
        game.GameState.PrepareRegular(7);
        new GameObject("Memories").AddComponent<MemoriesManager>().Initialize(game);
        var pause = Inactive("Pause").AddComponent<PauseMenu>();

        pause.ToggleFavourite();
        Assert.True(MemoriesManager.Instance.IsFavourite(7));
        pause.ToggleFavourite();
        Assert.False(MemoriesManager.Instance.IsFavourite(7));
        // A third toggle marks it as a favourite again, so the memory screen has a row to list.
        pause.ToggleFavourite();

        new FileManager(game);
        new GameObject("Album").AddComponent<PhotoAlbumMananger>().Initialize(game);
        // The row template stays inactive, and each copy in content is searched by the child names
        // Text, Photo, Visit and Forget.
        var template = Inactive("Row");
        Child(template, "Text").AddComponent<TextMeshProUGUI>();
        Child(template, "Photo").AddComponent<Image>();
        Child(template, "Visit").AddComponent<Button>();
        Child(template, "Forget").AddComponent<Button>();
        var content = new GameObject("Content").transform;
        var memories = MakeScreen<UIMemoryScreen>(("m_RowTemplate", template), ("m_Content", content));

        memories.Show();
        var row = content.GetChild(0);
        // The row text must begin with the island name twice, each followed by a newline. The
        // image stays disabled because this island has no photo.
        Assert.StartsWith("Cove\nCove\n", row.Find("Text").GetComponent<TextMeshProUGUI>().text);
        Assert.False(row.Find("Photo").GetComponent<Image>().enabled);
        // Invoking Forget clears the favourite at once, without waiting for the screen to close.
        row.Find("Forget").GetComponent<Button>().onClick.Invoke();
        Assert.False(MemoriesManager.Instance.IsFavourite(7));
        memories.Hide();

        // Forgetting reaches the memories file, so the next boot lists nothing.
        SaveFiles.SaveAll();
        TestSupport.ForgetSaveFiles();
        new GameObject("Memories").AddComponent<MemoriesManager>().Initialize(game);
        Assert.Empty(MemoriesManager.Instance.Memories);
    }

    [Fact]
    public void LeavingWithoutAPhotoShowsTheObjectiveAndWithOneEntersTheBoat()
    {
        EngineHost.Reset();
        var game = StandInGame();
        var objective = new GameObject("Objective").AddComponent<CanvasGroup>();
        // The objective starts fully transparent, and leaving without a photo must fade it above
        // 0.5 within 3 seconds.
        objective.alpha = 0;
        var leave = new GameObject("Boat").AddComponent<LeaveIsland>();
        Set(leave, "objective", objective);
        bool entered = false;
        game.events.StartListening(EventManager.EventType.ENTER_BOAT, () => entered = true);

        leave.Leave();
        Assert.True(EngineHost.RunUntil(() => objective.alpha > 0.5f, 3f));
        Assert.False(entered);

        // After a TAKE_PICTURE event, the same Leave call raises ENTER_BOAT immediately.
        game.events.TriggerEvent(EventManager.EventType.TAKE_PICTURE);
        leave.Leave();
        Assert.True(entered);
    }

    [Fact]
    public void DialogButtonReturnsToItsRestHeightAfterQuickPresses()
    {
        EngineHost.Reset();
        var go = Inactive("Button");
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(200f, 50f);
        go.transform.localPosition = Vector3.up * 10f;
        var tween = go.AddComponent<DialogButtonTween>();
        Set(tween, "m_Button", go.AddComponent<Button>());
        go.SetActive(true);
        var pointer = new PointerEventData(null);

        // The second press lands only 0.05 seconds after the first release, while the button may
        // still be moving. After the last release, 0.3 seconds must bring it back to the rest
        // height of 10 within three decimals.
        tween.OnPointerDown(pointer);
        EngineHost.Run(.1f);
        tween.OnPointerUp(pointer);
        EngineHost.Run(.05f);
        tween.OnPointerDown(pointer);
        EngineHost.Run(.1f);
        tween.OnPointerUp(pointer);
        EngineHost.Run(.3f);
        Assert.Equal(10f, go.transform.localPosition.y, 3);
    }

    [Fact]
    public void CameraEventReachesEveryHandlerWhileOneUnregisters()
    {
        var opened = ScriptableObject.CreateInstance<ScriptableEvent>();
        int calls = 0;
        System.Action once = null;
        // The handler removes itself during the first Invoke, and the other handler must still run
        // on that pass. That gives 1 plus 10 on the first call and 10 on the second, 21 in all.
        once = () =>
        {
            calls++;
            opened.Unregister(once);
        };
        opened.Register(once);
        opened.Register(() => calls += 10);

        opened.Invoke();
        opened.Invoke();
        Assert.Equal(21, calls);
    }

    /// <summary>
    /// Game.Instance with only the services these rules use; its Awake, which boots everything,
    /// does not run.
    /// </summary>
    static Game StandInGame()
    {
        var game = Inactive("Game").AddComponent<Game>();
        game.events = new EventManager();
        game.GameState = new GameState(game);
        game.Names = ScriptableObject.CreateInstance<IslandNames>();
        // Only seed 7 has a name, "Cove".
        game.Names.islandNames = new[] { new IslandNames.IslandName { Seed = 7, Name = "Cove" } };
        Game.Instance = game;
        return game;
    }

    /// <summary>
    /// A screen with its canvas group and first selection set before it wakes, as the scene does.
    /// </summary>
    static T MakeScreen<T>(params (string field, object value)[] fields) where T : UIScreen
    {
        var go = Inactive(typeof(T).Name);
        var screen = go.AddComponent<T>();
        // These fields belong to the UIScreen base, which is why Set climbs the class chain.
        Set(screen, "m_CanvasGroup", go.AddComponent<CanvasGroup>());
        Set(screen, "m_FirstSelected", Child(go, "First").AddComponent<Button>());
        foreach (var (field, value) in fields)
        {
            Set(screen, field, value);
        }
        go.SetActive(true);
        return screen;
    }

    static TextMeshProUGUI Text() => new GameObject("Text").AddComponent<TextMeshProUGUI>();

    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void Set(object target, string field, object value)
    {
        var type = target.GetType();
        FieldInfo info;
        // The search climbs from the runtime type through base classes, because private fields of
        // a base are not returned for a derived type. A name no class declares ends in a
        // NullReferenceException once the chain passes object.
        while ((info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
        {
            type = type.BaseType;
        }
        info.SetValue(target, value);
    }
}
