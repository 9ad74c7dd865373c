/*
 * Each die registers itself in the controller's static lists on Start and removes itself on
 * OnDestroy. On Start it writes its palette colours and finish to its renderer's material. Every
 * physics step turns back any velocity that carries the die further past the static screen limits.
 * CheckNumber and CheckWrongSide pick the highest face marker and read its name and angle. Jump
 * throws the die unless it is locked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The die on the root of each die prefab. It registers itself with the board, puts its colours and
/// finish on its own material, reads the face that is up, throws itself and keeps itself on screen.
/// </summary>
public class DiceComponent : MonoBehaviour
{
    /// <summary>
    /// These statics are shared by every die. The limits are in screen pixels and are compared
    /// against WorldToScreenPoint.
    /// </summary>
    public static bool IsMenuOpen;
    public static List<Color> palette;
    public static float UpperLimit;
    public static float BottomLimit;
    public static float LeftLimit;
    public static float RightLimit;
    /// <summary>
    /// This is the largest angle, in degrees, at which the top marker still counts as being up.
    /// </summary>
    const float WrongSideAngle = 20f;
    const float JumpImpulse = 6f;
    const float SidePush = 2f;
    const float Spin = 10f;

    public DiceType diceType;
    public bool isTextDice;
    public Rigidbody diceRigidBody;
    public MeshRenderer diceRenderer;
    public GameObject lockIndictor;
    [SerializeField] private List<Transform> _faceMarkers;
    [SerializeField] private AudioSource _rollSound;
    public int bodyColor;
    public int digitsColor;
    public float metallic;
    public float emissive;
    public float glossiness;
    public bool isLocked;
    public int myResult;
    public string stringResult;
    private bool _hasWrongPosition;

    private void Start()
    {
        MainBoardSceneController._listOfExistingDices.Add(gameObject);
        MainBoardSceneController._listOfExistingDicesComponents.Add(this);
        var material = diceRenderer.material;
        // bodyColor and digitsColor index the static palette, so it must be set and long enough
        // before any die starts.
        material.SetColor("_DiceColor", palette[bodyColor]);
        material.SetColor("_DigitsColor", palette[digitsColor]);
        material.SetFloat("_Metallic", metallic);
        material.SetFloat("_isEmissive", emissive);
        material.SetFloat("_Glossiness", glossiness);
    }

    private void OnDestroy()
    {
        MainBoardSceneController._listOfExistingDices.Remove(gameObject);
        MainBoardSceneController._listOfExistingDicesComponents.Remove(this);
    }

    private void FixedUpdate()
    {
        // A die past a limit that moves further out has that part of its velocity turned back.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 velocity = diceRigidBody.velocity;
        // Screen y follows world z because the camera looks straight down. A die above UpperLimit
        // moving +z gets its z velocity flipped, while one already heading back inward is left
        // alone.
        if ((screenPoint.y > UpperLimit && velocity.z > 0f) || (screenPoint.y < BottomLimit && velocity.z < 0f))
        {
            velocity.z = -velocity.z;
        }
        if ((screenPoint.x < LeftLimit && velocity.x < 0f) || (screenPoint.x > RightLimit && velocity.x > 0f))
        {
            velocity.x = -velocity.x;
        }
        diceRigidBody.velocity = velocity;
    }

    private Transform UpFaceMarker()
    {
        // The highest marker in world y wins, and a tie keeps the earlier marker.
        Transform upFace = _faceMarkers[0];
        foreach (var face in _faceMarkers)
        {
            if (face.position.y > upFace.position.y)
            {
                upFace = face;
            }
        }
        return upFace;
    }

    public void CheckNumber()
    {
        if (isTextDice)
        {
            stringResult = UpFaceMarker().name;
        }
        else
        {
            // Numeric dice name their markers with digits, so the name parses straight to the
            // result.
            myResult = int.Parse(UpFaceMarker().name);
        }
    }

    public void CheckWrongSide()
    {
        // The angle is measured from the die's centre to its top marker. A die resting on an edge
        // at 45 degrees is flagged, and Player then shows "?".
        _hasWrongPosition = Vector3.Angle(UpFaceMarker().position - transform.position, Vector3.up) > WrongSideAngle;
    }

    public bool HasWrongPosition()
    {
        return _hasWrongPosition;
    }

    public void SingleJump()
    {
        // The throw is an upward impulse of 6 with a random sideways push of up to 2 and a random
        // spin of up to 10 on each axis.
        diceRigidBody.AddForce(new Vector3(Random.Range(-SidePush, SidePush), JumpImpulse, Random.Range(-SidePush, SidePush)), ForceMode.Impulse);
        diceRigidBody.AddTorque(new Vector3(Random.Range(-Spin, Spin), Random.Range(-Spin, Spin), Random.Range(-Spin, Spin)), ForceMode.Impulse);
        if (MainBoardSceneController.audioEnabled)
        {
            _rollSound.Play();
        }
    }

    public void Jump()
    {
        // Only Jump honours the lock, while SingleJump throws even a locked die.
        if (!isLocked)
        {
            SingleJump();
        }
    }
}
