/*
 * Builds the scene that MainBoardView, MainBoardSceneController, DiceComponent and InputScript
 * expect, entirely in code. Each object is made with Node or Make and parented under the root, the
 * canvas or a menu. Serialize then fills the view's, the controller's and each die's fields from
 * anonymous objects whose property names match those field names. The die templates and the swatch
 * template sit under a second root that Wake never activates. Only after every field is set does
 * Wake switch the board root on.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the board that the two scripts expect, as a loaded scene would hold it: the controller, the
/// view with its menus, one InputScript, a camera, two lights and the four die prefabs. It is built
/// under an inactive root that Wake activates once every field is set.
/// </summary>
public class Board
{
    /// <summary>
    /// Player reads these public handles to drive the board and to print what it shows.
    /// </summary>
    public readonly MainBoardView view;
    public readonly MainBoardSceneController controller;
    public readonly List<Light> lights = new List<Light>();
    public readonly Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();
    public readonly Toggle audioCheckbox;
    public readonly RectTransform swatchesGrid;
    public readonly Text results;
    public readonly Text swatchesHeader;
    public readonly Image colorPanel1;
    public readonly Image colorPanel2;
    public readonly Button lockButton;
    public readonly Dropdown backgroundDropdown;
    public readonly Animator tutorial;
    public readonly GameObject menuButton;
    public readonly GameObject typeContent;
    public readonly Dictionary<string, GameObject> menus = new Dictionary<string, GameObject>();
    /// <summary>
    /// The board root starts inactive so that no component under it wakes before Serialize has
    /// filled its fields.
    /// </summary>
    private readonly GameObject _root = new GameObject("Board");
    /// <summary>
    /// The templates' root stays inactive for good, because Wake activates only _root. Template
    /// dice therefore never run Start, and never add themselves to the controller's lists of
    /// existing dice.
    /// </summary>
    private readonly GameObject _prefabs = new GameObject("Prefabs");
    /// <summary>
    /// Every die body shares this one material.
    /// </summary>
    private readonly Material _diceMaterial = new Material { name = "Dice" };

    public Board()
    {
        _root.SetActive(false);
        _prefabs.SetActive(false);
        var canvas = Node("Canvas", _root.transform);
        // The camera sits 20 units above the board. Under the stub camera, orthographicSize 10
        // gives Screen.height / 20 pixels per world unit, so a 1000-pixel-high screen shows 50
        // pixels per unit.
        var camera = Make<Camera>("Main Camera", _root.transform);
        camera.orthographicSize = 10f;
        camera.transform.position = new Vector3(0f, 20f, 0f);
        // Player reports the first light's intensity and colour.
        lights.Add(Make<Light>("Sun", _root.transform));
        lights.Add(Make<Light>("Fill", _root.transform));
        Make<InputScript>("Input", _root.transform);

        // These eight colours become the view's _colorVariationsList. Index 0 is white and index 1
        // is black.
        var palette = new List<Color> { Color.white, Color.black, new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.6f, 0.2f), new Color(0.1f, 0.3f, 0.9f), new Color(1f, 0.85f, 0.1f), new Color(0.6f, 0.2f, 0.8f), new Color(1f, 0.5f, 0f) };
        var backgroundSprites = new List<Sprite>();
        var backgroundMaterials = new List<Material>();
        // Background sprites and materials are paired by index: four of each.
        for (int i = 0; i < 4; i++)
        {
            backgroundSprites.Add(new Sprite { name = "Background " + i });
            backgroundMaterials.Add(new Material { name = "Background " + i });
        }

        menuButton = Node("Menu Button", canvas);
        var menuButtonImages = new List<Image>();
        // Three icon buttons sit under the menu button. Player shows the colour of the first of
        // these images.
        foreach (var name in new[] { "Add", "Delete", "Options" })
        {
            menuButtonImages.Add(ImageButton(name, menuButton.transform).image);
        }
        typeContent = Node("Type Content", canvas);
        // Each DiceType gets one child named "Type_" plus the type name, holding an inactive "Item
        // Checkmark". Player lists the types whose checkmark is active.
        foreach (var type in System.Enum.GetNames(typeof(DiceType)))
        {
            Node("Item Checkmark", Node("Type_" + type, typeContent.transform).transform, false);
        }
        // All seven menus start hidden, and each is keyed by the name Player prints. The
        // dictionary keeps this order when Player lists the open menus.
        foreach (var name in new[] { "Side Menu", "Type Menu", "Texture Menu", "Swatches", "Light Colour Panel", "Game Options", "Selected Item" })
        {
            menus[name] = Node(name, canvas.transform, false);
        }
        menus["Game Options"].AddComponent<Animator>();
        menus["Selected Item"].AddComponent<Animator>();
        // The grid starts with no children. Player's swatch command presses the Button on the
        // grid's Nth child.
        swatchesGrid = new GameObject("Swatches Grid", typeof(RectTransform)).transform as RectTransform;
        swatchesGrid.parent = menus["Swatches"].transform;
        // The swatch template goes under the inactive templates root.
        var swatchItem = ImageButton("Swatch", _prefabs.transform);
        tutorial = Make<Animator>("Tutorial Overlay", canvas);
        results = Make<Text>("Results", canvas);
        swatchesHeader = Make<Text>("Swatches Header", menus["Swatches"].transform);
        colorPanel1 = Make<Image>("Dice Colour", menus["Selected Item"].transform);
        colorPanel2 = Make<Image>("Digits Colour", menus["Selected Item"].transform);
        lockButton = ImageButton("Lock", menus["Selected Item"].transform);
        backgroundDropdown = Make<Dropdown>("Background", menus["Game Options"].transform);
        // The dropdown gets its own Image and a caption Text. Player shows the caption's colour.
        backgroundDropdown.image = backgroundDropdown.gameObject.AddComponent<Image>();
        backgroundDropdown.captionText = Make<Text>("Caption", backgroundDropdown.transform);
        audioCheckbox = Make<Toggle>("Sound", menus["Game Options"].transform);
        // The checkbox and the intensity slider get their starting values before the listeners
        // below are added. Setting them here therefore calls no view method.
        audioCheckbox.isOn = true;
        foreach (var name in new[] { "intensity", "red", "green", "blue" })
        {
            sliders[name] = Make<Slider>(name, menus["Game Options"].transform);
        }
        sliders["intensity"].value = 1f;

        view = Make<MainBoardView>("View", canvas);
        // Every property name must match a field of MainBoardView. Otherwise GetField returns null
        // and SetValue throws a NullReferenceException. A shorthand member such as swatchesHeader
        // takes its name from the variable.
        Serialize(view, new
        {
            _menuButton = menuButton,
            _sideMenu = menus["Side Menu"],
            menuButtonImagesList = menuButtonImages,
            _tutorialOverlay = tutorial.gameObject,
            _results = results,
            _diceTypeDropdown = menus["Type Menu"],
            _diceTextureDropdown = menus["Texture Menu"],
            _colorVariationsList = palette,
            _colorDisplayPanel1 = colorPanel1,
            _colorDisplayPanel2 = colorPanel2,
            _colorChangeButton1 = Make<Button>("Dice Colour Button", menus["Selected Item"].transform),
            _colorChangeButton2 = Make<Button>("Digits Colour Button", menus["Selected Item"].transform),
            _lockDieButton = lockButton,
            _lockedSprite = new Sprite { name = "locked" },
            _unlockedSprite = new Sprite { name = "unlocked" },
            _backgroundChangeDropdown = backgroundDropdown,
            _backgroundChangeDropdownArrow = Make<Image>("Arrow", backgroundDropdown.transform),
            _listOfBackgroundPreviewSprites = backgroundSprites,
            _audioEnableCheckbox = audioCheckbox,
            _lightColorPanel = menus["Light Colour Panel"],
            _lightColorSelectButton = Make<Button>("Light Colour", menus["Game Options"].transform),
            _lightColorPreviewImage = Make<Image>("Light Colour Preview", menus["Game Options"].transform),
            _lightColorSlider_R = sliders["red"],
            _lightColorSlider_G = sliders["green"],
            _lightColorSlider_B = sliders["blue"],
            lightIntensityScroll = sliders["intensity"],
            swatchesMenu = menus["Swatches"],
            swatchesHeader,
            swatchesGrid,
            swatchItem = swatchItem.gameObject,
            typeContent,
            materialContent = Node("Material Content", canvas),
            TopLimit = Marker("Top Limit", canvas, Screen.width / 2f, Screen.height * 0.95f),
            BotLimit = Marker("Bottom Limit", canvas, Screen.width / 2f, Screen.height * 0.05f),
            LeftLimit = Marker("Left Limit", canvas, Screen.width * 0.05f, Screen.height / 2f),
            RightLimit = Marker("Right Limit", canvas, Screen.width * 0.95f, Screen.height / 2f),
            selectedItemMenu = menus["Selected Item"],
            gameOptionsMenu = menus["Game Options"],
        });
        // The listeners drop the value they are passed and call the view's handlers with no
        // arguments.
        sliders["intensity"].onValueChanged.AddListener(value => view.ChangeLightsIntensityScroll());
        sliders["red"].onValueChanged.AddListener(value => view.ChangeLightsColorScroll());
        sliders["green"].onValueChanged.AddListener(value => view.ChangeLightsColorScroll());
        sliders["blue"].onValueChanged.AddListener(value => view.ChangeLightsColorScroll());
        audioCheckbox.onValueChanged.AddListener(isOn => view.SwitchAudioState());

        // The floor starts with background material 0.
        var floor = Make<MeshRenderer>("Floor", _root.transform);
        floor.sharedMaterial = backgroundMaterials[0];
        // The board's centre is one unit above the origin.
        var center = Node("Center Of Board", _root.transform).transform;
        center.position = new Vector3(0f, 1f, 0f);
        controller = Make<MainBoardSceneController>("Controller", _root.transform);
        // The list order must match DiceType, from Text at 0 to D6 at 3. Faces go up, down, right,
        // left, forward, back. D6 puts 1 against 6, 2 against 5 and 3 against 4. D2 is a flat coin
        // with markers for up and down only. D3 and Text put each value on two opposite faces.
        Serialize(controller, new
        {
            _refferencesToDicePrefabs = new List<GameObject>
            {
                Die(DiceType.Text, Vector3.one, true, "Yes", "Yes", "No", "No", "Maybe", "Maybe"),
                Die(DiceType.D2, new Vector3(1f, 0.1f, 1f), false, "1", "2"),
                Die(DiceType.D3, Vector3.one, false, "1", "1", "2", "2", "3", "3"),
                Die(DiceType.D6, Vector3.one, false, "1", "6", "2", "5", "3", "4"),
            },
            _centerOfBoard = center,
            _listOfBackgroundMaterials = backgroundMaterials,
            gameFloorMeshRenderer = floor,
        });
    }

    /// <summary>
    /// Wakes the board as the engine wakes a loaded scene.
    /// </summary>
    public void Wake()
    {
        // Only the board root is activated here; the templates root stays inactive.
        _root.SetActive(true);
    }

    /// <summary>
    /// A die prefab: a box body with its faces marked on the outer side of each face, in the order
    /// up, down, right, left, forward, back.
    /// </summary>
    private GameObject Die(DiceType type, Vector3 size, bool isText, params string[] faces)
    {
        // Each template is named after its DiceType and lives under the inactive templates root.
        var die = Node(type.ToString(), _prefabs.transform);
        // The raycast in InputScript hits this collider on the die root, where the DiceComponent
        // also sits.
        die.AddComponent<BoxCollider>().size = size;
        var renderer = Make<MeshRenderer>("Body", die.transform);
        renderer.sharedMaterial = _diceMaterial;
        // InputScript and Player find this child by the name "Highlight", and it starts off.
        Node("Highlight", die.transform, false);
        // These are the full extents along each axis. They are halved below so that each marker
        // lands on a face centre: D2's height of 0.1 puts its up marker at y 0.05.
        var sides = new[] { new Vector3(0f, size.y, 0f), new Vector3(0f, -size.y, 0f), new Vector3(size.x, 0f, 0f), new Vector3(-size.x, 0f, 0f), new Vector3(0f, 0f, size.z), new Vector3(0f, 0f, -size.z) };
        var markers = new List<Transform>();
        // Only as many markers are made as there are faces given, so D2 gets just the up and down
        // markers.
        for (int i = 0; i < faces.Length; i++)
        {
            // The marker's name is the face value. DiceComponent reads the face by parsing this
            // name with int.Parse, or by using it as text for the Text die.
            markers.Add(Node(faces[i], die.transform).transform);
            markers[i].localPosition = sides[i] / 2f;
        }
        // The Rigidbody and AudioSource are added while the anonymous object is built, which
        // happens before Serialize runs. bodyColor keeps its default of 0.
        Serialize(die.AddComponent<DiceComponent>(), new
        {
            diceType = type,
            isTextDice = isText,
            diceRigidBody = die.AddComponent<Rigidbody>(),
            diceRenderer = renderer,
            lockIndictor = Node("Lock Mark", die.transform, false),
            _faceMarkers = markers,
            _rollSound = die.AddComponent<AudioSource>(),
            digitsColor = 1,
            glossiness = 0.5f,
        });
        return die;
    }

    /// <summary>
    /// The marker's world position is set to screen-pixel values. With a screen 1000 pixels high,
    /// TopLimit sits at y 950.
    /// </summary>
    private static Transform Marker(string name, GameObject parent, float x, float y)
    {
        var marker = Node(name, parent.transform).transform;
        marker.position = new Vector3(x, y, 0f);
        return marker;
    }

    /// <summary>
    /// A node made active stays inactive in the hierarchy until every parent above it is active.
    /// </summary>
    private static GameObject Node(string name, Transform parent, bool active = true)
    {
        var node = new GameObject(name);
        node.transform.parent = parent;
        node.SetActive(active);
        return node;
    }

    private static GameObject Node(string name, GameObject parent)
    {
        return Node(name, parent.transform);
    }

    private static T Make<T>(string name, Transform parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The button's image is set explicitly, so that its sprite can be read later, as Player does
    /// with the lock icon.
    /// </summary>
    private static Button ImageButton(string name, Transform parent)
    {
        var button = Make<Button>(name, parent);
        button.image = button.gameObject.AddComponent<Image>();
        return button;
    }

    private static T Make<T>(string name, GameObject parent) where T : Component
    {
        return Make<T>(name, parent.transform);
    }

    /// <summary>
    /// Sets the component's fields, private [SerializeField] ones too, from the properties of the
    /// given object that have the same names, as the engine's scene loader does.
    /// </summary>
    private static void Serialize(Component target, object fields)
    {
        // Only the anonymous object's public properties are read. A field name missing on the
        // target throws, and so does a value of the wrong type.
        foreach (var property in fields.GetType().GetProperties())
        {
            target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, property.GetValue(fields));
        }
    }
}
