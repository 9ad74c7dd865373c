/*
 * Runs the main dice board. It wires input and view events to handlers that create, delete,
 * duplicate, retype, recolour and lock dice, and that change the lights and the floor material. A
 * once-a-second coroutine waits until every registered die is nearly still, then reads each die
 * and builds one result string for the view under the selected results mode. The dice lists, the
 * limits and the background index are static, so they are shared by every instance. Settings and
 * dice are saved to PlayerPrefs on pause and quit, and restored in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainBoardSceneController : SceneController
{
    /// <summary>
    /// Static, so both lists outlive any one board and are shared by every instance. This class
    /// only reads them and never adds or removes entries itself. The component list drives
    /// counting, saving and jumping.
    /// </summary>
    public static List<GameObject> _listOfExistingDices = new List<GameObject>();
    public static List<DiceComponent> _listOfExistingDicesComponents = new List<DiceComponent>();
    /// <summary>
    /// Indexed by the view's diceTypeIndex when creating or retyping a die, and searched by
    /// DiceType when restoring saved dice.
    /// </summary>
    [SerializeField] List<GameObject> _refferencesToDicePrefabs;
    [SerializeField] Transform _centerOfBoard;
    [SerializeField] List<Material> _listOfBackgroundMaterials;
    [SerializeField] MeshRenderer gameFloorMeshRenderer;
    public static bool audioEnabled = true;

    /// <summary>
    /// Chooses how CountDices combines the read numbers. It is stored in PlayerPrefs under "sum" as
    /// its int value.
    /// </summary>
    private ResultsType resultsType;



    private MainBoardView _mainBoardView;
    private InputScript _input;
    private List<Light> _listOfGameLights = new List<Light>();
    IEnumerator diceCheckCoroutine;
    /// <summary>
    /// Seconds between passes of CheckDicesInScene.
    /// </summary>
    const float TimeBetweenCoroutineChecks = 1f;
    /// <summary>
    /// Static, so SaveAllData reads the last index set by ChangeGameBackground.
    /// </summary>
    public static int currentBackgroundIndex;
    /// <summary>
    /// Awake fetches the view and the input first because every subscription below dereferences
    /// them. Lights must be collected before OnGameBeingLoaded puts the saved colour on them, and
    /// that runs before index 0 is read for the colour preview and the sliders, so they show the
    /// restored colour. The restored state goes through handlers that are already wired.
    /// </summary>
    private void Awake()
    {
        // The frame rate is capped at 60.
        Application.targetFrameRate = 60;
        Shader.SetGlobalFloat("ExtendedMenuButtonsOpacity", 1f);
        _mainBoardView = FindObjectOfType<MainBoardView>();
        _input = FindObjectOfType<InputScript>();
        SetLimitParams();
        _input.onObjectBeingDeselectedEvent += OnObjectBeingDeselected;
        _input.onObjectBeingSelectedEvent += OnObjectBeingSelected;
        _input.onDiceSwipeUpEvent += OnSwipeUp;
        _input.onDiceSwipDownEvent += OnSwipeDown;
        _input.JumpAll += AllDiceJump;
        _input.onNonUIclickEvent += CloseGameOptionsMenu;
        _input.onSendInfoAboutDieLockEvent += ManageLockDieEvent;



        _mainBoardView.onAddDiceButtonEvent += CreateDice;
        _mainBoardView.onDeleteDiceButtonEvent += DeleteDice;
        _mainBoardView.onChangeDiceColorEvent += ChangeMaterialParameter;
        _mainBoardView.onChangeDiceShaderFloatEvent += ChangeMaterialParameter;
        _mainBoardView.onDiceChangeButtonEvent += ChangeExistingDiceType;
        _mainBoardView.onDuplicateButtonEvent += DuplicateSelectedDice;
        _mainBoardView.onChangeBackgroundMaterialEvent += ChangeGameBackground;
        _mainBoardView.onChangeLightsIntensityEvent += ChangeLightsIntensity;
        _mainBoardView.onChangeLightsColorEvent += ChangeLightColor;
        _mainBoardView.onLockDieButtonEvent += ManageLockDieEvent;
        _mainBoardView.onDeleteDiceSideMenuButtonEvent += DeleteDieThroughUI;

        AddAllLightsToList();
        OnGameBeingLoaded();
        // This assumes the scene has at least one light, since index 0 is read without a check.
        _mainBoardView.currentLightColor = _listOfGameLights[0].color;
        _mainBoardView.UpdateLightColorPreviews();
        _mainBoardView.UpdateLightsColorScrollValues();
        _mainBoardView.colorSettingsDone = true;
    }

    private void Start()

    {

        // The coroutine never exits its loop, so it runs until the object is deactivated or
        // destroyed.
        diceCheckCoroutine = CheckDicesInScene();
        StartCoroutine(diceCheckCoroutine);
    }

    /// <summary>
    /// Every Light in the scene at Awake time is collected. Lights added later are not touched by
    /// the colour or intensity handlers.
    /// </summary>
    private void AddAllLightsToList()
    {

        foreach (var light in FindObjectsOfType<Light>())
        {
            _listOfGameLights.Add(light);
        }


    }

    /// <summary>
    /// The colour is saved once per light, so it is not saved at all when the list is empty.
    /// </summary>
    private void ChangeLightColor(Color newLightColor)
    {
        foreach (var light in _listOfGameLights)
        {
            light.color = newLightColor;
            PlayerPrefsX.SetColor("lightColor", newLightColor);
        }
    }

    /// <summary>
    /// Called from input with the lock state it reports. It only mirrors that state in the view and
    /// does not change the die.
    /// </summary>
    private void ManageLockDieEvent(bool isLocked)
    {
        _mainBoardView.isSelectedDiceLocked = isLocked;
        _mainBoardView.UpdateLockGraphic(isLocked);

    }

    /// <summary>
    /// Toggles the selected die: isLocked is flipped, and the indicator is set to the opposite of
    /// its current active state. The new isLocked value is then pushed to the view. This needs a
    /// selected die component.
    /// </summary>
    private void ManageLockDieEvent()
    {
        _input.selectedObjectDiceComponent.isLocked = !_input.selectedObjectDiceComponent.isLocked;
        _input.selectedObjectDiceComponent.lockIndictor.SetActive(!_input.selectedObjectDiceComponent.lockIndictor.activeInHierarchy);
        _mainBoardView.isSelectedDiceLocked = _input.selectedObjectDiceComponent.isLocked;
        _mainBoardView.UpdateLockGraphic(_input.selectedObjectDiceComponent.isLocked);
    }

    void Update()
    {
        // A debug key that logs whether a die menu is open.
        if (Input.GetKeyDown(KeyCode.D))
        {
            Debug.Log("is Dice Menu open: " + DiceComponent.IsMenuOpen);
        }


    }

    /// <summary>
    /// The spawn point is the board centre at its own height, offset by a random value from -5 to 5
    /// on x and z. For example, a centre of (0,0,0) with draws of 2.5 and -4 gives (2.5,0,-4).
    /// </summary>
    private Vector3 DisplacedSpawnPoint()
    {
        Vector3 spawnPoint = _centerOfBoard.position;
        spawnPoint += new Vector3(UnityEngine.Random.Range(-5f, 5f), 0f, UnityEngine.Random.Range(-5f, 5f));
        return spawnPoint;
    }

    private void CreateDice()
    {

        if (_refferencesToDicePrefabs[_mainBoardView.diceTypeIndex] != null)
        {
            // The die is parented under the board centre and spawned unrotated. It has to register
            // itself in the static lists to be counted, since this method does not add it.
            Instantiate(_refferencesToDicePrefabs[_mainBoardView.diceTypeIndex], DisplacedSpawnPoint(), Quaternion.identity, _centerOfBoard);
            Debug.Log("Added new die with index of " + (_listOfExistingDices.Count - 1));
        }
        else
        {
            Debug.Log("Dice prefab of selected dice type is null. Please set it in editor.");
        }

    }
    /// <summary>
    /// Removes the last entry in the list. Unity's Destroy is deferred to the end of the frame, so
    /// the count in the log still includes that die.
    /// </summary>
    private void DeleteDice()
    {
        if (_listOfExistingDices.Count > 0)
        {
            int index = _listOfExistingDices.Count - 1;
            Destroy(_listOfExistingDices[index]);
            Debug.Log("Destroyed dice with index " + index + ". Dices left on board: " + _listOfExistingDices.Count);
        }
        else
        {
            Debug.Log("There are no dices to destroy");
        }
    }

    private void DeleteSpecificDice(GameObject obj)
    {
        Destroy(obj);
    }

    private void CountDices()
    {
        int wrongSideCounter = 0;
        int sum = 0;
        List<int> listOfScores = new List<int>();
        List<string> stringScores = new List<string>();
        string finalResult = null;
        // Each die falls into exactly one bucket: a wrong position is counted, a number die adds
        // an int, and a text die adds a string.
        foreach (var diceComponent in _listOfExistingDicesComponents)
        {
            switch (resultsType)
            {
                // With mode None the first die clears the results and returns at once. With no
                // dice this loop is skipped and the later switch yields an empty string.
                case ResultsType.None:
                    RefreshResultsOnUI(string.Empty);
                    return;

            }
            if (diceComponent.HasWrongPosition() == true)
            {
                wrongSideCounter++;
            }
            else if (diceComponent.isTextDice == false && diceComponent.HasWrongPosition() == false)
            {

                diceComponent.CheckNumber();
                listOfScores.Add(diceComponent.myResult);
            }
            else if (diceComponent.isTextDice == true && resultsType != ResultsType.None)
            {
                diceComponent.CheckNumber();
                stringScores.Add(diceComponent.stringResult);

            }
        }
        Debug.Log("Wrong= " + wrongSideCounter + "INT= " + listOfScores.Count + "String= " + stringScores.Count);
        // Each numeric mode works on the read values, for example 3, 6 and 2. Best sorts them and
        // gives 6, Sum gives 11 and Worst gives 2. A mode with no numbers leaves finalResult null,
        // which concatenates as empty.
        switch (resultsType)
        {
            case ResultsType.None:
                finalResult = string.Empty;
                break;


            case ResultsType.Best:
                listOfScores.Sort();
                if (_listOfExistingDices.Count >= 1 && listOfScores.Count > 0)
                {
                    finalResult = listOfScores[listOfScores.Count - 1].ToString();
                }
                break;
            case ResultsType.Sum:
                if (_listOfExistingDices.Count >= 1 && listOfScores.Count > 0)
                {
                    foreach (var score in listOfScores)
                    {
                        sum += score;
                    }
                    finalResult = sum.ToString();
                }
                break;
            case ResultsType.Worst:
                listOfScores.Sort();
                if (_listOfExistingDices.Count >= 1 && listOfScores.Count > 0)
                {
                    finalResult = listOfScores[0].ToString();
                }
                break;
            // The values stay in read order, joined by " | ", for example "3 | 6 | 2" with no
            // trailing separator.
            case ResultsType.List:

                for (int i = 0; i < listOfScores.Count; i++)
                {
                    if (i == listOfScores.Count - 1)
                    {
                        finalResult += listOfScores[i];
                        break;
                    }
                    finalResult = finalResult + listOfScores[i] + " | ";
                }
                break;
            // The values are sorted, the highest is dropped and the rest are summed: 2, 3 and 6
            // give 5. With one die the list empties and the result is "0".
            case ResultsType.DropHighest:
                listOfScores.Sort();
                if (_listOfExistingDices.Count >= 1 && listOfScores.Count >= 1)
                {
                    finalResult = listOfScores[0].ToString();
                    listOfScores.RemoveAt(listOfScores.Count - 1);
                    foreach (var score in listOfScores)
                    {
                        sum += score;
                    }
                    finalResult = sum.ToString();
                }
                break;
            // With 2, 3 and 6 the lowest is dropped, giving 9. With one die the result is "0".
            case ResultsType.DropLowest:
                listOfScores.Sort();
                if (_listOfExistingDices.Count >= 1 && listOfScores.Count >= 1)
                {
                    listOfScores.RemoveAt(0);
                    foreach (var score in listOfScores)
                    {
                        sum += score;
                    }
                    finalResult = sum.ToString();
                }
                break;
            // Index (Count-1)/2 picks the lower middle of an even count. Four sorted values 1, 2,
            // 5 and 6 give index 1 and result "2", while three values give their true median.
            case ResultsType.Middle:
                listOfScores.Sort();
                if (_listOfExistingDices.Count >= 1 && listOfScores.Count >= 1)
                {
                    finalResult = listOfScores[(listOfScores.Count - 1) / 2].ToString();
                }
                break;

        }
        // Text results come after any numeric part. Each one is followed by " | ", so the string
        // ends with a separator.
        if (stringScores != null && stringScores.Count >= 1)
        {

            finalResult = finalResult + " | ";

            foreach (var item in stringScores)
            {
                finalResult = finalResult + item + " | ";
            }
        }
        // When some dice land wrongly, a red "?x" and their count are appended, for example "11 |
        // ?x2" with the marker text in red.
        if (wrongSideCounter >= 1)
        {
            if (resultsType == ResultsType.None)
            {
                RefreshResultsOnUI(string.Empty);
            }
            RefreshResultsOnUI(finalResult + " | <color=red>?x</color>" + "<color=red>" + wrongSideCounter + "</color>");
        }
        else
        {
            RefreshResultsOnUI(finalResult);
        }
    }

    /// <summary>
    /// The int is cast to the enum without a range check. A value matching no member is kept, and
    /// CountDices then takes no numeric case.
    /// </summary>
    public void SwitchDisplayResultType(int type)
    {
        resultsType = (ResultsType)type;
    }

    /// <summary>
    /// Each pass first updates each die's wrong-side state and then counts the near-still dice.
    /// Results are computed only when all of them are still. With no dice, 0 equals 0, so
    /// CountDices still runs every second.
    /// </summary>
    IEnumerator CheckDicesInScene()
    {
        int stillDiceCount = 0;
        while (true)
        {
            stillDiceCount = 0;

            for (int i = 0; i < _listOfExistingDicesComponents.Count; i++)
            {
                _listOfExistingDicesComponents[i].CheckWrongSide();
                // A die counts as still when its speed is at most 0.5, whichever way it moves.
                if (_listOfExistingDicesComponents[i].diceRigidBody.velocity.magnitude <= 0.5f)
                {
                    stillDiceCount++;
                }
            }

            if (stillDiceCount == _listOfExistingDicesComponents.Count)
            {
                CountDices();
            }

            yield return new WaitForSeconds(TimeBetweenCoroutineChecks);
        }
    }

    private void CountFailed()
    {
        RefreshResultsOnUI("Wait");
    }

    private void RefreshResultsOnUI(int results)
    {
        _mainBoardView.UpdateResults(results);
    }
    private void RefreshResultsOnUI(string results)
    {
        _mainBoardView.UpdateResults(results);
    }

    /// <summary>
    /// Bound to clicks outside the UI. The options menu is switched only while it is open.
    /// </summary>
    private void CloseGameOptionsMenu()
    {
        if (_mainBoardView.gameOptionsMenu.activeInHierarchy)
        {
            _mainBoardView.SwitchSideMenu(true);
        }
    }

    /// <summary>
    /// The selected-item menu is switched only while it is open, the same check used by both delete
    /// handlers.
    /// </summary>
    private void OnObjectBeingDeselected()
    {
        if (_mainBoardView.selectedItemMenu.activeInHierarchy)
        {
            _mainBoardView.SwitchSideMenu(false);
        }
    }

    private void ChangeLightsIntensity(float intensity)
    {
        if (_listOfGameLights != null)
        {
            foreach (var light in _listOfGameLights)
            {
                light.intensity = intensity;
            }
        }
    }

    private void OnObjectBeingSelected()
    {
        // Unity's renderer.material returns that renderer's own material instance. The two shader
        // colours feed the colour panel.
        var diceMaterial = _input.selectedObject.GetComponentInChildren<MeshRenderer>().material;
        _mainBoardView.UpdateDisplayColorPanel(diceMaterial.GetColor("_DiceColor"), diceMaterial.GetColor("_DigitsColor"));
        if (_mainBoardView.selectedItemMenu.activeInHierarchy == false)
        {
            _mainBoardView.SwitchSideMenu(false);

        }
        // Only the checkmark whose name matches the die's DiceType name stays set.
        _mainBoardView.RemoveAllTypeCheckmarks();
        _mainBoardView.SetTypeCheckmark(_input.selectedObject.GetComponent<DiceComponent>().diceType.ToString());
    }

    private void ChangeGameBackground(int materialIndex)
    {
        // The index goes straight into the list, so it must be within the materials list. On a
        // first run GetInt returns 0 for the missing key.
        gameFloorMeshRenderer.material = _listOfBackgroundMaterials[materialIndex];
        currentBackgroundIndex = materialIndex;
    }

    private void DuplicateSelectedDice()
    {
        // The selected object is cloned at a random spot. It is then given a new Material built
        // from its renderer's material, so later colour changes affect only the copy.
        var newObj = Instantiate(_input.selectedObject, DisplacedSpawnPoint(), Quaternion.identity, _centerOfBoard);
        newObj.GetComponentInChildren<MeshRenderer>().material = new Material(newObj.GetComponentInChildren<MeshRenderer>().material);
        // The clone copies the selected die's child "Highlight" in its current state, so it is
        // turned off here.
        newObj.transform.Find("Highlight").gameObject.SetActive(false);
    }

    private void ChangeExistingDiceType()
    {
        GameObject newDice;
        // Transform is a reference, so raising it by one unit moves the original die too. The new
        // die spawns at that raised point before the original is destroyed.
        var initialTransform = _input.selectedObject.transform;
        initialTransform.position += Vector3.up;
        var sourceMaterial = _input.selectedObject.GetComponentInChildren<MeshRenderer>().material;
        newDice = Instantiate(_refferencesToDicePrefabs[_mainBoardView.diceTypeIndex], initialTransform.position, Quaternion.identity, _centerOfBoard);
        var newDiceComponent = newDice.GetComponent<DiceComponent>();
        var sourceComponent = _input.selectedObject.GetComponent<DiceComponent>();
        // Only the component fields are copied. sourceMaterial and newDiceMaterial are fetched but
        // never used, so the material of the new die is not touched here.
        newDiceComponent.bodyColor = sourceComponent.bodyColor;
        newDiceComponent.digitsColor = sourceComponent.digitsColor;
        var newDiceMaterial = newDice.GetComponentInChildren<MeshRenderer>().material;
        newDiceComponent.metallic = sourceComponent.metallic;
        newDiceComponent.emissive = sourceComponent.emissive;
        newDiceComponent.glossiness = sourceComponent.glossiness;
        Debug.Log("Switched dice " + _input.selectedObject.name + " with a dice of type " + newDice.name);
        Destroy(_input.selectedObject);
    }

    /// <summary>
    /// The overloads let one name serve both the colour and the float events. Each call is skipped
    /// when nothing is selected.
    /// </summary>
    private void ChangeMaterialParameter(string propertyName, Color newColor)
    {
        if (_input.selectedObject != null)
        {
            _input.selectedObject.GetComponent<DiceComponent>().diceRenderer.material.SetColor(propertyName, newColor);
        }
    }
    private void ChangeMaterialParameter(string propertyName, float newValue)
    {
        if (_input.selectedObject != null)
        {
            _input.selectedObject.GetComponent<DiceComponent>().diceRenderer.material.SetFloat(propertyName, newValue);
        }
    }

    /// <summary>
    /// This acts on the pressed die from the swipe, not the selected object.
    /// </summary>
    private void OnSwipeDown()
    {
        DeleteSpecificDice(_input.pressedDice);
        if (_mainBoardView.selectedItemMenu.activeInHierarchy)
        {
            _mainBoardView.SwitchSideMenu(false);
        }

    }

    private void DeleteDieThroughUI()
    {
        DeleteSpecificDice(_input.selectedObject);
        if (_mainBoardView.selectedItemMenu.activeInHierarchy)
        {
            _mainBoardView.SwitchSideMenu(false);
        }
    }

    private void OnSwipeUp()
    {
        // Only the swiped die gets SingleJump, while AllDiceJump calls Jump on every registered
        // die.
        _input.pressedDice.GetComponent<DiceComponent>().SingleJump();
    }

    public void AllDiceJump()
    {
        foreach (var diceComponent in _listOfExistingDicesComponents)
        {
            diceComponent.Jump();
        }
    }

    private void OnApplicationQuit()
    {
        SaveAllData();

    }

    /// <summary>
    /// Unity calls this both when the app pauses and when it resumes, so the data is saved each
    /// time.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        SaveAllData();

    }
    public void OnGameBeingLoaded()
    {
        // Missing keys read as 0, so a first run starts on background 0.
        currentBackgroundIndex = PlayerPrefs.GetInt("backgroundIndex");
        ChangeGameBackground(currentBackgroundIndex);
        // The absence of the lightIntensity key marks a first run. It gets intensity 1, two new
        // dice and results mode 2, which SaveAllData stores on the next save.
        if (!PlayerPrefs.HasKey("lightIntensity"))
        {
            ChangeLightsIntensity(1f);
            CreateDice();
            CreateDice();
            SwitchDisplayResultType(2);
            Debug.Log("Default Settings");
        }
        else
        {
            ChangeLightsIntensity(PlayerPrefs.GetFloat("lightIntensity"));
            _mainBoardView.lightIntensityScroll.value = PlayerPrefs.GetFloat("lightIntensity");
            SwitchDisplayResultType(PlayerPrefs.GetInt("sum"));
        }
        // White is applied first. ChangeLightColor saves the colour it applies, so the saved colour
        // is read before that; on a first run GetColor returns white for the missing key.
        var savedLightColor = PlayerPrefsX.GetColor("lightColor");
        ChangeLightColor(Color.white);
        ChangeLightColor(savedLightColor);
        var loadedJSONString = PlayerPrefs.GetString("SaveJson");

        // An empty string, saved when no dice exist, skips restoring the dice.
        if (string.IsNullOrEmpty(loadedJSONString) == false)
        {
            var diceItems = JsonHelper.FromJson<DiceItem>(loadedJSONString);

            foreach (var diceItem in diceItems)
            {
                SpawnPlayerPrefs(diceItem.diceType, diceItem.diceColor, diceItem.digitColor, diceItem.metallic, diceItem.emissive, diceItem.glossiness);
            }
        }
    }

    /// <summary>
    /// Spawns one die of the first prefab whose DiceType matches. If no prefab matches, nothing is
    /// spawned. The saved colours and finishes are copied into the new component's fields.
    /// </summary>
    public void SpawnPlayerPrefs(DiceType spawnType, int diceColor, int digitColor, float metallic, float emissive, float glossiness)
    {
        foreach (var diceToSpawn in _refferencesToDicePrefabs)
        {
            var prefabComponent = diceToSpawn.GetComponent<DiceComponent>();
            if (prefabComponent.diceType == spawnType)
            {
                var newObj = Instantiate(diceToSpawn, DisplacedSpawnPoint(), Quaternion.identity, _centerOfBoard);
                var newObjComponent = newObj.GetComponent<DiceComponent>();
                newObjComponent.bodyColor = diceColor;
                newObjComponent.digitsColor = digitColor;
                newObjComponent.metallic = metallic;
                newObjComponent.emissive = emissive;
                newObjComponent.glossiness = glossiness;
                break;
            }
        }
    }



    public void SaveAllData()
    {
        PlayerPrefs.SetInt("backgroundIndex", currentBackgroundIndex);
        PlayerPrefs.SetFloat("lightIntensity", _mainBoardView.lightIntensityScroll.value);
        PlayerPrefs.SetInt("sum", (int)resultsType);

        // With no dice the JSON is cleared rather than left holding the previous dice, so the next
        // load spawns none.
        if (_listOfExistingDicesComponents.Count == 0)
        {
            Debug.Log("There is no dices to save!");
            PlayerPrefs.SetInt("numberOfDices", 0);
            PlayerPrefs.SetString("SaveJson", string.Empty);
            return;
        }
        DiceItem[] diceItems = new DiceItem[_listOfExistingDicesComponents.Count];

        int i = 0;
        foreach (var dice in _listOfExistingDicesComponents)
        {
            // diceNumber is the die's position in the component list, counting from 0.
            diceItems[i] = new DiceItem
            {
                diceNumber = i,
                diceColor = dice.bodyColor,
                digitColor = dice.digitsColor,
                metallic = dice.metallic,
                emissive = dice.emissive,
                glossiness = dice.glossiness,
                diceName = dice.gameObject.name,
                diceType = dice.diceType,
            };
            i++;
        }


        // The second argument asks the JSON helper for readable formatting.
        string json = JsonHelper.ToJson<DiceItem>(diceItems, true);
        PlayerPrefs.SetString("SaveJson", json);
        Debug.Log("Data has successfully saved");
    }

    /// <summary>
    /// The y values of the top and bottom markers and the x values of the left and right markers
    /// become the static limits on DiceComponent. This runs in Awake, before any die is created
    /// here.
    /// </summary>
    private void SetLimitParams()
    {
        DiceComponent.UpperLimit = _mainBoardView.TopLimit.position.y;
        DiceComponent.BottomLimit = _mainBoardView.BotLimit.position.y;
        DiceComponent.LeftLimit = _mainBoardView.LeftLimit.position.x;
        DiceComponent.RightLimit = _mainBoardView.RightLimit.position.x;
    }

    /// <summary>
    /// The static flag is flipped, so each call reverses the last one.
    /// </summary>
    public void SwitchGyroscope()
    {
        InputScript.gyroscopeOn = !InputScript.gyroscopeOn;
    }

}
