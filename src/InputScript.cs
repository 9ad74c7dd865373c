/*
 * Each frame reads the stub Input to turn a press-and-release into a selection, a deselection or a
 * swipe on the die that was under the finger at press time. It fires the Action fields for other
 * scripts to handle. It fires JumpAll once each time the acceleration first goes past the shake
 * threshold. It sets Physics.gravity from the tilt when the static gyroscopeOn is set, and to
 * plain downward gravity otherwise.
 */
using System;
using UnityEngine;

/// <summary>
/// Turns the player's touches into events: a tap selects a die or clears the selection, a swipe up or
/// down on a die throws or deletes it, a shake throws all dice, and with the gyroscope on the phone's
/// tilt sets the gravity.
/// </summary>
public class InputScript : MonoBehaviour
{
    public Action onObjectBeingSelectedEvent;
    public Action onObjectBeingDeselectedEvent;
    public Action onDiceSwipeUpEvent;
    public Action onDiceSwipDownEvent;
    public Action JumpAll;
    public Action onNonUIclickEvent;
    /// <summary>
    /// This sends the newly selected die's lock state, just after the selection event.
    /// </summary>
    public Action<bool> onSendInfoAboutDieLockEvent;

    public static bool gyroscopeOn;
    public GameObject selectedObject;
    public DiceComponent selectedObjectDiceComponent;
    public GameObject pressedDice;

    const float ShakeAcceleration = 2f;
    const float GravityStrength = 9.81f;
    private Vector3 _touchStart;
    private bool _isShaking;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _touchStart = Input.mousePosition;
            // The die is chosen at press time, so releasing elsewhere still acts on it.
            pressedDice = DiceUnderFinger();
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnTouchEnded(Input.mousePosition.y - _touchStart.y);
        }

        var acceleration = Input.acceleration;
        // This fires only on the frame the magnitude first exceeds 2, because _isShaking holds it
        // off until the phone calms.
        if (acceleration.magnitude > ShakeAcceleration && !_isShaking)
        {
            JumpAll?.Invoke();
        }
        _isShaking = acceleration.magnitude > ShakeAcceleration;
        // The phone's z axis maps to world y and its y axis to world z. A tilt of (0, 0, -1) gives
        // (0, -9.81, 0).
        Physics.gravity = gyroscopeOn ? new Vector3(acceleration.x, acceleration.z, acceleration.y) * GravityStrength : new Vector3(0f, -GravityStrength, 0f);
    }

    private GameObject DiceUnderFinger()
    {
        RaycastHit hit;
        // Only a collider whose object carries a DiceComponent counts as a die.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.GetComponent<DiceComponent>() != null)
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    private void OnTouchEnded(float upwardMove)
    {
        // A move of more than a tenth of the screen height on a die counts as a swipe, and a swipe
        // leaves the selection unchanged.
        if (pressedDice != null && Mathf.Abs(upwardMove) > Screen.height / 10f)
        {
            if (upwardMove > 0f)
            {
                onDiceSwipeUpEvent?.Invoke();
            }
            else
            {
                onDiceSwipDownEvent?.Invoke();
            }
            return;
        }

        // The old selection's highlight is cleared before selectedObject changes.
        SetHighlight(false);
        if (pressedDice != null)
        {
            selectedObject = pressedDice;
            selectedObjectDiceComponent = pressedDice.GetComponent<DiceComponent>();
            SetHighlight(true);
            onObjectBeingSelectedEvent?.Invoke();
            onSendInfoAboutDieLockEvent?.Invoke(selectedObjectDiceComponent.isLocked);
        }
        else
        {
            selectedObject = null;
            selectedObjectDiceComponent = null;
            onObjectBeingDeselectedEvent?.Invoke();
            onNonUIclickEvent?.Invoke();
        }
    }

    private void SetHighlight(bool isHighlighted)
    {
        if (selectedObject != null)
        {
            // This relies on the die having a child named "Highlight".
            selectedObject.transform.Find("Highlight").gameObject.SetActive(isHighlighted);
        }
    }
}
