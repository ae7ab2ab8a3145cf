using Client.Logic;
using UnityEngine;

/// <summary>
/// The one object the player starts: it sets the game going and drives it each frame.
/// </summary>
public class UnityGameEntry : MonoBehaviour
{
    public static UnityGameEntry Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ClientMain.singleton.Init();
    }

    private void Update()
    {
        ClientMain.singleton.Update();
    }
}
