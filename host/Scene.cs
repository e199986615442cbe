// The game's scene, built as Unity would load it (engine scenes are not written): the objects and
// the public field values that the game's scripts read. Sprites, textures and clips are blank
// placeholders, named so that the host's screen tells them apart.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates every window's object tree and fills in the script fields that the game reads at load
/// time. Build is the only public entry, and all the other helpers return the object or component
/// they make so it can be wired further.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each call makes a new sprite object, so two S("x") calls give distinct sprites with the same
    /// name. Screen compares sprites by name only.
    /// </summary>
    static Sprite S(string name) => new Sprite(name);
    /// <summary>
    /// Names are the prefix plus an index starting at 0, so Sprites("rank", 6) gives rank0 to
    /// rank5.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = S(prefix + i);
        return sprites;
    }
    static Texture2D Tex(string name) => new Texture2D(name);

    /// <summary>
    /// The position is local to the parent, with z always 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name, parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// A null sprite is allowed. Such renderers (rank, title, states, stars, digits) stay empty
    /// until a script sets them, and Screen leaves them out meanwhile.
    /// </summary>
    static SpriteRenderer Sprite(GameObject g, Sprite sprite)
    {
        var r = g.AddComponent<SpriteRenderer>();
        r.sprite = sprite;
        return r;
    }

    static TextMesh Text(string name, Transform parent)
    {
        var text = Obj(name, parent).AddComponent<TextMesh>();
        return text;
    }

    /// <summary>A UIButton on an object named like its id.</summary>
    static UIButton Button(string id, Transform parent, float x = 0, float y = 0)
    {
        var g = Obj(id, parent, x, y);
        Sprite(g, S(id));
        var b = g.AddComponent<UIButton>();
        b.id = id;
        b.buttonActive = S(id);
        b.buttonDisable = S(id + " disabled");
        b.buttonLocked = S(id + " locked");
        return b;
    }

    /// <summary>
    /// A window button's target window is fixed here in the scene.
    /// </summary>
    static UIButton WindowButton(string id, Transform parent, GUIWindow window)
    {
        var b = Button(id, parent);
        b.isWindowButton = true;
        b.guiWindow = window;
        return b;
    }

    /// <summary>
    /// A message button points at the object that will receive functionName.
    /// </summary>
    static UIButton MessageButton(string id, Transform parent, GameObject target, string functionName)
    {
        var b = Button(id, parent);
        b.isSendMessage = true;
        b.targetObject = target;
        b.functionName = functionName;
        return b;
    }

    /// <summary>
    /// T must have a public field named length that takes an int. GetField returns null otherwise,
    /// and SetValue then throws. Each box also gets a child named "Text" that holds its TextMesh.
    /// </summary>
    static T TextBox<T>(string name, Transform parent, int length) where T : Component
    {
        var g = Obj(name, parent);
        Sprite(g, S(name));
        Text("Text", g.transform);
        var box = g.AddComponent<T>();
        typeof(T).GetField("length").SetValue(box, length);
        return box;
    }

    /// <summary>
    /// Each pair is a key and its single text. The keys are spelled as the game's code looks them
    /// up, so they must not be corrected.
    /// </summary>
    static readonly string[][] texts =
    {
        new[] { "Connecting", "Connecting ..." },
        new[] { "JoindRoom", "Joining the room ..." },
        new[] { "LogoutMessage", "Do you want to log out?" },
        new[] { "OK", "OK" }, new[] { "Yes", "Yes" }, new[] { "No", "No" },
        new[] { "ErrorEmail", "The email is not valid." },
        new[] { "ErrorUsernameLength", "The username must have at least 3 letters." },
        new[] { "ErrorPasswordMatch", "The passwords do not match." },
        new[] { "ErrorSignupError", "That username is taken." },
        new[] { "ErrorLoginError", "Wrong username or password." },
        new[] { "RoomExist", "A room with that name exists." },
        new[] { "WorngPassword", "Wrong password." },
        new[] { "InvalidRequestFriend", "There is no such player." },
        new[] { "AlreadySent", "The request was sent already." },
        new[] { "AlreadyFriends", "You are friends already." },
        new[] { "RequestSent", "Friend request sent." },
        new[] { "FriendAccepted", "Friend request accepted." },
        new[] { "FriendRejected", "Friend request rejected." },
    };

    /// <summary>Builds the scene and wakes it; serverUrl is the stand-in server's address.</summary>
    public static void Build(string serverUrl)
    {
        Engine.Reset();
        // The data storage address is set before any script is added, and the same URL also goes
        // to NetworkForntEnd at 303, so the data storage and the Photon client share one server
        // address.
        Config.urlDataStorage = serverUrl;
        Resources.Register("button", new AudioClip("button"));
        // Script execution order: the services first, GUIManager before UIPopup.
        Engine.ExecutionOrder[typeof(DataStorgeApi)] = -30;
        // The three services share -30, so this table gives them no order among themselves.
        Engine.ExecutionOrder[typeof(NetworkForntEnd)] = -30;
        Engine.ExecutionOrder[typeof(Language)] = -30;
        Engine.ExecutionOrder[typeof(GUIManager)] = -20;
        Engine.ExecutionOrder[typeof(UIPopup)] = -10;
        // Every object and field below is set between BeginLoad and EndLoad. Scripts that read
        // these fields depend on them being in place when the load ends.
        Engine.BeginLoad();

        var language = Obj("Language").AddComponent<Language>();
        foreach (var t in texts)
            language.text.Add(new LanguageText { key = t[0], gameLanguageText = new List<string> { t[1] } });
        // This key matches the SetSprite key set on the header's Title at 319.
        language.sprite.Add(new LanguageSprite { key = "Title", gameLanguageSprite = new List<Sprite> { S("title") } });
        Obj("DataStorgeApi").AddComponent<DataStorgeApi>();
        Obj("NetworkForntEnd").AddComponent<NetworkForntEnd>().serverAddress = serverUrl;
        Obj("FacebookManager").AddComponent<FacebookManager>();

        // The header: money, score, rank and the title.
        var header = Obj("GameHeader");
        foreach (var key in new[] { "money", "score" })
        {
            // The objects are named Money and Score, and their TextMeshes are MoneyText and
            // ScoreText. GetData keys are "money" and "score", the same PlayerPrefs keys that
            // Screen's saved line reads.
            var data = Obj(key == "money" ? "Money" : "Score", header.transform);
            Text(data.name + "Text", data.transform);
            data.AddComponent<GetData>().key = key;
        }
        var rank = Obj("Rank", header.transform);
        Sprite(rank, null);
        // The six rank sprites match the six rank textures that the leaderboard gets at 453.
        rank.AddComponent<SetRank>().Ranks = Sprites("rank", 6);
        var title = Obj("Title", header.transform);
        Sprite(title, null);
        title.AddComponent<SetSprite>().key = "Title";

        // Main window, with the tool box.
        var main = Obj("Main");
        Button("Play", main.transform);
        Button("MWLogout", main.transform);
        // SoundOff sits under the Sound button with its own sprite. The same object is handed to
        // GUIEvents at 513 and GUIManager at 531.
        var soundOff = Obj("SoundOff", Button("Sound", main.transform).transform);
        Sprite(soundOff, S("sound off"));
        var toolBox = Obj("ToolBox", main.transform).AddComponent<UIToolBox>();
        toolBox.toolBoxHeader = Obj("ToolBoxHeader", toolBox.transform).transform;
        toolBox.toolBoxBase = Obj("ToolBoxBase", toolBox.transform, 0.01f, -0.67f).transform;
        toolBox.Buttons = new[]
        {
            WindowButton("Shop", toolBox.transform, GUIWindow.ShopWindow).gameObject,
            WindowButton("Leaderboard", toolBox.transform, GUIWindow.LeaderboradWindow).gameObject,
            WindowButton("Levels", toolBox.transform, GUIWindow.LevelSelectionWindow).gameObject,
        };
        // The toolbox button is linked to the UIToolBox above, which holds the Shop, Leaderboard
        // and Levels window buttons.
        var toolBoxButton = Button("ToolBoxButton", main.transform);
        toolBoxButton.isToolBox = true;
        toolBoxButton.uiToolBox = toolBox;

        // Registration window: login mode, so email and confirm are hidden.
        var registration = Obj("Registration");
        var panel = Obj("UIPanel", registration.transform);
        panel.AddComponent<Animator>();
        // The email box takes 40 characters, and username, password and confirm take 20 each.
        var email = TextBox<UITextbox>("email", panel.transform, 40).gameObject;
        var username = TextBox<UITextbox>("username", panel.transform, 20).gameObject;
        var password = TextBox<UITextbox>("password", panel.transform, 20);
        password.isPassword = true;
        var confrim = TextBox<UITextbox>("confrimPassword", panel.transform, 20);
        confrim.isPassword = true;
        email.SetActive(false);
        confrim.gameObject.SetActive(false);
        // Register and login get UIButtonAnimation and are handed to GUIEvents at 511 and 512.
        var register = Button("RWRegister", registration.transform).gameObject;
        register.AddComponent<UIButtonAnimation>();
        var login = Button("RWLogin", registration.transform).gameObject;
        login.AddComponent<UIButtonAnimation>();
        Button("RWSubmit", registration.transform);
        Button("SignupFacebook", registration.transform);
        WindowButton("RWBack", registration.transform, GUIWindow.MainWindow);

        // Lobby and friends.
        var lobby = Obj("Lobby");
        Button("LCreateRoom", lobby.transform);
        Button("LobbyLogout", lobby.transform);
        WindowButton("LFriends", lobby.transform, GUIWindow.FriendsWindow);
        // The room list gets 8 rows. Both friend lists get 0.
        Scrolling<UIScrollingRooms>("RoomList", lobby.transform, 8);
        var friends = Obj("Friends");
        Button("FADDFriend", friends.transform);
        Button("InviteFacebook", friends.transform);
        WindowButton("FBack", friends.transform, GUIWindow.LobbyWindow);
        Scrolling<UIScrollingFriends>("FriendList", friends.transform, 0);
        Scrolling<UIScrollingFriendsRequest>("RequestList", friends.transform, 0);

        // The room.
        var inroom = Obj("Inroom");
        var room = Obj("Room", inroom.transform);
        Sprite(room, null);
        // The room object's own SpriteRenderer becomes InRoom's background at 392. There are three
        // maps and three backgrounds, equal in count.
        var inRoom = room.AddComponent<InRoom>();
        inRoom.characters = Sprites("character", 5);
        inRoom.tokens = Sprites("token", 7);
        inRoom.maps = Sprites("map", 3);
        inRoom.mapsBackground = Sprites("background", 3);
        // Index 0 is the waiting sprite and index 1 is the ready sprite.
        inRoom.state = new[] { S("waiting"), S("ready") };
        // These buttons send their function names, such as ChangeCharacter1, to the Room object
        // that carries InRoom.
        inRoom.player1Character = MessageButton("Character1", inroom.transform, room, "ChangeCharacter1");
        inRoom.player2Character = MessageButton("Character2", inroom.transform, room, "ChangeCharacter2");
        inRoom.player1Token = MessageButton("Token1", inroom.transform, room, "ChangeToken1");
        inRoom.player2Token = MessageButton("Token2", inroom.transform, room, "ChangeToken2");
        inRoom.map = MessageButton("Map", inroom.transform, room, "ChangeMap");
        inRoom.add1 = MessageButton("add1", inroom.transform, room, "AddFriend1");
        inRoom.add2 = MessageButton("add2", inroom.transform, room, "AddFriend2");
        inRoom.player1State = Sprite(Obj("State1", inroom.transform), null);
        inRoom.player2State = Sprite(Obj("State2", inroom.transform), null);
        inRoom.background = room.GetComponent<SpriteRenderer>();
        inRoom.username1 = Text("Username1", inroom.transform);
        inRoom.username2 = Text("Username2", inroom.transform);
        inRoom.startGame = Button("IRReady", inroom.transform);
        Button("LeaveRoom", inroom.transform);

        // The game: the board's seven slots, the two pieces to drag, the characters and the chat.
        var gameWindow = Obj("GameBoard");
        var game = Obj("Game").AddComponent<Game>();
        // There are seven slots, which the drop command's range check and Screen's seven printed
        // columns rely on.
        game._Token = new Token[7];
        for (int i = 0; i < 7; i++)
        {
            // Slot i sits at x = i, so the slots run from 0 to 6 along y = 0. Each has a trigger
            // Collider2D, which is what drop sends to the dragged piece.
            var slot = Obj("Slot" + i, gameWindow.transform, i, 0);
            slot.AddComponent<Collider2D>().isTrigger = true;
            game._Token[i] = slot.AddComponent<Token>();
        }
        // The pieces wait at y = 7, one on each side of the slots: Team1 at x = -2 and Team2 at x
        // = 8.
        game.team1Shape = Shape("Team1", gameWindow.transform, Team.Team1, -2);
        game.team2Shape = Shape("Team2", gameWindow.transform, Team.Team2, 8);
        // Each character gets five skeleton assets, as many as InRoom's five character sprites.
        game.player1 = Character("Player1", gameWindow.transform, Team.Team1);
        game.player2 = Character("Player2", gameWindow.transform, Team.Team2);
        game.pos1 = TextBox<UITextboxChat>("Chat1", gameWindow.transform, 60).transform;
        game.pos2 = TextBox<UITextboxChat>("Chat2", gameWindow.transform, 60).transform;
        game.pos1.GetComponent<UITextboxChat>().team = Team.Team1;
        game.pos2.GetComponent<UITextboxChat>().team = Team.Team2;
        // The ChatBox prefab holds a read-only 60-character UITextboxChat with MoveUp and a Text
        // child, and Game gets it as chatBox.
        var chatBox = Engine.NewPrefab("ChatBox");
        Text("Text", chatBox.transform);
        chatBox.AddComponent<UITextboxChat>().isReadOnly = true;
        // length is set through GetComponent on the component added the line before.
        chatBox.GetComponent<UITextboxChat>().length = 60;
        chatBox.AddComponent<MoveUp>();
        game.chatBox = chatBox;
        game.Turn = Obj("Turn", gameWindow.transform).transform;
        Button("GameExit", gameWindow.transform);

        // The result.
        var resultWindow = Obj("ResultWindow");
        var result = Obj("Result", resultWindow.transform).AddComponent<Result>();
        // The result sprite starts empty, and Result holds both the win and lose sprites to choose
        // from.
        result._spriteRenderer = Sprite(result.gameObject, null);
        result.win = S("win");
        result.lose = S("lose");
        result.moneyText = Text("ResultMoney", resultWindow.transform);
        result.scoreText = Text("ResultScore", resultWindow.transform);
        Button("FinishedGame", resultWindow.transform);

        // The shop: three tabs; items locked by rank and money.
        var shop = Obj("ShopWindow");
        foreach (var tab in new[] { "Tokens", "Coins", "Customize" }) Button(tab, shop.transform);
        WindowButton("ShopBack", shop.transform, GUIWindow.MainWindow);
        var panelTokens = Obj("PanelTokens", shop.transform);
        var panelCoins = Obj("PanelCoins", shop.transform);
        var panelCustomize = Obj("PanelCustomize", shop.transform);
        // Item takes an id, a panel, a rank and a price. For example, Token2 needs rank 1 and
        // costs 300.
        Item("Token0", panelTokens, 0, 100); Item("Token2", panelTokens, 1, 300); Item("Token3", panelTokens, 2, 700);
        foreach (var pack in new[] { "100Coins", "300Coins", "700Coins", "50000Coins" }) Button(pack, panelCoins.transform);
        Item("watsh", panelCustomize, 0, 150); Item("shoz", panelCustomize, 0, 200); Item("glass", panelCustomize, 1, 250);
        Item("Larmitems", panelCustomize, 2, 300); Item("Skin", panelCustomize, 3, 400);
        // Only the Tokens panel starts active.
        panelCoins.SetActive(false);
        panelCustomize.SetActive(false);

        // The leaderboard.
        var leaderboard = Obj("Leaderborad");
        // The leaderboard shows 10 rows and gets six rank textures, rank0 to rank5.
        var board = Scrolling<UIScrollingLeaderBoard>("LeaderBoard", leaderboard.transform, 10);
        board.headerTexture = Tex("leaderboard header");
        board.Ranks = new Texture2D[6];
        for (int i = 0; i < 6; i++) board.Ranks[i] = Tex("rank" + i);
        WindowButton("LeaderboardBack", leaderboard.transform, GUIWindow.MainWindow);

        // Level selection: 40 levels, ten a page.
        var levels = Obj("LevelSelection");
        // There are four page icons at x = 0 to 3, y = -3, and ten level slots, so 4 × 10 covers
        // levelNumber 40.
        Obj("LevelManager", levels.transform).AddComponent<LevelManager>().levelNumber = 40;
        var pages = Obj("Pagination", levels.transform);
        var pagination = pages.AddComponent<UIPagination>();
        pagination.pagesIcon = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            pagination.pagesIcon[i] = Obj("Page" + i, pages.transform, i, -3).transform;
            Sprite(pagination.pagesIcon[i].gameObject, null);
        }
        pagination.pageEnabled = S("page on");
        pagination.pageDisabled = S("page off");
        var digits = Sprites("digit", 10);
        pagination.levels = new UILevel[10];
        for (int i = 0; i < 10; i++)
        {
            // The level slots form two rows of five using i % 5 and i / 5. i = 6 is named Level7
            // and sits at (1, 1) with Level 7.
            var level = Obj("Level" + (i + 1), pages.transform, i % 5, i / 5);
            Sprite(level, S("level"));
            var uiLevel = level.AddComponent<UILevel>();
            uiLevel.id = level.name;
            uiLevel.Level = i + 1;
            uiLevel.uiStars = Obj("Stars", level.transform).AddComponent<UIStars>();
            // The three star renderers start empty, and UIStars gets the on and off sprites for
            // them.
            uiLevel.uiStars.stars = new[] { Sprite(Obj("Star1", uiLevel.uiStars.transform), null), Sprite(Obj("Star2", uiLevel.uiStars.transform), null), Sprite(Obj("Star3", uiLevel.uiStars.transform), null) };
            uiLevel.uiStars.starEnabled = S("star on");
            uiLevel.uiStars.starDisabled = S("star off");
            var numbers = Obj("Number", level.transform).AddComponent<UINumbers>();
            // All ten levels share one array of ten digit sprites, digit0 to digit9, each level
            // with two digit renderers.
            numbers.numbers = digits;
            numbers.number1 = Sprite(Obj("Digit1", numbers.transform), null);
            numbers.number2 = Sprite(Obj("Digit2", numbers.transform), null);
            uiLevel.uiNumbers = numbers;
            pagination.levels[i] = uiLevel;
        }
        // Left and Right send their messages to the Pagination object, which carries UIPagination.
        pagination.buttonLeft = MessageButton("Left", levels.transform, pages, "MoveIndexLeft");
        pagination.buttonRight = MessageButton("Right", levels.transform, pages, "MoveIndexRight");
        WindowButton("LevelsBack", levels.transform, GUIWindow.MainWindow);

        // The menu, the popups and the GUI's events.
        var popup = Obj("UIPopup").AddComponent<UIPopup>();
        // The popup gets its background, ad and radio textures plus fixed pixel sizes for its box
        // and buttons.
        popup.backGround = Tex("popup");
        popup.widthBackground = 500; popup.heightBackground = 300;
        popup.widthButton = 150; popup.heightButton = 60;
        popup.accpetButtonPos = new Vector2(0.4f, 0.65f);
        popup.rejectButtonPos = new Vector2(0.6f, 0.65f);
        popup.adsImage = Tex("ad");
        popup.radioEnable = Tex("radio on");
        popup.radioDisable = Tex("radio off");

        // GUIEvents needs the registration panel and boxes, the sound object and the three shop
        // panels, so it comes after all of them.
        var events = Obj("GUIEvents").AddComponent<GUIEvents>();
        events.UIPanel = panel;
        events.email = email;
        events.username = username;
        events.password = password.gameObject;
        events.confrimPassword = confrim.gameObject;
        events.register = register;
        events.login = login;
        events.sound = soundOff;
        events.panelTokens = panelTokens;
        events.panelCoins = panelCoins;
        events.panelCustomize = panelCustomize;

        // GUIManager is added last, after every window root it is given already exists. guiWindow
        // is set to ShopWindow here, while Screen reads _GUIWindow.
        var manager = Obj("GUIManager").AddComponent<GUIManager>();
        manager.guiWindow = GUIWindow.ShopWindow;
        manager.MainWindow = main;
        manager.RegistrationWindow = registration;
        manager.LobbyWindow = lobby;
        manager.FriendsWindow = friends;
        manager.InroomWindow = inroom;
        manager.GameWindow = gameWindow;
        manager.ResultWindow = resultWindow;
        manager.ShopWindow = shop;
        manager.LeaderboradWindow = leaderboard;
        manager.LevelSelectionWindow = levels;
        manager.GameHeader = header;
        manager.sound = soundOff;

        Engine.EndLoad();
    }

    /// <summary>
    /// Every list shares the same row size, window rectangle and background rectangle, and only
    /// numRows and the background texture's name differ.
    /// </summary>
    static T Scrolling<T>(string name, Transform parent, int rows) where T : UIScrolling
    {
        var list = Obj(name, parent).AddComponent<T>();
        list.numRows = rows;
        list.rowSize = new Vector2(600, 50);
        list.rectWindowScrollView = new Rect(200, 150, 620, 450);
        list.rectBackgroundScrollView = new Rect(180, 130, 660, 490);
        list.backgroundScrollView = Tex(name + " background");
        return list;
    }

    /// <summary>
    /// The Lock child carries the "lock" sprite, and ItemsRank holds the item's rank and price.
    /// </summary>
    static void Item(string id, GameObject panel, int rank, int price)
    {
        var b = Button(id, panel.transform);
        Sprite(Obj("Lock", b.transform), S("lock"));
        var item = b.gameObject.AddComponent<ItemsRank>();
        item.rank = rank;
        item.price = price;
    }

    /// <summary>
    /// The holder sits at (x, 7). Its child named name + "Shape" gets the Dragable that Driver
    /// sends the drag messages to, along with a Face that has seven token skeleton assets. Beside
    /// the Shape child, three empty Slide sprites sit under Childs.
    /// </summary>
    static Dragable Shape(string name, Transform parent, Team team, float x)
    {
        var holder = Obj(name, parent, x, 7);
        var shape = Obj(name + "Shape", holder.transform);
        Sprite(shape, null);
        var face = Obj("Face", shape.transform);
        face.AddComponent<SkeletonAnimation>();
        var faces = new SkeletonDataAsset[7];
        for (int i = 0; i < 7; i++) faces[i] = new SkeletonDataAsset("token face " + i);
        face.AddComponent<TokenAnimation>().tokensAnimation = faces;
        var childs = Obj("Childs", holder.transform);
        for (int i = 0; i < 3; i++) Sprite(Obj("Slide" + i, childs.transform), null);
        var dragable = shape.AddComponent<Dragable>();
        dragable._Team = team;
        dragable.spriteTokens = Sprites("token", 7);
        dragable.spriteSlideTokens = Sprites("slide token", 7);
        return dragable;
    }

    /// <summary>
    /// SkeletonAnimation goes on the same object as AnimationControll, and Screen reads that
    /// SkeletonAnimation for each player.
    /// </summary>
    static AnimationControll Character(string name, Transform parent, Team team)
    {
        var g = Obj(name, parent);
        g.AddComponent<SkeletonAnimation>();
        var character = g.AddComponent<AnimationControll>();
        character.team = team;
        character.chacactersAnimation = new SkeletonDataAsset[5];
        for (int i = 0; i < 5; i++) character.chacactersAnimation[i] = new SkeletonDataAsset("character " + i);
        return character;
    }
}
