/*
 * Holds the car's control state and the car's level-wide actions. curStatus is static, so the HUD
 * can read and change it without a reference to the car. Start replaces curStatus with a fresh
 * Status and records the pose that Respawn restores, so Respawn gives the start pose only after
 * the first frame. addPhysics hands the car over to physics. levelCompleted waits, marks the level
 * complete with a click sound, and unlocks the next level.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// On each car: the state of its controls, shared with the HUD, and the car's level-wide actions.
/// </summary>
public class WheelControllerGenericNew : MonoBehaviour
{
    public class Status
    {
        // turn and indi: -1 left, 0 none, 1 right.
        public int turn, indi, lastIndi;
        public bool engine = true;
        public bool seatbelt, isWiper, isHazard, sportsMode;
    }

    /// <summary>
    /// Replaced in Start, so a Status reference taken before then no longer matches curStatus.
    /// </summary>
    public static Status curStatus = new Status();
    public static bool isFirstTime = true;

    Vector3 startPosition;
    Quaternion startRotation;

    void Start()
    {
        curStatus = new Status();
        isFirstTime = true;
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    public void addPhysics()
    {
        GetComponent<Rigidbody>().isKinematic = false;
    }

    public void Respawn()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
    }

    public void levelCompleted(float delay)
    {
        // The coroutine runs on this component, so the delay only passes while the car's object
        // stays active.
        StartCoroutine(CompleteLevel(delay));
    }

    IEnumerator CompleteLevel(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
        int episode = UserPrefs.currentEpisode - 1;
        // Only ever unlocks forward. For example, on level 3 of episode 1 with 3 unlocked, the
        // entry becomes 4. With 5 already unlocked it stays at 5. currentEpisode must be between 1
        // and 3.
        if (UserPrefs.unlockLevelsArrays[episode] <= UserPrefs.currentLevel)
        {
            UserPrefs.unlockLevelsArrays[episode] = UserPrefs.currentLevel + 1;
        }
    }
}
