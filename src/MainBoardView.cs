/*
 * Handles the main board's UI. Public handlers either change only this view's widgets or raise the
 * Action and delegate fields, so subscribers can act on dice, background and lights. Awake gives
 * the inspector colour list to DiceComponent.palette and finds the InputScript whose
 * selectedObject the colour and texture handlers write into. Pop-up panels close each other
 * through CheckIfOtherMenuesAreActive. SwitchSideMenu pairs showing a menu with a timed fade of a
 * global shader opacity and a flip of the menu button's interactivity. Start builds the swatch
 * buttons once, each bound to its palette index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainBoardView : MonoBehaviour
{
    public Action onAddDiceButtonEvent;                             // interface event, executed on button click
    public Action onDeleteDiceButtonEvent;
    public Action onDeleteSpecificDiceButtonEvent;
    public Action onDeleteDiceSideMenuButtonEvent;
    public Action onDiceChangeButtonEvent;
    public Action onDuplicateButtonEvent;
    public Action onTextureButtonEvent;
    public Action onLockDieButtonEvent;
    /// <summary>
    /// Unlike the Actions that the button handlers null-check, the colour, shader float and
    /// background delegates are raised without a check by GetNewColorForDiceButton,
    /// ChangeDiceTextureProperty and SetBackgroundMaterial, so they need a subscriber before those
    /// run.
    /// </summary>
    public ChangeDiceColor onChangeDiceColorEvent;                  // event for shader meddling
    public ChangeDiceFloatShaderProperty onChangeDiceShaderFloatEvent;
    public ChangeBackgroundMaterial onChangeBackgroundMaterialEvent;
    public ChangeLightsIntensity onChangeLightsIntensityEvent;
    public ChangeLightsColor onChangeLightsColorEvent;

    public delegate void ChangeDiceColor(string shaderPropertyName, Color selectedColor);
    public delegate void ChangeDiceFloatShaderProperty(string shaderPropertyName, float newValue);
    public delegate void ChangeBackgroundMaterial(int materialIndex);
    public delegate void ChangeLightsIntensity(float intensity);
    public delegate void ChangeLightsColor(Color color);

    /// <summary>
    /// Set by SetShaderPropertyNameButton before a swatch is picked; GetNewColorForDiceButton
    /// compares it with "_DiceColor" and "_DigitsColor" and passes it on with the chosen colour.
    /// </summary>
    private string shaderPropertyName;
    private float metalnessValue;
    private Color selectedColor;

    [SerializeField] private GameObject _menuButton;
    [SerializeField] private GameObject _sideMenu;
    /// <summary>
    /// SetBackgroundMaterial recolours these black or white; its white branch reads index 0, so the
    /// list needs at least one entry.
    /// </summary>
    [SerializeField] private List<Image> menuButtonImagesList;
    [SerializeField] private GameObject _tutorialOverlay;
    [SerializeField] private Text _results;

    [SerializeField] private GameObject _diceTypeDropdown;        // the canvas, which will open upon the dice type change button is pressed
    [SerializeField] private GameObject _diceTextureDropdown;

    /// <summary>
    /// Shared with DiceComponent.palette in Awake; swatch button i stands for entry i, and dice
    /// store such indices as bodyColor and digitsColor.
    /// </summary>
    [SerializeField] private List<Color> _colorVariationsList = new List<Color>();    // set colors in Inspector

    [SerializeField] private Image _colorDisplayPanel1;
    [SerializeField] private Image _colorDisplayPanel2;
    [SerializeField] private Button _colorChangeButton1;
    [SerializeField] private Button _colorChangeButton2;
    [SerializeField] private Button _lockDieButton;
    [SerializeField] private Sprite _lockedSprite;
    [SerializeField] private Sprite _unlockedSprite;

    [SerializeField] private Dropdown _backgroundChangeDropdown;
    [SerializeField] private Image _backgroundChangeDropdownArrow;
    /// <summary>
    /// Indexed by background index, both in Start through
    /// MainBoardSceneController.currentBackgroundIndex and in SetBackgroundMaterial, so it needs an
    /// entry for each index in use.
    /// </summary>
    [SerializeField] private List<Sprite> _listOfBackgroundPreviewSprites;

    [SerializeField] private Toggle _audioEnableCheckbox;

    [SerializeField] private GameObject _lightColorPanel;
    [SerializeField] private Button _lightColorSelectButton;
    [SerializeField] private Image _lightColorPreviewImage;
    [SerializeField] private Slider _lightColorSlider_R;
    [SerializeField] private Slider _lightColorSlider_G;
    [SerializeField] private Slider _lightColorSlider_B;

    /// <summary>
    /// Working light colour: the sliders write r, g and b into it and leave alpha as it is, and it
    /// feeds both the preview widgets and onChangeLightsColorEvent.
    /// </summary>
    [HideInInspector] public Color currentLightColor;
    /// <summary>
    /// ChangeLightsColorScroll does nothing while this is false; nothing in this class sets it, so
    /// it must be set from outside before slider moves take effect.
    /// </summary>
    [HideInInspector] public bool colorSettingsDone;

    [SerializeField] public Slider lightIntensityScroll;

    /// <summary>
    /// The swatch panel, its header showing the current shader property name, and the grid and
    /// prefab that CreateSwatchItems fills.
    /// </summary>
    [SerializeField] private GameObject swatchesMenu;
    [SerializeField] private Text swatchesHeader;
    [SerializeField] private RectTransform swatchesGrid;
    [SerializeField] private GameObject swatchItem;
    [SerializeField] private GameObject typeContent;
    [SerializeField] private GameObject materialContent;

    /// <summary>
    /// ChangeDiceTypeButton writes this just before raising onDiceChangeButtonEvent, so subscribers
    /// read the new type from here.
    /// </summary>
    public int diceTypeIndex = 3;           // 3 - quad


    public Transform TopLimit;
    public Transform BotLimit;
    public Transform LeftLimit;
    public Transform RightLimit;

    /// <summary>
    /// Found once in Awake. GetNewColorForDiceButton and ChangeDiceTextureProperty fetch the
    /// DiceComponent of its selectedObject, so a die must be selected when they run.
    /// </summary>
    private InputScript _input;
    /// <summary>
    /// The two side menus; when either is opened through SwitchSideMenu, the other is closed.
    /// </summary>
    public GameObject selectedItemMenu;
    public GameObject gameOptionsMenu;

    /// <summary>
    /// LockDiceButton flips this only when onLockDieButtonEvent has a subscriber; SwitchSideMenu
    /// shows it through UpdateLockGraphic when the selected-item menu opens.
    /// </summary>
    public bool isSelectedDiceLocked = false;
    

    /// <summary>
    /// Chooses which colour panel GetNewColorForDiceButton refreshes: false for panel 1, true for
    /// panel 2.
    /// </summary>
    private bool isChangingSecondColor = false;

    private Animator tutorialAnimator;
    /// <summary>
    /// Records which trigger was last sent, so SwitchTutorialOverlay alternates FadeIn and FadeOut;
    /// it starts false, so the first call fades in.
    /// </summary>
    private bool isTutorialActive = false;

    /// <summary>
    /// Awake runs before Start, so DiceComponent.palette is already set when CreateSwatchItems
    /// builds buttons from the same list.
    /// </summary>
    private void Awake()
    {
        tutorialAnimator = _tutorialOverlay.GetComponent<Animator>();

        DiceComponent.palette = _colorVariationsList;

        _input = FindObjectOfType<InputScript>();
    }

    private void Start()
    {
        CreateSwatchItems();
        // Shows the preview for the background already chosen in MainBoardSceneController, without
        // raising onChangeBackgroundMaterialEvent.
        _backgroundChangeDropdown.image.sprite = _listOfBackgroundPreviewSprites[MainBoardSceneController.currentBackgroundIndex];
    }


    /// <summary>
    /// Puts currentLightColor into all four button states, so the select button shows the same
    /// colour in every state, and into the preview image.
    /// </summary>
    public void UpdateLightColorPreviews()
    {
        // ColorBlock is a struct, so it is copied out, edited and assigned back; assigning to
        // fields of the property itself would not change the button.
        ColorBlock cb = _lightColorSelectButton.colors;
        cb.normalColor = currentLightColor;
        cb.pressedColor = currentLightColor;
        cb.disabledColor = currentLightColor;
        cb.highlightedColor = currentLightColor;
        _lightColorSelectButton.colors = cb;
        _lightColorPreviewImage.color = currentLightColor;
    }

    /// <summary>
    /// Loads currentLightColor's channels into the R, G and B sliders, the reverse of
    /// ChangeLightsColorScroll; alpha has no slider.
    /// </summary>
    public void UpdateLightsColorScrollValues()
    {
        _lightColorSlider_R.value = currentLightColor.r;
        _lightColorSlider_G.value = currentLightColor.g;
        _lightColorSlider_B.value = currentLightColor.b;
    }

    /// <summary>
    /// Builds the light colour from the three sliders, refreshes the previews and raises the event,
    /// but only when there is a subscriber and colorSettingsDone is true.
    /// </summary>
    public void ChangeLightsColorScroll()
    {
        // Apply lights color
        if(onChangeLightsColorEvent != null && colorSettingsDone)
        {
            currentLightColor.r = _lightColorSlider_R.value;
            currentLightColor.g = _lightColorSlider_G.value;
            currentLightColor.b = _lightColorSlider_B.value;
            UpdateLightColorPreviews();
            onChangeLightsColorEvent.Invoke(currentLightColor);
        }       
    }

    /// <summary>
    /// Passes the intensity slider's value straight to subscribers; no clamping is done here.
    /// </summary>
    public void ChangeLightsIntensityScroll()
    {
        if (onChangeLightsIntensityEvent != null)
        {
            onChangeLightsIntensityEvent(lightIntensityScroll.value);
        }
    }

    /// <summary>
    /// Perceived brightness: the square root of a weighted sum of squared channels, with green
    /// weighted most and blue least. Pure white gives sqrt(0.241+0.691+0.068)=1; pure red gives
    /// sqrt(0.241)≈0.49, just under the 0.5 cut used by SetColorBlockByBrightness.
    /// </summary>
    static float Brightness(Color c)
    {
        return (float)Math.Sqrt(
           c.r * c.r * .241 +
           c.g * c.g * .691 +
           c.b * c.b * .068);
    }

    /// <summary>
    /// Copies the checkbox state into the static MainBoardSceneController.audioEnabled rather than
    /// keeping it in this view.
    /// </summary>
    public void SwitchAudioState()
    {
        MainBoardSceneController.audioEnabled = _audioEnableCheckbox.isOn;
    }

    /// <summary>
    /// The flag flips before the event fires, so a subscriber reading isSelectedDiceLocked sees the
    /// new state; with no subscriber the flag stays unchanged.
    /// </summary>
    public void LockDiceButton()
    {
        if (onLockDieButtonEvent != null)
        {
            isSelectedDiceLocked = !isSelectedDiceLocked;
            onLockDieButtonEvent.Invoke();
        }
    }

    /// <summary>
    /// true shows the locked sprite and false the unlocked one; the default is unlocked.
    /// </summary>
    public void UpdateLockGraphic(bool isLocked = false)
    {
        if (isLocked)
        {
            _lockDieButton.image.sprite = _lockedSprite;
        } else if (!isLocked)
        {
            _lockDieButton.image.sprite = _unlockedSprite;
        }
    }

    /// <summary>
    /// Closes every pop-up panel except currentMenu. Opening gameOptionsMenu closes
    /// selectedItemMenu and the reverse; for any other currentMenu, both side menus are left as
    /// they are.
    /// </summary>
    private void CheckIfOtherMenuesAreActive(GameObject currentMenu)
    {
        CheckActiveMenu(_diceTypeDropdown, currentMenu);
        CheckActiveMenu(_diceTextureDropdown, currentMenu);
        CheckActiveMenu(swatchesMenu, currentMenu);
        CheckActiveMenu(_lightColorPanel, currentMenu);
        if (currentMenu == gameOptionsMenu)
        {
            CheckActiveMenu(selectedItemMenu, gameOptionsMenu);
        }
        else if (currentMenu == selectedItemMenu)
        {
            CheckActiveMenu(gameOptionsMenu, selectedItemMenu);
        }
    }

    /// <summary>
    /// After toggling the panel and closing the other pop-ups, an open game options menu is still
    /// active, so SwitchSideMenu(true) closes it with the usual fade.
    /// </summary>
    public void SwitchLightColorSelectPanel()
    {
        if(_lightColorPanel != null)
        {
            _lightColorPanel.SetActive(!_lightColorPanel.activeInHierarchy);
        }

        CheckIfOtherMenuesAreActive(_lightColorPanel);

        if (gameOptionsMenu.activeInHierarchy)
        {
            SwitchSideMenu(true);
        }
    }

    /// <summary>
    /// Passing the same object as both arguments leaves it alone, which is how the menu being
    /// opened stays open.
    /// </summary>
    private void CheckActiveMenu(GameObject possibleMenu, GameObject currentMenu)
    {
        if (possibleMenu.activeInHierarchy && possibleMenu != currentMenu)
        {
            possibleMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one button per palette colour under swatchesGrid, tinted in its normal, highlighted
    /// and pressed states; nothing is built if the prefab or grid is unassigned.
    /// </summary>
    private void CreateSwatchItems()
    {
        if (swatchItem != null && swatchesGrid != null)
        {
            int i = 0;
            foreach (Color color in _colorVariationsList)
            {
                GameObject newItem = Instantiate(swatchItem, swatchesGrid);
                Button newButton = newItem.GetComponent<Button>();
                var colors = newButton.colors;
                colors.normalColor = color;
                colors.highlightedColor = color;
                colors.pressedColor = color;
                newButton.colors = colors;
                // Each pass copies the index into a fresh local, so each listener keeps its own
                // value. With three colours the buttons get 0, 1 and 2, where capturing i itself
                // would give all of them 3.
                int swatchIndex = i++;
                newButton.onClick.AddListener(delegate {GetNewColorForDiceButton(swatchIndex); });
            }
        }
    }

    /// <summary>
    /// A closed menu opens with the header and closes the other pop-ups. An open menu with a
    /// different header only changes the header, so switching property keeps it open. An open menu
    /// with the same header closes, so pressing the same button again toggles it off.
    /// </summary>
    private void OpenSwatchesMenu(string header)
    {
        if (swatchesMenu != null && !swatchesMenu.activeInHierarchy)
        {
            swatchesHeader.text = header;
            swatchesMenu.SetActive(true);
            CheckIfOtherMenuesAreActive(swatchesMenu);
        }
        else if (swatchesMenu.activeInHierarchy && swatchesHeader.text != header)
        {
            swatchesHeader.text = header;
        }
        else
        {
            swatchesMenu.SetActive(false);
        }
    }

    /// <summary>
    /// White text when the swatch's Brightness is under 0.5, black otherwise; highlighted follows
    /// col.r, so it matches normal. Pure red (≈0.49) gets white; pure green, sqrt(0.691)≈0.83, gets
    /// black.
    /// </summary>
    private ColorBlock SetColorBlockByBrightness(Color baseColor)
    {
        Color col = Brightness(baseColor) < 0.5f ? Color.white : Color.black;
        ColorBlock cb = new ColorBlock
        {
            normalColor = col,
            highlightedColor = col.r > 0.5 ? Color.white : Color.black,
            pressedColor = Color.gray,
            disabledColor = new Color(0.5f, 0.5f, 0.5f, 0.5f),
            colorMultiplier = 1f,
            fadeDuration = 0.1f
        };

        return cb;
    }

    /// <summary>
    /// Raises the background event first, then sets the dropdown's value, preview sprite and fixed
    /// caption to match buttonIndex.
    /// </summary>
    public void SetBackgroundMaterial(int buttonIndex)
    {
        onChangeBackgroundMaterialEvent(buttonIndex);
        _backgroundChangeDropdown.value = buttonIndex;
        _backgroundChangeDropdown.image.sprite = _listOfBackgroundPreviewSprites[buttonIndex];
        _backgroundChangeDropdown.captionText.text = "Background";
        
        // Change colors of UI depending on background
        if (buttonIndex == 3)
        {
            _backgroundChangeDropdown.captionText.color = Color.black;
            _backgroundChangeDropdownArrow.color = Color.black;

            foreach (var image in menuButtonImagesList)
            {
                image.color = Color.black;
            }
        }
        else
        {
            _backgroundChangeDropdown.captionText.color = Color.white;
            _backgroundChangeDropdownArrow.color = Color.white;

            // Only the first image is tested, which works because this method always recolours the
            // whole list together.
            if (menuButtonImagesList[0].color != Color.white)
            {
                foreach (var image in menuButtonImagesList)
                {
                    image.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Must be called before a swatch is picked, so GetNewColorForDiceButton refreshes the right
    /// panel.
    /// </summary>
    public void SetColorToChange(bool setSecondColor)
    {
        isChangingSecondColor = setSecondColor;
    }

    // Display both colors for the die
    public void UpdateDisplayColorPanel(Color color1, Color color2)
    {
        _colorDisplayPanel1.color = color1;
        _colorChangeButton1.colors = SetColorBlockByBrightness(color1);
        _colorDisplayPanel2.color = color2;
        _colorChangeButton2.colors = SetColorBlockByBrightness(color2);
    }

    // Display one color of the die
    public void UpdateDisplayColorPanel(Color color, bool changeSecondColor)
    {
        // false targets panel 1 and button 1, true targets panel 2 and button 2; the button
        // colours follow the swatch's brightness.
        if(changeSecondColor == false)
        {
            _colorDisplayPanel1.color = color;
            _colorChangeButton1.colors = SetColorBlockByBrightness(color);
        }
        else
        {
            _colorDisplayPanel2.color = color;
            _colorChangeButton2.colors = SetColorBlockByBrightness(color);
        }
    }

    /// <summary>
    /// Only sends animator triggers; the overlay's visibility depends on the Animator's FadeIn and
    /// FadeOut transitions.
    /// </summary>
    public void SwitchTutorialOverlay()
    {
        if (isTutorialActive)
        {
            tutorialAnimator.SetTrigger("FadeOut");
            isTutorialActive = false;
        }
        else
        {
            tutorialAnimator.SetTrigger("FadeIn");
            isTutorialActive = true;
        }
    }

    IEnumerator FadeInOut(float value, float targetValue)
    {
        float time = 0;
        while (time < 1)
        {
            value = Mathf.Lerp(value, targetValue, time);
            time += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Toggles the dice type panel, closing the other pop-ups only when opening it.
    /// </summary>
    public void OpenDiceTypeMenu()
    {
        if (_diceTypeDropdown != null && !_diceTypeDropdown.activeInHierarchy)
        {
            _diceTypeDropdown.SetActive(true);
            CheckIfOtherMenuesAreActive(_diceTypeDropdown);
        } else
        {
            _diceTypeDropdown.SetActive(false);
        }
    }

    public void OpenDiceTextureMenu()
    {
        // Any child named "Dropdown List" is destroyed first, so the panel does not reopen with a
        // previously expanded list.
        if(_diceTextureDropdown.transform.Find("Dropdown List") != null)
        {
            Destroy(_diceTextureDropdown.transform.Find("Dropdown List").gameObject);
        } 
        if (_diceTextureDropdown != null && !_diceTextureDropdown.activeInHierarchy)
        {
            _diceTextureDropdown.SetActive(true);
            CheckIfOtherMenuesAreActive(_diceTextureDropdown);
        } else
        {
            _diceTextureDropdown.SetActive(false);
        }
    }

    public void SetDiceMetalnessButton(int metalness)
    {
        metalnessValue = metalness;
    }

    /// <summary>
    /// Remembers which shader colour property the next swatch applies to, and opens or toggles the
    /// swatch menu with that name as its header.
    /// </summary>
    public void SetShaderPropertyNameButton(string name)
    {
        shaderPropertyName = name;
        OpenSwatchesMenu(name);
    }

    /// <summary>
    /// For "_DiceColor" or "_DigitsColor", the palette index is stored on the selected
    /// DiceComponent. The method then raises the colour event with the property name and colour,
    /// refreshes the panel chosen by SetColorToChange and closes the swatches. Other names still
    /// raise the event but store no index.
    /// </summary>
    public void GetNewColorForDiceButton(int index)
    {
        if (shaderPropertyName == "_DiceColor")
        {
            _input.selectedObject.GetComponent<DiceComponent>().bodyColor = index;
        }
        if (shaderPropertyName == "_DigitsColor")
        {
            _input.selectedObject.GetComponent<DiceComponent>().digitsColor = index;
        }

        selectedColor = _colorVariationsList[index];
        onChangeDiceColorEvent.Invoke(shaderPropertyName, selectedColor);

        // Update color preview panel
        UpdateDisplayColorPanel(selectedColor, isChangingSecondColor);

        swatchesMenu.SetActive(false);
    }

    /// <summary>
    /// Raises the shader float event for _Metallic, _isEmissive and _Glossiness and copies the same
    /// numbers onto the selected die. Index 0 gives 0, 0, 0.5; index 1 gives 1, 0, 0.8; index 2
    /// gives 0, 1, 0.5. Any other index only logs, and the dropdown closes in every case.
    /// </summary>
    public void ChangeDiceTextureProperty(int buttonIndex)
    {
        if (buttonIndex == 0)           // default
        {
            onChangeDiceShaderFloatEvent.Invoke("_Metallic", 0.0f);
            onChangeDiceShaderFloatEvent.Invoke("_isEmissive", 0.0f);
            onChangeDiceShaderFloatEvent.Invoke("_Glossiness", 0.5f);
            
            var dice = _input.selectedObject.GetComponent<DiceComponent>();
            dice.metallic = 0;
            dice.emissive = 0;
            dice.glossiness = 0.5f;
            
        } else if (buttonIndex == 1)    // shiny
        {
            onChangeDiceShaderFloatEvent.Invoke("_Metallic", 1.0f);
            onChangeDiceShaderFloatEvent.Invoke("_isEmissive", 0.0f);
            onChangeDiceShaderFloatEvent.Invoke("_Glossiness", 0.8f);         // max is 1 so 0.8 will make it shiny and reflecting

            var dice = _input.selectedObject.GetComponent<DiceComponent>();
            dice.metallic = 1.0f;
            dice.emissive = 0;
            dice.glossiness = 0.8f;

        } else if (buttonIndex == 2)    // emissive
        {
            onChangeDiceShaderFloatEvent.Invoke("_Metallic", 0.0f);
            onChangeDiceShaderFloatEvent.Invoke("_isEmissive", 1f);
            onChangeDiceShaderFloatEvent.Invoke("_Glossiness", 0.5f);

            var dice = _input.selectedObject.GetComponent<DiceComponent>();
            dice.metallic = 0;
            dice.emissive = 1;
            dice.glossiness = 0.5f;
        } else
        {
            Debug.Log("Something went wrong: too many buttons/options for dice texture");
        }

        _diceTextureDropdown.SetActive(false);
    }

    /// <summary>
    /// Invokes changeDiceEvent
    /// </summary>
    public void ChangeDiceTypeButton(int diceTypeIndex)
    {
        // Both calls toggle: a choice made from the open type panel closes it, and
        // SwitchSideMenu(false) flips the selected-item menu.
        OpenDiceTypeMenu();
        SwitchSideMenu(false);

        // The parameter shares the field's name, hence this; it is stored before the event so
        // subscribers see the new type.
        this.diceTypeIndex = diceTypeIndex;


        if (onDiceChangeButtonEvent != null)
        {
            onDiceChangeButtonEvent();
        }
    }

    /// <summary>
    /// Toggles the side menu directly, with no fade and no closing of other panels.
    /// </summary>
    public void SideMenuButton()
    {
        _sideMenu.SetActive(!_sideMenu.activeInHierarchy);
    }

    /// <summary>
    /// Invokes addDiceEvent
    /// </summary>
    public void AddDiceButton()
    {
        if (onAddDiceButtonEvent != null)
        {
            onAddDiceButtonEvent();
        }
    }

    /// <summary>
    /// Invokes deleteDiceEvent
    /// </summary>
    public void DeleteDiceButton()
    {
        if (onDeleteDiceButtonEvent != null)
        {
            onDeleteDiceButtonEvent();
        }
    }

    /// <summary>
    /// Invokes onDeleteDiceSideMenuButtonEvent
    /// </summary>
    public void DeleteDiceSideMenuButton()
    {
        if (onDeleteDiceSideMenuButtonEvent != null)
        {
            onDeleteDiceSideMenuButtonEvent();
        }
    }

    /// <summary>
    /// Both overloads set the results text; this one formats the number with ToString.
    /// </summary>
    public void UpdateResults(int results)
    {
        _results.text = results.ToString();
    }

    public void UpdateResults(string results)
    {
        _results.text = results;
    }

    public void DuplicateDiceButton()
    {
        if (onDuplicateButtonEvent != null)
        {
            onDuplicateButtonEvent();
        }
    }

    /// <summary>
    /// openGameOptions picks gameOptionsMenu, otherwise selectedItemMenu. Closing sets IsMenuOpen
    /// false and fades the global opacity to 1. Opening plays Slide, fades it to 0, closes the
    /// other menus and sets IsMenuOpen true. StopAllCoroutines cancels any running fade, so two
    /// fades never fight over the shader value.
    /// </summary>
    public void SwitchSideMenu(bool openGameOptions = false)
    {
        GameObject targetMenu = openGameOptions ? gameOptionsMenu : selectedItemMenu;

        if (targetMenu.activeInHierarchy)
        {
            targetMenu.SetActive(false);
            DiceComponent.IsMenuOpen = false;
            // start fade in multiple objects
            StopAllCoroutines();
            StartCoroutine(FadeMenuItem(1f, 0.2f));
            ToggleButtonsInteractivity(_menuButton);
        }
        else
        {
            targetMenu.SetActive(true);
            targetMenu.GetComponent<Animator>().SetTrigger("Slide");
            StopAllCoroutines();
            ToggleButtonsInteractivity(_menuButton);
            StartCoroutine(FadeMenuItem(0f, 0.2f));
            CheckIfOtherMenuesAreActive(openGameOptions ? gameOptionsMenu : selectedItemMenu);
            DiceComponent.IsMenuOpen = true;
            if(openGameOptions == false)
            {
                // Refreshes the lock sprite from isSelectedDiceLocked each time the selected-item
                // menu opens.
                UpdateLockGraphic(isSelectedDiceLocked);
            }
        }
    }

    /// <summary>
    /// Each call inverts every button under parentObject, so an open followed by a close restores
    /// their first state.
    /// </summary>
    private void ToggleButtonsInteractivity(GameObject parentObject)
    {
        var buttons = parentObject.GetComponentsInChildren<Button>();
        foreach (var button in buttons)
        {
            button.interactable = !button.interactable;
        }
    }

    IEnumerator FadeMenuItem(float targetAlpha, float fadeTime = 1f)
    {
        // A fade to 1 shows _menuButton before fading in; a fade to 0 hides it only after the loop
        // has finished.
        if (targetAlpha >= 1 && !_menuButton.activeInHierarchy)
        {
            _menuButton.SetActive(true);
        }

        // Each frame t grows by deltaTime / fadeTime, so with fadeTime 0.2 the fade lasts about
        // 0.2 seconds. Alpha runs from 1 - targetAlpha toward targetAlpha, so a target of 0 fades
        // 1 to 0 and a target of 1 fades 0 to 1. The loop ends before t reaches 1, so the target
        // itself is set once it has ended.
        for (float t = 0f; t < 1f; t += Time.deltaTime / fadeTime)
        {
            float alpha = Mathf.Lerp(1 - targetAlpha, targetAlpha, t);
            Shader.SetGlobalFloat("ExtendedMenuButtonsOpacity", alpha);
            yield return null;
        }
        Shader.SetGlobalFloat("ExtendedMenuButtonsOpacity", targetAlpha);

        if (targetAlpha <= 0 && _menuButton.activeInHierarchy)
        {
            _menuButton.SetActive(false);
        }

        StopCoroutine("FadeMenuItem");
    }

    /// <summary>
    /// Turns on the Item Checkmark of the child named "Type_" plus type, so type T finds "Type_T".
    /// Other marks stay as they are; call RemoveAllTypeCheckmarks first to leave one.
    /// </summary>
    public void SetTypeCheckmark(string type)
    {
        var item = typeContent.transform.Find("Type_" + type).gameObject;
        item.transform.Find("Item Checkmark").gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns off the Item Checkmark child of every direct child of typeContent; each child needs
    /// one, or Find returns null.
    /// </summary>
    public void RemoveAllTypeCheckmarks()
    {
        foreach (Transform item in typeContent.transform)
        {
            item.Find("Item Checkmark").gameObject.SetActive(false);
        }
    }

    public void ApplyNewTextureText()
    {
    }

    public void ApplyNewTextureCheckmark()
    {
    }
}
