/// <summary>
/// A singleton that lives in the gameplay scene.
/// </summary>
public class SingeltonGameplay<T> : SingeltonBase<T> where T : UnityEngine.MonoBehaviour, new()
{
}
