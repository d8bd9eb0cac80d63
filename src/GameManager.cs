/// <summary>
/// Keeps the game state, which starts at GAMEPLAY, and plays sounds through the SoundManager
/// singleton. The one-argument ChangeState only plays a sound. The two-argument one plays the sound
/// and then sets the state.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        GAMEPLAY,
        PAUSED,
        LEVELCOMPLETE
    }

    public enum SoundState
    {
        VEHICLESTARTSOUND,
        BUTTONCLICKSOUND
    }

    GameState currentState = GameState.GAMEPLAY;

    public GameState GetCurrentGameState()
    {
        return currentState;
    }

    public void ChangeState(SoundState sound)
    {
        SoundManager.Instance.Play(sound);
    }

    public void ChangeState(SoundState sound, GameState state)
    {
        ChangeState(sound);
        currentState = state;
    }
}
